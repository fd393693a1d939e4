namespace SoftEngine.Extension
{
    /// <summary>
    /// A row of a list: a button that shows one entry's data.
    /// </summary>
    public class ScrollMenuOption : Button
    {
        public object data;

        public virtual void SetData(object data)
        {
            this.data = data;
        }
    }
}

using SoftEngine.Extension;

namespace SoftEngine
{
    /// <summary>
    /// A screen built around a scrolling list; tapping a row calls OnItemTapped with its data.
    /// </summary>
    public class ListView : View
    {
        protected ListPrefab listPrefab;

        public virtual void OnItemTapped(object data, ScrollMenuOption listOption)
        {
        }
    }
}

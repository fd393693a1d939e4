using System.Collections.Generic;

namespace SoftEngine.Extension
{
    /// <summary>
    /// The entries that a list shows, one row each, in order.
    /// </summary>
    public class ListViewAdapter
    {
        public class Item
        {
            public object data;
            public string section;
            public int tag;
        }

        public readonly List<Item> items = new List<Item>();

        public void Add(object data, string section, int tag)
        {
            items.Add(new Item { data = data, section = section, tag = tag });
        }
    }
}

/*
 * Holds a name and a list of ColorGroup entries; the list is created with each instance and handed
 * out as is, so callers edit it through Items.
 */
using System.Collections.Generic;

namespace TelriNix
{
	public class Category
	{
		public Category()
		{
			
		}

		public Category(string name)
		{
			this.name = name;
		}

		public Category(string name, ColorGroup[] groups)
		{
			this.name = name;
			items.AddRange(groups);
		}

		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private List<ColorGroup> items = new List<ColorGroup>();
		public List<ColorGroup> Items
		{
			get { return items; }
		}
	}
}

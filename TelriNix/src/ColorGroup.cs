/*
 * Pairs a label and an optional tooltip with a list of color strings. Constructors copy the given
 * array into a private list, and Colors hands that list out for direct editing. FontColorGroup
 * only gives the same data a distinct type.
 */
using System.Collections.Generic;

namespace TelriNix
{
	public class ColorGroup
	{
		/// <summary>
		/// With params, colors can be passed inline; the tooltip stays null in this form.
		/// </summary>
		public ColorGroup(string text, params string[] colors)
		{
			this.text = text;
			this.colors.AddRange(colors);
		}

		public ColorGroup(string text, string toolTip, string[] colors)
		{
			this.text = text;
			this.toolTip = toolTip;
			this.colors.AddRange(colors);
		}

		private string text;
		public string Text
		{
			get { return text; }
		}

		private string toolTip;
		public string ToolTip
		{
			get { return toolTip; }
		}

		private List<string> colors = new List<string>();
		public List<string> Colors
		{
			get { return colors; }
		}
	}

	public class FontColorGroup : ColorGroup
	{
		public FontColorGroup(string text, string[] colors)
			: base(text, colors)
		{
		}

		public FontColorGroup(string text, string toolTip, string[] colors)
			: base(text, toolTip, colors)
		{
		}
	}
}

/*
 * Exposes the HTMLColor and HTMLFont elements of an XML document as bindable objects whose
 * property setters write straight back into the element attributes, so saving the document
 * persists those edits. TextColors loads the document, wraps each element in a TextColor or
 * TextFont, and saves, backs up and restores the file. TextColor and TextFont read each attribute
 * lazily, cache the node and raise PropertyChanged after every change. Load must run before Add,
 * Save, Backup or Restore, since they all use the document it stores.
 */
using System;
using System.Xml;
using System.Resources;
using Zenvodor.FC;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Zenvodor.Utilities;

namespace TelriNix
{
	/// <summary>
	/// Wraps one element of the loaded document, so writes through these properties change that
	/// document itself.
	/// </summary>
	public class TextColor : INotifyPropertyChanged
	{
		public TextColor(XmlElement element)
		{
			this.element = element;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		#endregion

		protected XmlElement element;

		/// <summary>
		/// Records which text form the color attribute had when last parsed, so ColorToXml writes
		/// it back in the same form: String for names, Hex3 for six hex digits, Hex4 for longer 0x
		/// values.
		/// </summary>
		private enum ColorType
		{
			String,
			Hex3,
			Hex4
		}

		private XmlNode nameNode;
		public string Name
		{
			get
			{
				if (nameNode == null)
				{
					// GetNamedItem yields null when the attribute is absent, so the element is
					// expected to carry a name attribute.
					nameNode = GetXmlAttribute("name");
				}

				return nameNode.Value;
			}
		}

		#region Color

		/// <summary>
		/// Color.Empty marks a value not yet parsed; a named color such as white also parses to
		/// Empty, so for those the getter parses again on every read and returns Empty.
		/// </summary>
		Color color = Color.Empty;

		private XmlNode colorNode;
		private ColorType type;

		public Color Color
		{
			get
			{
				if (color == Color.Empty)
				{
					ColorFromXml(ColorName);
				}
				return color;
			}
			set
			{
				// If the color was never read, type still holds its default String, and ColorToXml
				// then writes the padded hex form.
				if (color != value)
				{
					color = value;
					if (colorNode == null)
					{
						colorNode = GetXmlAttribute("color");
					}
					// The attribute is updated before the event fires, so handlers already see the
					// new value in the document.
					ColorToXml();
					OnPropertyChanged("Color");
				}
			}
		}

		public string ColorName
		{
			get
			{
				if (colorNode == null)
				{
					colorNode = GetXmlAttribute("color");
				}
				return colorNode.Value;
			}			
		}

		public void ColorFromXml(string color)
		{
			if (color.StartsWith("0x"))
			{
				int red, green, blue;
				string colorString = color.Substring(2);
				// Values longer than six digits keep only the last six: 0x000AAA21 gives index 2,
				// then red 0A, green AA, blue 21.
				if (colorString.Length > 6)
				{
					type = ColorType.Hex4;
					int index = colorString.Length - 6;
					red = Convert.ToByte(colorString.Substring(index, 2), 16);
					green = Convert.ToByte(colorString.Substring(2 + index, 2), 16);
					blue = Convert.ToByte(colorString.Substring(4 + index, 2), 16);
				}
				else
				{
					type = ColorType.Hex3;
					// Fewer than six digits makes Substring throw, and non-hex text makes
					// Convert.ToByte throw FormatException.
					red = Convert.ToByte(colorString.Substring(0, 2), 16);
					green = Convert.ToByte(colorString.Substring(2, 2), 16);
					blue = Convert.ToByte(colorString.Substring(4, 2), 16);
				}
				// The three-argument FromArgb sets alpha to 255.
				this.color = Color.FromArgb(red, green, blue);
			}
			else if (color.StartsWith("#"))
			{
				// standard HTML color like #0AA123
				type = ColorType.Hex3;
				// Recorded as Hex3, so a later write stores it as 0x plus six digits rather than
				// with #.
				int red, green, blue;
				string colorString = color.Substring(1);
				red = Convert.ToByte(colorString.Substring(0, 2), 16);
				green = Convert.ToByte(colorString.Substring(2, 2), 16);
				blue = Convert.ToByte(colorString.Substring(4, 2), 16);
				this.color = Color.FromArgb(red, green, blue);
			}
			else
			{
				// named HTML color, i.e. white
				type = ColorType.String;
				this.color = Color.Empty;
			}
		}

		public void ColorToXml()
		{
			if (type == ColorType.String)
			{
				// A named color is first written as its lowercase name; the type then becomes
				// Hex4, and the hex write below replaces that value.
				if (color.IsNamedColor)
				{
					// change to lower case.
					colorNode.Value = color.Name.ToLowerInvariant();
				}
				// change to hex.
				type = ColorType.Hex4;
			}

			byte[] colorBytes = { color.R, color.G, color.B };
			// For R=10, G=170, B=33 BitConverter gives 0A-AA-21, and removing the dashes leaves
			// 0AAA21.
			string colorString = BitConverter.ToString(colorBytes).Replace("-", "");

			if (type == ColorType.Hex3)
			{
				colorNode.Value = "0x" + colorString;
			}
			else
			{
				// Hex4 adds a leading 00 byte, e.g. 0x000AAA21.
				colorNode.Value = "0x00" + colorString;
			}
		}

		#endregion

		/// <summary>
		/// Returns the element's own attribute node, so setting its Value edits the document.
		/// </summary>
		protected XmlNode GetXmlAttribute(string name)
		{
			return element.Attributes.GetNamedItem(name);
		}
	}

	/// <summary>
	/// Applies the same XML-backed pattern to font attributes; TextColors builds these from
	/// HTMLFont elements.
	/// </summary>
	public class TextFont : TextColor
	{
		public TextFont(XmlElement element)
			: base(element)
		{}

		#region FontSize

		private XmlNode  fontSizeNode;
		public string FontSize
		{
			get
			{
				if (fontSizeNode == null)
				{
					fontSizeNode = GetXmlAttribute("font-size");
				}

				return fontSizeNode.Value;
			}
			set
			{
				if (fontSizeNode == null)
				{
					fontSizeNode = GetXmlAttribute("font-size");
				}
				// Comparing first keeps PropertyChanged from firing when the value is unchanged.
				if (fontSizeNode.Value != value)
				{
					fontSizeNode.Value = value;
					OnPropertyChanged("FontSize");
				}
			}
		}

		#endregion

		#region FontStyle

		XmlNode fontStyleNode;
		public string FontStyle
		{
			get
			{
				if (fontStyleNode == null)
				{
					fontStyleNode = GetXmlAttribute("font-style");
				}

				return fontStyleNode.Value;
			}
			set
			{
				if (fontStyleNode == null)
				{
					fontStyleNode = GetXmlAttribute("font-style");
				}
				if (fontStyleNode.Value != value)
				{
					fontStyleNode.Value = value;
					OnPropertyChanged("FontStyle");
				}
			}
		}

		#endregion

		#region FontFamily

		private XmlNode fontFamilyNode;
		public string FontFamily
		{
			get
			{
				if (fontFamilyNode == null)
				{
					fontFamilyNode = GetXmlAttribute("font-family");
				}

				return fontFamilyNode.Value;
			}
			set
			{
				if (fontFamilyNode == null)
				{
					fontFamilyNode = GetXmlAttribute("font-family");
				}
				if (fontFamilyNode.Value != value)
				{
					fontFamilyNode.Value = value;
					OnPropertyChanged("FontFamily");
				}
			}
		}

		#endregion

		#region TextSpeed

		/// <summary>
		/// Zero doubles as the not-yet-read marker, so a stored speed of 0 is read again from the
		/// attribute on every get.
		/// </summary>
		int speed;
		private XmlNode speedNode;

		public int Speed
		{
			get
			{
				if (speed == 0)
				{
					if (speedNode == null)
					{
						speedNode = GetXmlAttribute("speed");
					}
					// Convert.ToInt32 parses with the current culture.
					speed = Convert.ToInt32(speedNode.Value);
				}
				return speed;
			}
			set
			{
				if (speed != value)
				{
					speed = value;
					if (speedNode == null)
					{
						speedNode = GetXmlAttribute("speed");
					}
					speedNode.Value = value.ToString();
					OnPropertyChanged("Speed");
				}
			}
		}

		#endregion

		#region WaitOnScreen

		decimal waitOnScreen;
		private XmlNode waitOnScreenNode;

		public decimal WaitOnScreen
		{
			get
			{
				if (waitOnScreen == 0)
				{
					if (waitOnScreenNode == null)
					{
						waitOnScreenNode = GetXmlAttribute("waitonscreen");
					}
					// Invariant format on both read and write keeps the decimal separator as a
					// dot, e.g. 1.5, whatever the user's locale.
					waitOnScreen = Convert.ToDecimal(waitOnScreenNode.Value, 
						System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				return waitOnScreen;
			}
			set
			{
				if (waitOnScreen != value)
				{
					waitOnScreen = value;
					if (waitOnScreenNode == null)
					{
						waitOnScreenNode = GetXmlAttribute("waitonscreen");
					}
					waitOnScreenNode.Value = value.ToString(
						System.Globalization.NumberFormatInfo.InvariantInfo);
					OnPropertyChanged("WaitOnScreen");
				}
			}
		}

		#endregion

		#region Direction

		private XmlNode directionNode;

		int direction;
		public int Direction
		{
			get
			{
				if (direction == 0)
				{
					if (directionNode == null)
					{
						directionNode = GetXmlAttribute("direction");
					}
					direction = Convert.ToInt32(directionNode.Value);
				}
				return direction;
			}
			set
			{
				if (direction != value)
				{
					direction = value;
					if (directionNode == null)
					{
						directionNode = GetXmlAttribute("direction");
					}
					directionNode.Value = value.ToString();
					OnPropertyChanged("Direction");
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// BindingList raises ListChanged for Clear and for each Add, so bound controls follow the
	/// list.
	/// </summary>
	public class TextColors : BindingList<TextColor>
	{
		bool loaded;
		public bool Loaded
		{
			get { return loaded; }
		}

		public event EventHandler LoadFinished;

		private bool hasColors;
		public bool HasColors
		{
			get { return hasColors; }
		}

		private bool hasFonts;
		public bool HasFonts
		{
			get { return hasFonts; }
		}

		/// <summary>
		/// Scans in order and returns the first item whose name matches exactly (case-sensitive),
		/// or null when none does.
		/// </summary>
		public TextColor this[string name]
		{
			get
			{
				foreach (TextColor item in this)
				{
					if (item.Name == name)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns false until a Load overload has stored a document. The new entry starts as
		/// white, which reads back as Color.Empty until a color is set.
		/// </summary>
		public bool Add(string name)
		{
			if (xmlFile == null)
			{
				return false;
			}

			XmlElement el = xmlFile.CreateElement("HTMLColor");
			el.SetAttribute("name", name);
			el.SetAttribute("color", "white");
			// Appending to the root element makes the new entry part of what Save writes.
			xmlFile.DocumentElement.AppendChild(el);
            TextColor tc = new TextColor(el);
            // Resolves to BindingList.Add(TextColor), not this overload, because the argument is a
            // TextColor.
            Add(tc);
			return true;
		}

		public void Load(string fileName)
		{
			xmlFile = new XmlFile();
			xmlFile.Load(fileName);
            Load();
		}

		public void Load(XmlFile xmlFile)
		{
			this.xmlFile = xmlFile;
            Load();
		}

		private void Load()
		{
			// Loaded stays false while the list is rebuilt and turns true just before LoadFinished
			// fires.
			loaded = false;
			Clear();

			// Searches the whole document, so HTMLColor elements at any depth are included; all
			// colors come before any fonts in the list.
			XmlNodeList nodes = xmlFile.GetElementsByTagName("HTMLColor");
			if (nodes != null && nodes.Count > 0)
			{
				foreach (XmlElement el in nodes)
				{
					TextColor tc = new TextColor(el);
					Add(tc);
				}
				hasColors = true;
			}
			else
			{
				hasColors = false;
			}

			nodes = xmlFile.GetElementsByTagName("HTMLFont");
			if (nodes != null && nodes.Count > 0)
			{
				foreach (XmlElement el in nodes)
				{
					TextFont tf = new TextFont(el);
					Add(tf);
				}
				hasFonts = true;
			}
			else
			{
				hasFonts = false;
			}

			loaded = true;
			if (LoadFinished != null)
			{
				LoadFinished(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Null until a Load overload runs; Add returns false, while Save, Backup and Restore need
		/// it set.
		/// </summary>
		XmlFile xmlFile;

		public void Save(string fileName)
		{
			// Changing FileName also changes where later backups and restores point.
			xmlFile.FileName = fileName;
			xmlFile.Save();
		}

		/// <summary>
		/// Two progress steps: first the backup, overwriting any earlier one, then the save.
		/// </summary>
		public void Save(ProgressBar progressBar)
		{
			if (progressBar != null)
			{
				progressBar.Minimum = 0;
				progressBar.Maximum = 2;
				progressBar.Value = 0;
				progressBar.Step = 1;
			}
			Backup(true);
			if (progressBar != null)
			{
				progressBar.PerformStep();
			}
			xmlFile.Save();
			if (progressBar != null)
			{
				progressBar.PerformStep();
			}
		}

		private string BackupFileName
		{
			get
			{
				FileInfo fi = new FileInfo(xmlFile.FileName);
				// Same folder, with the product name and an underscore put before the file name:
				// colors.xml becomes ProductName_colors.xml.
				return Path.Combine(fi.DirectoryName, Application.ProductName + "_" + fi.Name);
			}
		}

		private string defaultFileName;
		public string DefaultFileName
		{
			get { return defaultFileName; }
			set { defaultFileName = value; }
		}

		/// <summary>
		/// Without force, File.Copy throws IOException when a backup file already exists, so an
		/// earlier backup is not replaced.
		/// </summary>
		public void Backup()
		{
			Backup(false);
		}

		public void Backup(bool force)
		{
			// No backup is made while the file does not yet exist on disk.
			if (File.Exists(xmlFile.FileName))
			{
				File.Copy(xmlFile.FileName, BackupFileName, force);
			}
		}

		public void Restore()
		{
			if (!File.Exists(BackupFileName))
			{
				Log.Warning(TelriNix.Properties.Resources.RestoreFileMissing,
					TelriNix.Properties.Resources.RestoreLast);
			}
			else
			{
				DialogResult result = MessageBox.Show(
					String.Format(TelriNix.Properties.Resources.RestoreText,
					TelriNix.Properties.Resources.RestoreLast),
					TelriNix.Properties.Resources.RestoreCaption, MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation);

				if (result == DialogResult.Yes)
				{
					// Overwrites the live file, then reloads the document from disk and rebuilds
					// the list; items held from before wrap elements the reload replaced.
					File.Copy(BackupFileName, xmlFile.FileName, true);
					xmlFile.Load(xmlFile.FileName);
					Load();
				}
			}
		}

		public void RestoreDefaults()
		{
			// File.Exists returns false for an unset (null) DefaultFileName, so that case also
			// takes the warning path.
			if (!File.Exists(DefaultFileName))
			{
				Log.Warning(TelriNix.Properties.Resources.RestoreFileMissing,
					TelriNix.Properties.Resources.RestoreDefaults);
			}
			else
			{
				DialogResult result = MessageBox.Show(
					String.Format(TelriNix.Properties.Resources.RestoreText,
					TelriNix.Properties.Resources.RestoreDefaults),
					TelriNix.Properties.Resources.RestoreCaption, MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation);

				if (result == DialogResult.Yes)
				{
					File.Copy(DefaultFileName, xmlFile.FileName, true);
					xmlFile.Load(xmlFile.FileName);
					Load();
				}
			}
		}
	}
}

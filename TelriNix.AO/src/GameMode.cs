/*
 * Connects the colour editor to the game. Initialize binds the ini settings, confirms the game
 * folder, reads the preferences and builds the skin they name, then loads that skin's text colour
 * file into one shared TextColors object. Switching CurrentGui replaces the skin and reloads those
 * colours, and WritePrefs saves the current skin name back to the preferences. The skin and
 * preferences fields stay null until Initialize succeeds, so CurrentGui, XmlFile and WritePrefs
 * need it to run first.
 */
using System;
using System.Xml;
using Zenvodor.FC;
using Zenvodor.FC.AO;
using Zenvodor.Utilities;

namespace TelriNix.AO
{
    public class GameMode : IGameMode, IDisposable
    {
        /// <summary>
        /// Has no ini section until Initialize calls Init, so reading GamePath, Path or
        /// AvailableGuis before then fails.
        /// </summary>
        private Settings settings = new Settings();

        private XmlFile prefs;
        private Gui gui;
        /// <summary>
        /// Reloaded on each skin switch rather than replaced, so a caller holding the object from
        /// Colors sees the new colours.
        /// </summary>
        private TextColors colors = new TextColors();
        private ColorCategories categories;

        #region IGameMode Members

        public string Name
        {
            get { return "Anarchy Online"; }
        }

        public string GameID
        {
            get { return "AO"; }
        }

        public string Path
        {
            get
            {
                return settings.GamePath;
            }
        }

        public bool SupportsGuiChange
        {
            get { return true; }
        }

        public string[] AvailableGuis
        {
            get
            {
                return Gui.List(Path);
            }
        }

        public string CurrentGui
        {
            get
            {
                return gui.Name;
            }
            // Assigning the name already in use changes nothing. Any other name builds a new Gui,
            // and XmlFile then points at that skin's colour file for the reload.
            set
            {
                if (gui.Name != value)
                {
                    gui = new Gui(Path, value);
                    colors.Load(XmlFile);
                }
            }
        }

        public XmlFile XmlFile
        {
            get { return gui.TextColors; }
        }

        public TextColors Colors
        {
            get
            {
                return colors;
            }
        }

        public IColorCategories Categories
        {
            get { return categories; }
        }

        public System.Resources.ResourceManager Resources
        {
            get
            {
                return AO.Properties.Resources.ResourceManager;
            }
        }

        public bool Initialize(IniSection settings)
        {
            this.settings.Init(settings);

            categories = new ColorCategories();

            string path = this.settings.GamePath;
            // Confirm may change path through ref. The result is stored in settings only when
            // Confirm succeeds, and it is kept even if the preferences check below fails.
            if (!GamePath.Confirm(ref path))
            {
                return false;
            }
            this.settings.GamePath = path;

            if (!Prefs.IsValid(path))
            {
                return false;
            }

            prefs = Prefs.Read(path);
            gui = new Gui(path, prefs);
            colors.Load(XmlFile);
            colors.DefaultFileName = Gui.Default(path).TextColors.FileName;
            return true;
        }

        public bool WritePrefs()
        {
            XmlElement element = prefs.GetElement("Value", "GUIName");
            if (element != null)
            {
                // The name is written in quotes. If the GUIName element is missing, nothing is
                // saved and false is returned.
                element.Attributes["value"].Value = XmlFile.AddQuotes(gui.Name);
                prefs.Save();
                return true;
            }

            return false;
        }

        public void Cleanup()
        {
            categories.Items.Clear();
            categories = null;
        }

        public void Dispose()
        {
            gui = null;
            prefs = null;
        }

        public bool Browse()
        {
            string path = settings.GamePath;
            if (!GamePath.Browse(ref path))
            {
                return false;
            }

            settings.GamePath = path;
            return true;
        }

        public bool CreateGui(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // A skin that already exists under that name counts as success and is left untouched.
            // A new skin is filled by copying the Default skin. Neither case switches CurrentGui.
            if (Gui.IsValid(settings.GamePath, name))
            {
                return true;
            }

            if (!Gui.CreateDirectory(settings.GamePath, name))
            {
                return false;
            }

            return Gui.Copy(settings.GamePath, "Default", name);
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }

        #region IGameMode Members


        public bool SupportsSplitColors
        {
            get { return false; }
        }

        #endregion
    }
}

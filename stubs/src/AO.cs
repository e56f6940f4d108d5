/*
 * Replacement for Zenvodor.FC.AO, which can't be had: the game folder, its preferences and its
 * skins (cd_image/gui/NAME) on the real file system.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Zenvodor.FC.AO
{
    public static class GamePath
    {
        /// <summary>
        /// True where path holds cd_image/gui; otherwise the user picks a folder until one does or
        /// the dialog is cancelled.
        /// </summary>
        public static bool Confirm(ref string path)
        {
            if (Directory.Exists(Path.Combine(path, "cd_image", "gui")))
            {
                return true;
            }
            return Browse(ref path) && Confirm(ref path);
        }

        public static bool Browse(ref string path)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = path;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                path = dialog.SelectedPath;
                return true;
            }
        }
    }

    public static class Prefs
    {
        private static string FileName(string path)
        {
            return Path.Combine(path, "Prefs", "Prefs.xml");
        }

        public static bool IsValid(string path)
        {
            return File.Exists(FileName(path));
        }

        public static XmlFile Read(string path)
        {
            XmlFile prefs = new XmlFile();
            prefs.Load(FileName(path));
            return prefs;
        }
    }

    public class Gui
    {
        private string path;

        public Gui(string path, string name)
        {
            this.path = path;
            this.name = name;
        }

        /// <summary>
        /// Takes the skin name from the GUIName value of the preferences, without its quotes.
        /// </summary>
        public Gui(string path, XmlFile prefs)
            : this(path, prefs.GetElement("Value", "GUIName").GetAttribute("value").Trim('"'))
        {
        }

        private string name;
        public string Name
        {
            get { return name; }
        }

        private XmlFile textColors;
        public XmlFile TextColors
        {
            get
            {
                if (textColors == null)
                {
                    textColors = new XmlFile();
                    textColors.Load(ColorFile(path, name));
                }
                return textColors;
            }
        }

        private static string Folder(string path, string name)
        {
            return Path.Combine(path, "cd_image", "gui", name);
        }

        private static string ColorFile(string path, string name)
        {
            return Path.Combine(Folder(path, name), "TextColors.xml");
        }

        public static string[] List(string path)
        {
            string[] folders = Directory.GetDirectories(Folder(path, ""));
            for (int i = 0; i < folders.Length; i++)
            {
                folders[i] = Path.GetFileName(folders[i]);
            }
            Array.Sort(folders);
            return folders;
        }

        public static Gui Default(string path)
        {
            return new Gui(path, "Default");
        }

        public static bool IsValid(string path, string name)
        {
            return File.Exists(ColorFile(path, name));
        }

        public static bool CreateDirectory(string path, string name)
        {
            try
            {
                Directory.CreateDirectory(Folder(path, name));
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
        }

        public static bool Copy(string path, string from, string to)
        {
            try
            {
                foreach (string file in Directory.GetFiles(Folder(path, from)))
                {
                    File.Copy(file, Path.Combine(Folder(path, to), Path.GetFileName(file)), true);
                }
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}

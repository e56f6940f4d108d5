/*
 * Example host: does the editor's part for the Anarchy Online game mode. It initializes the game
 * mode on the game folder given first, runs one command on it, then cleans up.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelriNix;
using TelriNix.AO;
using Zenvodor.Utilities;

namespace TelriNix.Example
{
    public static class Program
    {
        const string Usage = "Usage: Example GAMEFOLDER guis | use NAME | colors | categories"
            + " | set NAME PROPERTY VALUE | add NAME | saveas FILE | backup | restore | defaults"
            + " | create NAME | browse | help\n"
            + "PROPERTY: Color (#RRGGBB), FontSize, FontStyle, FontFamily, Speed, WaitOnScreen, Direction";

        /// <summary>
        /// Windows Forms dialogs such as the folder browser behind browse need a single-threaded
        /// apartment, so Main is marked STAThread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Both the game folder and a command name are needed; with fewer than two arguments
            // the program exits with 2 before any game mode is created.
            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The game mode takes its folder from the GamePath key of the settings section, as the
            // tests also set it.
            IniSection settings = new IniSection();
            settings["GamePath"] = args[0];
            IGameMode mode = new GameMode();
            // A folder without Prefs makes Initialize return false, as the tests show; the exit
            // code 1 keeps this apart from the usage code 2.
            if (!mode.Initialize(settings))
            {
                Console.Error.WriteLine("No Anarchy Online game folder with preferences at " + args[0]);
                return 1;
            }

            int result;
            try
            {
                // Run returns false for an unknown command, a wrong argument count or a property
                // that Set refuses; that becomes exit code 2, and the usage text follows after
                // cleanup.
                result = Run(mode, args) ? 0 : 2;
            }
            finally
            {
                // Being in finally, Cleanup and then Dispose run even when a command throws, such
                // as CreateGui with an empty name.
                mode.Cleanup();
                ((IDisposable)mode).Dispose();
            }
            if (result == 2)
            {
                Console.Error.WriteLine(Usage);
            }
            return result;
        }

        static bool Run(IGameMode mode, string[] args)
        {
            // The tests show that mode.Colors stays the same object when CurrentGui changes and is
            // reloaded in place, so this one reference also serves the use command after the
            // switch.
            TextColors colors = mode.Colors;
            // The key joins the command and the number of arguments after it, so "set CCClanColor
            // Color #102030" gives "set/3"; a known command with the wrong count matches no case
            // and falls through to false.
            switch (args[1] + "/" + (args.Length - 2))
            {
                case "guis/0":
                    foreach (string gui in mode.AvailableGuis)
                    {
                        Console.WriteLine((gui == mode.CurrentGui ? "* " : "  ") + gui);
                    }
                    return true;
                case "use/1":
                    // Setting CurrentGui reloads the colours of that skin, and WritePrefs stores
                    // its name in the game's preferences.
                    mode.CurrentGui = args[2];
                    mode.WritePrefs();
                    Console.WriteLine("{0}: {1} colours", mode.CurrentGui, colors.Count);
                    return true;
                case "colors/0":
                    foreach (TextColor color in colors)
                    {
                        Print(color);
                    }
                    return true;
                case "categories/0":
                    foreach (Category category in mode.Categories.Items)
                    {
                        Console.WriteLine(category.Name);
                        foreach (ColorGroup group in category.Items)
                        {
                            Console.WriteLine("  " + group.Text
                                + (group.ToolTip == null ? "" : " (" + group.ToolTip + ")"));
                            foreach (string name in group.Colors)
                            {
                                // The indexer gives null for a name the skin file lacks, so a
                                // category may list colours that this skin does not define.
                                TextColor color = colors[name];
                                Console.WriteLine("    {0}: {1}", name,
                                    color == null ? "no colour has that name" : color.ColorName);
                            }
                        }
                    }
                    return true;
                case "set/3":
                    TextColor entry = colors[args[2]];
                    // An unknown name is reported but still returns true, so no usage text is
                    // shown and the exit code is 0.
                    if (entry == null)
                    {
                        Console.Error.WriteLine("No colour named " + args[2]);
                        return true;
                    }
                    // The editor shows an entry before it is edited, so its colour is read first.
                    Print(entry);
                    // On false nothing is saved and the entry stays as printed.
                    if (!Set(entry, args[3], args[4]))
                    {
                        return false;
                    }
                    // According to the tests, Save also keeps the previous file as the skin's
                    // backup.
                    colors.Save(new ProgressBar());
                    Print(entry);
                    return true;
                case "add/1":
                    // Add reports false as "Nothing loaded"; the save runs in either case.
                    Console.WriteLine(colors.Add(args[2]) ? "Added " + args[2] : "Nothing loaded");
                    colors.Save(new ProgressBar());
                    return true;
                case "saveas/1":
                    // The name is made absolute against the current directory; the colours then
                    // remember this file as their own, as the tests show.
                    colors.Save(Path.GetFullPath(args[2]));
                    Console.WriteLine("Saved " + args[2]);
                    return true;
                case "backup/0":
                    // Backup throws IOException when a backup already exists; the message is shown
                    // and the command still counts as run.
                    try
                    {
                        colors.Backup();
                        Console.WriteLine("Backed up " + mode.XmlFile.FileName);
                    }
                    catch (IOException e)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                    return true;
                case "restore/0":
                    // Restore and RestoreDefaults ask with a question box first and only warn on
                    // standard error when there is no file to read.
                    colors.Restore();
                    return true;
                case "defaults/0":
                    colors.RestoreDefaults();
                    return true;
                case "create/1":
                    // The tests show that a new name gets a copy of the Default skin, an existing
                    // skin is left as it is, and an empty name throws.
                    Console.WriteLine("CreateGui({0}): {1}", args[2], mode.CreateGui(args[2]));
                    return true;
                case "browse/0":
                    Console.WriteLine("Browse: {0}, Path: {1}", mode.Browse(), mode.Path);
                    return true;
                case "help/0":
                    Console.WriteLine("{0} ({1})", mode.Name, mode.GameID);
                    Console.WriteLine(mode.Resources.GetString("BasicHelp"));
                    Console.WriteLine(mode.Resources.GetString("BasicHelpExtra"));
                    Console.WriteLine(mode.Resources.GetString("AdvancedHelp"));
                    // The cast expects the Icon resource to be a Bitmap; the tests check it as 16
                    // by 16.
                    Bitmap icon = (Bitmap)mode.Resources.GetObject("Icon");
                    Console.WriteLine("Icon: {0}x{1}", icon.Width, icon.Height);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every entry prints its name, colour text and Color value; TextFont entries add a second
        /// line with their font settings.
        /// </summary>
        static void Print(TextColor color)
        {
            Console.WriteLine("{0}: {1} ({2})", color.Name, color.ColorName, color.Color);
            TextFont font = color as TextFont;
            if (font != null)
            {
                Console.WriteLine("  font-size {0}, font-style {1}, font-family {2}, speed {3},"
                    + " waitonscreen {4}, direction {5}", font.FontSize, font.FontStyle,
                    font.FontFamily, font.Speed, font.WaitOnScreen, font.Direction);
            }
        }

        /// <summary>
        /// Color applies to any entry, the other properties only to a TextFont, so a plain colour
        /// with FontSize returns false.
        /// </summary>
        static bool Set(TextColor color, string property, string value)
        {
            TextFont font = color as TextFont;
            if (property == "Color")
            {
                // FromHtml reads forms such as "#102030" or a colour name.
                color.Color = ColorTranslator.FromHtml(value);
                return true;
            }
            if (font == null)
            {
                return false;
            }
            switch (property)
            {
                case "FontSize": font.FontSize = value; break;
                case "FontStyle": font.FontStyle = value; break;
                case "FontFamily": font.FontFamily = value; break;
                // Speed and Direction are parsed with the current culture, while WaitOnScreen uses
                // the invariant one, so "2.25" means 2.25 on any locale.
                case "Speed": font.Speed = Convert.ToInt32(value); break;
                case "WaitOnScreen":
                    font.WaitOnScreen = Convert.ToDecimal(value,
                        System.Globalization.NumberFormatInfo.InvariantInfo);
                    break;
                case "Direction": font.Direction = Convert.ToInt32(value); break;
                default: return false;
            }
            return true;
        }
    }
}

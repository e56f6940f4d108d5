/*
 * Tests GameMode through IGameMode on a private copy of the AO folder shipped next to the test
 * assembly, with one copy for each test instance, deleted again in Dispose. Each test calls
 * Initialize first, which loads the skin that the copied preferences name, and then checks one
 * feature against values that come from those files: six colours, the Dark and Default skins, and
 * known colour strings. The file-path helpers build the paths where the game mode should read and
 * write, so the assertions can check the disk directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelriNix.AO;
using Xunit;
using Zenvodor.Utilities;

namespace TelriNix.Tests
{
    /// <summary>
    /// Each test joins GameMode as the editor does, on a fresh copy of the stand-in game folder.
    /// </summary>
    public class GameModeTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" form makes each folder name unique, so separate instances and runs never
        /// share files.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "TelriNixTest" + Guid.NewGuid().ToString("N"));
        private readonly IGameMode mode = new GameMode();

        public GameModeTests()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AO");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // The target keeps each file's path relative to the source, so
                // source\Prefs\Prefs.xml is copied to path\Prefs\Prefs.xml.
                string target = path + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public void Dispose()
        {
            // The recursive delete stops edits made by one test from reaching the next.
            Directory.Delete(path, true);
        }

        private string Skin(string name)
        {
            return Path.Combine(path, "cd_image", "gui", name, "TextColors.xml");
        }

        /// <summary>
        /// The backup of the Default skin's colour file, named after the library's product.
        /// </summary>
        private string BackupFile
        {
            get { return Path.Combine(path, "cd_image", "gui", "Default", "TelriNix_TextColors.xml"); }
        }

        private void Initialize()
        {
            IniSection settings = new IniSection();
            settings["GamePath"] = path;
            // Asserting here stops a test at once if the copied folder cannot be loaded.
            Assert.True(mode.Initialize(settings));
        }

        [Fact]
        public void Initialize_loads_the_skin_named_in_the_prefs_and_fails_without_prefs()
        {
            Initialize();
            Assert.Equal("Default", mode.CurrentGui);
            Assert.Equal(Skin("Default"), mode.XmlFile.FileName);
            Assert.Equal(6, mode.Colors.Count);
            Assert.IsType<TextFont>(mode.Colors["CCNPCChatText"]);

            // A new GameMode is used because the field has already been initialized; without Prefs
            // its Initialize must fail.
            Directory.Delete(Path.Combine(path, "Prefs"), true);
            IniSection settings = new IniSection();
            settings["GamePath"] = path;
            Assert.False(new GameMode().Initialize(settings));
        }

        [Fact]
        public void AvailableGuis_lists_the_skin_folders()
        {
            Initialize();
            // The skins come back sorted by name.
            Assert.Equal(new[] { "Dark", "Default" }, mode.AvailableGuis);
        }

        [Fact]
        public void Switching_CurrentGui_reloads_the_same_Colors()
        {
            Initialize();
            TextColors colors = mode.Colors;
            Assert.Equal("0xFFFF00", colors["CCInfoHeadline"].ColorName);
            mode.CurrentGui = "Dark";
            // Code that holds the Colors reference sees the new skin, because the same object is
            // reloaded.
            Assert.Same(colors, mode.Colors);
            Assert.Equal("0x4080FF", colors["CCInfoHeadline"].ColorName);
            Assert.Equal(Skin("Dark"), mode.XmlFile.FileName);
        }

        [Fact]
        public void WritePrefs_saves_the_current_skin_name_in_quotes()
        {
            Initialize();
            mode.CurrentGui = "Dark";
            Assert.True(mode.WritePrefs());
            // The stored value has quotes inside it, which XML writes as &quot; within the
            // attribute.
            Assert.Contains("value=\"&quot;Dark&quot;\"", File.ReadAllText(Path.Combine(path, "Prefs", "Prefs.xml")));
        }

        [Fact]
        public void Categories_give_every_group_its_colour_names_and_Misc_its_tooltip()
        {
            Initialize();
            ColorGroup[] groups = mode.Categories.Items.SelectMany(c => c.Items).ToArray();
            Assert.All(groups, g => Assert.NotEmpty(g.Colors));
            ColorGroup misc = groups.Single(g => g.Text == "Misc.");
            Assert.StartsWith("This is used various places", misc.ToolTip);
            Assert.Equal(new[] { "ctch_misc", "CCMiscColor" }, misc.Colors);
            Assert.Equal(new[] { "ct_itell", "ctch_tell", "CCTellColor" },
                groups.Single(g => g.Text == "Private messages").Colors);
        }

        [Fact]
        public void Save_writes_edits_and_keeps_the_old_file_as_backup()
        {
            Initialize();
            string old = File.ReadAllText(Skin("Default"));
            TextColor clan = mode.Colors["CCClanColor"];
            Assert.Equal(Color.FromArgb(255, 128, 0), clan.Color);
            clan.Color = Color.FromArgb(0x10, 0x20, 0x30);
            TextFont font = (TextFont)mode.Colors["CCNPCChatText"];
            font.WaitOnScreen = 2.25m;
            font.FontFamily = "Verdana";

            // The cast picks the ProgressBar overload over the file-name one; with null the save
            // still runs.
            mode.Colors.Save((ProgressBar)null);

            string saved = File.ReadAllText(Skin("Default"));
            Assert.Contains("name=\"CCClanColor\" color=\"0x102030\"", saved);
            // Speed stays at the file's 5, and the decimal 2.25 is written with a dot.
            Assert.Contains("font-family=\"Verdana\" speed=\"5\" waitonscreen=\"2.25\"", saved);
            Assert.Equal(old, File.ReadAllText(BackupFile));
        }

        [Fact]
        public void Add_appends_a_white_entry_that_is_saved()
        {
            Initialize();
            Assert.True(mode.Colors.Add("CCNewColor"));
            Assert.Equal("white", mode.Colors["CCNewColor"].ColorName);
            mode.Colors.Save((ProgressBar)null);
            Assert.Contains("<HTMLColor name=\"CCNewColor\" color=\"white\" />", File.ReadAllText(Skin("Default")));
        }

        [Fact]
        public void Save_to_a_file_name_writes_there_and_later_saves_follow()
        {
            Initialize();
            string other = Path.Combine(path, "Other.xml");
            mode.Colors.Save(other);
            Assert.Contains("CCNPCChatText", File.ReadAllText(other));
            // After saving under a new name, the colours report that file as their own.
            Assert.Equal(other, mode.XmlFile.FileName);
        }

        [Fact]
        public void Backup_copies_the_file_once_and_refuses_to_overwrite()
        {
            Initialize();
            mode.Colors.Backup();
            Assert.Equal(File.ReadAllText(Skin("Default")), File.ReadAllText(BackupFile));
            // A second Backup throws because the backup file now exists.
            Assert.Throws<IOException>(() => mode.Colors.Backup());
        }

        [Fact]
        public void Restore_and_RestoreDefaults_warn_where_there_is_no_file()
        {
            Initialize();
            File.Delete(Skin("Default"));
            TextWriter error = Console.Error;
            StringWriter warnings = new StringWriter();
            // Warnings go to Console.Error, so it is captured here and put back in finally for the
            // other tests.
            Console.SetError(warnings);
            try
            {
                mode.Colors.Restore();
                mode.Colors.RestoreDefaults();
            }
            finally
            {
                Console.SetError(error);
            }
            // The last empty item comes from the newline after the second warning.
            Assert.Equal(new[]
                {
                    "Warning: There is no file to restore the last saved colours from.",
                    "Warning: There is no file to restore the default colours from.",
                    ""
                },
                warnings.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        [Fact]
        public void Restore_and_RestoreDefaults_answered_Yes_reload_the_copied_file()
        {
            Initialize();
            mode.Colors["CCClanColor"].Color = Color.FromArgb(0x10, 0x20, 0x30);
            mode.Colors.Save((ProgressBar)null);
            // The question box is answered Yes as soon as it shows.
            using (Timer answer = new Timer { Interval = 200 })
            {
                // The Windows Forms timer ticks while the modal question box runs its message
                // loop; each tick sets Yes on every open form, which closes the box, and ticks
                // before it opens find no form to answer.
                answer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        form.DialogResult = DialogResult.Yes;
                    }
                };
                answer.Start();
                mode.Colors.Restore();
                // Restore brings back the file kept at the save, so the clan colour returns from
                // 0x102030 to 0xFF8000.
                Assert.Equal("0xFF8000", mode.Colors["CCClanColor"].ColorName);

                mode.CurrentGui = "Dark";
                mode.Colors.RestoreDefaults();
                // Dark has 0x4080FF here; RestoreDefaults gives the Default skin's 0xFFFF00.
                Assert.Equal("0xFFFF00", mode.Colors["CCInfoHeadline"].ColorName);
            }
        }

        [Fact]
        public void CreateGui_copies_Default_into_a_new_skin_only()
        {
            Initialize();
            Assert.True(mode.CreateGui("Blue"));
            Assert.Equal(File.ReadAllText(Skin("Default")), File.ReadAllText(Skin("Blue")));

            string dark = File.ReadAllText(Skin("Dark"));
            Assert.True(mode.CreateGui("Dark"));
            // An existing skin still gives true but keeps its own file, and the current skin does
            // not change.
            Assert.Equal(dark, File.ReadAllText(Skin("Dark")));
            Assert.Equal("Default", mode.CurrentGui);

            Assert.Throws<ArgumentNullException>(() => mode.CreateGui(""));
        }

        [Fact]
        public void Resources_give_the_help_strings_and_the_icon()
        {
            Initialize();
            Assert.StartsWith("<strong>Choosing a GUI</strong>", mode.Resources.GetString("BasicHelp"));
            Assert.StartsWith("<strong>Colors colors from CSS name</strong>", mode.Resources.GetString("BasicHelpExtra"));
            Assert.StartsWith("<strong>Overview</strong>", mode.Resources.GetString("AdvancedHelp"));
            Assert.Equal(new Size(16, 16), ((Bitmap)mode.Resources.GetObject("Icon")).Size);
        }
    }
}

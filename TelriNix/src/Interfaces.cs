/*
 * Sets out the contracts between a host and its game modes. A host supplies settings sections by
 * name. A game mode exposes its XML file, text colors, color categories, resources and GUI
 * choices. Initialize takes an IniSection, and WritePrefs, Browse, CreateGui and Initialize report
 * success as a bool.
 */
using System.Collections.Generic;
using Zenvodor.FC;
using Zenvodor.Utilities;

namespace TelriNix
{
    public interface IColorCategories
    {
        List<Category> Items { get; }
    }

    public interface IGameMode
    {
        string Name { get; }
        string GameID { get; }
        string Path { get; }
        bool SupportsGuiChange { get; }
        string[] AvailableGuis { get; }
        string CurrentGui { get; set; }
        XmlFile XmlFile { get; }
        TextColors Colors { get; }
        IColorCategories Categories { get; }
        System.Resources.ResourceManager Resources { get; }
        bool Initialize(IniSection settings);
        bool WritePrefs();
        void Cleanup();
        bool Browse();
        bool CreateGui(string name);
        bool SupportsSplitColors { get; }
    }

    public interface IGameModeHost
    {
        ISettings Settings { get; }
    }

    public interface ISettings
    {
        IniSection this[string name] { get; }
    }
}

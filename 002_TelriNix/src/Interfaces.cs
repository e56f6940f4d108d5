using System.Collections.Generic;
using Twp.Utilities;

namespace TelriNix
{
    public interface IColorCategories
    {
        List<Category> Items { get; }
    }

    public interface IGameModeHost
    {
        ISettings Settings { get; }
    }

    public interface ISettings
    {
        /// <summary>
        /// Returns the IniSection stored under the given section name.
        /// </summary>
        IniSection this[string name] { get; }
    }
}

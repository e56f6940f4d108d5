/*
 * Keeps the game folder path in the ini section passed to Init, which also gives the GamePath key
 * an empty default.
 */
using Zenvodor.Utilities;

namespace TelriNix.AO
{
    public class Settings
    {
        IniSection group;

        public string GamePath
        {
            get
            {
                return group["GamePath"];
            }
            set
            {
                group["GamePath"] = value;
            }
        }

        public void Init(IniSection group)
        {
            this.group = group;
            this.group.SetDefault("GamePath", "");
        }
    }
}

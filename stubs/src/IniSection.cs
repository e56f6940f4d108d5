/*
 * Replacement for Zenvodor.Utilities.IniSection, which can't be had: one section of the editor's
 * settings, held in memory.
 */
using System.Collections.Generic;

namespace Zenvodor.Utilities
{
    public class IniSection
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// A key with no value gives null.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set { values[key] = value; }
        }

        public void SetDefault(string key, string value)
        {
            if (!values.ContainsKey(key))
            {
                values[key] = value;
            }
        }
    }
}

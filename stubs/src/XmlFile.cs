/*
 * Replacement for Zenvodor.FC.XmlFile, which can't be had: an XML document that remembers the
 * file it was loaded from and saves back to it.
 */
using System.Xml;

namespace Zenvodor.FC
{
    public class XmlFile : XmlDocument
    {
        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public override void Load(string filename)
        {
            base.Load(filename);
            fileName = filename;
        }

        public void Save()
        {
            Save(fileName);
        }

        /// <summary>
        /// The first element of that tag whose name attribute is name, else null.
        /// </summary>
        public XmlElement GetElement(string tagName, string name)
        {
            foreach (XmlElement element in GetElementsByTagName(tagName))
            {
                if (element.GetAttribute("name") == name)
                {
                    return element;
                }
            }
            return null;
        }

        public static string AddQuotes(string s)
        {
            return "\"" + s + "\"";
        }
    }
}

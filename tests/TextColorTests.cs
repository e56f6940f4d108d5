using System.Drawing;
using System.Xml;
using Xunit;

namespace TelriNix.Tests
{
    public class TextColorTests
    {
        /// <summary>
        /// Each colour form that the game's files hold is read, then a new colour is written back
        /// in the form the read chose.
        /// </summary>
        [Theory]
        [InlineData("0x00FF8000", 255, 128, 0, "0x00102030")]
        [InlineData("0xFF8000", 255, 128, 0, "0x102030")]
        [InlineData("#0AA123", 10, 161, 35, "0x102030")]
        [InlineData("white", -1, 0, 0, "0x00102030")]
        public void Colour_forms_are_read_and_written_back(string value, int red, int green, int blue, string written)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<TextColors><HTMLColor name=\"c\" color=\"" + value + "\" /></TextColors>");
            XmlElement element = (XmlElement)document.DocumentElement.FirstChild;
            TextColor color = new TextColor(element);

            Assert.Equal(red < 0 ? Color.Empty : Color.FromArgb(red, green, blue), color.Color);
            color.Color = Color.FromArgb(0x10, 0x20, 0x30);
            Assert.Equal(written, element.GetAttribute("color"));
        }
    }
}

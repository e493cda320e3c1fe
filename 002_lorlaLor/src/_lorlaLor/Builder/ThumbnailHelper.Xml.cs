/*
 * The part of ThumbnailHelper that reads template XML text and its size attributes.
 */
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace _lorlaLor.Builder
{
    public partial class ThumbnailHelper
    {
        /// <summary>
        /// XML文本的根元素；空文本或不是XML时为null
        /// </summary>
        private static XmlElement DocBySring(string xml)
        {
            // Null or empty text returns null before any parsing, so callers test for null.
            if (string.IsNullOrEmpty(xml)) return null;
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the text
            // refers to.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                // Text that is not well-formed XML also gives null, the same as empty text.
                return null;
            }
            return doc.DocumentElement;
        }

        /// <summary>
        /// imgsize的寬、高（或imgpos的x、y，可為負）：文本中的前兩個數，如 "300,400"、"300*400"、"300x400"；不足兩個數時為(0, 0)
        /// </summary>
        internal static Size Chkformat(string sizeText)
        {
            // Each match is an optional minus sign, digits and an optional decimal part, and
            // whatever lies between the numbers is ignored: "300x400" yields 300 and 400, and
            // "-12.7,5" yields -12.7 and 5.
            MatchCollection numbers = Regex.Matches(sizeText, @"-?\d+(\.\d+)?");
            if (numbers.Count < 2) return Size.Empty;
            // The invariant culture keeps the dot as the decimal point on any locale, and the int
            // cast truncates toward zero, so "-12.7,5" gives Size(-12, 5).
            return new Size((int)float.Parse(numbers[0].Value, CultureInfo.InvariantCulture), (int)float.Parse(numbers[1].Value, CultureInfo.InvariantCulture));
        }
    }
}

using System;
using System.Globalization;
using System.Xml;

namespace TextMaster
{
    /// <summary>
    /// One entry of a profile XML (an &lt;Entry&gt; under &lt;Entries&gt;), as the profile search
    /// matches it against the checked file. Missing elements give "" for texts and 0 for numbers.
    /// </summary>
    public class FileProfile
    {
        public string ProfileName = "";
        public string FileExtension = "";
        public string FileNameStart = "";
        public string FileNameContains = "";
        public string FileType = "";
        public string Delimiter = "";
        public int MinNoLines = 0;
        public int MaxNoLines = 0;
        public int LineLength = 0;
        public string Execute = "";
        public string Template = "";

        /// <summary>
        /// Reads the child elements of one entry. The line length may be stored as the grid shows
        /// it, grouped ("1,024").
        /// </summary>
        public void LoadFileProfile(XmlNode entry)
        {
            foreach (XmlNode n in entry.ChildNodes)
            {
                string v = n.InnerText;
                switch (n.Name)
                {
                    case "ProfileName": ProfileName = v; break;
                    case "FileExtension": FileExtension = v.Trim().TrimStart('.'); break;
                    case "FileNameStart": FileNameStart = v; break;
                    case "FileNameContains": FileNameContains = v; break;
                    case "FileType": FileType = v.Trim(); break;
                    case "Delimiter": Delimiter = v; break;
                    case "MinNoLines": MinNoLines = ToInt(v); break;
                    case "MaxNoLines": MaxNoLines = ToInt(v); break;
                    case "LineLength": LineLength = ToInt(v); break;
                    case "Execute": Execute = v; break;
                    case "Template": Template = v; break;
                }
            }
        }

        static int ToInt(string v)
        {
            int n;
            v = v.Trim();
            if (int.TryParse(v, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out n))
                return n;
            if (int.TryParse(v, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out n))
                return n;
            return 0;
        }
    }
}

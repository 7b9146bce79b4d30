/*
 * Stores the last chosen search type and round-trips it through an XML file with XmlSerializer.
 * Reading falls back to a default instance when the file is missing or when opening or parsing
 * throws, so callers get an object back rather than an exception. Writing removes any existing
 * file, creates the parent folder if needed and reports any failure as false. The parameterless
 * overloads use a fixed file name in an application folder under the user's local application
 * data.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace BriviZo
{
    [Serializable()]
    public class Prefs
    {
        private string _lastWordComboType = "";

        public Prefs()
        {
        }
        public string LastWordComboType
        {
            get { return _lastWordComboType; }
            set { _lastWordComboType = value; }
        }
        /// <summary>
        /// Any exception while opening or deserializing, such as malformed XML, is swallowed and
        /// yields defaults.
        /// </summary>
        public static Prefs GetSavedPrefs(string fname)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Prefs));

            if (!File.Exists(fname))
            {
                return new Prefs();
            }

            try
            {
                Prefs prefs = null;
                using (StreamReader sr = File.OpenText(fname))
                {
                    prefs = (Prefs)xs.Deserialize(sr);
                    sr.Close();
                }

                return prefs;
            }
            catch
            {
                return new Prefs();
            }
        }
        public static Prefs GetLocalSavedPrefs()
        {
            return GetSavedPrefs(Prefs.GetLocalPrefsFilename());
        }

        private static string GetLocalPrefsFilename()
        {
            string myLocalPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData).ToString();
            char dirSep = System.IO.Path.DirectorySeparatorChar;
            // The application folder name is joined by hand with the separator, and Path.Combine
            // then adds the file name, giving LocalApplicationData, then the application folder,
            // then jk_prefs.xml.
            string retVal = System.IO.Path.Combine(myLocalPath
                + dirSep + AppInfo.appNameNoSpaces, "jk_prefs.xml");

            return retVal;
        }

        public bool SaveToDisk(string fname)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Prefs));

            try
            {
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }
                // Creating the folder first lets the first save succeed where the application
                // folder does not yet exist.
                if (!Directory.Exists(Directory.GetParent(fname).ToString()))
                {
                    Directory.CreateDirectory(Directory.GetParent(fname).ToString());
                }

                using (StreamWriter sw = File.CreateText(fname))
                {
                    xs.Serialize(sw, this);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool SaveToDisk()
        {
            string fname = GetLocalPrefsFilename();

            return SaveToDisk(fname);
        }
    }
}

using System;
using System.Windows.Forms;

namespace BriviZo
{
	public class AppInfo
	{
        public static string appName = "Jumble Key";
        public static string appNameNoSpaces = "JumbleKey";
        public static int majorVersion = 2;
        public static int minorVersion = 0;
        public static int revisionVersion = 4;
        public static string beta ="";
        public static string purchaseUrl = "https://www.SRS1Software.com";
        public static int appConst = 7;
        public static string company = "MINENOR Softtware, LLC";
        public static string HelpFileName = "Jk.chm";

        public AppInfo()
		{
		}

        public static string getAppVerString()
        {
            // Minor and revision are joined with no separator, so 2, 0 and 4 give "2.04".
            string s = majorVersion.ToString() + "." + minorVersion.ToString() + revisionVersion.ToString();
            // Only a non-empty beta tag is added, after a space.
            if (beta.Length > 0)
                s = s + " " + beta;
            return s;
        }

        public static string getCopyright()
        {
            // The year is read from the local date on each call.
            return "Copyright © " + DateTime.Today.Year.ToString() + " MINENOR Software, LLC.  All Right Reserved.";
        }

        
    }
}

/*
 * Checks that the NetSpell assembly and the en-US dictionary file sit beside the executable before
 * any form is shown, because the search model loads the dictionary from that folder. The first
 * missing file produces an error box naming its full path, and the program exits without opening
 * the window. When both files are present, visual styles are enabled and the main word-find form
 * runs the message loop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NetSpell.SpellChecker;
using System.Collections.Generic;

namespace BriviZo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            List<string> lstNeededFiles = new List<string>();
            lstNeededFiles.Add("NetSpell.SpellChecker.dll");
            lstNeededFiles.Add("en-US.dic");

            foreach(string fileName in lstNeededFiles)
            {
                string fullFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName);
                if (!File.Exists(fullFileName))
                {
                    string caption = "File Missing";
                    MessageBox.Show("The following file is missing:\r\n\r\n" + fullFileName
                        + "\r\n\r\nThis file should be located in the same directory as the Jumble Key.exe file.  Please run the Jumble Key installer again to restore this file.",
                        caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmWordFind());
        }


    }
}

/*
 * Checks that the search type survives a restart, both through the default per-user file that the
 * controller reads and through an explicit path. The first test keeps the user's own preferences
 * file and puts it back afterwards.
 */
using System;
using System.IO;
using BriviZo;
using Xunit;

namespace JumbleKey.Tests
{
    public class PrefsTests
    {
        /// <summary>
        /// The file that SaveToDisk with no argument and LoadPrefs are expected to use.
        /// </summary>
        private static readonly string LocalPrefsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JumbleKey", "jk_prefs.xml");

        [Fact]
        public void LastTypeIsPickedAgainOnTheNextStart()
        {
            // Null means no file existed, so the finally block deletes the file instead of writing
            // it back.
            string kept = File.Exists(LocalPrefsFile) ? File.ReadAllText(LocalPrefsFile) : null;
            try
            {
                WordFinderModel model = new WordFinderModel();
                new WordComboController(model).SetWordComboType("Crossword");
                Prefs prefs = new Prefs();
                prefs.LastWordComboType = model.WordComboType;
                Assert.True(prefs.SaveToDisk());

                WordFinderModel nextModel = new WordFinderModel();
                new WordComboController(nextModel).LoadPrefs();
                Assert.Equal("Crossword", nextModel.WordComboType);

                // With the file gone, LoadPrefs must fall back to "Word Jumble", the first maker.
                File.Delete(LocalPrefsFile);
                new WordComboController(nextModel).LoadPrefs();
                Assert.Equal("Word Jumble", nextModel.WordComboType);
            }
            finally
            {
                if (kept == null)
                    File.Delete(LocalPrefsFile);
                else
                    File.WriteAllText(LocalPrefsFile, kept);
            }
        }

        [Fact]
        public void MissingOrUnreadableFileGivesDefaultsAndSavedFileReadsBack()
        {
            // A random name in the temp folder, which does not exist yet.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(folder, "jk_prefs.xml");
            try
            {
                // A missing file gives an empty type, not an exception.
                Assert.Equal("", Prefs.GetSavedPrefs(file).LastWordComboType);

                Prefs prefs = new Prefs();
                prefs.LastWordComboType = "Crossword";
                // The folder was never created, so this passes only if SaveToDisk creates it.
                Assert.True(prefs.SaveToDisk(file));
                Assert.Equal("Crossword", Prefs.GetSavedPrefs(file).LastWordComboType);

                // Content that is not XML also gives the defaults rather than an error.
                File.WriteAllText(file, "not xml");
                Assert.Equal("", Prefs.GetSavedPrefs(file).LastWordComboType);
            }
            finally
            {
                // Deletes the folder and everything in it.
                Directory.Delete(folder, true);
            }
        }
    }
}

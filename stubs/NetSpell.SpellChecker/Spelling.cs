// Stand-in for the NetSpell.SpellChecker spelling library, which no package registry here serves.
// It holds only the members that Jumble Key calls and hands the checking on to
// WeCantSpell.Hunspell, with the Hunspell dictionary that Dictionary.DictionaryFile names.
using System;
using WeCantSpell.Hunspell;

namespace NetSpell.SpellChecker
{
    public class SpellingDictionary
    {
        public string DictionaryFile = string.Empty;
    }

    public class Spelling
    {
        private WordList _wordList;
        private string _loadedFile;

        public bool ShowDialog = true;
        public bool AlertComplete = true;
        public string Text = string.Empty;
        public SpellingDictionary Dictionary = new SpellingDictionary();

        /// <summary>
        /// Returns true when Text holds a word that the dictionary does not know. The dictionary is
        /// read on first use (the .aff beside the .dic); one that cannot be read throws.
        /// </summary>
        public bool SpellCheck()
        {
            if (_wordList == null || _loadedFile != Dictionary.DictionaryFile)
            {
                _wordList = WordList.CreateFromFiles(Dictionary.DictionaryFile);
                _loadedFile = Dictionary.DictionaryFile;
            }
            foreach (string word in Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!_wordList.Check(word))
                    return true;
            }
            return false;
        }
    }
}

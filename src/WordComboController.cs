/*
 * Sits between the form and the search model. It owns the list of available combination makers,
 * turns a type name into the matching maker, and forwards pattern checks, start requests and
 * cancel requests to the model. Every call that reaches the model needs the model to be set first,
 * either by the second constructor or by SetModel; the parameterless constructor leaves it null.
 * Results come back through the model's events, not through these methods.
 */
using System;
using System.Collections.Generic;

namespace BriviZo
{
    public class WordComboController
    {
        protected List<WordComboMakerBase> _lstWordComboMakers = new List<WordComboMakerBase>();
        private WordFinderModel _wfModel;

        public WordComboController()
        {
            FillWordComboMakerList();
        }
        public WordComboController(WordFinderModel wfm)
        {
            FillWordComboMakerList();
            _wfModel = wfm;
        }
        public List<WordComboMakerBase> WordComboMakers
        {
            get { return _lstWordComboMakers; }
        }
        /// <summary>
        /// Order matters: the jumble maker is first, so it becomes the default when no saved type
        /// matches.
        /// </summary>
        protected void FillWordComboMakerList()
        {
            WordComboMakerWordJumble wj = new WordComboMakerWordJumble();
            _lstWordComboMakers.Add(wj);

            WordComboMakerCrossword cw = new WordComboMakerCrossword();
            _lstWordComboMakers.Add(cw);
        }
        /// <summary>
        /// The comparison is exact and case-sensitive. If two makers shared a name the later one
        /// would win, and an unknown name gives null.
        /// </summary>
        protected WordComboMakerBase GetWordComboMaker(string name)
        {
            WordComboMakerBase retVal = null;

            foreach (WordComboMakerBase wcm in _lstWordComboMakers)
            {
                if (String.Compare(wcm.WordFindTypeName, name) == 0)
                    retVal = wcm;
            }

            return retVal;
        }
        public void SetWordComboType(string wcType)
        {
            WordComboMakerBase wcm = GetWordComboMaker(wcType);
            // Unknown names are ignored, leaving the current type unchanged.
            if (wcm == null) return;

            _wfModel.SetWordComboType(wcm);
        }
        /// <summary>
        /// A saved type is matched without regard to case, then applied under the maker's own
        /// name. Any failure is swallowed, so startup never stops on bad preferences.
        /// </summary>
        public void LoadPrefs()
        {
            try
            {
                Prefs prefs = Prefs.GetLocalSavedPrefs();
                if (prefs != null)
                {
                    // A saved value of zero or one character is treated as no preference.
                    if (prefs.LastWordComboType.Length > 1)
                    {
                        string type = prefs.LastWordComboType;
                        foreach (WordComboMakerBase wcm in _lstWordComboMakers)
                        {
                            if (String.Compare(wcm.WordFindTypeName, type, true) == 0)
                            {
                                this.SetWordComboType(wcm.WordFindTypeName);
                                return;
                            }
                        }
                    }
                }
                SetWordComboType(_lstWordComboMakers[0].WordFindTypeName);
            }
            catch
            { }
        }
        public void SetModel(WordFinderModel model)
        {
            _wfModel = model;
        }
        public void ProposePatternToProcess(string pattern)
        {
            _wfModel.CheckPatternForProcessing(pattern);
        }
        /// <summary>
        /// The type is passed along so the model can drop a start request made for a type that is
        /// no longer selected.
        /// </summary>
        public void ConfirmedStartProcessing(string pattern, string wfType)
        {
            _wfModel.StartProcessing(pattern, wfType);
        }
        public void CancelProcessing()
        {
            _wfModel.CancelProcessingNow();
        }
    }
}

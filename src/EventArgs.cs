/*
 * Event payloads raised by the search model. The base class copies the selected maker's type name,
 * description and pattern description, plus the pattern when one is given. The derived classes add
 * a pattern-check result and message, a progress fraction, or a completion result with the words
 * found. Fields are public and mutable, and the model fills several of them after construction.
 */
using System;
using System.Collections.Generic;

namespace BriviZo
{
    public class WordFindEventArgsBase : System.EventArgs
    {
        public string WordFindType = string.Empty;
        public string WordFindDesc = string.Empty;
        public string WordFindPatternDesc = string.Empty;
        public string WordFindPattern = string.Empty;


        public WordFindEventArgsBase()
        {
        }
        public WordFindEventArgsBase(WordComboMakerBase wcm, string pattern)
        {
            WordFindType = wcm.WordFindTypeName;
            WordFindDesc = wcm.WordFindTypeDesc;
            WordFindPatternDesc = wcm.WordFindPatternDesc;
            WordFindPattern = pattern;
        }
        public WordFindEventArgsBase(WordComboMakerBase wcm)
        {
            WordFindType = wcm.WordFindTypeName;
            WordFindDesc = wcm.WordFindTypeDesc;
            WordFindPatternDesc = wcm.WordFindPatternDesc;
            WordFindPattern = string.Empty;
        }
    }
    public class WordFindPatternRequestEventArgs : WordFindEventArgsBase
    {
        public PatternRequestResult PatternReqResult;
        public string PatternRequestMsg;
        public WordFindPatternRequestEventArgs()
        {
        }
    }
    public class WordFindPatternCalcProgressEventArgs : WordFindEventArgsBase
    {
        /// <summary>
        /// The model sets this to its progress step divided by 100, so 0.17 means 17 percent.
        /// </summary>
        public double Progress;
        public WordFindPatternCalcProgressEventArgs()
        {
        }
    }
    public class WordFindCalculationCompletionEventArgs : WordFindEventArgsBase
    {
        public PatternCompleteResult Result;
        public string ErrorDesc = string.Empty;
        /// <summary>
        /// The model assigns its own results list here, replacing this empty default.
        /// </summary>
        public List<string> WordsFound = new List<string>();

        public WordFindCalculationCompletionEventArgs()
        {
        }
    }
}

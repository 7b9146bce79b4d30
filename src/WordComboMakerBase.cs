/*
 * Defines the common shape of a combination maker: a pattern is validated and stored, then the
 * maker is enumerated to yield each candidate string for that pattern. The position in the
 * sequence lives in fields, starting at -1 before the first candidate. The maker is therefore its
 * own cursor, and each enumeration continues from where the last one stopped. SetSourceWord both
 * validates and rewinds, and it raises WordFindPatternSet with the outcome. The event-args classes
 * that follow carry progress, completion and pattern-set data.
 */
using System;
using System.Collections.Generic;

namespace BriviZo
{
    public abstract class WordComboMakerBase : IEnumerable<string>
    {
        public event EventHandler<EventArgsWordFindPatternSet> WordFindPatternSet;

        /// <summary>
        /// -1 means nothing has been yielded yet; enumerators increment before yielding, so the
        /// first candidate has index 0.
        /// </summary>
        protected long _curComboIndex = -1;
        protected long _numCombos;
        protected string _origPattern = string.Empty;
        protected string _warningMsg = "";
        protected string _errorMsg = "";
        protected string _okMsg = "";
        protected string _wordFindTypeName = string.Empty;
        protected string _wordFindTypeDesc = string.Empty;
        protected string _wordFindPatternDesc = string.Empty;

        /// <summary>
        /// SetDescStrings is a virtual call made from the base constructor, so it runs before any
        /// derived constructor body; derived field initializers have already run by then.
        /// </summary>
        public WordComboMakerBase()
        {
            SetDescStrings();
        }
        public string WarningMsg
        {
            get { return _warningMsg; }
        }
        public string ErrorMsg
        {
            get { return _errorMsg; }
        }
        public string OkMsg
        {
            get { return _okMsg; }
        }
        public long NumberOfCombos
        {
            get { return _numCombos; }
        }
        public string WordFindTypeName
        {
            get { return _wordFindTypeName; }
        }
        public string WordFindTypeDesc
        {
            get { return _wordFindTypeDesc; }
        }
        public string WordFindPatternDesc
        {
            get { return _wordFindPatternDesc; }
        }
        public bool IsPatternSet
        {
            get { return !string.IsNullOrEmpty(_origPattern); }
        }

        public void ResetIterator()
        {
            _curComboIndex = -1;

            ResetCustomIteratorDetails();
        }
        /// <summary>
        /// Error results carry ErrorMsg, while Ok and Warning both carry OkMsg, which the args
        /// class files under OkMsg or WarningMsg according to the result. The rewind runs after the
        /// event and on failure too, so a rejected pattern still resets the position of whatever
        /// pattern was kept.
        /// </summary>
        public PatternRequestResult SetSourceWord(string candidate)
        {
            PatternRequestResult retVal = SetCustomPattern(candidate);
            EventArgsWordFindPatternSet ea = null;
            if (retVal == PatternRequestResult.Error)
            {
                ea = new EventArgsWordFindPatternSet(retVal, ErrorMsg);
            }
            else
            {
                ea = new EventArgsWordFindPatternSet(retVal, OkMsg);
            }
            if (WordFindPatternSet != null) WordFindPatternSet(this, ea);
            
            ResetIterator();

            return retVal;
        }

        protected abstract void ResetCustomIteratorDetails();
        protected abstract PatternRequestResult SetCustomPattern(string candidate);
        protected abstract void SetDescStrings();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return null;
        }
        public abstract IEnumerator<string> GetEnumerator();
    }
    public class EventArgsProgress : EventArgs
    {
        public double Progress;

        public EventArgsProgress(double progress)
        {
            Progress = progress;
        }
    }
    public class EventArgsFinished : EventArgs
    {
        public bool IsCompletedOk;
        public string ErrMsg = string.Empty;
        public List<string> Results = new List<string>();

        public EventArgsFinished(bool isCompletedOk, string errMsg, List<string> results)
        {
            IsCompletedOk = isCompletedOk;
            ErrMsg = errMsg;
            Results = results;
        }
    }
    public class EventArgsWordFindPatternSet : EventArgs
    {
        public PatternRequestResult Result = PatternRequestResult.Error;
        public string ErrMsg = string.Empty;
        public string WarningMsg = string.Empty;
        public string OkMsg = string.Empty;

        /// <summary>
        /// Only the field matching the result receives the message; the other two stay empty.
        /// </summary>
        public EventArgsWordFindPatternSet(PatternRequestResult res, string msg)
        {
            Result = res;
            switch (Result)
            {
                case PatternRequestResult.Ok:
                    {
                        OkMsg = msg;
                        break;
                    }
                case PatternRequestResult.Warning:
                    {
                        WarningMsg = msg;
                        break;
                    }
                case PatternRequestResult.Error:
                    {
                        ErrMsg = msg;
                        break;
                    }
            }
        }
    }
}

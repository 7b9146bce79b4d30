/*
 * Runs a word search. It holds the selected maker and validates patterns through it; on a
 * confirmed start it walks each candidate on a background thread and keeps the ones the NetSpell
 * checker accepts. Callers learn of type changes, pattern checks, the start, progress and
 * completion only through events. Progress and completion events are raised on the worker thread.
 * A maker must be selected with SetWordComboType before patterns are checked or processing starts.
 * Cancellation is a flag the worker polls before each candidate.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Threading;
using NetSpell.SpellChecker;
using System.IO;
using System.Windows.Forms;

namespace BriviZo
{
    public enum PatternRequestResult { Ok = 1, Warning = 0, Error = -1 };
    public enum PatternCompleteResult { CompletedOk = 1, Cancelled = 0, Error = -1};

    public class WordFinderModel
    {
        private List<string> _wordsFound = new List<string>();
        private WordComboMakerBase _wordCombo = null;
        private Thread _thread = null;
        private Spelling spelling = null;
        private bool _cancelNow = false;
        /// <summary>
        /// Progress is reported at 100 precomputed iteration counts; these two fields track the
        /// next count to watch and which step it belongs to.
        /// </summary>
        private long _nextProgIterVal = 0;
        private int _nextProgIndexVal = 0;
        private long[] _progIndeces = new long[100];

        public event EventHandler<WordFindEventArgsBase> WordFindTypeSetEvent;
        public event EventHandler<WordFindPatternRequestEventArgs> WordFindPatternRequestEvent;
        public event EventHandler<WordFindEventArgsBase> WordFindProcessStartedEvent;
        public event EventHandler<WordFindPatternCalcProgressEventArgs> WordFindCalculationProgressEvent;
        public event EventHandler<WordFindCalculationCompletionEventArgs> WordFindCalculationCompletionEvent;

        public WordFinderModel()
        {
            // No dialog or completion alert is shown, so checks run silently; the dictionary is
            // read from the file that Program verifies beside the executable.
            spelling = new Spelling();
            spelling.ShowDialog = false;
            spelling.AlertComplete = false;

            string dicFilename = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "en-US.dic");
            spelling.Dictionary.DictionaryFile = dicFilename;
        }

        public List<string> WordsFound
        {
            get { return _wordsFound; }
        }
        public string WordComboType
        {
            get
            {
                if (_wordCombo == null) return null;
                else return _wordCombo.WordFindTypeName;
            }
        }
        public string WordComboDesc
        {
            get
            {
                if (_wordCombo == null) return string.Empty;
                else return _wordCombo.WordFindTypeDesc;
            }
        }

        public void SetWordComboType(WordComboMakerBase wcm)
        {
            _wordCombo = wcm;
            WordFindEventArgsBase e = new WordFindEventArgsBase(wcm);
            if (WordFindTypeSetEvent != null) WordFindTypeSetEvent(this, e);
        }

        /// <summary>
        /// Validating through SetSourceWord also stores the pattern and rewinds the maker, so a
        /// later StartProcessing finds it ready. Ok takes the maker's OkMsg, while Warning and
        /// Error both take ErrorMsg. The pattern description field is not filled and keeps its
        /// empty default.
        /// </summary>
        public void CheckPatternForProcessing(string pattern)
        {
            PatternRequestResult requestRes
                = _wordCombo.SetSourceWord(pattern);

            WordFindPatternRequestEventArgs e = new WordFindPatternRequestEventArgs();
            e.PatternReqResult = requestRes;
            e.WordFindPattern = pattern;
            e.WordFindType = _wordCombo.WordFindTypeName;
            e.WordFindDesc = _wordCombo.WordFindTypeDesc;
            if (requestRes == PatternRequestResult.Ok)
            {
                e.PatternRequestMsg = _wordCombo.OkMsg;
            }
            else
            {
                e.PatternRequestMsg = _wordCombo.ErrorMsg;
            }

            if (this.WordFindPatternRequestEvent != null) this.WordFindPatternRequestEvent(this, e);
        }
        
        public void StartProcessing(string pattern, string wfType)
        {
            //check that wfType is same (probably not if user quickly switched
            //      this.WordComboType while scanning non-stop in BG)
            if (String.Compare(_wordCombo.WordFindTypeName, wfType) != 0) return;

            //check for pattern to have been set already (by a previous call to
            //      this.CheckPatternForProcessing)
            if (!_wordCombo.IsPatternSet)
            {
                if (_wordCombo.SetSourceWord(pattern) == PatternRequestResult.Error) return;
            }

            //ok to start iterating through - start in background thread,
            //  report progress via event;  when complete, fire completion event
            _thread = null;

            // By here the maker holds a pattern: either one stored earlier, in which case the
            // pattern argument went unused, or this one if it passed validation.
            WordFindEventArgsBase e = new WordFindEventArgsBase(_wordCombo);
            if (WordFindProcessStartedEvent != null) WordFindProcessStartedEvent(this, e);

            _thread = new Thread(new ThreadStart(this.StartProcessing));
            // A background thread, so a search still running does not keep the program open.
            _thread.IsBackground = true;
            _thread.CurrentCulture = new CultureInfo("en-US");
            // Cleared before the thread starts, so a cancel from an earlier run cannot stop this
            // one at its first candidate.
            _cancelNow = false;
            _thread.Start();
        }

        private void StartProcessing()
        {
            // The same list instance is handed out by WordsFound and in every completion event, so
            // clearing it here also empties any list a listener kept from the last run.
            _wordsFound.Clear();

            SetUpProgressIndeces(_wordCombo.NumberOfCombos);
            long iter = 0;
            // Candidates come from the maker's stored cursor, so the run picks up from wherever
            // the last SetSourceWord or ResetIterator left it.
            foreach (string candidateWord in _wordCombo)
            {
                //quit if cancelled
                if (_cancelNow)
                {
                    WordFindCalculationCompletionEventArgs cancelledArgs = new WordFindCalculationCompletionEventArgs();
                    cancelledArgs.Result = PatternCompleteResult.Cancelled;
                    cancelledArgs.WordFindDesc = _wordCombo.WordFindTypeDesc;
                    cancelledArgs.WordFindPattern = string.Empty;
                    cancelledArgs.WordFindType = _wordCombo.WordFindTypeName;
                    cancelledArgs.WordsFound = _wordsFound;
                    if (WordFindCalculationCompletionEvent != null) WordFindCalculationCompletionEvent(this, cancelledArgs);
                    return;
                }

                try
                {
                    spelling.Text = candidateWord;
                    bool wordFound = spelling.SpellCheck();
                    // A candidate is kept when SpellCheck returns false, meaning the checker
                    // reported no misspelling. Contains drops the repeats that jumbles with
                    // repeated letters produce.
                    if (!wordFound)
                    {
                        if (!_wordsFound.Contains(candidateWord))
                        {
                            _wordsFound.Add(candidateWord);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any checker exception ends the run with an Error result, the partial list
                    // and the exception message.
                    WordFindCalculationCompletionEventArgs errorArgs = new WordFindCalculationCompletionEventArgs();
                    errorArgs.Result = PatternCompleteResult.Error;
                    errorArgs.WordFindDesc = _wordCombo.WordFindTypeDesc;
                    errorArgs.WordFindPattern = string.Empty;
                    errorArgs.WordFindType = _wordCombo.WordFindTypeName;
                    errorArgs.WordsFound = _wordsFound;
                    errorArgs.ErrorDesc = "Error reported by dictionary: " + ex.Message;
                    if (WordFindCalculationCompletionEvent != null) WordFindCalculationCompletionEvent(this, errorArgs);
                    return;
                }

                //update progress indicator
                if (iter == _nextProgIterVal)
                {
                    // Reports step/100, then skips every step whose count has already been
                    // reached, stopping at step 99. With 6 candidates the counts are 0 for steps
                    // 0-16, 1 for 17-33, 2 for 34-49, 3 for 50-66, 4 for 67-83 and 5 for 84-99.
                    // Iterations 0 to 5 therefore report 0, 0.17, 0.34, 0.50, 0.67 and 0.84.
                    WordFindPatternCalcProgressEventArgs progressArgs = new WordFindPatternCalcProgressEventArgs();
                    progressArgs.Progress = _nextProgIndexVal / 100.0;
                    progressArgs.WordFindDesc = _wordCombo.WordFindTypeDesc;
                    progressArgs.WordFindType = _wordCombo.WordFindTypeName;
                    progressArgs.WordFindPattern = string.Empty;
                    if (WordFindCalculationProgressEvent != null) WordFindCalculationProgressEvent(this, progressArgs);
                    while (_nextProgIndexVal < 99 && _nextProgIterVal <= iter)
                    {
                        _nextProgIndexVal++;
                        _nextProgIterVal = _progIndeces[_nextProgIndexVal];
                    }
                }

                iter++;
            } //end foreach

            //normal completion
            WordFindCalculationCompletionEventArgs completedArgs = new WordFindCalculationCompletionEventArgs();
            completedArgs.Result = PatternCompleteResult.CompletedOk;
            completedArgs.WordFindDesc = _wordCombo.WordFindTypeDesc;
            completedArgs.WordFindPattern = string.Empty;
            completedArgs.WordFindType = _wordCombo.WordFindTypeName;
            completedArgs.WordsFound = _wordsFound;
            if (WordFindCalculationCompletionEvent != null) WordFindCalculationCompletionEvent(this, completedArgs);
        }
        /// <summary>
        /// Step i maps to truncate(i/100 * N); for 676 candidates, step 1 is 6 and step 2 is 13.
        /// </summary>
        private void SetUpProgressIndeces(long numTotalIterations)
        {
            _progIndeces = new long[100];
            _nextProgIterVal = 0;
            _nextProgIndexVal = 0;
            for (int i = 0; i < 100; i++)
            {
                _progIndeces[i] = Convert.ToInt64(Math.Truncate(i / 100.0 * numTotalIterations));
            }
        }

        /// <summary>
        /// Only sets the flag; the worker notices it before its next candidate, so the current
        /// spell check finishes first.
        /// </summary>
        public void CancelProcessingNow()
        {
            _cancelNow = true;
        }
    }
}

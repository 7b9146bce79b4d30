/*
 * Drives the controller and model through their events with no window. The Search helper records
 * the pattern answer, each progress report and the completion, and it uses events to wait for the
 * worker. The tests cover found words, cancelling, progress values, a type switched before
 * confirming, error and count messages, and the candidates each maker lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BriviZo;
using Xunit;

namespace JumbleKey.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// A real model with a controller over it and the stand-in dictionary, joined as FrmWordFind
        /// joins them; an Ok answer is confirmed as the window's OK button does.
        /// </summary>
        private class Search
        {
            public readonly WordFinderModel Model = new WordFinderModel();
            public readonly WordComboController Controller;
            /// <summary>
            /// Filled on the worker thread and read only after Done is set, when no more reports
            /// arrive.
            /// </summary>
            public readonly List<double> Progress = new List<double>();
            /// <summary>
            /// Set by the first progress report, so a test can act while the worker is still
            /// running.
            /// </summary>
            public readonly ManualResetEvent Running = new ManualResetEvent(false);
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            /// <summary>
            /// False lets a test inspect the answer without starting a search.
            /// </summary>
            public bool Confirm = true;
            public bool Started;
            public bool WorkerIsBackground;
            /// <summary>
            /// Tests read this straight after ProposePatternToProcess returns, so the request event
            /// must be raised within that call.
            /// </summary>
            public WordFindPatternRequestEventArgs Answer;
            public PatternCompleteResult Result;
            public List<string> Words;

            public Search(string type)
            {
                Controller = new WordComboController(Model);
                Model.WordFindPatternRequestEvent += (s, e) =>
                {
                    Answer = e;
                    if (Confirm && e.PatternReqResult == PatternRequestResult.Ok)
                        Controller.ConfirmedStartProcessing(e.WordFindPattern, e.WordFindType);
                };
                Model.WordFindProcessStartedEvent += (s, e) => Started = true;
                Model.WordFindCalculationProgressEvent += (s, e) =>
                {
                    // Recorded inside the handler, which runs on the worker thread.
                    WorkerIsBackground = Thread.CurrentThread.IsBackground;
                    Progress.Add(e.Progress);
                    Running.Set();
                };
                Model.WordFindCalculationCompletionEvent += (s, e) =>
                {
                    Result = e.Result;
                    Words = new List<string>(e.WordsFound);
                    Done.Set();
                };
                // The type is set only after every handler is attached.
                Controller.SetWordComboType(type);
            }

            public void Run(string pattern)
            {
                Controller.ProposePatternToProcess(pattern);
                // The timeout turns a hung search into a failed test instead of a stalled run.
                Assert.True(Done.WaitOne(TimeSpan.FromSeconds(60)), "The search did not complete.");
            }
        }

        [Fact]
        public void WordJumbleFindsTheRealOrderings()
        {
            Search search = new Search("Word Jumble");
            // "tca" has 3! = 6 orderings. Only dictionary words come back, so the input ordering
            // itself is absent.
            search.Run("tca");

            Assert.Equal(PatternCompleteResult.CompletedOk, search.Result);
            Assert.Contains("act", search.Words);
            Assert.Contains("cat", search.Words);
            Assert.DoesNotContain("tca", search.Words);

            // Confirmed with no pattern proposed first, the search sets the pattern itself.
            Search direct = new Search("Word Jumble");
            direct.Controller.ConfirmedStartProcessing("tca", "Word Jumble");
            Assert.True(direct.Done.WaitOne(TimeSpan.FromSeconds(60)), "The search did not complete.");
            Assert.Contains("cat", direct.Words);
        }

        [Fact]
        public void CrosswordFindsEachFilledWordOnce()
        {
            Search search = new Search("Crossword");
            // The single dash stands for any of 26 letters, so 26 candidates are checked.
            search.Run("c-t");

            Assert.Equal(PatternCompleteResult.CompletedOk, search.Result);
            // The first set is the superset: each word found must be cat, cot or cut.
            Assert.Subset(new HashSet<string>(search.Words), new HashSet<string> { "cat", "cot", "cut" });
            // A word found more than once would make the list longer than its distinct count.
            Assert.Equal(search.Words.Distinct().Count(), search.Words.Count);
        }

        [Fact]
        public void CancelStopsALongSearch()
        {
            Search search = new Search("Crossword");
            // Five unknowns give 26^5 = 11,881,376 candidates, enough to still be running when the
            // cancel arrives.
            search.Controller.ProposePatternToProcess("-----");
            Assert.True(search.Running.WaitOne(TimeSpan.FromSeconds(30)), "The search did not start.");
            // A search left running must not keep the program open once its window is gone.
            Assert.True(search.WorkerIsBackground);
            // Called from the test thread while the worker runs, and completion is still reported
            // with Cancelled.
            search.Controller.CancelProcessing();

            Assert.True(search.Done.WaitOne(TimeSpan.FromSeconds(30)), "The search did not stop.");
            Assert.Equal(PatternCompleteResult.Cancelled, search.Result);
        }

        [Fact]
        public void ProgressRisesAndStaysBelowOne()
        {
            Search search = new Search("Word Jumble");
            // "abcde" gives 5! = 120 orderings, enough for more than 50 reports.
            search.Run("abcde");

            // The first report is exactly 0 and the last stays below 1.0, so a finished bar comes
            // only from the completion handler.
            Assert.Equal(0.0, search.Progress.First());
            Assert.True(search.Progress.Count > 50);
            for (int i = 1; i < search.Progress.Count; i++)
                Assert.True(search.Progress[i] > search.Progress[i - 1]);
            Assert.True(search.Progress.Last() < 1.0);
        }

        [Fact]
        public void SearchUnderATypeSwitchedAwayFromIsDropped()
        {
            Search search = new Search("Word Jumble");
            search.Confirm = false;
            search.Controller.ProposePatternToProcess("tca");
            // The type changes after the answer but before confirming, so the confirmation still
            // names "Word Jumble".
            search.Controller.SetWordComboType("Crossword");
            search.Controller.ConfirmedStartProcessing(search.Answer.WordFindPattern, search.Answer.WordFindType);

            Assert.False(search.Started);
            // Waits half a second to show that no completion ever arrives.
            Assert.False(search.Done.WaitOne(TimeSpan.FromMilliseconds(500)));
        }

        /// <summary>
        /// StartsWith lets the messages carry more text after the part that is checked.
        /// </summary>
        [Theory]
        [InlineData("Word Jumble", "", "No pattern entered")]
        [InlineData("Word Jumble", "tc4", "Invalid characters entered.  Enter only letters.")]
        [InlineData("Crossword", "", "No pattern entered")]
        [InlineData("Crossword", "c t-", "Invalid characters entered.  Enter known letters")]
        [InlineData("Crossword", "cat", "No 'unkown' letters were entered.")]
        public void BadPatternIsAnsweredWithAnError(string type, string pattern, string message)
        {
            Search search = new Search(type);
            search.Confirm = false;
            search.Controller.ProposePatternToProcess(pattern);

            Assert.Equal(PatternRequestResult.Error, search.Answer.PatternReqResult);
            Assert.StartsWith(message, search.Answer.PatternRequestMsg);
        }

        /// <summary>
        /// "tca" gives 3! = 6 orderings; "c-t" has one unknown, giving 26 fills.
        /// </summary>
        [Theory]
        [InlineData("Word Jumble", "tca", 6)]
        [InlineData("Crossword", "c-t", 26)]
        public void GoodPatternIsAnsweredWithItsCount(string type, string pattern, int combinations)
        {
            Search search = new Search(type);
            search.Confirm = false;
            search.Controller.ProposePatternToProcess(pattern);

            Assert.Equal(PatternRequestResult.Ok, search.Answer.PatternReqResult);
            Assert.Contains("Combinations to check: " + combinations, search.Answer.PatternRequestMsg);
        }

        [Fact]
        public void WordJumbleMakesEveryOrderingOnce()
        {
            // Index 0 is the jumble maker, matching the order in the search-type list; a maker
            // enumerates its candidates as strings.
            WordComboMakerBase maker = new WordComboController().WordComboMakers[0];
            maker.SetSourceWord("abcd");
            List<string> candidates = maker.ToList();

            // Four letters give 4! = 24 orderings, and the source word comes first.
            Assert.Equal(24, candidates.Count);
            Assert.Equal("abcd", candidates[0]);
            Assert.Equal(24, candidates.Distinct().Count());
            // Each candidate, sorted, equals "abcd", so each uses exactly the source letters.
            Assert.All(candidates, c => Assert.Equal("abcd", new string(c.OrderBy(l => l).ToArray())));
        }

        [Fact]
        public void CrosswordMakesEveryFillOnce()
        {
            WordComboMakerBase maker = new WordComboController().WordComboMakers[1];
            // Two unknowns give 26 * 26 = 676 fills. They run from "axa" to "zxz", and the known x
            // stays in place.
            maker.SetSourceWord("-x-");
            List<string> candidates = maker.ToList();

            Assert.Equal(26 * 26, candidates.Count);
            Assert.Equal("axa", candidates.First());
            Assert.Equal("zxz", candidates.Last());
            Assert.Equal(26 * 26, candidates.Distinct().Count());
        }
    }
}

/*
 * Generates crossword candidates by filling each dash in a pattern with every lowercase letter in
 * turn, keeping the known letters where they stand. SetCustomPattern validates the pattern,
 * records where the dashes are and computes 26 to the power of their count. The enumerator then
 * builds one candidate per step from an array of letter choices, one per dash, that advances like
 * an odometer. Known letters keep the case in which they were entered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BriviZo
{
    public class WordComboMakerCrossword : WordComboMakerBase
    {
        /// <summary>
        /// Indexed by the values in _curBlankFills, so 0 gives 'a' and 25 gives 'z'; _nLetters must
        /// equal this array's length.
        /// </summary>
        private string[] _letters = new string[] {  "a", "b", "c", "d", "e","f","g","h","i",
                                                "j","k","l","m","n","o","p","q","r","s",
                                                "t","u","v","w","x","y","z" };
        private int _nLetters = 26;
        private int _numBlanks;
        private int[] _blankIndeces;
        private int[] _curBlankFills;

        public WordComboMakerCrossword() : base()
        {
        }

        /// <summary>
        /// The first dash moves fastest. It steps to the next letter, and only when it is at 'z'
        /// does the next dash advance, while the lower dashes go back to 'a'. For z--e the fills go
        /// [0,0] zaae, [1,0] zbae, and so on to [25,0] zzae, then [0,1] zabe. Returns false once
        /// every dash is at 'z'.
        /// </summary>
        private bool IncrementCurBlankFills()
        {
            //return false if no incrementing needed

            if (_curComboIndex >= _numCombos) return false;

            for (int seedIndex = 0; seedIndex < _numBlanks; seedIndex++)
            {
                if (_curBlankFills[seedIndex] < (_nLetters - 1))
                {
                    _curBlankFills[seedIndex]++;
                    for (int resetIndex = seedIndex - 1; resetIndex > -1; resetIndex--)
                    {
                        _curBlankFills[resetIndex] = 0;
                    }
                    return true;
                }
            }

            return false;
        }

        private string GetCurCandidate()
        {
            // Removing and inserting one character at a time keeps the string length, so later
            // dash indices stay valid.
            StringBuilder retVal = new StringBuilder(_origPattern);
            for (int i = 0; i < _numBlanks; i++)
            {
                retVal.Remove(_blankIndeces[i], 1);
                retVal.Insert(_blankIndeces[i],
                    _letters[_curBlankFills[i]]);
            }
            return retVal.ToString();
        }

        protected override PatternRequestResult SetCustomPattern(string candidate)
        {
            if (String.IsNullOrEmpty(candidate))
            {
                _errorMsg = "No pattern entered (was blank).";
                return PatternRequestResult.Error;
            }

            string illegalChars = "[^a-zA-Z/-]+";
            if (Regex.IsMatch(candidate, illegalChars))
            {
                _errorMsg = "Invalid characters entered.  Enter known letters, and '-' for unknown letters.  " + "\r\n" + "\r\n"
                    + "For example, to find a four letter word that begins with 'z' and ends with 'e', you would enter z--e";
                
                return PatternRequestResult.Error;
            }

            if (!candidate.Contains("-"))
            {
                _errorMsg = "No 'unkown' letters were entered.  The Crossword search looks for valid words by filling in the unknown letters in your letter pattern.  Your letter pattern did not contain any unknown letters.  " + "\r\n" + "\r\n"
                    + "For example, to find a four letter word that begins with 'z' and ends with 'e', you would enter z--e.  The 'z--e' letter pattern contains two unkown letters (represented by the two dashes).  Jumble Key searches for what valid words could be constructed by substituting in letters at these positions.";
                return PatternRequestResult.Error;
            }

            // The three checks above return before anything is stored, so those refusals leave the
            // previous pattern in place.
            _origPattern = candidate;
            _numBlanks = 0;
            List<int> tmp = new List<int>();
            // Records each dash position in order; for z--e this gives indices 1 and 2 and a blank
            // count of 2.
            for (int i = 0; i < _origPattern.Length; i++)
            {
                if (String.Compare(_origPattern[i].ToString(), "-") == 0)
                {
                    _numBlanks++;
                    tmp.Add(i);
                }
            }
            _blankIndeces = tmp.ToArray();
            _curBlankFills = new int[_numBlanks];
            for (int i = 0; i < _numBlanks; i++)
            {
                _curBlankFills[i] = 0;
            }

            // Math.Pow works in double. From 14 blanks up, the count is beyond the range of long,
            // and the pattern is refused. Example: z--e gives 26^2 = 676.
            try
            {
                _numCombos = Convert.ToInt64(Math.Pow(_nLetters, _numBlanks));
            }
            catch (OverflowException)
            {
                _errorMsg = "Too many unknown letters were entered.  Enter at most 13 dashes.";
                return PatternRequestResult.Error;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("Letter pattern for Crossword: '");
            sb.Append(_origPattern + "'");
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(String.Format("Blank letters to fill: {0}", _numBlanks));
            sb.AppendLine();
            sb.AppendLine(String.Format("Combinations to check: {0}", _numCombos));
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("Click 'OK' to start searching for words...");
            _okMsg = sb.ToString();

            return PatternRequestResult.Ok;
        }

        protected override void SetDescStrings()
        {
            _wordFindTypeName = "Crossword";

            StringBuilder sb = new StringBuilder();
            sb.Append("Returns all valid words that can be made by filling in ");
            sb.Append("the unknown letters for the crossword pattern ");
            sb.Append("that you enter.");
            _wordFindTypeDesc = sb.ToString();

            StringBuilder sb2 = new StringBuilder();
            sb2.Append("Your crossword pattern should contain all known letters");
            sb2.Append(" and a dash (-) for each unkown letter.  ");
            sb2.Append("For example, for a three letter word that begins with 'c' ");
            sb2.Append("and ends in 't', you would enter c-t.");
            _wordFindPatternDesc = sb2.ToString();
        }

        /// <summary>
        /// Sets every dash back to 'a' so the next enumeration starts again from the first
        /// candidate.
        /// </summary>
        protected override void ResetCustomIteratorDetails()
        {
            _curComboIndex = -1;
            _curBlankFills = new int[_numBlanks];
            for (int i = 0; i < _numBlanks; i++)
            {
                _curBlankFills[i] = 0;
            }
        }

        /// <summary>
        /// Yields exactly _numCombos candidates over a run that starts from a rewound index.
        /// Because the index is a field, a second enumeration without ResetIterator yields nothing.
        /// The fills advance after each yield, so the caller sees the current candidate before the
        /// next one is prepared.
        /// </summary>
        public override IEnumerator<string> GetEnumerator()
        {
            while (_curComboIndex < (_numCombos - 1))
            {
                _curComboIndex++;
                yield return GetCurCandidate();

                IncrementCurBlankFills();
            }
        }
    }
}

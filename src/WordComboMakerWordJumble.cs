/*
 * Generates every ordering of the entered letters. Each ordering is encoded as a row of shift
 * counts, one per position except the last. The enumerator rebuilds an index permutation from the
 * identity by rotating suffixes by those counts, reads the letters through it, and then advances
 * the counts as a mixed-radix counter. The total is n factorial, and repeated letters give
 * repeated candidates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BriviZo
{
    public class WordComboMakerWordJumble : WordComboMakerBase
    {
        private string[] _ltrs;
        private int _nLtrs;
        /// <summary>
        /// Shift i ranges from 0 to n-1-i, so the number of settings is n times n-1 down to 2,
        /// which is n factorial.
        /// </summary>
        private int[] _curLtrShifts;
        private int[] _tmpIndeces;
        private int[] _jumbledIndeces;

        public WordComboMakerWordJumble()
            : base()
        {
        }
        /// <summary>
        /// The rightmost counted position changes fastest. When it is at its maximum, the nearest
        /// position to its left that can still grow increments, and those to its right reset to 0.
        /// For three letters the rows run [0,0], [0,1], [1,0], [1,1], [2,0], [2,1].
        /// </summary>
        private bool IncrementShifts()
        {
            //return false if no incrementing needed
            bool retVal = false;
            int maxShift = 0;
            for (int i = _nLtrs - 2; i > -1; i--) //ignore far-right shift (always 0)
            {
                maxShift = _nLtrs - 1 - i;
                if (_curLtrShifts[i] < maxShift)
                {
                    _curLtrShifts[i]++;
                    for (int j = i + 1; j < _nLtrs - 1; j++)//ignore far-right shift (always 0)
                    {
                        _curLtrShifts[j] = 0;
                    }
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }
        /// <summary>
        /// Rotates the positions from start onward to the left by shift, wrapping within that
        /// suffix. Because shift is below the suffix length, one subtraction brings any index back
        /// into range. With three letters, start 0 and shift 1, [0,1,2] becomes [1,2,0].
        /// </summary>
        private void ImplementSingleShift(int start, int shift)
        {
            if (shift == 0) return;

            int shiftIndex = 0;

            int shiftRemainder = _nLtrs - start;

            //copy the current indices so they can be rotated
            for (int i = start; i < _nLtrs; i++)
            {
                _tmpIndeces[i] = _jumbledIndeces[i];
            }

            //rotate the indices from start onward by shift, wrapping around
            for (int i = start; i < _nLtrs; i++)
            {
                shiftIndex = i + shift;
                if (shiftIndex > _nLtrs - 1)
                {
                    shiftIndex -= shiftRemainder;
                }
                _jumbledIndeces[i] = _tmpIndeces[shiftIndex];
            }
        }
        /// <summary>
        /// Starts from the identity each time and applies the shortest suffix first. For tca with
        /// shifts [1,1]: [0,1,2], then the suffix from position 1 gives [0,2,1], then the whole
        /// array gives [2,1,0], which reads act.
        /// </summary>
        private void ImplementShifts()
        {
            for (int i = 0; i < _nLtrs; i++)
            {
                _jumbledIndeces[i] = i;
            }
            for (int i = _nLtrs - 2; i > -1; i--)
            {
                ImplementSingleShift(i, _curLtrShifts[i]);
            }
        }
        private string GetCurWordCandidate()
        {
            StringBuilder retVal = new StringBuilder();
            for (int i = 0; i < _nLtrs; i++)
            {
                retVal.Append(_ltrs[_jumbledIndeces[i]]);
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

            string illegalChars = "[^a-zA-Z]+";
            if (Regex.IsMatch(candidate, illegalChars))
            {
                _errorMsg = "Invalid characters entered.  Enter only letters.";
                return PatternRequestResult.Error;
            }

            _origPattern = candidate;
            _nLtrs = _origPattern.Length;
            _ltrs = new string[_nLtrs];
            for (int i = 0; i < _nLtrs; i++)
            {
                _ltrs[i] = _origPattern.Substring(i, 1);
            }

            _jumbledIndeces = new int[_nLtrs];
            // One shift fewer than letters, since rotating a one-letter suffix changes nothing.
            _curLtrShifts = new int[_nLtrs - 1];
            _tmpIndeces = new int[_nLtrs];

            for (int i = 0; i < (_nLtrs - 1); i++)
            {
                _curLtrShifts[i] = 0;
            }

            // Computes n factorial; tca gives 3*2*1 = 6.
            _numCombos = _nLtrs;
            for (int i = _nLtrs - 1; i > 0; i--)
            {
                _numCombos *= i;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("Letters for Word Jumble: '");
            sb.Append(_origPattern + "'");
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(String.Format("Number of letters: {0}", _nLtrs));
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

            _wordFindTypeName = "Word Jumble";

            StringBuilder sb = new StringBuilder();
            sb.Append("Returns all valid words that can be made by re-ordering the jumbled letters that you enter.");
            _wordFindTypeDesc = sb.ToString();

            StringBuilder sb2 = new StringBuilder();
            sb2.Append("Enter the jumbled letters without ");
            sb2.Append("any spaces, commas, etc.  For example, to find the words that could be made from ");
            sb2.Append("the three letters 't', 'c', and 'a', you would just enter tca.");
            _wordFindPatternDesc = sb2.ToString();
        }

        protected override void ResetCustomIteratorDetails()
        {
            _curComboIndex = -1;
            // Skipped until a pattern has been accepted, since there are no letters to size the
            // array by.
            if (_nLtrs > 0)
            {
                _curLtrShifts = new int[_nLtrs];

                for (int i = 0; i < _nLtrs; i++)
                {
                    _curLtrShifts[i] = 0;
                }
            }
        }

        /// <summary>
        /// Each step yields the candidate for the current shifts and then advances them. The index
        /// lives in a field, so ResetIterator must run before enumerating again.
        /// </summary>
        public override IEnumerator<string> GetEnumerator()
        {
            while (_curComboIndex < (_numCombos - 1))
            {
                _curComboIndex++;
                ImplementShifts();
                yield return GetCurWordCandidate();

                IncrementShifts();
            }
        }
    }
}

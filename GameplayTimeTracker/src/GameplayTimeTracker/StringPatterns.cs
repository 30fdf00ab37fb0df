using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GamePlayTimeTracker
{
    #region Pattern Element
    /// <summary>
    /// One piece of a parsed pattern. A String holds literal text in Value. AnyChars stands for
    /// '*'. FixedChars stands for a run of '?' whose count is Length.
    /// </summary>
    internal class PatternElement
    {
        public string Value;
        public PatternElementType Type;
        public int Length;

        public PatternElement(string ElementValue, PatternElementType ElementType, int ElementLength)
        {
            this.Value = ElementValue;
            this.Type = ElementType;
            this.Length = ElementLength;
        }

        /// <summary>
        /// Rebuilds the pattern text for this element. For example, FixedChars with Length 3 gives
        /// "???".
        /// </summary>
        public override string ToString()
        {
            switch (Type)
            {
                case PatternElementType.AnyChars:
                    return "*";
                case PatternElementType.FixedChars:
                    return new string('?', Length);
                default:
                    return Value;
            }
        }

    }
    #endregion

    /// <summary>
    /// Class to match a string with a particular pattern
    /// </summary>
    public static class StringPatterns
    {
        #region Private Methods

        /// <summary>
        /// Returns the index of next string pattern element in a list
        /// </summary>
        /// <param name="PatternElements"></param>
        /// <returns></returns>
        private static int GetNextStringPatternElement(ref List<PatternElement> PatternElements)
        {
            for (int cnt = 0; cnt < PatternElements.Count; cnt++)
            {
                if (PatternElements[cnt].Type == PatternElementType.String)
                    return cnt;
            }

            // Returns -1 when the list holds no literal String element.
            return -1;
        }

        /// <summary>
        /// Return the number of fixed chars preceding the given element
        /// </summary>
        /// <param name="PatternElements">List of PatternElement</param>
        /// <param name="ElementIndex">Array index within PatternElements</param>
        /// <returns></returns>
        private static int GetRequiredPrecedingFixedCharsCount(ref List<PatternElement> PatternElements, int ElementIndex)
        {
            int Fixed = 0;

            // Only elements strictly before ElementIndex are counted; the element at ElementIndex
            // itself is excluded.
            for ( int cnt = 0; cnt < ElementIndex; cnt++ )
            {
                if( PatternElements[cnt].Type == PatternElementType.FixedChars )
                    Fixed += PatternElements[cnt].Length;
            }

            return Fixed;
        }

        /// <summary>
        /// Check if any any chars element is present prior to the given element
        /// </summary>
        /// <param name="PatternElements">List of PatternElement</param>
        /// <param name="ElementIndex">Array index within PatternElements</param>
        /// <returns></returns>
        private static bool PrecedingAnyChars(ref List<PatternElement> PatternElements, int ElementIndex)
        {
            for (int cnt = 0; cnt < ElementIndex; cnt++)
            {
                if (PatternElements[cnt].Type == PatternElementType.AnyChars)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the number of fixed chars in the list
        /// </summary>
        /// <param name="PatternElements"></param>
        /// <returns></returns>
        private static int GetRequiredFixedCharsCount(ref List<PatternElement> PatternElements)
        {
            int Fixed = 0;

            for (int cnt = 0; cnt < PatternElements.Count; cnt++)
            {
                if (PatternElements[cnt].Type == PatternElementType.FixedChars)
                    Fixed += PatternElements[cnt].Length;
            }

            return Fixed;
        }

        /// <summary>
        /// Check if there is atleast one any chars element in the list
        /// </summary>
        /// <param name="PatternElements"></param>
        /// <returns></returns>
        private static bool AnyChars(ref List<PatternElement> PatternElements)
        {
            for (int cnt = 0; cnt < PatternElements.Count; cnt++)
            {
                if (PatternElements[cnt].Type == PatternElementType.AnyChars)
                    return true;
            }

            return false;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Case-insensitive wildcard match of the whole of Data. '*' matches any run, including an
        /// empty one, '?' matches exactly one character, and everything else is literal. A null
        /// argument throws from ToLower. An empty pattern becomes "^$" and matches only empty data.
        /// Example: "Game*.ex?" becomes "^game.*\.ex.$".
        /// </summary>
        public static bool MatchStringWithPattern(string Data, string Pattern)
        {
            // Lowercasing both sides is what makes the match case-insensitive. ToLower uses the
            // current culture.
            Data = Data.ToLower();
            Pattern = Pattern.ToLower();

            List<PatternElement> OriginalPatternElements = new List<PatternElement>();

            bool InAnyChars = false;
            bool InFixedChars = false;
            int LastLimiter = 0;
            int FixedCharsLength = 0;

            PatternElement OriginalPattern;

            // split the pattern string into list of pattern elements
            for (int cnt = 0; cnt < Pattern.Length; cnt++)
            {
                switch (Pattern[cnt])
                {
                    // if it an any chars marker (*)
                    case '*':

                        // push any fixed chars element in the list
                        if (InFixedChars)
                        {
                            OriginalPattern = new PatternElement(null, PatternElementType.FixedChars, FixedCharsLength);
                            OriginalPatternElements.Add(OriginalPattern);

                            InFixedChars = false;
                            FixedCharsLength = 0;
                        }

                        // push the string pattern element in the list

                        if (InAnyChars == false)
                        {
                            // Inside a run of consecutive '*' only the first adds an AnyChars
                            // element, so "**" yields one.
                            if (cnt - LastLimiter > 0)
                            {
                                OriginalPattern = new PatternElement(Pattern.Substring(LastLimiter, cnt - LastLimiter), PatternElementType.String, cnt - LastLimiter);
                                OriginalPatternElements.Add(OriginalPattern);
                            }

                            // push the any chars pattern element in the list
                            OriginalPattern = new PatternElement(null, PatternElementType.AnyChars, 0);
                            OriginalPatternElements.Add(OriginalPattern);
                        }

                        InAnyChars = true;
                        LastLimiter = cnt + 1;
                        break;

                    // if it is an any single char element (?)
                    case '?':

                        // push the string pattern element in the list

                        if (InFixedChars == false)
                        {
                            // Literal text before a '?' run is pushed only at the run's start.
                            // Later '?' in the run find cnt equal to LastLimiter anyway.
                            if (cnt - LastLimiter > 0)
                            {
                                OriginalPattern = new PatternElement(Pattern.Substring(LastLimiter, cnt - LastLimiter), PatternElementType.String, cnt - LastLimiter);
                                OriginalPatternElements.Add(OriginalPattern);
                            }
                        }

                        InFixedChars = true;
                        InAnyChars = false;
                        FixedCharsLength++;
                        LastLimiter = cnt + 1;
                        break;

                    // Literal characters push nothing here; they are cut out later as a substring
                    // starting at LastLimiter. This branch only closes a pending '?' run, so the
                    // FixedChars element lands before the text that follows it.
                    default:

                        // push any fixed chars element in the list
                        if (InFixedChars)
                        {
                            OriginalPattern = new PatternElement(null, PatternElementType.FixedChars, FixedCharsLength);
                            OriginalPatternElements.Add(OriginalPattern);

                            InFixedChars = false;
                            FixedCharsLength = 0;
                        }

                        InAnyChars = false;
                        break;
                }
            }

            // At most one of this block and the next adds anything. A pending '?' run means the
            // pattern ended with '?', which leaves LastLimiter at the end and no trailing literal.
            if (Pattern.Length - LastLimiter > 0)
            {
                OriginalPattern = new PatternElement(Pattern.Substring(LastLimiter, Pattern.Length - LastLimiter), PatternElementType.String, Pattern.Length - LastLimiter);
                OriginalPatternElements.Add(OriginalPattern);
            }

            // push any fixed chars element in the list
            if (InFixedChars)
            {
                OriginalPattern = new PatternElement(null, PatternElementType.FixedChars, FixedCharsLength);
                OriginalPatternElements.Add(OriginalPattern);
            }

            // create an optimized list of pattern elements
            List<PatternElement> OptimizedPatternElements = new List<PatternElement>();
            
            // Second pass merges the wildcards found between literals. '?' counts are summed and
            // any number of '*' collapse to one. For example, "*?*?x" parses as Any, Fixed 1, Any,
            // Fixed 1, "x" and becomes Fixed 2, Any, "x", which gives "^...*x$".
            InAnyChars = false;
            InFixedChars = false;
            FixedCharsLength = 0;

            foreach (PatternElement Pattern_Element in OriginalPatternElements)
            {
                OriginalPattern = Pattern_Element;

                switch (OriginalPattern.Type)
                {
                    case PatternElementType.String:

                        // push any fixed chars element in the list
						if(InFixedChars)
						{
							// Fixed characters are emitted before the AnyChars element. The order
							// does not change what matches, because a fixed-length run and ".*"
							// commute.
							OptimizedPatternElements.Add(new PatternElement(null, PatternElementType.FixedChars, FixedCharsLength));
						}

						// push any anychars element in the list
						if(InAnyChars)
						{
							OptimizedPatternElements.Add(new PatternElement(null, PatternElementType.AnyChars, 0));
						}

						// push the original element in the list
						OptimizedPatternElements.Add(OriginalPattern);

						InAnyChars = false;
						InFixedChars = false;
						FixedCharsLength = 0;
                        break;

					case PatternElementType.AnyChars:
						InAnyChars = true;
						break;

					case PatternElementType.FixedChars:
						InFixedChars = true;
						FixedCharsLength += OriginalPattern.Length;
						break;
                }
            }

            // push any fixed chars element in the list
			if(InFixedChars)
			{
				OptimizedPatternElements.Add(new PatternElement(null, PatternElementType.FixedChars, FixedCharsLength));
			}

			// push any anychars element in the list
			if(InAnyChars)
			{
				OptimizedPatternElements.Add(new PatternElement(null, PatternElementType.AnyChars, 0));
			}

            // Anchored at both ends, so the pattern must cover all of Data, not just a part.
            string Regex = "^";

            // create regex for all the elements

            foreach (PatternElement Pattern_Element in OptimizedPatternElements)
            {
                OriginalPattern = Pattern_Element;

                switch (OriginalPattern.Type)
                {
                    case PatternElementType.String:
                        // Escaping makes regex metacharacters in the literal text, such as '.',
                        // match themselves.
                        Regex += System.Text.RegularExpressions.Regex.Escape(OriginalPattern.Value);
                        break;

                    case PatternElementType.AnyChars:
                        Regex += ".*";
                        break;

                    case PatternElementType.FixedChars:
                        // A '?' run of length N becomes N dots. '.' does not match '\n', so
                        // neither '?' nor '*' matches a newline.
                        Regex += new string('.', OriginalPattern.Length);
                        break;
                }
            }

            Regex += "$";

            // do the actual matching

            return System.Text.RegularExpressions.Regex.IsMatch(Data, Regex);
        }
        #endregion
    
    }
}

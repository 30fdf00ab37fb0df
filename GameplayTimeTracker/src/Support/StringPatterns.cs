/*
 * Decides whether a string matches a wildcard pattern in which '*' stands for any run of
 * characters and '?' for exactly one. Case is ignored by lowercasing both inputs with the current
 * culture. The pattern is first cut into literal, any-chars and fixed-count elements, then a
 * second pass merges neighbouring wildcards. The merged list becomes a regular expression anchored
 * at both ends. Literal parts are escaped, so regex metacharacters in the pattern match
 * themselves; a null argument throws at the ToLower call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Support
{
    internal static class StringPatterns
    {
        public static bool MatchStringWithPattern(String data, String pattern)
        {
            data = data.ToLower();
            pattern = pattern.ToLower();

            List<PatternElement> patternElements = new List<PatternElement>();
            bool anyCharsWildcardNowActive = false;
            bool fixedNumberOfCharsWildcardNowActive = false;
            // Index where the current literal run starts; each wildcard moves it past itself, so
            // the text between two wildcards becomes one String element.
            int stringBeginning = 0;
            int fixedNumberOfChars = 0;

            for (int i = 0; i < pattern.Length; i++)
            {
                switch (pattern[i])
                {
                    // Any pending run of '?' is flushed first; consecutive '*' characters add only
                    // one AnyChars element because the flag stays set between them.
                    case '*':
                        if (fixedNumberOfCharsWildcardNowActive)
                        {
                            patternElements.Add(new PatternElement(null,
                                PatternElementOption.FixedChars, fixedNumberOfChars));
                            fixedNumberOfCharsWildcardNowActive = false;
                            fixedNumberOfChars = 0;
                        }

                        // Add wildcard if earlier wildcard character is not detected
                        if (!anyCharsWildcardNowActive)
                        {
                            // Add current string
                            if (i - stringBeginning > 0)
                            {
                                // Text since the last wildcard, for example ab in the pattern ab*,
                                // is flushed before the wildcard element.
                                patternElements.Add(new PatternElement(pattern.Substring(stringBeginning, i - stringBeginning),
                                    PatternElementOption.String, i - stringBeginning));
                            }

                            patternElements.Add(new PatternElement(null, PatternElementOption.AnyChars, 0));
                        }

                        // Update wildcard information 
                        anyCharsWildcardNowActive = true;
                        stringBeginning = i + 1;
                        break;
                    case '?':
                        // Only the first '?' of a run flushes the preceding literal; later ones
                        // just raise the count, so ??? becomes one FixedChars element of length 3.
                        if (!fixedNumberOfCharsWildcardNowActive)
                        {
                            if (i - stringBeginning > 0)
                            {
                                patternElements.Add(new PatternElement(pattern.Substring(stringBeginning, i - stringBeginning),
                                    PatternElementOption.String, i - stringBeginning));
                            }
                        }

                        // Update wildcard information 
                        fixedNumberOfCharsWildcardNowActive = true;
                        anyCharsWildcardNowActive = false;
                        fixedNumberOfChars++;
                        stringBeginning = i + 1;
                        break;
                    default:
                        // A literal after a '?' run closes that run; the literal's own text is
                        // collected later through stringBeginning.
                        if (fixedNumberOfCharsWildcardNowActive)
                        {
                            patternElements.Add(new PatternElement(null,
                                PatternElementOption.FixedChars, fixedNumberOfChars));
                            fixedNumberOfCharsWildcardNowActive = false;
                            fixedNumberOfChars = 0;
                        }

                        // Reset information about wildcards
                        anyCharsWildcardNowActive = false;
                        break;
                }
            }

            // At most one of this block and the next one runs: if the pattern ends in '?',
            // stringBeginning equals its length and no trailing literal remains.
            if (pattern.Length - stringBeginning > 0)
            {
                patternElements.Add(new PatternElement(pattern.Substring(stringBeginning, pattern.Length - stringBeginning),
                                    PatternElementOption.String, pattern.Length - stringBeginning));
            }

            if (fixedNumberOfCharsWildcardNowActive)
            {
                // Add number of characters for the last of the fixedNumberOfChars type
                patternElements.Add(new PatternElement(null,
                    PatternElementOption.FixedChars, fixedNumberOfChars));
            }

            // Check the patternElements to verify if there are consecutive characters that could be summed up
            List<PatternElement> optimisedPatternElements = new List<PatternElement>();
            anyCharsWildcardNowActive = false;
            fixedNumberOfCharsWildcardNowActive = false;
            fixedNumberOfChars = 0;

            // Wildcards between two literals are held back and emitted once. Trace *?*: the first
            // pass gives AnyChars, FixedChars 1, AnyChars, and this pass reduces that to
            // FixedChars 1 then AnyChars, giving the regex ^..*$.
            foreach (PatternElement currentElement in patternElements)
            {
                switch (currentElement.Option)
                {
                    case PatternElementOption.String:
                        if (fixedNumberOfCharsWildcardNowActive)
                        {
                            // Fixed wildcards are written before the any-chars one; both match
                            // arbitrary characters, so putting the exact count first does not
                            // change what matches. Example: ab*?c becomes ab, FixedChars 1,
                            // AnyChars, c, giving the regex ^ab..*c$.
                            optimisedPatternElements.Add(new PatternElement(null, PatternElementOption.FixedChars, fixedNumberOfChars));
                        }

                        if (anyCharsWildcardNowActive)
                        {
                            optimisedPatternElements.Add(new PatternElement(null, PatternElementOption.AnyChars, 0));
                        }

                        optimisedPatternElements.Add(currentElement);

                        anyCharsWildcardNowActive = false;
                        fixedNumberOfCharsWildcardNowActive = false;
                        fixedNumberOfChars = 0;
                        break;
                    case PatternElementOption.AnyChars:
                        anyCharsWildcardNowActive = true;
                        break;
                    case PatternElementOption.FixedChars:
                        fixedNumberOfCharsWildcardNowActive = true;
                        fixedNumberOfChars += currentElement.Length;
                        break;
                }
            }

            if (fixedNumberOfCharsWildcardNowActive)
            {
                optimisedPatternElements.Add(new PatternElement(null, PatternElementOption.FixedChars, fixedNumberOfChars));
            }

            if (anyCharsWildcardNowActive)
            {
                optimisedPatternElements.Add(new PatternElement(null, PatternElementOption.AnyChars, 0));
            }

            // Create regex pattern
            String regexPattern = "^";

            foreach (PatternElement currentElement in optimisedPatternElements)
            {
                switch (currentElement.Option)
                {
                    case PatternElementOption.String:
                        regexPattern += Regex.Escape(currentElement.Value);
                        break;
                    case PatternElementOption.AnyChars:
                        // Regex '.' does not match a newline by default, so wildcards never span
                        // line breaks in the data.
                        regexPattern += ".*";
                        break;
                    case PatternElementOption.FixedChars:
                        // FixedChars of length 3 becomes ..., exactly three characters.
                        regexPattern += new string('.', currentElement.Length);
                        break;
                }
            }

            // In .NET, $ also matches just before a final newline, so data that ends in one
            // newline still matches.
            regexPattern += "$";

            // Return result
            return Regex.IsMatch(data, regexPattern);
        }

        /// <summary>
        /// One parsed piece of the pattern: Value holds text only for String elements, and Length
        /// is the literal's length, the '?' count, or 0 for AnyChars.
        /// </summary>
        private class PatternElement
        {
            public PatternElement(String value, PatternElementOption option, int length)
            {
                Value = value;
                Option = option;
                Length = length;
            }

            public String Value { get; set; }

            public PatternElementOption Option { get; set; }

            public int Length { get; set; }

            /// <summary>
            /// Rebuilds the pattern text for the element; for example, FixedChars of length 2 gives
            /// ??.
            /// </summary>
            public override String ToString()
            {
                switch (Option)
                {
                    case PatternElementOption.AnyChars:
                        return "*";
                    case PatternElementOption.FixedChars:
                        return new string('?', Length);
                    default:
                        return Value;
                }
            }
        }

        internal enum PatternElementOption { String, AnyChars, FixedChars }
    }
}

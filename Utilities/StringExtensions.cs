/*
 * String extension helpers for case-insensitive comparison, search and replace, capitalization,
 * null-tolerant trimming and truncation. Comparisons use ordinal ignore-case rules. Several
 * helpers treat a null input as an empty string.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities
{

    public static class StringExtensions
    {

        /// <summary>
        /// Source must not be null, since Equals is called on it.
        /// </summary>
        public static bool EqualsIgnoreCase(this string source, string value)
        {
            return source.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        public static string ReplaceIgnoreCase(this string sentence, string oldValue, string newValue)
        {
            if (sentence == null)
                sentence = "";
            // The escaped pattern matches oldValue literally. The doubled "$" keeps newValue
            // literal, so "$1" is inserted as text and not as a group reference. A null sentence
            // yields "".
            return Regex.Replace(sentence, Regex.Escape(oldValue), newValue.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// A null source is searched as "". This gives -1 for a non-empty value.
        /// </summary>
        public static int IndexOfIgnoreCase(this string source, string value)
        {
            if (source == null)
                source = "";
            return source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Goes through IndexOfIgnoreCase, so a null source is treated as "".
        /// </summary>
        public static bool ContainsIgnoreCase(this string source, string value)
        {
            return source.IndexOfIgnoreCase(value) >= 0;
        }


        public static bool EndsWithIgnoreCase(this string source, string value)
        {
            return source.EndsWith(value, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Only a plain space starts a word; tabs and other separators do not. "hello WORLD" gives
        /// "Hello World", or "HELLO WORLD" when LowerCaseTheRest is false. Null or empty input
        /// gives "".
        /// </summary>
        public static string CapitalizeEveryWord(this string sentence, bool LowerCaseTheRest = true)
        {
            if (string.IsNullOrEmpty(sentence)) { return "";}
            var chars = sentence.ToCharArray();

            // first is always Upper cased
            if (chars.Length >= 1)
                chars[0] = char.ToUpper(chars[0]);


            for (var i = 1; i < chars.Length; i++)
            {
                var prevIsWhitespace = chars[i - 1] == ' ';
                if (prevIsWhitespace)
                    chars[i] = char.ToUpper(chars[i]);
                else if (LowerCaseTheRest)
                    chars[i] = char.ToLower(chars[i]);

            }

            return new string(chars);

        }


        /// <summary>
        /// Upper-cases index 0 even when it is not a letter, so "1abc" stays "1abc".
        /// </summary>
        public static string CapitalizeFirstChar(this string source, bool LowerCaseTheRest = true)
        {
            if (string.IsNullOrEmpty(source))
                return "";

            var sb = new StringBuilder(LowerCaseTheRest ? source.ToLower() : source);
            sb[0] = char.ToUpper(sb[0]);
            return sb.ToString();
        }

        /// <summary>
        /// Upper-cases the first letter wherever it is, so "12ab" gives "12Ab". With no letter,
        /// FirstOrDefault returns '\0' and nothing is capitalized.
        /// </summary>
        public static string CapitalizeFirstLetter(this string source, bool LowerCaseTheRest = true)
        {

            if (string.IsNullOrEmpty(source))
                return "";

            var sb = new StringBuilder(LowerCaseTheRest ? source.ToLower() : source);
            var firstLetter = source.FirstOrDefault(char.IsLetter);

            if (char.IsLetter(firstLetter))
            {
                var index = source.IndexOf(firstLetter);
                sb[index] = char.ToUpper(sb[index]);
            }

            return sb.ToString();
        }

        public static string TrimSafe(this string value)
        {
            return value == null ? null : value.Trim();
        }

        /// <summary>
        /// Null or empty input is returned as is. "abcdef" with maxLength 3 gives "abc".
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }





    }
}

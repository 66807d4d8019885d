using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Helpers
{
    public static class StringUtils
    {
        public static bool IsValidEmail(string email)
        {
            if (String.IsNullOrWhiteSpace(email))
                return false;
            // The pattern has lowercase-only ASCII classes and no IgnoreCase option, so addresses
            // with uppercase ASCII letters are rejected unless the caller lowercases them first.
            Regex emailRegex = new Regex(@"^((([a-z]|\d|[!#\$%&'\*\+\-\/=\?\^_`{\|}~]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])+(\.([a-z]|\d|[!#\$%&'\*\+\-\/=\?\^_`{\|}~]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])+)*)|((\x22)((((\x20|\x09)*(\x0d\x0a))?(\x20|\x09)+)?(([\x01-\x08\x0b\x0c\x0e-\x1f\x7f]|\x21|[\x23-\x5b]|[\x5d-\x7e]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])|(\\([\x01-\x09\x0b\x0c\x0d-\x7f]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF]))))*(((\x20|\x09)*(\x0d\x0a))?(\x20|\x09)+)?(\x22)))@((([a-z]|\d|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])|(([a-z]|\d|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])([a-z]|\d|-|\.|_|~|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])*([a-z]|\d|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])))\.)+(([a-z]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])|(([a-z]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])([a-z]|\d|-|\.|_|~|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])*([a-z]|[\u00A0-\uD7FF\uF900-\uFDCF\uFDF0-\uFFEF])))$");

            return emailRegex.IsMatch(email);
        }

        /// <summary>
        /// Divides by 1024 until the value is under 1024 or GB is reached. Example: 1536 gives "1.5
        /// KB", and sizes in terabytes stay in GB. The number is printed unrounded with the current
        /// culture's formatting.
        /// </summary>
        public static string GetHumanReadableFileSizeString(ulong size)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };

            int order = 0;
            double s = size;
            
            while (s >= 1024 && order + 1 < sizes.Length) 
            {
                order++;
                s = s/1024;
            }

            return String.Format("{0} {1}", s, sizes[order]);
        }

        /// <summary>
        /// Transforms a parameter array to a dictionary by the pattern key = value
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static IDictionary<String, String> StringParamsToDictionary(params string[] args)
        {
            var d = new Dictionary<String, String>();

            foreach (var arg in args)
            {
                if (arg.Contains("="))
                {
                    String[] keyValuePair = arg.Split('=');

                    if(keyValuePair.Length == 2)
                        d.Add(keyValuePair[0],keyValuePair[1]);
                }
            }

            return d;
        }

        /// <summary>
        /// Splits a string to an string enumeration that should be human readable.
        /// 
        /// First, the string will be split inside a given maxSubstringLength. 
        /// If a full stop, comma or '!'/'?' is within this defined maximum border,
        /// the string will be split at this position. The separator (period, comma...) won't be removed.
        /// That is, after every substring except the last, the separator that this token ends with will be, just the last substring
        /// will not contain a trailing comma.
        /// If no comma, the max_length-th char is the new border.
        /// Also Whitespaces will be removed at var end.
        /// </summary>
        /// <param name="s">String to split</param>
        /// <param name="maxSubstringLength">Max length of the substring</param>
        /// <param name="splitpattern"></param>
        /// <param name="paginateAfterNSplits"></param>
        /// <returns></returns>
        public static List<String> SplitStringHumanReadable(String s, int maxSubstringLength, String splitpattern = @"\!|\?|\,|\.|\-|\:|\;", int paginateAfterNSplits = -1)
        {
            var result = new List<String>();

            if (String.IsNullOrWhiteSpace(s) || maxSubstringLength < 1) {
                return result;
            }

            string orig = String.Empty;
            orig += s;
            orig = orig.Trim();

            try
            {
                // With pagination on, 10 chars of each chunk are reserved for the "<i/n>: "
                // header, which is kept at most 10 chars below. If the limit is too small to
                // reserve that space, pagination is turned off instead.
                if (0 <= paginateAfterNSplits && maxSubstringLength < orig.Length) {
                    if (maxSubstringLength - 10 > 0) {
                        maxSubstringLength = maxSubstringLength - 10;
                    }
                    else {
                        paginateAfterNSplits = -1;  // No pagination at this point
                    }
                }

                while (orig.Length > maxSubstringLength)
                {
                    string x = orig.Substring(0, maxSubstringLength);                    
                    
                    // Split at the breaking comma
                    int pos = -1;
                    if (!String.IsNullOrEmpty(splitpattern)) {
                        // Searching right to left finds the last separator within the chunk. A
                        // failed match reports Index 0, which falls through to the whitespace
                        // split the same way as a separator at position 0.
                        pos = Regex.Match(x, splitpattern, RegexOptions.RightToLeft).Index;
                    }

                    // Step past the separator so it stays at the end of this chunk. Each chunk is
                    // therefore at most maxSubstringLength chars long.
                    if (pos > 0)
                    {
                        // Split at comma. The last found comma character will be lost if we do not increment this split.
                        pos++;
                    }
                    else
                    {
                        // Check for whitespace
                        pos = x.LastIndexOf(' ');

                        // No usable space either, so the chunk is cut hard at the limit. This also
                        // guarantees that orig shrinks every pass, so the loop ends.
                        if (pos <= 0)
                        {
                            pos = maxSubstringLength;
                        }
                    }

                    x = x.Substring(0, pos);
                    result.Add(x);

                    // Generate the new search space
                    orig = orig.Substring(pos).Trim();
                }

                result.Add(orig);



                // Headers are added only when the text actually produced more chunks than
                // paginateAfterNSplits.
                if(0 <= paginateAfterNSplits && paginateAfterNSplits < result.Count) {
                    // Attach paginated numbers to the string
                    for (int i = 0; i < result.Count; i++) {
                        String pageHeader = "<" + (i + 1).ToString() + "/" + result.Count.ToString() + ">: ";

                        // Headers longer than 10 chars, such as "<10/100>: ", are cut to 7 chars
                        // plus "...: " to keep the reserved width at 10.
                        if (pageHeader.Length > 10)
                        {
                            pageHeader = pageHeader.Substring(0, 7);
                            pageHeader = pageHeader + "...: ";
                        }

                        result[i] = pageHeader + result[i];
                    }
                }

            }catch(Exception e)
            {
                Log.UI.Error(e);

                // Clean list
                result.Clear();

                // Fallback
                while (s.Length > maxSubstringLength)
                {
                    result.Add(s.Substring(0, maxSubstringLength));
                    s = s.Substring(maxSubstringLength);
                }
                result.Add(s);
            }

            return result;
        }

        public static string TrimIfNotNull(this string str)
        {
            return str?.Trim();
        }
    }
}

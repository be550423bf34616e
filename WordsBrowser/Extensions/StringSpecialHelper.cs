using System;
using System.Collections.Generic;
using System.Linq;

namespace WordsBrowser.Extensions
{
    public static class StringSpecialHelper
    {

        /// <summary> Построить коллекцию кортежей по ключу - строковые последовательности 
        /// символов, строка делится по специальным кодам char. Если специальный код совпал
        /// с идущим нормальным - в кортеж выбирается последоватльность специальных кодов
        /// , если нормальный код совпал с идущим специальным - специальный код игнорируется </summary>
        /// <param name="str">string</param>
        /// <param name="specialCharCodes">IEnumerable{int} - коды символов (int)char</param>
        /// <returns>Tuple{bool, string} == Tuple{SpecialDiscern, ValueString}</returns>
        public static IEnumerable<Tuple<bool, string>> GetSpecialDiscernedStrings(
            this string str, IEnumerable<int> specialCharCodes)
        {
            // specDisc tells whether the run being built is made of special chars.
            var specDisc = false;
            string secString = null;
            // Consecutive chars of the same kind form one run; e.g. "ab!!c" with '!' special gives
            // (false,"ab"), (true,"!!"), (false,"c").
            foreach (var c in str.ToCharArray())
            {
                // The char converts to int for the lookup; the set is rescanned per char, so a
                // large list is O(n*m).
                if (specialCharCodes.Contains(c))
                {
                    if (!specDisc)
                    {
                        if (!string.IsNullOrEmpty(secString))
                            yield return new Tuple<bool, string>(specDisc, secString);

                        secString = null;
                        specDisc = true;
                    }

                    // String concatenation per char is quadratic for long runs.
                    secString += c;

                    continue;
                }

                if (specDisc)
                {
                    if (!string.IsNullOrEmpty(secString))
                        yield return new Tuple<bool, string>(specDisc, secString);

                    secString = null;
                    specDisc = false;
                    
                }
                secString += c;
            }

            // Flushes the last run; an empty input yields nothing, and a null str throws.
            if (!string.IsNullOrEmpty(secString))
                yield return new Tuple<bool, string>(specDisc, secString);
        }

        public static string EmptyIfNull(this string str)
        {
            return str ?? string.Empty;
        }
    }
}

using System.Collections.Generic;
using System.Text;

namespace Mellano.ControlModule.Services
{
    /// <summary>
    /// Writes Cyrillic letters of a file name in Latin ones; every other character is kept.
    /// </summary>
    public static class Translit
    {
        private static readonly Dictionary<char, string> letters = new Dictionary<char, string>()
        {
            {'а', "a"}, {'б', "b"}, {'в', "v"}, {'г', "g"}, {'д', "d"}, {'е', "e"}, {'ё', "yo"},
            {'ж', "zh"}, {'з', "z"}, {'и', "i"}, {'й', "y"}, {'к', "k"}, {'л', "l"}, {'м', "m"},
            {'н', "n"}, {'о', "o"}, {'п', "p"}, {'р', "r"}, {'с', "s"}, {'т', "t"}, {'у', "u"},
            {'ф', "f"}, {'х', "kh"}, {'ц', "ts"}, {'ч', "ch"}, {'ш', "sh"}, {'щ', "shch"}, {'ъ', ""},
            {'ы', "y"}, {'ь', ""}, {'э', "e"}, {'ю', "yu"}, {'я', "ya"}
        };

        public static string TranslitFileName(string fileName)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in fileName)
            {
                char lower = char.ToLowerInvariant(c);
                if (letters.TryGetValue(lower, out string latin))
                {
                    // A capital letter keeps its first Latin letter capital, for example "Ж" gives "Zh".
                    result.Append(c != lower && latin.Length > 0 ? char.ToUpperInvariant(latin[0]) + latin.Substring(1) : latin);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}

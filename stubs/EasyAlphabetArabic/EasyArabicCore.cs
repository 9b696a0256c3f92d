// Stand-in for the EasyAlphabetArabic text shaper: puts text into right-to-left display order by
// reversing its characters (the wrapping form does so line by line).
using UnityEngine.UI;

namespace EasyAlphabetArabic
{
    public static class EasyArabicCore
    {
        public static string CorrectString(string text, int numberFormat)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            char[] chars = text.ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }

        public static string CorrectWithLineWrapping(string text, Text textComponent, int numberFormat)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = CorrectString(lines[i], numberFormat);
            }
            return string.Join("\n", lines);
        }
    }
}

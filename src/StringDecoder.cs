/*
 * Static text helpers. DecodeBase64Text turns Base64 into UTF-16 little-endian text, and
 * InvertChars maps each character to 255 minus its low byte. The rest return constants or do
 * nothing.
 */
using System;
using System.Text;

class StringDecoder
{
    internal static void ApplyFlag(bool req)
    {
    }
    internal static string InvertChars(string s)
    {
        string str = "";
        for (int i = 0; i < s.Length; i++)
        {
            // The byte cast keeps only the low 8 bits, so 'A' (65) becomes 190.
            str += (char)(255 - (byte)s[i]);
        }
        return str;
    }
    internal static string DecodeBase64Text(string s)
    {
        // FromBase64String throws FormatException on malformed input.
        byte[] bytes = Convert.FromBase64String(s);
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }

    internal static int ReturnZero()
    {
        return 0;
    }
    internal static object ReturnNull()
    {
        return null;
    }
    internal static void DoNothing()
    {
    }
}

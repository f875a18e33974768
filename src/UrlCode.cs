/*
 * Hex-encodes strings as UTF-8 bytes and decodes plain hex back to text.
 */
using System;
using System.Text;

public class UrlCode
{
    public UrlCode()
    { 
    }

    public static string UrlEncode(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str); //默认是System.Text.Encoding.Default.GetBytes(str)
        for (int i = 0; i < byStr.Length; i++)
        {
            // Encodes every byte, letters included: "A" becomes "%41" and "é" becomes "%c3%a9".
            // ToString gives lowercase hex, and PadLeft makes byte 10 "0a".
            sb.Append(@"%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
        }

        return (sb.ToString());
    }
    public static string UrlEncode2(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str); //默认是System.Text.Encoding.Default.GetBytes(str)
        for (int i = 0; i < byStr.Length; i++)
        {
            // Same as UrlEncode without '%', so "A" gives "41"; UrlDecode reads this form.
            sb.Append(Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
        }

        return (sb.ToString());
    }

    public static string UrlDecode(string str)
    {
        char[] byStr = str.ToCharArray();

         // An odd-length input drops its last character; a '%' or other non-hex character makes
         // byte.Parse throw.
         byte [] returnBytes = new byte[byStr.Length/2];

        int j = 0;

        for (int i = 0; i < returnBytes.Length; i++)
        {
            returnBytes[i] = byte.Parse(byStr[j] + string.Empty + byStr[j + 1],
                   System.Globalization.NumberStyles.HexNumber);
            j += 2;
        }
        return System.Text.Encoding.UTF8.GetString(returnBytes);
    }
}

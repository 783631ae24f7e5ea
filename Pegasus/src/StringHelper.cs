using System;
using System.Text;

internal static class StringHelper
{
    internal static string InvertString(string e)
    {
        string x = "";
        int y;
        for (y = 0; y < e.Length; y++)
        {
            x = x + ((char)(0xff - ((byte)e[y])));
        }
        string @as = x;
        return @as;
    }

    internal static string DecodeBase64(string e)
    {
        byte[] x = Convert.FromBase64String(e);
        string y = Encoding.Unicode.GetString(x, 0, x.Length);
        return y;
    }
}

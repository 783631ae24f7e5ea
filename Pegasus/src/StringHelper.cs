using System;
using System.Text;

internal static class StringHelper
{
    internal static string InvertString(string value)
    {
        string inverted = "";
        int i;
        for (i = 0; i < value.Length; i++)
        {
            inverted = inverted + ((char)(0xff - ((byte)value[i])));
        }
        return inverted;
    }

    internal static string DecodeBase64(string value)
    {
        byte[] bytes = Convert.FromBase64String(value);
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }
}

using System;
using System.Text;

/// <summary>
/// Base64 of UTF-8 text, as the game server's protocol carries requests, replies and names.
/// </summary>
public class Base64Util
{
    public static string Encode(string str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
    }

    //无法解码时返回null
    public static string Decode(string str)
    {
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(str.Trim()));
        }
        catch (FormatException)
        {
            return null;
        }
    }
}

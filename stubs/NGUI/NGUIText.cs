// Stand-in for NGUI's NGUIText: StripSymbols removes [color] and [-] markup from a text.
using System.Text.RegularExpressions;

public static class NGUIText
{
    public static string StripSymbols(string text)
    {
        return text == null ? null : Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-|[bisu]|/[bisu])\]", "");
    }
}

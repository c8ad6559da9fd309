// Stand-in for the project's hidden-string table. The real table and its decoding are not part of
// this repository and are not reproduced: every id gives a placeholder built from the id alone.
internal static class ResourceDecoder
{
    internal static string DecodeString(int id)
    {
        return "s" + id.ToString("x8");
    }
}

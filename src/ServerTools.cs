/*
 * Parsing and formatting helpers. SafeToInt32 gives 0 for null, empty, non-numeric or out-of-range
 * text, and substitute is string.Format.
 */
namespace Server.Tools
{
    public static class LibExt
    {
        public static int SafeToInt32(string str)
        {
            int value;
            return int.TryParse(str, out value) ? value : 0;
        }
    }

    public static class StringUtil
    {
        public static string substitute(string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}

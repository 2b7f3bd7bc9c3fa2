// Stand-in for the maker's helper library DataJuggler.Core.UltimateHelper, which can't be had here:
// only the members that Default.aspx.cs calls, written from its callers.
namespace DataJuggler.Core.UltimateHelper
{
    public static class TextHelper
    {
        /// <summary>
        /// This method returns true when the text is not null or empty
        /// </summary>
        public static bool Exists(string text)
        {
            return !string.IsNullOrEmpty(text);
        }
    }

    public static class NumericHelper
    {
        /// <summary>
        /// This method returns the whole number the text holds, the defaultValue for empty text
        /// and the errorValue for text that is not a whole number
        /// </summary>
        public static int ParseInteger(string text, int defaultValue, int errorValue)
        {
            int value;

            if (!TextHelper.Exists(text))
            {
                return defaultValue;
            }

            return int.TryParse(text, out value) ? value : errorValue;
        }
    }
}

using System.Text.RegularExpressions;

namespace SolneLia.Api.Text
{
    /// <summary>
    /// Cleaning of user text before it is used in SQL or stored for display.
    /// </summary>
    public static class CheckSql
    {
        /// <summary>
        /// Cleans a search keyword that is placed inside a quoted like pattern: removes the single
        /// quote, the statement separator and comment marks, so the text cannot end the quoted string.
        /// </summary>
        public static string Filter(string input)
        {
            if (input == null)
            {
                return "";
            }
            return Regex.Replace(input, @"'|;|--|/\*|\*/", "").Trim();
        }

        /// <summary>
        /// Removes HTML tags and any stray angle bracket from text that is shown as HTML.
        /// </summary>
        public static string NoHTML(string input)
        {
            if (input == null)
            {
                return "";
            }
            return Regex.Replace(input, "<[^>]*>", "").Replace("<", "").Replace(">", "");
        }
    }
}

namespace SolneLia.Api.Text
{
    public static class Content
    {
        /// <summary>
        /// Cuts text to maxLength characters, adding "..." when ellipsis is set and text was cut.
        /// </summary>
        public static string GetContentSummary(string text, int maxLength, bool ellipsis)
        {
            if (text == null || text.Length <= maxLength)
            {
                return text ?? "";
            }
            return text.Substring(0, maxLength) + (ellipsis ? "..." : "");
        }
    }
}

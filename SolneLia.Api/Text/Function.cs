using System;
using System.Text;

namespace SolneLia.Api.Text
{
    public static class Function
    {
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// Time stamp used as an upload file name: yyyyMMddHHmmssfff, plus four random digits when unique.
        /// </summary>
        public static string DateTimeString(bool unique)
        {
            string s = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            if (unique)
            {
                lock (Rnd)
                {
                    s += Rnd.Next(10000).ToString("0000");
                }
            }
            return s;
        }

        /// <summary>
        /// Replaces the characters at the given 0-based positions with mask (e.g. a name shown as "张*三").
        /// </summary>
        public static string GetFormatName(string text, int[] positions, string mask)
        {
            if (text == null)
            {
                return text;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                sb.Append(Array.IndexOf(positions, i) >= 0 ? mask : text[i].ToString());
            }
            return sb.ToString();
        }
    }
}

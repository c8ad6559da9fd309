// Stand-in for the maker's string helpers (ZALTEVAN.Comun.StringExtensionMethods); null gives an empty string.
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace ZALTEVAN.Comun
{
    public static class StringExtensionMethods
    {
        /// <summary>
        /// Plain text as HTML: encoded, each line break as &lt;br /&gt;.
        /// </summary>
        public static string ToHtml(this string text)
        {
            return HtmlEncode(text).Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />");
        }

        public static string HtmlEncode(this string text)
        {
            return HttpUtility.HtmlEncode(text ?? string.Empty);
        }

        public static string ToHtmlDecode(this string html)
        {
            return HttpUtility.HtmlDecode(html ?? string.Empty);
        }

        /// <summary>
        /// MD5 of the text's UTF-8 bytes, in lowercase hex.
        /// </summary>
        public static string GetMD5(this string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}

/*
 * Lets tests drive the product's pages over HTTP. Get and the form posts all end in Send, which
 * stores the final URL, page text and status code in public fields. Post, Upload and PostBack then
 * rebuild the form from that stored page through FormFields, so a page must be fetched before
 * anything is posted. All requests share one cookie container, so a session set up by one call,
 * such as StaffLogin, carries over to later ones, while GetBytes reads through it without
 * replacing the stored page.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SolneLia.Tests
{
    /// <summary>
    /// A browser for the tests: keeps cookies, follows redirects, and posts a page's form back with
    /// the values its fields hold (hidden fields, text boxes, selected options, checked boxes)
    /// plus the ones the test sets.
    /// </summary>
    public class SiteClient
    {
        public const string Office = "http://127.0.0.1:8090/";
        public const string Web = "http://127.0.0.1:8091/";

        /// <summary>
        /// Each client has its own container, so two clients hold separate sessions.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly string root;
        /// <summary>
        /// Address the last page was served from; Post and Upload send the form back to it, and
        /// they fail on null Html if nothing was fetched yet.
        /// </summary>
        public string Url;
        public string Html;

        public SiteClient(string root)
        {
            this.root = root;
        }

        /// <summary>
        /// The login page is fetched first so the post carries its hidden fields and goes back to
        /// its address; the returned client holds the session cookie.
        /// </summary>
        public static SiteClient StaffLogin()
        {
            SiteClient client = new SiteClient(Office);
            client.Get("Login.aspx");
            client.Post("btnLogin", "登录", "txtUserName", "admin", "txtPassword", "admin888");
            return client;
        }

        public string Get(string path)
        {
            // Full URLs are used as given, anything else is joined to the root, so
            // Get("Login.aspx") requests the root followed by Login.aspx.
            return Send(WebRequest.CreateHttp(path.StartsWith("http") ? path : root + path), null, null);
        }

        /// <summary>
        /// Posts the current page's form; names and values alternate, a button's name and text included.
        /// </summary>
        public string Post(params string[] nameValues)
        {
            Dictionary<string, string> fields = FormFields();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                // Values given by the test override what the page holds, and names the page lacks
                // are added; pairs are read two at a time, so an odd-length list throws on the
                // last name.
                fields[nameValues[i]] = nameValues[i + 1];
            }
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in fields)
            {
                body.Append(HttpUtility.UrlEncode(field.Key) + "=" + HttpUtility.UrlEncode(field.Value) + "&");
            }
            return Send(WebRequest.CreateHttp(Url), "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>
        /// Posts the current page's form as multipart data with one file in the given file field.
        /// </summary>
        public string Upload(string fileField, string fileName, byte[] content, params string[] nameValues)
        {
            Dictionary<string, string> fields = FormFields();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields[nameValues[i]] = nameValues[i + 1];
            }
            // A fresh GUID in the boundary keeps it from turning up in field values or file bytes.
            string boundary = "----test" + System.Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (KeyValuePair<string, string> field in fields)
            {
                Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
            }
            // The file part goes last, after every other field, and the closing boundary carries
            // the extra trailing dashes.
            Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            Write(body, "\r\n--" + boundary + "--\r\n");
            return Send(WebRequest.CreateHttp(Url), "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        private static void Write(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Raises a server event as __doPostBack does, e.g. a LinkButton or a grid command.
        /// </summary>
        public string PostBack(string target, string argument, params string[] nameValues)
        {
            // The event fields come first, so later pairs from the caller can still override them.
            List<string> all = new List<string> { "__EVENTTARGET", target, "__EVENTARGUMENT", argument };
            all.AddRange(nameValues);
            return Post(all.ToArray());
        }

        private Dictionary<string, string> FormFields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                // An input with no type attribute counts as a text box.
                string type = Attribute(input.Value, "type") ?? "text";
                string name = Attribute(input.Value, "name");
                // Buttons, image buttons and file inputs are skipped, so only the button the test
                // names is sent; checkboxes and radios count only when their tag contains
                // "checked".
                if (name != null && type != "submit" && type != "button" && type != "image" && type != "file"
                    && ((type != "checkbox" && type != "radio") || input.Value.Contains("checked")))
                {
                    // A checked box with no value sends "on"; values are decoded, so
                    // value="a&amp;b" posts a&b.
                    fields[name] = HttpUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
                }
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                // Leading line breaks are stripped because the markup usually starts the text on
                // the line after the tag.
                fields[area.Groups[1].Value] = HttpUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A select sends its selected option or, failing that, its first option; one with
                // no options is left out.
                Match option = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*>");
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, "<option[^>]*>");
                if (option.Success) fields[select.Groups[1].Value] = HttpUtility.HtmlDecode(Attribute(option.Value, "value"));
            }
            return fields;
        }

        private static string Attribute(string tag, string name)
        {
            // Only double-quoted attributes preceded by whitespace match, so asking for name does
            // not pick up data-name="x".
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>
        /// The bytes of a file in this client's session, such as an image; the current page stays.
        /// </summary>
        public byte[] GetBytes(string path)
        {
            // Url, Html and Status are left unchanged, so a later Post still uses the page that
            // was current.
            MemoryStream bytes = new MemoryStream();
            using (HttpWebResponse response = Response(WebRequest.CreateHttp(root + path), null, null))
            {
                response.GetResponseStream().CopyTo(bytes);
            }
            return bytes.ToArray();
        }

        private string Send(HttpWebRequest request, string contentType, byte[] body)
        {
            using (HttpWebResponse response = Response(request, contentType, body))
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // ResponseUri is the address after any redirects, so a post that redirects leaves
                // Url on the target page.
                Url = response.ResponseUri.ToString();
                Html = reader.ReadToEnd();
                Status = (int)response.StatusCode;
            }
            return Html;
        }

        private HttpWebResponse Response(HttpWebRequest request, string contentType, byte[] body)
        {
            // Attaching the shared container on every request is what carries the session between
            // calls.
            request.CookieContainer = cookies;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            // Error statuses such as 404 or 500 come back as a WebException; returning its
            // response lets tests read the error page and Status, while failures with no response,
            // such as a refused connection, still throw.
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                return (HttpWebResponse)e.Response;
            }
        }

        public int Status;
    }
}

/*
 * Queries a shipment-tracking web gateway for the route of one parcel and turns a JSON reply into
 * HTML or a DataTable. A caller sets the public fields and then calls the JSON or XML query
 * method. Each builds a request body and signs it with encrypt, which takes the MD5 of the body
 * plus the key as lowercase hex and then Base64-encodes it. It then URL-encodes the body and the
 * sign and hands a form-field dictionary to sendPost, which returns the raw response text or an
 * exception message. The static GetContent and GetDT then read the Traces array from a JSON reply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace SolneLia.Office.Express
{
    using String = System.String;
    /// <summary>
    /// Nothing here is stored; each query reads the public fields at call time, so they can be
    /// changed between calls on the same instance.
    /// </summary>
    public class KdNiao
    {
        /// <summary>
        /// Sent unchanged as the EBusinessID form field.
        /// </summary>
        public string AppID;
        /// <summary>
        /// Appended to the request body before hashing when not null; it is never sent as a field
        /// of its own.
        /// </summary>
        public string KeyCode;
        /// <summary>
        /// URL the form is posted to; sendPost also uses it as the Referer header.
        /// </summary>
        public string Gateway;
        /// <summary>
        /// ShipperCode and LogisticCode are placed into the request body as raw text, in JSON or
        /// XML form.
        /// </summary>
        public string ShipperCode;
        public string LogisticCode;
        /// <summary>
        /// Json方式 查询订单物流轨迹
        /// </summary>
        public string getOrderTracesByJson()
        {
            // Single-quoted JSON with an empty OrderCode; the sign is computed over this exact
            // unencoded text, so any change to spacing or quoting changes DataSign.
            string requestData = "{'OrderCode':'" + "" + "','ShipperCode':'" + ShipperCode + "','LogisticCode':'" + LogisticCode + "'}";
            Dictionary<String, String> param = new Dictionary<String, String>();
            // sendPost joins values verbatim, so the body and the sign are URL-encoded here; the
            // sign must be taken before encoding because the hash covers the raw text.
            param.Add("RequestData", HttpUtility.UrlEncode(requestData, Encoding.UTF8));
            param.Add("EBusinessID", AppID);
            // RequestType and DataType are fixed strings; this JSON variant sends DataType 2 while
            // the XML variant sends 1.
            param.Add("RequestType", "1002");
            String dataSign = encrypt(requestData, KeyCode, "UTF-8");
            param.Add("DataSign", HttpUtility.UrlEncode(dataSign, Encoding.UTF8));
            param.Add("DataType", "2");
            string result = sendPost(Gateway, param);
            return result;
        }
        /// <summary>
        ///  Xml方式 查询订单物流轨迹
        /// </summary>
        public string getOrderTracesByXml()
        {
            // Same request as the JSON variant in XML form; signing, encoding and the field set
            // match, and only DataType differs.
            string requestData = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                                 "<Content>" +
                                 "<OrderCode></OrderCode>" +
                                 "<ShipperCode>" + ShipperCode + "</ShipperCode>" +
                                 "<LogisticCode>" + LogisticCode + "</LogisticCode>" +
                                 "</Content>";
            Dictionary<String, String> param = new Dictionary<String, String>();
            param.Add("RequestData", HttpUtility.UrlEncode(requestData, Encoding.UTF8));
            param.Add("EBusinessID", AppID);
            param.Add("RequestType", "1002");
            String dataSign = encrypt(requestData, KeyCode, "UTF-8");
            param.Add("DataSign", HttpUtility.UrlEncode(dataSign, Encoding.UTF8));
            param.Add("DataType", "1");
            string result = sendPost(Gateway, param);
            return result;
        }
        /// <summary>
        /// Post方式提交数据
        /// </summary>
        /// <param name="url">网址</param>
        /// <param name="param">提交的数据</param>
        private string sendPost(string url, Dictionary<string, string> param)
        {
            string result = "";
            StringBuilder postData = new StringBuilder();
            // A null or empty dictionary yields an empty body that is still posted; otherwise
            // pairs are joined as key=value with & in enumeration order, e.g. {A:1, B:2} gives
            // A=1&B=2, with no encoding of keys or values.
            if ((param != null) && (param.Count > 0))
            {
                foreach (KeyValuePair<string, string> p in param)
                {
                    if (postData.Length > 0)
                    {
                        postData.Append("&");
                    }
                    postData.Append(p.Key);
                    postData.Append("=");
                    postData.Append(p.Value);
                }
            }
            // ContentLength is set from this byte count, which must equal what is written to the
            // request stream.
            byte[] byteArray = Encoding.GetEncoding("UTF-8").GetBytes(postData.ToString());
            try
            {
                //创建WebRequest對象
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);
                webReq.ContentType = "application/x-www-form-urlencoded";
                webReq.Referer = url;
                webReq.Accept = "*/*";
                // Timeout is in milliseconds, so 30 seconds.
                webReq.Timeout = 30000;
                webReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729)";
                webReq.Method = "POST";
                webReq.ContentLength = byteArray.Length;
                //Post请求post数据
                Stream reqStream = webReq.GetRequestStream();
                reqStream.Write(byteArray, 0, byteArray.Length);
                reqStream.Flush();
                reqStream.Close();
                // 获取响应内容 
                HttpWebResponse myResp = (HttpWebResponse)webReq.GetResponse();
                Stream stream = myResp.GetResponseStream();
                StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.GetEncoding("UTF-8"));
                result = streamReader.ReadToEnd();
                streamReader.Close();
                stream.Close();
                myResp.Close();
                webReq.Abort();
            }
            catch (System.Exception ex)
            {
                // Any failure, including a timeout or an error status that GetResponse raises as
                // WebException, returns the exception message in place of the response, so callers
                // get a string either way.
                result = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 电商Sign签名生成
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="keyValue">Appkey</param>
        /// <param name="charset">URL的字符编码</param>
        private string encrypt(String content, String keyValue, String charset)
        {
            // A null key hashes the content alone. Example: content C and key K give the Base64 of
            // the 32-character hex MD5 of C+K, which is 44 characters, since 32 bytes need
            // 4*ceil(32/3)=44 Base64 characters.
            if (keyValue != null)
            {
                return base64(MD5(content + keyValue, charset), charset);
            }
            return base64(MD5(content, charset), charset);
        }
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="str">内容</param>
        /// <param name="charset">编码方式</param>
        private string MD5(string str, string charset)
        {
            byte[] buffer = System.Text.Encoding.GetEncoding(charset).GetBytes(str);
            try
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] data = md5.ComputeHash(buffer);
                string ret = "";
                foreach (var c in data)
                {
                    // Pads each byte to two hex digits, e.g. 0x0A gives 0A and then 0a after
                    // lowercasing, so 16 digest bytes always give 32 characters.
                    if (c < 16)
                        ret += "0" + c.ToString("X");
                    else
                        ret += c.ToString("X");
                }
                return ret.ToLower();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// base64编码
        /// </summary>
        /// <param name="str">内容</param>  
        /// <param name="charset">编码方式</param>
        private string base64(String str, String charset)
        {
            // Encodes the text of the hex digest, not the raw hash bytes.
            return Convert.ToBase64String(Encoding.GetEncoding(charset).GetBytes(str));
        }
        public static string GetContent(string content)
        {
            // Parsing happens outside the try, so text that is not valid JSON or not an object,
            // such as an exception message from sendPost, throws to the caller, while a missing or
            // malformed Traces value is swallowed below.
            JObject obj = (JObject)JsonConvert.DeserializeObject(content);
            content = "";
            try
            {
                // Traces is serialized and parsed again as an array; each element becomes one div
                // holding the HTML-encoded AcceptStation followed by AcceptTime in 【】 brackets, so
                // two traces give two divs in array order.
                string strTrace = obj["Traces"].ToString();
                JArray JarProducts = (JArray)JsonConvert.DeserializeObject(strTrace);
                foreach (JObject job in JarProducts)
                {
                    content += "<div class='express'>" + HttpUtility.HtmlEncode(Convert.ToString(job["AcceptStation"])) + "<span>【" + HttpUtility.HtmlEncode(Convert.ToString(job["AcceptTime"])) + "】</span></div>";
                }
            }
            catch { }
            return content;
        }
        /// <summary>
        /// Builds one row per Traces element, Content from AcceptStation and Time from AcceptTime,
        /// in array order; the same parsing and error rules as GetContent apply, so a failure
        /// returns the rows added so far.
        /// </summary>
        public static DataTable GetDT(string content)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Content");
            dt.Columns.Add("Time");
            JObject obj = (JObject)JsonConvert.DeserializeObject(content);
            content = "";
            try
            {
                string strTrace = obj["Traces"].ToString();
                JArray JarProducts = (JArray)JsonConvert.DeserializeObject(strTrace);
                foreach (JObject job in JarProducts)
                {
                    DataRow dr = dt.NewRow();
                    dr["Content"] = job["AcceptStation"];
                    dr["Time"] = job["AcceptTime"];
                    dt.Rows.Add(dr);
                }
            }
            catch { }
            return dt;
        }
    }
}

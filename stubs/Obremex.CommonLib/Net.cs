// Stand-in for the maker's shared library (Obremex.CommonLib.Net): HTTP through HttpWebRequest and
// the default (system) proxy. Only the members this program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Net
{
    /// <summary>
    /// A request object whose headers, referer and cookie mode carry over from call to call.
    /// </summary>
    public class PIWebRequest
    {
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private readonly Dictionary<string, CookieContainer> cookieHeaders = new Dictionary<string, CookieContainer>();

        public PIWebRequest()
        {
            Timeout = 30000;
        }

        /// <summary>In milliseconds.</summary>
        public int Timeout { get; set; }
        /// <summary>True: the user's system proxy settings; false: the program's default proxy.</summary>
        public bool IsUserProxy { get; set; }
        /// <summary>True: the Cookie header is sent as set, and no cookie container is used.</summary>
        public bool IsManualPostCookie { get; set; }
        public string Refer { get; set; }

        public void SetHeaderValue(string name, string value)
        {
            cookieHeaders.Remove(name);
            headers[name] = value;
        }

        /// <summary>
        /// Until the header is set again, it is sent with the container's cookies for each
        /// request's own address.
        /// </summary>
        public void CookieContainer2CookieString(string header, CookieContainer cc)
        {
            headers.Remove(header);
            cookieHeaders[header] = cc;
        }

        public string getStringData(string url, CookieContainer cc, Encoding encoding)
        {
            try
            {
                using (HttpWebResponse response = Send(url, cc))
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                Log.OutputError(url + " " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Tries up to retry more times while the answer is empty.
        /// </summary>
        public string getStringData(string url, CookieContainer cc, string encoding, int retry)
        {
            string result = "";
            for (int i = 0; i <= retry && string.IsNullOrEmpty(result); i++)
            {
                result = getStringData(url, cc, Encoding.GetEncoding(encoding));
            }
            return result;
        }

        public bool Download2File(string url, string filepath, int retry)
        {
            return Download2File(url, filepath, null, retry);
        }

        /// <summary>
        /// Writes the answer's body to filepath; false when every try fails.
        /// </summary>
        public bool Download2File(string url, string filepath, CookieContainer cc, int retry)
        {
            for (int i = 0; i <= retry; i++)
            {
                try
                {
                    using (HttpWebResponse response = Send(url, cc))
                    using (Stream body = response.GetResponseStream())
                    using (FileStream file = System.IO.File.Create(filepath))
                    {
                        body.CopyTo(file);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Log.OutputError(url + " " + ex.Message);
                    if (System.IO.File.Exists(filepath))
                    {
                        System.IO.File.Delete(filepath);
                    }
                }
            }
            return false;
        }

        private HttpWebResponse Send(string url, CookieContainer cc)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = Timeout;
            request.Proxy = IsUserProxy ? WebRequest.GetSystemWebProxy() : WebRequest.DefaultWebProxy;
            if (!string.IsNullOrEmpty(Refer))
            {
                request.Referer = Refer;
            }
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (header.Key != "Cookie" || IsManualPostCookie)
                {
                    request.Headers[header.Key] = header.Value;
                }
            }
            foreach (KeyValuePair<string, CookieContainer> header in cookieHeaders)
            {
                request.Headers[header.Key] = header.Value.GetCookieHeader(request.RequestUri);
            }
            if (cc != null && !IsManualPostCookie)
            {
                request.CookieContainer = cc;
            }
            return (HttpWebResponse)request.GetResponse();
        }
    }

    public static class WebRequestHelper
    {
        /// <summary>
        /// GETs the url's text; encoding "" means UTF-8. "" when the request fails.
        /// </summary>
        public static string getStringDataFromUrl(string url, string encoding, CookieContainer cc, bool allowAutoRedirect)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.AllowAutoRedirect = allowAutoRedirect;
                request.CookieContainer = cc;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(string.IsNullOrEmpty(encoding) ? "UTF-8" : encoding)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                Log.OutputError(url + " " + ex.Message);
                return "";
            }
        }
    }

    public static class Download
    {
        /// <summary>
        /// Downloads url to filepath, with up to retry more tries of timeout seconds each.
        /// </summary>
        public static bool Download2File(string url, string filepath, int retry, int timeout)
        {
            PIWebRequest request = new PIWebRequest();
            request.Timeout = timeout * 1000;
            return request.Download2File(url, filepath, retry);
        }
    }
}

// Stand-in for the QQ / Sina sign-in services: WebLogin.Three.* talk only to a sign-in endpoint on
// this machine, named by appSettings "ThreeLoginUrl" (http://127.0.0.1:8072/: ../three_login.py, started by start.sh).
// A missing setting or a host that is not loopback means no call at all (empty results, no redirect).
// Paths under it: qq/authorize, qq/me, qq/{api}, sina/authorize, sina/access_token,
// sina/get_token_info, sina/users/show.json; replies are JSON objects.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace WebLogin.Three
{
    internal static class ThreeEndpoint
    {
        /// <summary>本机登录端点下的地址，不可用时为null</summary>
        public static string Url(string path, NameValueCollection query)
        {
            Uri baseUri;
            if (!Uri.TryCreate(ConfigurationManager.AppSettings["ThreeLoginUrl"] ?? "", UriKind.Absolute, out baseUri) || !baseUri.IsLoopback)
                return null;
            StringBuilder sb = new StringBuilder(baseUri.ToString().TrimEnd('/') + "/" + path);
            if (query != null)
                for (int i = 0; i < query.Count; i++)
                    sb.Append((i == 0 ? "?" : "&") + query.GetKey(i) + "=" + HttpUtility.UrlEncode(query[i]));
            return sb.ToString();
        }

        public static void Redirect(string path, NameValueCollection query)
        {
            string url = Url(path, query);
            if (url != null)
                HttpContext.Current.Response.Redirect(url);
        }

        /// <summary>GET（post为null）或POST，返回JSON对象的字段</summary>
        public static Dictionary<string, string> Call(string path, NameValueCollection query, NameValueCollection post)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string url = Url(path, query);
            if (url == null)
                return result;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    string text = post == null ? wc.DownloadString(url) : Encoding.UTF8.GetString(wc.UploadValues(url, post));
                    int start = text.IndexOf('{'), end = text.LastIndexOf('}');
                    if (start >= 0 && end > start)
                    {
                        Dictionary<string, object> obj = new JavaScriptSerializer().DeserializeObject(text.Substring(start, end - start + 1)) as Dictionary<string, object>;
                        if (obj != null)
                            foreach (KeyValuePair<string, object> kv in obj)
                                result[kv.Key] = Convert.ToString(kv.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return result;
        }

        public static string Get(Dictionary<string, string> d, string key)
        {
            string value;
            return d.TryGetValue(key, out value) && value != null ? value : "";
        }
    }
}

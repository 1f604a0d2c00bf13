/*
 * Holds three string values, HtmlCode, UrlStart and Url, as a plain carrier: each starts as an
 * empty string, and the setters store whatever they are given, including null, without parsing or
 * checking it.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace Base.Fun
{
    public class Regxp_HtmlLabel
    {
        private string htmlcode = "";
        /// <summary>
        /// 要操作包括 HTML 的字符
        /// </summary>
        public string HtmlCode			
        {
            set{htmlcode=value;}	
            get { return htmlcode; }
        }

        private string urlStart="";
        public string UrlStart
        {
            set{urlStart=value;}	
            get { return urlStart; }
        }
        private string url="";
        public string Url
        {
            set{url=value;}
            get { return url; }

        }
    }
}

// Stand-in for the Windows-only IIS management (IIS metabase/WMI and Windows logon impersonation)
// that Base.IIS.getiisinfo and Base.IIS.imp wrap. This host runs nginx + fastcgi-mono-server, so
// there is no IIS and no Windows logon: the code runs on as the current user (beginIMP succeeds,
// there is nothing to impersonate), no IIS version is found (GetIISVersion returns 0), site lookups
// find nothing and IIS changes are not made.
namespace Base.IIS
{
    public class getiisinfo
    {
        public string webindex = "";
        public string website = "";
        public string webstate = "";
        public string url404 = "";
        public string url500 = "";
        public bool brow = false;

        public getiisinfo()
        {
        }

        public getiisinfo(string webname)
        {
            website = webname;
        }

        public static int GetIISVersion()
        {
            return 0;
        }

        public static void SetWebSiteDhtml(string domain, string server)
        {
        }

        public static string GetWebSiteNum(string webname, string server)
        {
            return "";
        }

        public static void webdomain(string server, string oldName, string newName, string domain, string port)
        {
        }

        public void DeleteWebSiteByName(string webname, string server)
        {
        }

        public void setiisinfo(string alias, string index, string url404, string url500, string state, string webname, bool brow)
        {
        }

        public void HttpRedirect(string path, string server, string dir, string domain)
        {
        }

        public bool WebSiteStatus(string webname, string server, string state)
        {
            return false;
        }
    }

    public class imp
    {
        public imp(string user, string password, string domain)
        {
        }

        public bool beginIMP()
        {
            return true;
        }

        public void endIMP()
        {
        }
    }
}

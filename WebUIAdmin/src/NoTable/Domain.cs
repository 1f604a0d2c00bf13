using System;
using System.IO;
using System.Web;
using VelbeVio.Window;

using Base.IO;
using Base.Fun;
using Base.Error;

using Web.BLL.Admin.Plus;
using Web.BLL.Admin.System;
using Web.BLL.Admin.Content;
using Web.BLL.Admin.WebIIS;
using Web.Model.Admin.Plus;
using Web.Model.Admin.System;
using Web.Model.Admin.Model;
using Web.Model.Admin.Content;
using Web.Model.Admin.WebIIS;
using Web.Model.Admin.Tem;
using System.Drawing.Imaging;

namespace Web.UI.Admin.NoTable
{
    public class Domain
    {
        public static void GetDomain(string domainid, ref string DomainName)
        {
            string DomainPath = "";
            GetDomain(domainid, ref DomainName, ref DomainPath);
        }
        public static void GetDomain(string domainid, ref string DomainName, ref string DomainPath)
        {
            // A non-numeric domainid leaves both refs untouched.
            if (fun.pnumeric(domainid))
            {
                Web.UI.Admin.WebIIS.DoMain mange_domain = new Web.UI.Admin.WebIIS.DoMain();
                Web.Model.Admin.WebIIS.DoMain DoMainModel = mange_domain.view(domainid);
                if (DoMainModel != null)
                {
                    DomainName = DoMainModel.DoMainName;
                    if (DomainName.Length > 0) DomainName = "http://" + DomainName;
                    DomainPath = DoMainModel.Path;
                }
            }


        }
        public static void GetDomain(int Type, string ClassID, ref string DomainName)
        {
            string Domainid = "";
            string DomainPath = "";
            GetDomain(Type, ClassID, ref Domainid, ref DomainName, ref DomainPath);
        }
        public static void GetDomain(int Type, string ClassID, ref string DomainName, ref string DomainPath)
        {
            string Domainid = "";
            GetDomain(Type, ClassID, ref Domainid, ref DomainName, ref DomainPath);
        }
        public static void GetDomain(int Type, string ClassID, ref string domainid, ref string DomainName, ref string DomainPath)
        {
            if (fun.pnumeric(ClassID))
            {
                // Type 0 reads the domain id from a category; any other value reads it from a
                // special topic.
                if (Type == 0)
                {
                    domainid = Category.DoMain(ClassID);
                }
                else
                {
                    domainid = Special.DoMain(ClassID);
                }

                // The domain id found is passed back through the ref even when no domain record is
                // loaded.
                if (fun.pnumeric(domainid))
                {
                    Web.UI.Admin.WebIIS.DoMain mange_domain = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain DoMainModel = mange_domain.view(domainid);
                    if (DoMainModel != null)
                    {
                        DomainName = DoMainModel.DoMainName;
                        if (DomainName.Length > 0) DomainName = "http://" + DomainName;
                        DomainPath = DoMainModel.Path;
                    }
                }
            }
        }
        /// <summary>
        /// 补全域名
        /// </summary>
        public static string AddDomainName(string WebDomain, string url)
        {
            // Only non-empty URLs without :// get the domain prepended; absolute URLs and empty
            // strings pass through unchanged.
            if (url.Length > 0 && !url.Contains("://"))
            {
                url = WebDomain + url;
            }
            return url;
        }
        /// <summary>
        /// 去除域名
        /// </summary>
        public static string DelDomainName(string Url, string domainname, string DomainPath, ref string FilePath)
        {
            // Backslashes are turned into slashes first, so Windows-style paths compare like URLs.
            Url = Url.Replace("\\", "/");
            int count = domainname.Length;
            if (count > 0)
            {
                if (Url.Length > count)
                {
                    if (Url.Substring(0, count).Equals(domainname, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FilePath = DomainPath;
                        Url = Url.Substring(count);
                    }
                    else if (!Url.Contains("://"))
                    {
                        // A URL without :// is also given this domain's path.
                        FilePath = DomainPath;
                    }
                }
                else if (!Url.Contains("://"))
                {

                    FilePath = DomainPath;
                }

            }
            // Anything still holding :// (another domain, or a call with no domain name) is passed
            // to File.FilePath.
            if (Url.Contains("://"))
            {
                Url = File.FilePath(Url);
            }
            return Url;
        }


    }
}

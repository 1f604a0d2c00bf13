using System;
using VelbeVio.Window;
using Base.Fun;
using System.Web;
using Web.UI.Admin;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// Lists_GetUrl 活取生成HTML规则
    /// </summary>
    public class Lists_GetUrl : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string Type = Fetch.getpost("Type");
            string Url = "";
            string DoMainUrl = "";
            if (Type.Equals("0"))
            {
                Url = Web.UI.Admin.Category.GetClassFormatFileName(ClassID);
                DoMainUrl = Web.UI.Admin.Category.DoMain(ClassID);
            }
            else
            {
                Url = Web.UI.Admin.Special.GetSpecialFormatFileName(ClassID);
                DoMainUrl = Web.UI.Admin.Special.DoMain(ClassID);
            }
            if (Url.Length > 0)
            {
                // A numeric value is looked up as a domain record; if none is found, the number
                // itself stays as the domain.
                if (fun.pnumeric(DoMainUrl))
                {
                    Web.UI.Admin.WebIIS.DoMain bllDomain = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain modelDomain = bllDomain.view(DoMainUrl);
                    if (modelDomain != null)
                    {
                        DoMainUrl = modelDomain.DoMainName;
                    }
                }
                if (DoMainUrl.Length > 0)
                {
                    DoMainUrl = "http://" + DoMainUrl;
                    Url = Web.UI.Admin.Arti.UrlDoMain(Url, DoMainUrl);
                }
            }
            Response.Write(Url);
            Response.End();
        }
    }
}

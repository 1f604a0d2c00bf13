/*
 * Checks whether an installed plugin can be upgraded by querying the remote plugin service with
 * its PlusID and reading version, path, sql and minver from the XML. Three checks run in order:
 * IsSqlVersion must accept the sql value, the site version must reach minver, and the offered
 * version must exceed the installed one. When all three pass, the request is handed to
 * Lists_Down.aspx as a single entry; otherwise an alert names the failed check.
 */
using System;

using Base.Page;
using Base.Fun;
using Base.Network;
using Base.Xml;
using Base.DataBase;
using Base.IO;

using VelbeVio.Window;



namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_Upgrade : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string id = Fetch.getpost("id");
			if(fun.pnumeric(id))
			{
				Web.BLL.Admin.Plus.Management manBll=new Web.BLL.Admin.Plus.Management();
				Web.Model.Admin.Plus.Management manModel=manBll.View(id);
				if(manModel!=null)
				{
                    // An empty reply from the service skips every check, and the response simply
                    // ends.
                    string strXml = Down.DownloadContent("http://plugins.example/cms/?Action=" + manModel.PlusID);
                    if (!string.IsNullOrEmpty(strXml))
                    {
                        XmlHelper xml = new XmlHelper("", strXml);
                        string apiVersion = fun.IsZero(xml.GetValue("list/version"));
                        string apiPath = xml.GetValue("list/path");
                        string apiSql = xml.GetValue("list/sql");
                        double apiMinVer = double.Parse(fun.IsZero(xml.GetValue("list/minver")));

                        Web.UI.Admin.System.SiteInfo talbll = new Web.UI.Admin.System.SiteInfo();
                        Web.Model.Admin.System.SiteInfo tabmodel = talbll.GetInfo();
                        xml = null;

                        if (Web.UI.Admin.Plus.Management.IsSqlVersion(apiSql, ""))
                        {
                            // Example: minver 1.5 with site version 1.4 stops with the "main
                            // program too old" message, which shows both numbers.
                            if (double.Parse(tabmodel.VerSion) >= apiMinVer)
                            {
                                if (double.Parse(apiVersion) > double.Parse(manModel.Version))
                                {

                                    // Server.Transfer runs Lists_Down in this same request, and
                                    // that page ends the response itself. The URL-encoded
                                    // "PlusID,path,version" forms one entry of its "|"-separated
                                    // list.
                                    Server.Transfer("Lists_Down.aspx?id=" + Server.UrlEncode(manModel.PlusID + "," + apiPath + "," + apiVersion));

                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("插件已是最新版本，无需升级。");
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：主程序版本过低[" + tabmodel.VerSion + "]，插件[" + apiMinVer.ToString() + "]，请升级到最新版本。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("适用的数据库版本与网站数据库不符。");
                        }
                    }


				}
				
				
			}
			Response.End();
		}
    }
}

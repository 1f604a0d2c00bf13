/*
 * Returns database option HTML for a POST request referred from this site. The user must be logged
 * in. The SqlLink value and MdbName are passed to Mdb.ReadDataBaseOption.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using System.Web.UI;
    using Web.UI.Admin.Manager;
    using Web.UI.Admin.Tem;

    public class Read_Mdb : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any other request ends with an empty response.
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                base.Response.End();
            }
            else
            {
                if (Users.CheckLogin())
                {
                    string dataBaseSql = Fetch.getpost("SqlLink");
                    string str2 = Fetch.getpost("MdbName");
                    // Without SqlLink, nothing is read and the body stays empty.
                    if (dataBaseSql.Length > 0)
                    {
                        // A failure while reading is swallowed, leaving an empty body instead of
                        // an error page.
                        try
                        {
                            base.Response.Write(Mdb.ReadDataBaseOption(dataBaseSql, str2));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                base.Response.End();
            }
        }
    }
}

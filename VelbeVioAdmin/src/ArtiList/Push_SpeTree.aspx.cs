/*
 * Pushes links to selected articles into categories and/or specials through Arti.ArtiPushLink. It
 * passes UserID, UserName and UserRoles, with "0" for category targets and "1" for special
 * targets. Unlike the other push and move pages, ModelId is resolved from ClassId before the save
 * branch runs. So a save always uses that resolved ModelId and must find it numeric. Without
 * "save", the page only renders with the resolved ModelId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Push_SpeTree : Web.UI.Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Action = Fetch.getpost("action");
            ClassId = Fetch.getpost("ClassId");
            ModelId = Fetch.getpost("ModelId");
            // IsZero and pnumeric are called here in their extension form on the fetched strings.
            string Type = Fetch.getpost("Type").IsZero();
            if (ClassId.pnumeric() || ModelId.pnumeric())
            {
                // This runs for every request, saves included. A numeric ClassId always overrides
                // the posted ModelId.
                if (ClassId.pnumeric())
                {
                    if (Type.Equals("0")) //栏目目录
                    {
                        ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                    }
                    else
                    {
                        ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                    }
                }
                if (Action.Equals("save"))
                {
                    string strid = Fetch.getpost("Id");
                    // If the lookup for ClassId gives a non-numeric ModelId, the save stops with
                    // the model ID error.
                    if (ModelId.pnumeric())
                    {
                        // Commas are removed before the check, so an Id list like "2,5,8" is
                        // tested as "258".
                        if (strid.Replace(",", "").pnumeric())
                        {
                            string stradd = Fetch.getpost("AddClassId");
                            string stradds = Fetch.getpost("AddSpecialid");
                            if (stradd.Replace(",", "").pnumeric() || stradds.Replace(",", "").pnumeric())
                            {
                                // Each target kind gets its own Arti instance and call. Both run
                                // when both lists are numeric.
                                if (stradd.Replace(",", "").pnumeric())
                                {
                                    Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                                    art.ArtiPushLink(Type, ModelId, strid, stradd, "0", UserID, UserName, UserRoles);
                                }
                                if (stradds.Replace(",", "").pnumeric())
                                {
                                    Web.UI.Admin.Arti art = new Web.UI.Admin.Arti();
                                    art.ArtiPushLink(Type, ModelId, strid, stradds, "1", UserID, UserName, UserRoles);
                                }
                                // Success is reported whatever ArtiPushLink does, since its result
                                // is not read.
                                Window.WindowsReturn.WindowsReturnAlert(true, "推送链接成功。");
                                Response.End();
                            }
                            else
                            {
                                Window.WindowsReturn.WindowsReturnAlert(false, "错误：没有选择任何推送栏目。");
                                Response.End();
                            }
                        }
                        else
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：源错误。");
                            Response.End();
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：模型ID错误。");
                        Response.End();
                    }
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}

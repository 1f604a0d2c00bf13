/*
 * Serves the view of one content item for a model. With action "one" it reads the item's class id
 * from the model table, using the _Special table for type "1". It then sizes the view window from
 * the class layout and writes a GridModiy call that opens ArtiList/Lists_View.aspx for the item.
 * Any other action writes the view markup from GetAddStr with the 查看 layout. A non-numeric model
 * or item id writes a parameter error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Lists_View : Web.UI.Permissions
    {
        protected string Type = "0";
        protected string modelID = "";
        protected string action;
        protected string id;

        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            Type = Fetch.getpost("Type").IsZero();
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (modelID.pnumeric())
            {
                if (!id.pnumeric())
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                }
                else if (action.Equals("one"))
                {
                    string setup_MaxWidth = "0";
                    string setup_MaxHeight = "0";
                    string setup_Property = "0";
                    string classid = "";
                    // An empty table name stops the page with no output.
                    string TableSave = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                    if (TableSave.Length > 0)
                    {
                        if (Type.Equals("1"))
                        {
                            // A table named T becomes T_Special for type "1" items.
                            TableSave += "_Special";
                        }
                        Web.BLL.ModelTable bll = new Web.BLL.ModelTable();
                        // Reads ClassID from the row whose ID equals the item id; a non-numeric
                        // result skips the window script.
                        classid = bll.ReadModelMdbFieldValue(TableSave, "ClassID", "ID", id);
                        if (classid.pnumeric())
                        {
                            var layoutsize = Web.UI.Admin.Arti.WinSizeMess(Type, classid, "", UserRoles);
                            // getSetup fills the three values by ref, but only setup_Property is
                            // read afterwards; the width and height are replaced from the layout
                            // below.
                            Web.UI.Admin.Content.Model_Setup.getSetup(Type, classid, ref  setup_MaxWidth, ref  setup_MaxHeight, ref  setup_Property);
                            if (setup_Property.Equals("126"))
                            {
                                // For property "126" the layout is looked up again with "126" in
                                // place of the user roles.
                                layoutsize = Web.UI.Admin.Arti.WinSizeMess(Type, classid, "", "126");
                                setup_MaxWidth = layoutsize["view"].WinWidth;
                                setup_MaxHeight = layoutsize["view"].WinHeight;
                            }
                            else
                            {
                                setup_MaxWidth = layoutsize["view"].WinWidth;
                                setup_MaxHeight = layoutsize["view"].WinHeight;
                            }
                            // For id 12, model 3 and type 0 this opens
                            // ArtiList/Lists_View.aspx?Modelid=3&Type=0 for item 12, titled 查看,
                            // with the view width and height.
                            Response.Write("<script type=\"text/javascript\">GridModiy('" + id + "', 'ArtiList/Lists_View.aspx?Modelid=" + modelID + "&Type=" + Type + "','查看', null, " + setup_MaxWidth + ", " + setup_MaxHeight + ");</script>");
                        }
                    }
                }
                else
                {
                    Response.Write(Web.UI.Admin.Arti.GetAddStr(modelID, id, Type, Web.Model.Admin.Content.Model_Layout.TypeLayout.查看, UserRoles));
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}

//------------------------------------------------------------------------------
// <backup>
//     模型属性操作
// </backup>
//------------------------------------------------------------------------------

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Fun;
using Base.Page;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Operate : Permissions
    {
        /// <summary>
        /// Sets one property field of one record, with both chosen by numeric IDs from the request.
        /// Invalid input ends the response with nothing written.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            if (!fun.pnumeric(modelID))
            {
                modelID = Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID))
            {
                string ID = Fetch.getpost("id");
                string FieldID = Fetch.getpost("FieldID");
                if (fun.pnumeric(ID) && fun.pnumeric(FieldID))
                {
                    // Maps the field ID to its column name in this model. An empty name stops
                    // here, and nothing is saved or written.
                    string FieldName = Model_Field.GetModelFieldName(modelID,FieldID);
                    if (!string.IsNullOrEmpty(FieldName))
                    {
                        // SaveProperty gets the column name with mode 4. An empty return is
                        // treated as failure and alerted; any other value is written back to the
                        // caller.
                        string Returnstr = Web.UI.Admin.Arti.SaveProperty(ID, modelID, FieldName, "", 4);
                        if (Returnstr.Length == 0)
                        {
                            WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                        }
                        else
                        {
                            Response.Write(Returnstr);
                        }
                    }
                }
            }
            // Ends the response on every path, including missing or non-numeric input.
            Response.End();
        }
    }
}

/*
 * Sets a property on one content item, addressed by model id rather than class id. With numeric
 * model and item ids and action "property", it calls Arti.SetProperty and runs the model's
 * property page when one exists. It then writes the result. Any other action writes nothing, and
 * the response always ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Operate_Property : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.post("modelID");
            string id = Fetch.post("id");
            string Type = Fetch.getpost("Type").IsZero();
            string wordtype;
            wordtype = Fetch.post("wordtype");
            if (modelID.pnumeric() && id.pnumeric())
            {
                string action = Fetch.post("action");

                switch (action)
                {
                    case "property":
                        string propertyresult = Web.UI.Admin.Arti.SetProperty(id, modelID, wordtype,Type);
                        // An empty result means failure and skips the model page.
                        if (propertyresult.Length == 0)
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                        }
                        else
                        {
                            string filename = Model.GetModelFileName(modelID);
                            if (filename.Length > 0)
                            {
                                // The model page runs before the result is written, and its return
                                // value is not used.
                                Model.RunFileName(filename + "?action=property&Type=" + Type + "&modelID=" + modelID + "&ID=" + id);
                            }
                            Response.Write(propertyresult);
                        }
                        break;
                }
            }
            Response.End();
        }
    }
}

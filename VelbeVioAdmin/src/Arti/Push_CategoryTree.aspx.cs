/*
 * Resolves the content model of a category or special before its tree page renders. Type 0 looks
 * up Category and any other Type looks up Special. The result is kept, with the submitted class
 * ids, for the page markup.
 */
using System;
using VelbeVio.Window.List.Tree;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Admin;
using Base.Fun;
namespace VelbeVio.Admin.Arti
{
    public partial class Push_CategoryTree : Web.UI.Permissions
    {
        protected string ClassId = "";
        protected string AllClassid = "";
        protected string ModelId = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            ClassId = Fetch.getpost("ClassId");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            AllClassid = Fetch.getpost("AllClassid");
            if (fun.pnumeric(ClassId))
            {
                if (Type.Equals("0"))
                {
                    ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                }
                else
                {
                    ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                }
            }
            // A ModelId that fails the check ends the response with an alert before any markup
            // renders.
            if (!fun.pnumeric(ModelId))
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}

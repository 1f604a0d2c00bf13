/*
 * Resolves the content model before a special tree page renders, with the lookup the other way
 * round from Push_CategoryTree: Type 0 asks Special and any other Type asks Category.
 */
using System;
using Base.Fun;
using VelbeVio.Window.List.Tree;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Admin;
namespace VelbeVio.Admin.Arti
{
    public partial class Push_SpecialTree : Web.UI.Permissions
    {
        protected string SpecialId = "";
        protected string Classid = "";
        protected string ModelId = "";
        protected string Type = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Type = fun.IsZero(Fetch.getpost("Type"));
            SpecialId = Fetch.getpost("SpecialId");
            Classid = Fetch.getpost("Classid");
            // Only a failing Classid ends the response here; the ModelId returned by either lookup
            // is used as it is, without a further check.
            if (fun.pnumeric(Classid))
            {
                if (Type.Equals("0"))
                {
                    ModelId = Web.UI.Admin.Special.GetModelId(Classid);
                }
                else
                {
                    ModelId = Web.UI.Admin.Category.GetModelId(Classid);
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
    
}

/*
 * Returns HTML option elements for the templates of one group, starting with an empty "choose a
 * template" option. This page checks for itself for a same-site POST and a logged-in user.
 * ListType goes through IsZero, and both values are passed to ViewOption.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 查看模板项
    /// </summary>
    public partial class Lists_Option : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否是本站提交的数据
            if (fun.IsSelfRefer() && fun.ispost() && Users.CheckLogin())
            {
                String ClassID = Fetch.getpost("id");
                String type = Fetch.getpost("ListType").IsZero();
                if (fun.pnumeric(ClassID))
                {
                   Web.UI.Admin.Tem.List List = new Web.UI.Admin.Tem.List();
                   Response.Write("<option value=\"\">请选择模板</option>" + List.ViewOption(type, ClassID, ""));
                }
            }
            Response.End();
        }
    }
}

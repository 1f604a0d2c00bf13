/*
 * Returns the label-generation settings view. As a plain Page it checks for itself for a same-site
 * POST, Key.ContinuePage and a logged-in user. Six posted flags choose what ReadView includes.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Label
{
    /// <summary>
    /// 生成设置页面
    /// </summary>
    public partial class Lists_View : System.Web.UI.Page
    {
        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
             if (fun.IsSelfRefer() && fun.ispost() && Base.PassKey.Key.ContinuePage() && Users.CheckLogin())
             {
                 string lv1 = Fetch.getpost("ListObj");
                 string lv2 = Fetch.getpost("NavigateObj");
                 string lv3 = Fetch.getpost("SeoObj");
                 string lv4 = Fetch.getpost("IfObj");
                 string lv5 = Fetch.getpost("ForObj");
                 string lv6 = Fetch.getpost("ORObj");
                                          
                 // Each flag is true only when its value is exactly "1", so "0", empty or "true"
                 // all count as false.
                 Response.Write(Web.UI.Admin.Tem.Label.ReadView(lv1.Equals("1"), lv2.Equals("1"), lv3.Equals("1"), lv4.Equals("1"),lv5.Equals("1"),lv6.Equals("1")));
             }
             Response.End();
        }
    }
}

/*
 * Admin wrapper over the FastBar BLL for the current user's shortcut bar. Add and Del each write a
 * log entry (kinds 1 and 3), listing is per user ID with the site cache time, and SetOrder applies
 * a flat comma list of value pairs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
using Base.Conn;
using Base.Fun;
using Base.Error;
using Base.DataBase;
using Base.Log;

namespace Web.UI.Admin.Manager
{
    public class FastBar
    {
        private Web.BLL.Admin.Manager.FastBar FBBLL = new Web.BLL.Admin.Manager.FastBar();
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="FBModel"></param>
        /// <returns></returns>
        public int Add(Model.Admin.Manager.FastBar FBModel)
        {
            // Returns the ID on the model the BLL's Insert returns.
            int i = FBBLL.Insert(FBModel).ID;
            Log.Add(1, Web.BLL.TablePrefix.GetTableName("Manager_Fast_Bar"));
            return i;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public static bool Del(string ids)
        {
            Web.BLL.Admin.Manager.FastBar FBBLL = new Web.BLL.Admin.Manager.FastBar();
            bool flag = false;
            // ids is passed to the BLL as given, and the method returns true whatever Delete does.
            FBBLL.Delete(ids);
            Log.Add(3, Web.BLL.TablePrefix.GetTableName("Manager_Fast_Bar"));
            flag = true;
            return flag;
        }
        /// <summary>
        /// 列表显示
        /// </summary>
        /// <returns></returns>
        public string ShowPageLists()
        {
            return FBBLL.ShowPageLists(Web.UI.Admin.System.SiteInfo.CacheTime, Users.GetUserInfo().UserID);
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="OrderID"></param>
        public static void SetOrder(string OrderID)
        {
            string[] s = OrderID.Split(new char[] { ',' });
            Web.BLL.Admin.Manager.FastBar FBBLL = new Web.BLL.Admin.Manager.FastBar();
            // OrderID is read as consecutive pairs, with the first value of each pair going
            // through IsZero: "5,1,7,2" calls SetOrder(5,1) and then SetOrder(7,2). An odd count
            // makes s[i + 1] throw IndexOutOfRangeException on the last pair.
            for (int i = 0; i < s.Length; i += 2)
            {
                FBBLL.SetOrder(s[i].IsZero(), s[i + 1]);
            }
        }
    }
}

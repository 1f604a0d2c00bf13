/*
 * Adds a keyword replacement pair on action "save". The pair is an old word, a new word and an
 * order number. Both words must be non-empty. The pair is inserted through the BLL class, and
 * success is judged by whether the returned model has a numeric ID. After success the keyword
 * cache is cleared so later reads see the new pair.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
 
using Base.Fun;
 
using Web.UI.Admin.Manager;
using Base.Xml;
using VelbeVio.Window;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
    public partial class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //添加关键字
            string action = Fetch.getpost("action");//获取操作类型
            if (action.Equals("save"))
            {
                string oldTitle = Fetch.getpost("OldTitle");
                // The Length checks reject only empty values; a value of spaces passes.
                if (oldTitle.Length > 0)
                {
                    string newTitle = Fetch.getpost("NewTitle");
                    if (newTitle.Length > 0)
                    {
                        // The order number is normalised with fun.IsZero before it is stored.
                        string orderID = fun.IsZero(Fetch.getpost("OrderID"));
                        Web.BLL.Admin.System.Acquisition_KeyWord admin = new Web.BLL.Admin.System.Acquisition_KeyWord();
                        Web.Model.Admin.System.Acquisition_KeyWord model = new Web.Model.Admin.System.Acquisition_KeyWord();
                        model.OldTitle = oldTitle;
                        model.NewTitle = newTitle;
                        model.OrderID = orderID;

                        // Insert returns the model; a numeric ID on it is taken as proof that the
                        // row was stored.
                        if (fun.pnumeric(admin.Insert(model).ID))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "添加成功。");
                            // The cache is cleared only after a successful insert.
                            Web.UI.Admin.System.Acquisition_KeyWord.ClearCache();
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("添加失败。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("新关键词没有填写。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("关键词没有填写。");
                }
                Response.End();
            }
        }
    }
}

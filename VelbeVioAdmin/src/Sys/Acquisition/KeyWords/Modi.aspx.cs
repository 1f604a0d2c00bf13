/*
 * Edits one collection keyword replacement, and a non-numeric ID ends the request with an empty
 * response. On action save the old and new keywords must both be present, and the model is
 * updated; the keyword cache is cleared only when Update reports a changed row. Any other action
 * reads the keyword into the three fields so the page can show them.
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
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;


namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// These fields are filled from the form on save or from the stored keyword otherwise; they
        /// stay empty when ReadOne finds nothing.
        /// </summary>
        protected string OldTitle = "";//关键词
        protected string NewTitle = "";//新关键词
        protected string OrderID = "";//排序
        protected void Page_Load(object sender, EventArgs e)
        {
            //修改关键字
            string action = Fetch.getpost("action");//获取操作类型
            string id = Fetch.getpost("ID");//获取标题ID

            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    //保存加载处理

                    OldTitle = Fetch.getpost("OldTitle");
                    // OldTitle is checked before NewTitle, so when both are missing only the
                    // old-keyword alert shows.
                    if (OldTitle.Length > 0)
                    {
                        NewTitle = Fetch.getpost("NewTitle");
                        if (NewTitle.Length > 0)
                        {
                            OrderID = fun.IsZero(Fetch.getpost("OrderID"));
                            Web.BLL.Admin.System.Acquisition_KeyWord admin = new Web.BLL.Admin.System.Acquisition_KeyWord();
                            Web.Model.Admin.System.Acquisition_KeyWord model = new Web.Model.Admin.System.Acquisition_KeyWord();
                            model.ID = id;
                            model.OldTitle = OldTitle;
                            model.NewTitle = NewTitle;
                            model.OrderID = OrderID;

                            if (admin.Update(model) > 0)
                            {
                                WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                                // The cache is cleared only after a successful update; a failed
                                // update leaves it as it was.
                                Web.UI.Admin.System.Acquisition_KeyWord.ClearCache();
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("修改失败。");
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
                    // Reached after every save outcome, validation failures included.
                    Response.End();
                }
                else
                {
                    //读取关键词
                    Web.Model.Admin.System.Acquisition_KeyWord model = new Web.BLL.Admin.System.Acquisition_KeyWord().ReadOne(id);
                    // An unknown id leaves all three fields empty, and the page still renders.
                    if (model != null)
                    {
                        OldTitle = model.OldTitle;
                        NewTitle = model.NewTitle;
                        OrderID = model.OrderID;
                    }
                }
            }
            else
            {
                Response.End();
            }
        }
    }
}

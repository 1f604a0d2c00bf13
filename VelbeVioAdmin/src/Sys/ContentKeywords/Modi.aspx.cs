/*
 * Edits one content keyword and needs a numeric id; otherwise an alert ends the request. On action
 * save the posted values are validated, built into a model carrying the id and checked with
 * IsExist; when no duplicate is found they are saved with Modi. Grid flex1 reloads once that check
 * has run. Without save, the stored keyword fills the string fields for the page, or an alert
 * reports it missing.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    /// <summary>
    /// 修改内容关键字
    /// </summary>
    public class Modi : Permissions
    {
        /// <summary>
        /// The string fields hold the posted values on save or the stored values on view, with int
        /// values kept as strings. IsSys is set only on view.
        /// </summary>
        protected string Id = "";
        protected string Title = "";
        protected string ReplaceCount = "";
        protected string Type = "";
        protected string Url = "";
        protected string Target = "";
        protected string IsSys = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");//保存方式
            Id = Fetch.getpost("id");
            if (fun.pnumeric(Id))
            {
                if (action.Equals("save"))
                {
                    Title = Fetch.getpost("Title");//关键字名称
                    // ReplaceCount, Type and Target go through fun.IsZero before int.Parse when
                    // the model is built.
                    ReplaceCount = fun.IsZero(Fetch.getpost("ReplaceCount"));//转换数量

                    Type = fun.IsZero(Fetch.getpost("Type"));//链接类型
                    Url = Fetch.getpost("Url");//链接地址
                    Target = fun.IsZero(Fetch.getpost("Target"));//链接目标
                    if (string.IsNullOrEmpty(Title))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：关键字必须填写。");
                    }
                    else if (Type.Equals("0") && string.IsNullOrEmpty(Url))
                    {
                        // Link type 0 is the only type that needs a URL.
                        WindowsReturn.WindowsReturnAlert("错误：链接地址必须填写。");
                    }
                    else
                    {
                        var contentKeyword = new Web.UI.Admin.System.ContentKeyword();//实例化类
                        var contentKeywordModel = new Web.Model.Admin.System.ContentKeyword();//实例化实体
                        contentKeywordModel.Title = Title;
                        contentKeywordModel.ID = Id;
                        contentKeywordModel.ReplaceCount = int.Parse(ReplaceCount);
                        contentKeywordModel.Type = int.Parse(Type);
                        contentKeywordModel.Url = Url;
                        contentKeywordModel.Target = int.Parse(Target);
                        // IsExist gets the model, including its ID, by ref; a true result blocks
                        // the save with a duplicate alert.
                        if (!contentKeyword.IsExist(ref contentKeywordModel))
                        {
                            if (contentKeyword.Modi(contentKeywordModel))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "错误：修改成功。");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：存在相同项。");
                        }
                        // The reload runs whether the save worked, failed or found a duplicate,
                        // but not after a validation alert.
                        Response.Write(GridReload.flexReload("flex1", true));
                    }
                    Response.End();
                    return;
                }
                // View path: View(Id) gives null for an unknown id, which leads to a not-found
                // alert and ends the request.
                var contK = new Web.UI.Admin.System.ContentKeyword();
                Web.Model.Admin.System.ContentKeyword model = contK.View(Id);
                if (model != null)
                {
                    Title = model.Title;
                    ReplaceCount = model.ReplaceCount.ToString();
                    Type = model.Type.ToString();
                    Url = model.Url;
                    Target = model.Target.ToString();
                    IsSys = model.IsSys.ToString();
                    return;
                }
                WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                Response.End();
                return;
            }
            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            Response.End();
        }
    }
}

/*
 * Adds content keywords in bulk. The Title field holds one keyword per line, and each line takes
 * the posted count, link type, URL and target, is checked for existence, and is added if new. The
 * reply reports how many were added, lists the duplicates, and then reloads grid flex1.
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
    /// 添加内容关键字
    /// </summary>
    public class Add : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");//保存动作
            if (action.Equals("save"))
            {
                string title = Fetch.getpost("Title");//关键字名称
                string replaceCount = fun.IsZero(Fetch.getpost("ReplaceCount"));//内容替换数量

                string type = fun.IsZero(Fetch.getpost("Type"));//链接类型
                string url = Fetch.getpost("Url");//链接地址
                string target = fun.IsZero(Fetch.getpost("Target"));//链接目标
                if (string.IsNullOrEmpty(title))
                {
                    WindowsReturn.WindowsReturnAlert("错误：关键字必须填写。");
                }
                else if (type.Equals("0") && string.IsNullOrEmpty(url))
                {
                    // Only link type 0 requires a URL.
                    WindowsReturn.WindowsReturnAlert("错误：链接地址必须填写。");
                }
                else
                {
                    //开始遍历关键字

                    string[] titles = title.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
                    int addCount = 0;
                    string errorTitles = "";
                    // One model is reused, and every field set in the loop is overwritten on each
                    // pass.
                    var contentKeywordModel = new Web.Model.Admin.System.ContentKeyword();
                    var contentKeyword = new Web.UI.Admin.System.ContentKeyword();
                    // Lines are split on CR and LF with empty entries dropped, so "a\r\nb\n\nc"
                    // yields a, b and c. Input of only line breaks yields no keywords and the
                    // plain success alert.
                    foreach (string s1 in titles)
                    {
                        contentKeywordModel.Title = s1;
                        contentKeywordModel.ReplaceCount = int.Parse(replaceCount);
                        contentKeywordModel.Type = int.Parse(type);
                        contentKeywordModel.Url = url;
                        contentKeywordModel.Target = int.Parse(target);
                        if (contentKeyword.IsExist(ref contentKeywordModel))
                        {
                            // Duplicates collect as "name," and the trailing comma is trimmed when
                            // shown. A failed Add is neither counted nor listed.
                            errorTitles += (s1 + ",");
                        }
                        else
                        {
                            if (contentKeyword.Add(ref contentKeywordModel))
                            {
                                addCount += 1;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(errorTitles))
                    {
                        // The alert's success flag is addCount > 0, so a batch of only duplicates
                        // shows as not successful. Example: a and b with b existing gives 1 added
                        // and b listed.
                        WindowsReturn.WindowsReturnAlert(addCount > 0,
                                                         "成功添加关键字：" + addCount + "个。<br/><font color=\"red\">以下关键字已经存在：</font><br/>" +
                                                         errorTitles.TrimEnd(',') + "<br/>&nbsp;", true);
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(true, "添加成功。");
                    }
                    // The grid reloads after any batch, whatever was added.
                    Response.Write(GridReload.flexReload("flex1", true));
                }
                Response.End();
            }
        }
    }
}

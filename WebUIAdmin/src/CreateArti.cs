/*
 * Turns a generation request, given as a query string or a flat JSON object, into static-page
 * generation through CmsHtml.Html and the category, special, content and template business
 * classes. Create reads the action and ids and builds one Html generator, rooted at Path when one
 * is given. It then dispatches on the action and disposes the generator in its finally block.
 * ActionName reads the same action parameter to produce a display label and an HTML list of the
 * affected class or special names, and ReadCateName does the name lookups.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Base.Fun;
using Web.BLL.Admin;
using Web.Model.Admin;
using Web.BLL.Admin.Content;
using Base.Error;
using Base.IO;
using Web.UI.Admin.System;
namespace Web.UI.Admin
{
    /// <summary>
    /// 生成
    /// </summary>
    public class CreateArti
    {
        /// <summary>
        /// 生成动作
        /// </summary>
        /// <returns></returns>
        public static string ActionName(string FileContent, ref string Type, ref string IDString)
        {
            // IDString is reset so that an unknown action returns with it empty. Type is written
            // only by the matching cases, so "index" and unknown actions leave the caller's value
            // as it was.
            IDString = "";
            string Action = fun.GetRequest("action", FileContent);
            // Known actions are replaced by a Chinese label; any other value, including an empty
            // one, is returned unchanged.
            switch (Action)
            {
                case "class":
                    Type = "0";
                    Action = "生成栏目";
                    IDString = ReadCateName(Type, fun.GetRequest("classid", FileContent));
                    break;
                case "special":
                    Type = "1";
                    Action = "生成专题";
                    IDString = ReadCateName(Type, fun.GetRequest("specialid", FileContent));
                    break;
                case "content":
                    Type = "0";
                    Action = "生成栏目下全部内容";
                    IDString = ReadCateName(Type, fun.GetRequest("classid", FileContent));
                    break;
                case "specialcontent":
                    Type = "1";
                    Action = "生成专题下栏目及内容";
                    IDString = ReadCateName(Type, fun.GetRequest("specialid", FileContent));
                    break;
                case "contentone":
                    IDString = "ID：" + fun.GetRequest("id", FileContent);
                    // Single-content generation is the only action that takes its type from the
                    // ClassType parameter instead of fixing it by action.
                    Type = fun.GetRequest("ClassType", FileContent);
                    Action = "生成单篇";
                    break;
                case "index":
                    IDString = "ID：" + fun.GetRequest("id", FileContent);
                    Action = "生成单页";
                    break;
            }
            return Action;
        }
        /// <summary>
        /// 读分类名称
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        private static string ReadCateName(string Type, string ClassID)
        {
            StringBuilder SBuilder = new StringBuilder();
            // Builds an ordered list with one entry per comma-separated id; for example, Type "0"
            // and "3,8" give <ol><li>[3]name</li><li>[8]name</li></ol>. Type "0" looks names up as
            // categories and anything else as specials. An empty ClassID still yields one entry,
            // "[]".
            string[] strClassID = ClassID.Split(',');
            if (strClassID.Length > 0)
            {
                SBuilder.Append("<ol>");
                foreach (string temp in strClassID)
                {
                    if (Type.Equals("0"))
                    {
                        SBuilder.Append("<li>[" + temp + "]" + Category.GetClassName(temp) + "</li>");
                    }
                    else
                    {
                        SBuilder.Append("<li>[" + temp + "]" + Special.GetSpecialName(temp) + "</li>");
                    }
                }
                SBuilder.Append("</ol>");
            }
            return SBuilder.ToString();
        }
        /// <summary>
        /// 生成入口
        /// </summary>
        /// <param name="QueryString"></param>
        /// <param name="ResponseFileName"></param>
        /// <param name="Path"></param>
        public static void Create(string QueryString, string ResponseFileName, string Path)
        {
            // A string wrapped in braces is treated as a JSON object and flattened into query
            // form; for example, {"action":"class","Classid":"3"} becomes &action=class&Classid=3.
            // This lets the same parameter reads below serve both kinds of input.
            if ((QueryString.StartsWith("{")) && (QueryString.EndsWith("}")))
            {
                Dictionary<string, object> d = JsonHelper.JsonToDictionary(QueryString);
                QueryString = "";
                foreach (string key in d.Keys)
                {
                    QueryString = QueryString + "&" + key + "=" + d[key] + "";
                }
            }
            string Action = fun.GetRequest("action", QueryString);
            string Classid = "";
            string specialid = "";

            Classid = fun.GetRequest("Classid", QueryString);
            specialid = fun.GetRequest("specialid", QueryString);
            string Modelid = fun.GetRequest("Modelid", QueryString);
            string ParDomainid = fun.GetRequest("ParDomainid", QueryString);

            CmsHtml.Html cmsHtml = null;
            // A non-empty Path is handed to the generator; otherwise its parameterless constructor
            // is used.
            if (Path.Length > 0)
            {
                cmsHtml = new CmsHtml.Html(Path);
            }
            else
            {
                cmsHtml = new CmsHtml.Html();
            }
            try
            {
                // The action is lower-cased before matching, so case does not matter. An unknown
                // action does nothing but still reaches the finally block.
                switch (Action.ToLower())
                {
                    case "class":
                        // A comma list is accepted only if it is non-empty and passes fun.pnumeric
                        // once commas are removed, so "3,8" is checked as "38". AutoTask runs only
                        // after the class pages are generated.
                        if ((Classid.Length > 0) && (fun.pnumeric(Classid.Replace(",", ""))))
                        {
                            Category categoryBLL = new Category();
                            categoryBLL.CreateClass(cmsHtml, Classid, ResponseFileName);
                            AutoTask.HtmlCreateHtml(0, Classid);
                        }
                        break;
                    case "special":
                        if ((specialid.Length > 0) && (fun.pnumeric(specialid.Replace(",", ""))))
                        {
                            // Empty pieces are dropped, so "3,,8" yields two ids, and each id is
                            // checked again on its own.
                            string[] strSpacialID = specialid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            string ParTable = "", Template = "";
                            for (int i = 0; i < strSpacialID.Length; i++)
                            {
                                Special specialBLL = new Special();
                                Web.Model.Admin.Special specialModel = new Web.Model.Admin.Special();
                                if (fun.pnumeric(strSpacialID[i]))
                                {
                                    if (specialBLL.ViewOne(ref specialModel, strSpacialID[i]))
                                    {
                                        // If a special has no valid domain id, it takes its
                                        // parent's domain when both the parent id and that domain
                                        // pass fun.pnumeric. Otherwise the special's own value is
                                        // kept.
                                        string VDomainID = specialModel.DoMainId;
                                        if (!fun.pnumeric(VDomainID))
                                        {
                                            if (fun.pnumeric(specialModel.ParentId))
                                            {
                                                string GetVDomainID = Special.DoMain(specialModel.ParentId);
                                                if (fun.pnumeric(GetVDomainID))
                                                {
                                                    VDomainID = GetVDomainID;
                                                }
                                            }
                                        }
                                        // GetDomain fills ParTable and Template through ref
                                        // parameters. Both are declared outside the loop and
                                        // passed straight into CreateSpecial.
                                        NoTable.Domain.GetDomain(VDomainID, ref ParTable, ref Template);
                                        Special.CreateSpecial(cmsHtml, strSpacialID[i], specialModel.SpecialUrl, specialModel.Index_Tem, specialModel.ListUrl, specialModel.List_Tem, VDomainID, ParTable, Template, ResponseFileName);
                                    }
                                }
                            }
                            // The post-generation task gets the whole original id list once, after
                            // the loop, not once per special.
                            AutoTask.HtmlCreateHtml(1, specialid);
                        }
                        break;
                    case "contentone":
                        string ContentID = fun.GetRequest("id", QueryString);
                        // Here Classid must itself pass fun.pnumeric, so a comma list is rejected,
                        // unlike in the class and content actions.
                        if ((fun.pnumeric(Classid)) && (fun.pnumeric(ContentID)))
                        {
                            // Type "0" resolves the model and domain through Category, and any
                            // other value through Special. Values supplied in the query are used
                            // instead whenever they pass fun.pnumeric.
                            string Type = fun.IsZero(fun.GetRequest("ClassType", QueryString));
                            if (Type.Equals("0"))
                            {
                                if (!fun.pnumeric(Modelid))
                                {
                                    Modelid = Category.GetModelId(Classid);
                                }
                                if (!fun.pnumeric(ParDomainid))
                                {
                                    ParDomainid = Category.DoMain(Classid);
                                }
                            }
                            else
                            {
                                if (!fun.pnumeric(Modelid))
                                {
                                    Modelid = Special.GetModelId(Classid);
                                }
                                if (!fun.pnumeric(ParDomainid))
                                {
                                    ParDomainid = Special.DoMain(Classid);
                                }
                            }
                            // Without a usable model id no content is generated, and the request
                            // ends silently.
                            if (fun.pnumeric(Modelid))
                            {
                                string ParTable = "", Template = "";
                                NoTable.Domain.GetDomain(ParDomainid, ref ParTable, ref Template);
                                Arti.CreateContent(cmsHtml, ResponseFileName, Classid, ParDomainid, ParTable, Template, Modelid, "4", new string[] { ContentID, "0" }, Type, 1, 1);
                            }
                        }
                        break;
                    case "content":
                        if ((Classid.Length > 0) && (fun.pnumeric(Classid.Replace(",", ""))))
                        {
                            string ContentType = fun.GetRequest("ContentType", QueryString);
                            Category categoryBLL = new Category();
                            // ContentType chooses the range passed to ModelClass: "1" a count, "2"
                            // two dates, "3" two content ids. Any other value, including an empty
                            // one, passes an empty range, and invalid input for "1" to "3"
                            // generates nothing.
                            switch (ContentType)
                            {
                                case "1":
                                    string ContentNum = fun.GetRequest("ContentNum", QueryString);
                                    if (fun.pnumeric(ContentNum))
                                    {
                                        categoryBLL.ModelClass(cmsHtml, Classid, ResponseFileName, ContentType, new string[] { ContentNum });
                                    }
                                    break;
                                case "2":
                                    string ContentTime1 = fun.GetRequest("ContentTime1", QueryString);
                                    string ContentTime2 = fun.GetRequest("ContentTime2", QueryString);
                                    // Both values must be dates, and Base.Time.Time.TimeBad must
                                    // accept the pair, before generation runs.
                                    if (fun.IsDate(ContentTime1) && fun.IsDate(ContentTime2) && Base.Time.Time.TimeBad(DateTime.Parse(ContentTime1), DateTime.Parse(ContentTime2)))
                                    {
                                        categoryBLL.ModelClass(cmsHtml, Classid, ResponseFileName, ContentType, new string[] { ContentTime1, ContentTime2 });
                                    }
                                    break;
                                case "3":
                                    string ContentID1 = fun.GetRequest("ContentID1", QueryString);
                                    string ContentID2 = fun.GetRequest("ContentID2", QueryString);
                                    // The first id must not exceed the second, so 10 and 50
                                    // generate pages while 50 and 10 do nothing.
                                    if ((fun.pnumeric(ContentID1)) && (fun.pnumeric(ContentID2)) && (double.Parse(ContentID1) <= Double.Parse(ContentID2)))
                                    {
                                        categoryBLL.ModelClass(cmsHtml, Classid, ResponseFileName, ContentType, new string[] { ContentID1, ContentID2 });
                                    }
                                    break;
                                default:
                                    categoryBLL.ModelClass(cmsHtml, Classid, ResponseFileName, ContentType, new string[] { });
                                    break;
                            }
                        }
                        break;
                    case "index":
                        // 单页模板（如首页）：模板 id 生成到站点根下它的生成文件名；未附属于主模板的（保存时不留文件名）用 目录名.html
                        string TemID = fun.GetRequest("id", QueryString);
                        // If TemID fails fun.pnumeric or View returns null, TemModel is null and
                        // nothing is generated.
                        Web.Model.Admin.Tem.List TemModel = fun.pnumeric(TemID) ? new Tem.List().View(TemID) : null;
                        if (TemModel != null)
                        {
                            cmsHtml.TemId = TemID;
                            // Leading slashes are trimmed and one is added back, so an empty
                            // FileName with Path "about" gives /about.html, and "//index.html"
                            // gives /index.html.
                            cmsHtml.FileName = "/" + (TemModel.FileName.Length > 0 ? TemModel.FileName : TemModel.Path + ".html").TrimStart('/');
                            cmsHtml.CreateHtml();
                            // Each page's generated file list is passed on right after its
                            // CreateHtml call, before the next template reuses the same generator.
                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(cmsHtml.YQTemDepth, "0", cmsHtml.CreateFileList);
                            // 附属于它的模板生成到它的目录下各自的文件名（同栏目生成）
                            string Url = cmsHtml.FileName;
                            // The parent's output name is kept in Url because cmsHtml.FileName is
                            // overwritten for every child. Tem.List.TemUrl combines it with each
                            // child's file name.
                            foreach (Web.Model.Admin.Tem.List tl in Tem.List.TemList(TemID))
                            {
                                cmsHtml.TemId = tl.Id;
                                cmsHtml.FileName = Tem.List.TemUrl(Url, tl.FileName);
                                cmsHtml.CreateHtml();
                                Web.UI.Admin.WebIIS.DoMain.CreateConSole(cmsHtml.YQTemDepth, "0", cmsHtml.CreateFileList);
                            }
                        }
                        break;
                    case "specialcontent":
                        if ((specialid.Length > 0) && (fun.pnumeric(specialid.Replace(",", ""))))
                        {
                            Special specialBLL = new Special();
                            // Generates the listed specials with an empty type and an empty range.
                            specialBLL.ModelSpecial(cmsHtml, specialid, ResponseFileName, "", new string[] { });
                        }
                        break;
                }
            }
            catch (Exception Error)
            {
                // Errors are logged, together with Path, only when ResponseFileName is empty;
                // otherwise they are swallowed here.
                if (ResponseFileName.Length == 0)
                {
                    Base.Error.Error.WriteError(Error, Path);
                }
            }
            finally
            {
                // Once the try is entered, the generator is disposed whether generation succeeded,
                // failed or matched no action. Exceptions from the JSON conversion or the
                // constructor occur outside the try and reach the caller.
                cmsHtml.Dispose();
            }
        }
    }
}

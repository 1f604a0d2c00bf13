/*
 * Creates several categories in one request from a multi-line name box, and on a plain load checks
 * the parent category before the form is shown. On save, each line is one category name, and its
 * leading dashes give its depth under the line above it. A first pass builds parent and depth maps
 * by line index. A second pass then creates the records in that order and builds a tree-grid
 * script for each one. The permission flags that CatagroyPermissions.AddContent receives by
 * reference are reused in that script.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using VelbeVio.Window;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.System; namespace VelbeVio.Admin.Category {
    public class Add_Fast : Permissions {
        /// <summary>
        /// Has two modes. With action=save, it parses the names, creates the categories and ends
        /// the response inside that branch. Otherwise it checks ParentId and either returns to
        /// render the form or writes an error.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            function = "add";
            // ParentId may be empty or non-numeric; the permission and content checks only run for
            // numeric values.
            ParentId = Fetch.getpost("parentid");
            string act = Fetch.getpost("action");
            if (act.Equals("save")) {
                if (fun.pnumeric(ParentId)) {
                    // The flags are passed by reference and later written into the tree-grid
                    // script, so this call has to run before that script is built.
                    if (!CatagroyPermissions.AddContent(ParentId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder) || !IsAdd) {
                        Response.Write("['0','错误：您没有权限进行此操作。']");
                        Response.End();
                        return;
                    }
                }
                modelID = Fetch.getpost("modelID");
                if (fun.pnumeric(modelID)) {
                    string Tree = Fetch.getpost("CategoryName");
                    string SchemeClassID = Fetch.getpost("SchemeClassID");
                    if (!string.IsNullOrEmpty(Tree)) {
                        Tree = Tree.Trim();
                        string[] substring = Regex.Split(Tree, "\r?\n");
                        // The first line is fixed at depth 0 with no earlier line to hang under,
                        // so any leading dash on it is rejected.
                        if (Tree.StartsWith("-")) {
                            Response.Write("['0','错误：【" + substring[0] + "】前面有-不对。','',0]");
                            Response.End();
                            return;
                        }
                        // A numeric ArtiNum result blocks adding children. This branch writes the
                        // error and then falls through to the shared Response.End below.
                        string tableName = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        if (fun.pnumeric(tableName)) {
                            Response.Write("['0','错误：栏目内有内容，请删除内容再添加子栏目。']");
                        }
                        else {
                            int depth = 0;
                            string Script = "";
                            // Both maps are keyed by line index. CListParentId holds the parent
                            // line's index, or -1 for a line placed directly under ParentId.
                            // CListDepth holds the count of leading dashes.
                            Dictionary<int, int> CListParentId = new Dictionary<int, int>();
                            Dictionary<int, int> CListDepth = new Dictionary<int, int>();
                            CListParentId.Add(0, -1);
                            CListDepth.Add(0, 0);
                            // depth carries the previous line's depth. Example: the lines News,
                            // -Local, --City, -World, About give depths 0,1,2,1,0 and parents
                            // -1,0,1,0,-1. World drops back and finds News as the depth-0 match,
                            // and About drops to 0 and gets -1.
                            for (int i = 1; i < substring.Length; i++) {
                                if (depth > 0) {
                                    if (substring[i].StartsWith(fun.RepeatString("-", depth))) {
                                        if (substring[i].StartsWith(fun.RepeatString("-", depth + 1))) {
                                            // A line may go at most one level deeper than the
                                            // previous line; skipping a level writes an error and
                                            // stops parsing.
                                            if (substring[i].StartsWith(fun.RepeatString("-", depth + 2))) {
                                                Script = "['0','错误：栏目【" + substring[i] + "】的前面-使用不对。','',0]";
                                                break;
                                            }
                                            depth++;
                                            CListParentId.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                            CListDepth.Add(i, depth);
                                        }
                                        else {
                                            CListParentId.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                            CListDepth.Add(i, depth);
                                        }
                                    }
                                    else {
                                        // The line has fewer dashes than the current depth, so
                                        // they are counted one by one to find the shallower depth.
                                        // Depth 0 yields parent -1 through DepthIndexOf.
                                        depth = 0;
                                        for (int j = 0; j < substring[i].Length; j++) {
                                            if (!substring[i].Substring(j, 1).Equals("-")) {
                                                break;
                                            }
                                            depth++;
                                        }
                                        CListParentId.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                        CListDepth.Add(i, depth);

                                    }
                                }
                                else {
                                    // After a depth-0 line, only zero or one leading dash is
                                    // allowed.
                                    if (substring[i].StartsWith(fun.RepeatString("-", 2))) {
                                        Script = "['0','错误：栏目【" + substring[i] + "】的前面-使用不对。','',0]";
                                        break;
                                    }
                                    else if (substring[i].StartsWith(fun.RepeatString("-", 1))) {
                                        depth = 1;
                                        CListParentId.Add(i, DepthIndexOf(CListDepth, depth - 1));
                                        CListDepth.Add(i, 1);
                                    }
                                    else {
                                        CListParentId.Add(i, -1);
                                        CListDepth.Add(i, 0);
                                    }
                                }
                            }
                            // Categories are created only when parsing left no error text.
                            if (string.IsNullOrEmpty(Script)) {
                                Web.Model.Admin.System.SiteInfo Si = new SiteInfo().GetInfo();
                                List<Web.Model.Admin.Manager.CatagroyPermissions> CPList = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
                                System.Text.StringBuilder StrScript = new System.Text.StringBuilder();
                                string DoMainId = "0";
                                if (fun.pnumeric(ParentId)) {
                                    DoMainId = fun.IsZero(Web.UI.Admin.Category.DoMain(ParentId));
                                }
                                Dictionary<int, string> ClassId = new Dictionary<int, string>();
                                Web.UI.Admin.Category C = new Web.UI.Admin.Category();
                                // Lines are created in index order, and a parent line always has a
                                // smaller index, so ClassId already holds the parent's new id when
                                // a child is built.
                                for (int i = 0; i < substring.Length; i++) {
                                    Web.Model.Admin.Category Class = new Web.Model.Admin.Category();           
                                    Class.Type = "0";
                                    Class.ModelId = modelID;
                                    if (CListParentId[i].Equals(-1)) {
                                        Class.ParentId = ParentId;
                                    }
                                    else {
                                        Class.ParentId = ClassId[CListParentId[i]].ToString();
                                    }
                                    // Substring by the depth drops exactly the leading dashes; for
                                    // example, '--City' at depth 2 becomes 'City'.
                                    Class.ClassName = substring[i].Substring(CListDepth[i]);
                                    Class.Property = "";
                                    Class.ClassUrl = "";
                                    Class.Content_Url = "";
                                    Class.ListUrl = "";
                                    Class.Content = "";
                                    Class.Summary = "";
                                    Class.PicUrl = "";
                                    Class.ClassPic = "";
                                    Class.IsNavi = "1";
                                    Class.PageTitle = "";
                                    Class.PageKeyWord = "";
                                    Class.PageDescription = "";
                                    Class.Index_Tem = "";
                                    Class.List_Tem = "";
                                    Class.Content_Tem = "";
                                    Class.Class_Model = "";
                                    Class.DoMainId = DoMainId;
                                    Class.IsPrivileges = "";
                                    // The ClassId read from the model after Add is stored so that
                                    // later child lines can use it as their ParentId.
                                    C.Isexist(ref Class);
                                    C.Add(ref Class, true);
                                    ClassId.Add(i, Class.ClassId);
                                    string strFileName = "";
                                    // The preview link is prefixed with the site URL when the
                                    // admin directory is '/', and is root-relative otherwise.
                                    if (Management.GetDirectory().Equals("/")) {
                                        strFileName = Si.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
                                    }
                                    else {
                                        strFileName = "/TemResolve/ViewContent.aspx?action=cate";
                                    }
                                    // A child of a numeric parent copies the chosen scheme's
                                    // configuration when SchemeClassID is numeric and copies the
                                    // parent's manager permissions. Its row is then inserted under
                                    // the parent's node, and the parent path script is appended.
                                    if (fun.pnumeric(Class.ParentId)) {
                                        if (fun.pnumeric(SchemeClassID)) {
                                            //配置拷贝
                                            Web.UI.Admin.Config.CopyAdd(SchemeClassID, Class.ClassId, "0");
                                        }
                                        //管理权限
                                        CatagroyPermissions.CopyAdd(Class.ParentId, Class.ClassId, "0");
                                        // The parent row selector uses Depth minus one; for
                                        // example, depth 2 under category 7 targets '#node-1-7'.
                                        StrScript.Append("TreeGridAdd('.treeTable', '" + C.GetParentId(Class.OrderId) + "', CategoryList([" + C.ViewTreeData(Class, SuperAdmin, CPList, Si.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + ",1,1,1,'" + strFileName + "'),'#node-" + Class.Depth + "-" + Class.ClassId + "','#node-" + (int.Parse(Class.Depth) - 1) + "-" + Class.ParentId + "');");
                                        StrScript.Append(C.AddOneParentPath(Class.ParentId, Si, CPList, SuperAdmin, IsAdd, IsModi, IsDel, IsOperate, IsOrder, true, true, true, strFileName)); 
                                    }
                                    else {
                                        StrScript.Append("TreeGridAdd('.treeTable', '" + C.GetParentId(Class.OrderId) + "', CategoryList([" + C.ViewTreeData(Class, SuperAdmin, CPList, Si.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + ",1,1,1,'" + strFileName + "'),'#node-0-" + Class.ClassId + "');");
                                    }
                                }
                                // The success alert goes out before the collected script that adds
                                // each new row to the tree grid.
                                WindowsReturn.WindowsReturnAlert(true, "快速添加栏目成功。");
                                Response.Write("<script type=\"text/javascript\">" + StrScript+"</script>");
                            }
                            else {
                                Response.Write(Script);
                            }
                        }
                        Response.End();
                        return;
                    }
                    Response.Write("['0','错误：栏目必须填写。']");
                    Response.End();
                    return;
                }
                Response.Write("['0','错误：模型必须选择。']");
                Response.End();
                return;
            }
            // On a plain load, a numeric ParentId must pass the same permission and no-content
            // checks. On success the form renders with modelID preset to the parent's model; a
            // non-numeric ParentId renders the form without checks.
            if (fun.pnumeric(ParentId)) {
                if (CatagroyPermissions.AddContent(ParentId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder)) {
                    if (IsAdd) {
                        string tableName = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        if (fun.pnumeric(tableName)) {
                            Response.Write("['0','错误：栏目内有内容，请删除内容再添加子栏目。']");
                            Response.End();
                            return;
                        }
                        modelID = Web.UI.Admin.Category.GetModelId(ParentId);
                        return;
                    }
                    Response.Write("['0','错误：您没有权限进行此操作。']");
                    Response.End();
                    return;
                }
                Response.Write("['0','错误：您没有权限进行此操作。']");
                Response.End();
            }
        }
        /// <summary>
        /// Scans every entry and keeps the key of the last match visited. It returns -1 when
        /// nothing matches or depth is negative, so a depth-0 line gets parent -1.
        /// </summary>
        protected int DepthIndexOf(Dictionary<int, int> CListDepth, int depth) {
            int rt = -1;
            if (depth > -1) {
                foreach (KeyValuePair<int, int> key in CListDepth) {
                    if (key.Value.Equals(depth)) {
                        rt = key.Key;
                    }
                }
            }
            return rt;
        }
        protected string ParentId = "";
        /// <summary>
        /// On save this holds the posted model id; on a plain load it is set from the parent
        /// category's model.
        /// </summary>
        protected string modelID = "";
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
    }
}

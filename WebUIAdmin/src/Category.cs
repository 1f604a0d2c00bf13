/*
 * Admin logic for the site's category tree. Each row keeps a global OrderId (position in a
 * depth-first walk of the whole tree), an InsideOrderId among siblings, an InsideMaxOrderId
 * holding the last sibling index, ChildNum, Depth and a ParentPath of ancestor ids such as
 * "0,3,7"; Add, Del, Move, UpMove, DownMove and SetOrderID keep these consistent. Most writes then
 * clear cached lists through Dispose and return JavaScript calling TreeGridAdd, TreeGridModi or
 * TreeGridDel with node objects from ViewTreeData. Other methods handle domain URL rewrites,
 * option lists, menus and static page generation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Data;
using System.Web.SessionState;
using Web.UI.Admin.Content;
using Web.BLL.Admin;
using Web.Model;
using Web.Model.Admin.ArtiFun;
using Web.Model.Admin.System;
using Web.Model.Admin.Tem;
using Web.Model.Admin.Manager;
using System.Text;
using Base.Fun;
using Web.Model.Admin;
using Web.UI.Admin.Manager;
using Base.IO;
using Base.Error;
using System.Text.RegularExpressions;
using Base.Cache;
using Web.UI.Admin.ArtiFun;
using CmsHtml;
using Base.Xml;
using System.IO;
using Web.UI.Admin.NoTable;
using CatagroyPermissions = Web.Model.Admin.Manager.CatagroyPermissions;
using SiteInfo = Web.UI.Admin.System.SiteInfo;
using Roles = Web.UI.Admin.Manager.Roles;
using Users = Web.UI.Admin.Manager.Users;

namespace Web.UI.Admin
{
    /// <summary>
    /// 栏目
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Shared BLL instance for the instance methods; the static helpers create their own.
        /// </summary>
        private Web.BLL.Admin.Category CategoryBLL = new Web.BLL.Admin.Category();
        /// <summary>
        /// 读取用户权限
        /// </summary>
        /// <returns></returns>
        public List<CatagroyPermissions> ReadDataUser()
        {
            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
            UserLogin UL = Users.GetUserInfo();
            // Users without role ids, or whose role list holds anything besides digits and commas,
            // get an empty list.
            if (UL.RoleIDS.Length > 0 && fun.pnumeric(UL.RoleIDS.Replace(",", "")))
            {
                Web.BLL.Admin.Manager.CatagroyPermissions cp = new Web.BLL.Admin.Manager.CatagroyPermissions();
                // The "0" argument is the category flag this class passes to routines shared
                // between categories and specials.
                CpList = cp.ReadList("0", UL.RoleIDS);
            }
            return CpList;
        }
        /// <summary>
        /// 清空缓存
        /// </summary>
        public void Dispose(string classid)
        {
            // Clears the cached category list and both cached option lists, so the next read
            // reloads them; the add, modify, delete, move and reorder paths call this after
            // writing, and the classid argument does not narrow what is cleared.
            Cache c = new Cache();
            //清空栏目
            c.clear("Category_List"); c.clear("Category_Option1"); c.clear("Category_Option2");
            c.Dispose();
        }
        /// <summary>
        /// 读取格式化后的文件名
        /// </summary>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        public static string GetClassFormatFileName(string ClassId)
        {
            string FileName = "";
            FileName = GetClassFileName(ClassId);
            // Bracketed tags are swapped for numbered placeholders before FormatFileName runs and
            // put back afterwards, so its date and Random handling cannot alter them:
            // "[ClassID]/Random(4)_[ClassID].html" becomes "[{0}]/Random(4)_[{0}].html", is
            // formatted, and gets "[ClassID]" back in both places.
            Dictionary<string, int> tag = new Dictionary<string, int>();
            // The swap only runs when both bracket characters appear.
            if (FileName.Contains("[") && FileName.Contains("]"))
            {
                string[] arrayFiles = FileName.Split('[');
                string n;
                foreach (string f in arrayFiles)
                {
                    n = f.Split(']')[0];
                    if (n.Length > 0)
                    {
                        n = "[" + n + "]";
                        if (tag.ContainsKey(n))
                        {
                            // A tag seen before was already replaced everywhere by the earlier
                            // Replace, so this finds nothing left to change.
                            FileName = FileName.Replace(n, "[{" + tag[n].ToString() + "}]");
                        }
                        else
                        {
                            // The next placeholder index is the number of tags seen so far.
                            int i = tag.Count;
                            FileName = FileName.Replace(n, "[{" + i.ToString() + "}]");
                            tag.Add(n, i);
                        }
                    }
                }
            }
            FileName = FormatFileName(FileName);
            if (tag.Count > 0)
            {
                foreach (string key in tag.Keys)
                {
                    // Restores each tag from its placeholder index.
                    FileName = FileName.Replace("[{" + tag[key].ToString() + "}]", key);
                }
            }
            return FileName;
        }
        /// <summary>
        ///读取栏目文件名
        /// </summary>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        public static string GetClassFileName(string ClassId)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Reads the category's content file name pattern, handing SiteInfo.CacheTime to the
            // BLL read like the other single-field helpers below.
            return BLL.Read_Content_Url(ClassId, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 根据类栏目ID读取模型
        /// </summary>
        /// <param name="ClassId"></param>
        /// <returns></returns>
        public static string GetModelId(string ClassId)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Model id of the category; SetOrderID falls back to it when no field id is given.
            return BLL.Read_ModelID(ClassId, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取是否栏目扩展\单独生成路径
        /// </summary>
        /// <returns></returns>
        public static string GetIsPrivileges(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Reads the category's privilege flag from the BLL.
            return BLL.Read_IsPrivileges(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 根据栏目ID读取父路径
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetParentPath(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Ancestor ids separated by commas: Add stores "0" for a top-level category and "0,3"
            // for a child of 3; callers often test the result with commas removed to tell a real
            // path from an empty one.
            return BLL.Read_ParentPath(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 根据栏目ID读取栏目深度
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetDepth(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Depth as a string; Add gives top-level rows "0" and each level one more.
            return BLL.Read_Depth(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 根据栏目ID读取工作流
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetWorkFlowID(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Workflow id stored on the category.
            return BLL.Read_WorkFlowID(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 根据栏目ID读取栏目名称
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetClassName(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Display name of the category.
            return BLL.Read_ClassName(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 获取所属模型
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetClass_Model(string ClassID)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Model setting of the category as returned by the BLL.
            return BLL.Read_Class_Model(ClassID, SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取栏目模板
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetClassContent_Tem(string ClassId, string Type)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            string ClassTemp = BLL.Read_Content_Tem(ClassId, Web.UI.Admin.System.SiteInfo.CacheTime);
            if (ClassTemp.Length > 0)
            {
                // Content_Tem holds several template ids, and Regxp.RegExpValue takes the one
                // keyed by Type, just as Index_Tem and List_Tem are read with the "List" key
                // elsewhere; an empty template string is returned as is.
                ClassTemp = Base.Fun.Regxp.RegExpValue(ClassTemp, Type);
            }
            return ClassTemp;
        }
        /// <summary>
        /// 栏目格式化文件名
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string FormatFileName(string FileName)
        {
            //年月日
            FileName = fun.Get_Date(DateTime.Now, FileName);
            // Only the first Random( is parsed, though Replace then swaps every identical
            // occurrence; "page_Random(6).html" calls fun.GetGuidRandom(6, ...) with the second
            // argument taken through fun.IsZero from an empty string, while "Random(6,[1])" passes
            // "1" once its brackets are stripped.
            if (FileName.Contains("Random("))
            {
                string[] arrayFiles = Regex.Split(FileName, "Random\\(");
                string args = arrayFiles[1].Substring(0, arrayFiles[1].IndexOf(")"));
                if (args.Length > 0)
                {
                    string[] argss = args.Split(',');
                    FileName = FileName.Replace("Random(" + args.ToString() + ")", fun.GetGuidRandom(int.Parse(argss[0]), fun.IsZero(argss.Length == 2 ? argss[1].Replace("[", "").Replace("]", "") : "")));
                }
                else
                {
                    // An empty Random() is removed from the name.
                    FileName = FileName.Replace("Random(" + args.ToString() + ")", "");
                }
            }
            return FileName;
        }
        #region 独立域名设置
        /// <summary>
        /// 修改域名
        /// </summary>
        /// <param name="TjSql"></param>
        /// <param name="OldDoMainID"></param>
        /// <param name="OldWebDomain"></param>
        /// <param name="OldPath"></param>
        /// <param name="NewDoMainID"></param>
        /// <param name="NewWebDomain"></param>
        /// <param name="NewPath"></param>
        public static void ModiyDoMain(string TjSql, string OldDoMainID, string OldWebDomain, string OldPath, string NewDoMainID, string NewWebDomain, string NewPath)
        {
            //删除生成目录
            DelFile.CategoryModiyDoMainDelDir(OldPath, NewPath, OldDoMainID);
            // TjSql is a WHERE fragment: the first call selects one category or every category
            // bound to a domain, and each recursive call selects the children of one row through "
            // ParentID=n", so the subtree is walked depth first; old generated directories are
            // removed at the start of each call.
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            Web.BLL.ModelTable BLL2 = new Web.BLL.ModelTable();
            List<Web.Model.Admin.Category> cmList = BLL.ReadAllBasicList(TjSql);
            if (cmList.Count > 0)
            {
                string TableName;
                string Url;
                foreach (Web.Model.Admin.Category cm in cmList)
                {
                    //栏目修改URL
                    if (!fun.pnumeric(cm.ChildNum) && fun.pnumeric(cm.ModelId) && cm.Type.Equals("0"))
                    {
                        TableName = Web.UI.Admin.Content.Model.GetModelTableName(cm.ModelId);
                        if (TableName.Length > 0)
                        {
                            // Model_Field.GetModelName with "url" gives the model's URL column; a
                            // model without one has nothing to rewrite.
                            Url = Model_Field.GetModelName(cm.ModelId, "url", "");
                            if (Url.Length > 0)
                            {
                                // A new domain is written into the URLs, replacing the old one
                                // when there was one; with no new domain the old one is stripped.
                                if (NewWebDomain.Length > 0) //添加
                                {
                                    if (OldWebDomain.Length > 0)
                                    {
                                        BLL2.Update_Url(TableName, "ClassID", cm.ClassId, Url, NewWebDomain, OldWebDomain);
                                    }
                                    else
                                    {
                                        BLL2.Update_Url(TableName, "ClassID", cm.ClassId, Url, NewWebDomain);
                                    }
                                }
                                else //删除
                                {
                                    if (OldWebDomain.Length > 0)
                                    {
                                        BLL2.Update_UrlReplace(TableName, "ClassID", cm.ClassId, Url, OldWebDomain);
                                    }
                                }
                            }
                        }
                    }
                    //删除\添加栏目表
                    if (!string.IsNullOrEmpty(cm.ClassUrl) && fun.pnumeric(Regxp.RegExpValue(cm.Index_Tem, "List")))
                    {
                        Repeat_Url.Update("0", cm.ClassId, cm.ClassUrl);
                        Repeat_Url.SetTemList(cm.Index_Tem, "4", cm.ClassId, cm.ClassId, cm.ClassUrl, NewWebDomain);
                    }
                    if (!string.IsNullOrEmpty(cm.ListUrl) && fun.pnumeric(Regxp.RegExpValue(cm.List_Tem, "List")))
                    {
                        Repeat_Url.Update("1", cm.ClassId, cm.ListUrl);
                        Repeat_Url.SetTemList(cm.List_Tem, "5", cm.ClassId, cm.ClassId, cm.ListUrl, NewWebDomain);
                    }
                    // Recurses into this category's children with the same old and new domain
                    // values.
                    ModiyDoMain(" ParentID=" + cm.ClassId, OldDoMainID, OldWebDomain, OldPath, NewDoMainID, NewWebDomain, NewPath);
                }
                {
                    // After the subtree has been handled, the URL columns of the category rows
                    // selected by TjSql get the same add, replace or strip.
                    if (NewWebDomain.Length > 0)
                    {
                        if (OldWebDomain.Length > 0)
                        {
                            BLL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
                        }
                        else
                        {
                            BLL.Update_Url(TjSql, NewWebDomain);
                        }
                    }
                    else
                    {
                        if (OldWebDomain.Length > 0)
                        {
                            BLL.Update_UrlReplace(TjSql, OldWebDomain);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 修改域名
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="ClassID"></param>
        /// <param name="OldDoMainID"></param>
        private void ModiyDomainN(string DoMainID, string ClassID, string OldDoMainID)
        {
            string OldWebDomain = "", OldPath = "";
            string NewWebDomain = "", NewPath = "";
            string WebSql = "";
            // A non-numeric ClassID makes this a no-op.
            if (fun.pnumeric(ClassID))
            {
                Domain.GetDomain(OldDoMainID, ref OldWebDomain, ref OldPath);
                Domain.GetDomain(DoMainID, ref NewWebDomain, ref NewPath);
                // DoMainId is written only when it changes; the URL rewrite below runs either way.
                if (!OldDoMainID.Equals(DoMainID))
                {
                    CategoryBLL.Update_DoMainIDOnClassID(ClassID, DoMainID);
                }
                WebSql = " ClassID =" + ClassID;
                ModiyDoMain(WebSql, OldDoMainID, OldWebDomain.Replace("http://", ""), OldPath, DoMainID, NewWebDomain.Replace("http://", ""), NewPath);
            }
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="DoMainID"></param>
        /// <param name="WebDomain"></param>
        /// <param name="OldPath"></param>
        public static void DelDomain(string DoMainID, string OldWebDomain, string OldPath)
        {
            string NewWebDomain = "";
            // Selects every category bound to the deleted domain; ModiyDoMain then walks their
            // subtrees with an empty new domain, which strips the old one from their URLs.
            string TjSql = " DoMainId=" + DoMainID;
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            //删除生成目录
            DelFile.CategoryModiyDoMainDelDir(OldPath, "", DoMainID);
            ModiyDoMain(TjSql, DoMainID, OldWebDomain, OldPath, "", NewWebDomain, "");
            // Those categories then fall back to DoMainId "0", and the cached lists are cleared.
            BLL.Update_DoMainIDOnDoMainID(DoMainID, "0");
            new Category().Dispose("");
        }
        /// <summary>
        /// 修改域名URl
        /// </summary>
        /// <param name="CategoryModel"></param>
        /// <param name="DoMainID"></param>
        /// 
        public void ModiyDomainUrl(Web.Model.Admin.Category CategoryModel, string DoMainID, string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {
            string OldWebDomain = "", OldPath = "";
            // A category with its own domain: keeping the same domain only deletes generated files
            // whose template or URL changed, choosing another domain moves it through
            // ModiyDomainN.
            if (fun.pnumeric(CategoryModel.DoMainId))
            {
                //旧域名ID
                Domain.GetDomain(CategoryModel.DoMainId, ref OldPath, ref OldWebDomain);
                if (CategoryModel.DoMainId.Equals(DoMainID))
                {
                    DelFile.CategoryModiDelFile(CategoryModel.Index_Tem, Index_Tem, CategoryModel.ClassUrl, ClassUrl, CategoryModel.DoMainId, OldPath, OldWebDomain);
                    DelFile.CategoryModiDelFile(CategoryModel.List_Tem, List_Tem, CategoryModel.ListUrl, ListUrl, CategoryModel.DoMainId, OldPath, OldWebDomain);
                }
                else
                {
                    ModiyDomainN(DoMainID, CategoryModel.ClassId, CategoryModel.DoMainId);
                }
            }
            else
            {
                string ParentDoMainID = "";
                // Without its own domain the category uses the one inherited through its parent;
                // changed files are deleted there when no domain is chosen now, and a chosen
                // domain goes through ModiyDomainN.
                Domain.GetDomain(0, CategoryModel.ParentId, ref ParentDoMainID, ref OldPath, ref OldWebDomain);
                //如果选择域名
                if (fun.pnumeric(DoMainID))
                {
                    ModiyDomainN(DoMainID, CategoryModel.ClassId, CategoryModel.DoMainId);
                }
                else
                {
                    //删除生成目录
                    DelFile.CategoryModiDelFile(CategoryModel.Index_Tem, Index_Tem, CategoryModel.ClassUrl, ClassUrl, ParentDoMainID, OldPath, OldWebDomain);
                    DelFile.CategoryModiDelFile(CategoryModel.List_Tem, List_Tem, CategoryModel.ListUrl, ListUrl, ParentDoMainID, OldPath, OldWebDomain);
                }
            }
        }
        #endregion
        /// <summary>
        /// 判断是否重复
        /// </summary>
        /// <param name="CategoryModel"></param>
        /// <returns></returns>
        public string Isexist(ref Web.Model.Admin.Category CategoryModel)
        {
            // Returns the id of another category that already holds one of this category's
            // generated URLs, or an empty string; it also rewrites CategoryModel in place, adding
            // the domain name and, for relative URLs, the site directory, so the model is ready
            // for Add.
            string ClassID = "";
            string DomainName = "";
            // The domain is the category's own or, failing that, one inherited through its parent.
            if (fun.pnumeric(CategoryModel.DoMainId))
            {
                Web.UI.Admin.NoTable.Domain.GetDomain(CategoryModel.DoMainId, ref DomainName);
            }
            else
            {
                Web.UI.Admin.NoTable.Domain.GetDomain(0, CategoryModel.ParentId, ref DomainName);
            }
            // The unprefixed URLs are kept to build the extra-page URLs below, which get
            // DomainName added by hand.
            string OldListUrl = CategoryModel.ListUrl, OldClassUrl = CategoryModel.ClassUrl;
            if (DomainName.Length > 0)
            {
                CategoryModel.Content_Url = Web.UI.Admin.NoTable.Domain.AddDomainName(DomainName, CategoryModel.Content_Url); ;
                CategoryModel.ListUrl = Web.UI.Admin.NoTable.Domain.AddDomainName(DomainName, CategoryModel.ListUrl); ;
                CategoryModel.ClassUrl = Web.UI.Admin.NoTable.Domain.AddDomainName(DomainName, CategoryModel.ClassUrl);
            }
            // Class URL check: the URL itself in slot "0", then each extra page of the index
            // template in slot "4"; the first clash found ends the search.
            if (CategoryModel.ClassUrl.Length > 0 && CategoryModel.Index_Tem.Length > 1)
            {
                if (!CategoryModel.ClassUrl.Contains("://"))
                {
                    //添加站点目录
                    CategoryModel.ClassUrl = File.WebFilePath(CategoryModel.ClassUrl);
                }
                ClassID = Repeat_Url.IsExist("0", CategoryModel.ClassId, CategoryModel.ClassUrl);
                //判断附加主模板是否重复
                if (string.IsNullOrEmpty(ClassID))
                {
                    List<Web.Model.Admin.Tem.List> tltemp = Web.UI.Admin.Tem.List.TemList(Regxp.RegExpValue(CategoryModel.Index_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List t in tltemp)
                    {
                        ClassID = Repeat_Url.IsExist("4", CategoryModel.ClassId, DomainName + Web.UI.Admin.Tem.List.TemUrl(OldClassUrl, t.FileName));
                        if (!string.IsNullOrEmpty(ClassID))
                        {
                            break;
                        }
                    }
                }
            }
            // The list URL is checked the same way in slots "1" and "5", but only when the class
            // URL had no clash.
            if (ClassID.Length == 0 && CategoryModel.ListUrl.Length > 0 && CategoryModel.List_Tem.Length > 1)
            {
                if (!CategoryModel.ListUrl.Contains("://"))
                {
                    //添加站点目录
                    CategoryModel.ListUrl = File.WebFilePath(CategoryModel.ListUrl);
                }
                ClassID = Repeat_Url.IsExist("1", CategoryModel.ClassId, CategoryModel.ListUrl);
                //判断附加主模板是否重复
                if (string.IsNullOrEmpty(ClassID))
                {
                    List<Web.Model.Admin.Tem.List> tltemp = Web.UI.Admin.Tem.List.TemList(Regxp.RegExpValue(CategoryModel.List_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List t in tltemp)
                    {
                        ClassID = Repeat_Url.IsExist("5", CategoryModel.ClassId, DomainName + Web.UI.Admin.Tem.List.TemUrl(OldListUrl, t.FileName));
                        if (!string.IsNullOrEmpty(ClassID))
                        {
                            break;
                        }
                    }
                }
            }
            // Content_Url gets the site directory only when nothing clashed.
            if (ClassID.Length == 0)
            {
                if (CategoryModel.Content_Url.Length > 0 && CategoryModel.Content_Tem.Length > 1)
                {
                    if (!CategoryModel.Content_Url.Contains("://"))
                    {
                        CategoryModel.Content_Url = File.WebFilePath(CategoryModel.Content_Url);
                    }
                }
            }
            return ClassID;
        }
        #region 添加修改删除
        /// <summary>
        /// 添加顶级栏目路径
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="CpList"></param>
        public string AddOneParentPath(string ParentID, Web.Model.Admin.System.SiteInfo site, List<CatagroyPermissions> CpList, bool SuperAdmin, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder, bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel, string WebPathUrl)
        {
            string ParentPath = "";
            // Returns a script redrawing the parent row only when the parent has exactly one
            // child, the count at which its row changes from a leaf to a node with children;
            // otherwise an empty string.
            if (fun.pnumeric(ParentID))
            {
                int ChildNum = CategoryBLL.ReadOnParentID_ChildNum(ParentID);
                //直接显示子栏目
                if (ChildNum == 1)
                {
                    Web.Model.Admin.Category cl = new Web.Model.Admin.Category();
                    if (ViewOne(ref cl, ParentID))
                    {
                        // The eight permission flags go to CategoryList as 1 or 0 in a fixed
                        // order, followed by WebPathUrl.
                        ParentPath = "TreeGridModi('.treeTable','" + GetParentId(cl.OrderId) + "',CategoryList([" + ViewTreeData(cl, SuperAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsView ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + ",'" + WebPathUrl + "'),'#node-" + cl.Depth + "-" + cl.ClassId + "');";
                    }
                }
            }
            return ParentPath;
        }
        /// <summary>
        /// 添加添加栏目信息
        /// </summary>
        /// <param name="CategoryModel"></param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Category CategoryModel, bool IsOperate)
        {
            bool isTrue = true;
            #region 处理父ClassID
            // fun.IsZero normalises the parent id; top-level categories use "0".
            CategoryModel.ParentId = fun.IsZero(CategoryModel.ParentId);
            #endregion
            //全站栏目排序
            CategoryModel.OrderId = CategoryBLL.Read_MaxOrderID(CategoryModel.ParentId);
            if (CategoryModel.OrderId.Length == 0)
            {
                CategoryModel.OrderId = "0";
            }
            else
            {
                CategoryModel.OrderId = (int.Parse(CategoryModel.OrderId) + 1).ToString();
            }
            //修改栏目深度
            if (fun.pnumeric(CategoryModel.ParentId))
            {
                // Depth is one more than the parent's; a parent without a depth gives "0", as does
                // the top level.
                CategoryModel.Depth = CategoryBLL.Read_Depth(CategoryModel.ParentId, SiteInfo.CacheTime);
                if (CategoryModel.Depth.Length == 0)
                {
                    CategoryModel.Depth = "0";
                }
                else
                {
                    CategoryModel.Depth = (int.Parse(CategoryModel.Depth) + 1).ToString();
                }
            }
            else
            {
                CategoryModel.Depth = "0";
            }
            //当前级排序
            if (fun.IsNumeric(CategoryModel.ParentId))
            {
                // The new category is the last sibling, so its sibling index and the last sibling
                // index are the same value: a third child gets 2 for both.
                CategoryModel.InsideOrderId = CategoryBLL.Read_MaxInsideOrderId(CategoryModel.ParentId);
            }
            if (CategoryModel.InsideOrderId.Length == 0)
            {
                CategoryModel.InsideMaxOrderId = CategoryModel.InsideOrderId = "0";
            }
            else
            {
                CategoryModel.InsideMaxOrderId = CategoryModel.InsideOrderId = (int.Parse(CategoryModel.InsideOrderId) + 1).ToString();
            }
            //所属目录及父路径
            if (fun.pnumeric(CategoryModel.ParentId))
            {
                // ParentPath is the parent's path plus the parent id: parent 7 with path "0,3"
                // gives "0,3,7"; no path means top level, stored as "0".
                CategoryModel.ParentPath = GetParentPath(CategoryModel.ParentId);
            }
            if (CategoryModel.ParentPath.Length == 0)
            {
                CategoryModel.ParentPath = "0";
            }
            else
            {
                CategoryModel.ParentPath += "," + CategoryModel.ParentId;
            }
            string FieldIDList = "";
            string FieldName = "";
            // Without operate permission the navigation flag is forced to "0".
            CategoryModel.IsNavi = IsOperate ? CategoryModel.IsNavi : "0";
            List<DbParameter> parm = new List<DbParameter>();
            List<string> GetPicArray = new List<string>();
            List<string> GetVideoArray = new List<string>();
            List<Arti_Openmodel> OpenArray = new List<Arti_Openmodel>();
            // Model_Field.CategorySpecialAddSql builds the extra model-field columns and
            // parameters for the insert and collects pictures, videos, open-model values and
            // attachments from the posted fields.
            List<Arti_FieldValue> appFile = Model_Field.CategorySpecialAddSql(ref FieldIDList, ref FieldName, ref parm, "0", fun.IsZero(CategoryModel.ClassId), CategoryModel.ParentId, IsOperate, ref GetPicArray, ref GetVideoArray, ref OpenArray, CategoryModel.ClassId);
            // Insert fills CategoryModel.ClassId through ref; a non-numeric id afterwards means
            // the insert failed, and none of the follow-up work runs.
            CategoryBLL.Insert(ref CategoryModel, parm, FieldIDList, FieldName);
            if (!fun.pnumeric(CategoryModel.ClassId))
            {
                isTrue = false;
            }
            else
            {
                //自动读取文章图片（编辑器图片）
                if (CategoryModel.PicUrl.Length > 0)
                {
                    // PicUrl, ClassPic and files embedded in Content and Summary are registered as
                    // this category's references with mode 0.
                    GetPicArray.Add(CategoryModel.PicUrl);
                }
                if (CategoryModel.ClassPic.Length > 0)
                {
                    GetPicArray.Add(CategoryModel.ClassPic);
                }
                Arti_Pic.ValueFile(CategoryModel.Content, ref GetPicArray);
                Arti_Pic.ValueFile(CategoryModel.Summary, ref GetPicArray);
                if (GetPicArray.Count > 0)
                {
                    Arti_Pic.UpdatePic("Category", "0", CategoryModel.ClassId, GetPicArray, 0);
                }
                if (GetVideoArray.Count > 0)
                {
                    Arti.VideoFileToFlv(GetVideoArray, "", "0", Web.UI.Admin.Content.Model.GetTableName("Category"), "1", CategoryModel.ClassId);
                }
                //附件
                Web.UI.Admin.ArtiFun.File.UpdateFile(appFile, "0", CategoryModel.ClassId, "ClassID", CategoryModel.ClassId, "Category");
                //添加栏目表
                if (CategoryModel.Index_Tem.Length > 0 && CategoryModel.ClassUrl.Length > 0)
                {
                    // Generated URLs are registered so Isexist can detect clashes: class URL in
                    // slot "0" with index extra pages in "4", list URL in "1" with list extra
                    // pages in "5".
                    Repeat_Url.Update("0", CategoryModel.ClassId, CategoryModel.ClassUrl);
                    Repeat_Url.SetTemList(CategoryModel.Index_Tem, "4", CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ClassUrl, CategoryModel.DoMainId);
                }
                if (CategoryModel.List_Tem.Length > 0 && CategoryModel.ListUrl.Length > 0 )
                {
                    Repeat_Url.Update("1", CategoryModel.ClassId, CategoryModel.ListUrl);
                    Repeat_Url.SetTemList(CategoryModel.List_Tem, "5", CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ListUrl, CategoryModel.DoMainId);
                }
                // Shifts the global and sibling order of the other categories around the new
                // position, then stores the new last-sibling index on the siblings.
                CategoryBLL.Update_AllOrderIDAddOne(CategoryModel.OrderId, CategoryModel.ClassId);
                CategoryBLL.Update_AllInsideOrderIdAddOne(CategoryModel.OrderId, CategoryModel.ClassId, CategoryModel.ParentId);
                CategoryBLL.Update_AllInsideMaxOrderId(CategoryModel.InsideMaxOrderId, CategoryModel.ParentId);
                Web.UI.Admin.Content.Model_Field.UpdateContentArti(OpenArray, "0", CategoryModel.ClassId, "", "Category");
                if (fun.pnumeric(CategoryModel.ParentId))
                {
                    // ChildNum equals the last sibling index plus one: a third child has
                    // InsideMaxOrderId 2, so the parent's ChildNum becomes 3.
                    int _num = int.Parse(CategoryModel.InsideMaxOrderId) + 1;
                    CategoryBLL.Update_ChildNum(_num.ToString(), CategoryModel.ParentId);
                }
                // Log action 1 marks an add; modify, property toggle, delete, reorder and merge
                // use 2, 4, 3, 5 and 6.
                Base.Log.Log.Add(1, "Category");
                //清空缓存
                Dispose("");
            }
            return isTrue;
        }
        /// <summary>
        /// 克隆只保存属性的
        /// </summary>
        /// <param name="SaveClassID"></param>
        /// <param name="NewClassID"></param>
        /// <returns></returns>
        public string ChildAdd(string SaveClassID, string NewClassID, Web.Model.Admin.System.SiteInfo site, bool UserAdmin, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder, bool ArtiIsView, bool ArtiIsAdd, bool ArtiIsDel)
        {
            StringBuilder sb = new StringBuilder();
            // Clones the direct children of SaveClassID under NewClassID, recursing so whole
            // subtrees are copied depth first, and returns the tree scripts for the clones; a
            // non-numeric SaveClassID copies nothing.
            List<Web.Model.Admin.Category> CategoryList = fun.pnumeric(SaveClassID) ? CategoryBLL.ReadAllBasicList(" ParentID=" + SaveClassID) : new List<Web.Model.Admin.Category>();
            Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
            if (CategoryList.Count > 0)
            {
                foreach (Web.Model.Admin.Category cl in CategoryList)
                {
                    // ViewOne replaces CategoryModel with the full record of the source child on
                    // each pass.
                    if (ViewOne(ref CategoryModel, cl.ClassId))
                    {
                        string DoMainId = CategoryModel.DoMainId;
                        // The source's effective domain is its own or the nearest inherited one,
                        // and its URLs are rewritten against it before the copy is unbound from
                        // any domain.
                        if (!fun.pnumeric(DoMainId) && fun.pnumeric(CategoryModel.ParentId))
                        {
                            string ParentDoMainId = DoMain(CategoryModel.ParentId);
                            if (fun.pnumeric(ParentDoMainId))
                            {
                                DoMainId = ParentDoMainId;
                            }
                        }
                        //移位
                        CategoryModel.ParentId = NewClassID;

                        string DomainName = "";
                        Web.UI.Admin.NoTable.Domain.GetDomain(DoMainId, ref DomainName);
                        //域名重新写入
                        if (DomainName.Length > 0)
                        {
                            CategoryModel.Content_Url = Arti.UrlDoMain(CategoryModel.Content_Url, DomainName);
                            CategoryModel.ClassUrl = Arti.UrlDoMain(CategoryModel.ClassUrl, DomainName);
                            CategoryModel.ListUrl = Arti.UrlDoMain(CategoryModel.ListUrl, DomainName);
                        }
                        // When the new parent resolves to no domain, relative class URLs are
                        // changed so the copy does not overwrite the source's pages: a name with a
                        // dot gets "_Copy" and four random characters before the dot
                        // ("news/list.html" to "/news/list_Copy....html"), a trailing slash gets
                        // them before it, anything else gets them plus "/" appended, and a leading
                        // "/" is ensured.
                        string NewDoMainId = DoMain(NewClassID);
                        if (CategoryModel.Index_Tem.Length > 0 && CategoryModel.ClassUrl.Length > 0 && !CategoryModel.ClassUrl.Contains("://") && !fun.pnumeric(NewDoMainId))
                        {
                            if (CategoryModel.ClassUrl.Contains("."))
                            {
                                CategoryModel.ClassUrl = CategoryModel.ClassUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (CategoryModel.ClassUrl.EndsWith("/"))
                            {
                                CategoryModel.ClassUrl = CategoryModel.ClassUrl.Substring(0, CategoryModel.ClassUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                CategoryModel.ClassUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            if (!CategoryModel.ClassUrl.StartsWith("/"))
                            {
                                CategoryModel.ClassUrl = "/" + CategoryModel.ClassUrl;
                            }
                        }
                        // The list URL is changed the same way.
                        if (CategoryModel.List_Tem.Length > 0 && CategoryModel.ListUrl.Length > 0 && !CategoryModel.ListUrl.Contains("://") && !fun.pnumeric(NewDoMainId))
                        {
                            if (CategoryModel.ListUrl.Contains("."))
                            {
                                CategoryModel.ListUrl = CategoryModel.ListUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (CategoryModel.ListUrl.EndsWith("/"))
                            {
                                CategoryModel.ListUrl = CategoryModel.ListUrl.Substring(0, CategoryModel.ListUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                CategoryModel.ListUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            if (!CategoryModel.ListUrl.StartsWith("/"))
                            {
                                CategoryModel.ListUrl = "/" + CategoryModel.ListUrl;
                            }
                        }
                        //域名重置为0
                        CategoryModel.DoMainId = "0";
                        // Isexist is called for its changes to the URLs; a clash it reports does
                        // not stop the copy.
                        Isexist(ref CategoryModel);
                        // Add gives the copy its new ClassId, order and path; the source's auto
                        // tasks, permissions, field bindings, layout and config are then cloned
                        // onto it.
                        if (Add(ref CategoryModel, IsOperate))
                        {
                            //自动任务克隆
                            Web.UI.Admin.System.AutoTask.CopyCategorySpecialAutoTask(0, cl.ClassId, CategoryModel.ClassId);
                            //权限克隆
                            Web.UI.Admin.Manager.CatagroyPermissions.CopyAdd(cl.ClassId, CategoryModel.ClassId, "0");
                            //字段值绑定克隆
                            Web.UI.Admin.Content.Model_Name.Copy(cl.ClassId, CategoryModel.ClassId, "0");
                            //执行模板布局克隆
                            Web.UI.Admin.Content.Model_Layout.CopyLayout(CategoryModel.ModelId, cl.ClassId, CategoryModel.ClassId, "0");
                            //参数
                            Config.CopyAdd(cl.ClassId, CategoryModel.ClassId, "0");
                            // Script that adds the new row next to the anchor from GetParentId
                            // and, when it has a parent, under the parent's node.
                            string ParentId = GetParentId(CategoryModel.OrderId);
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            if (!UserAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            if (fun.pnumeric(CategoryModel.ParentId))
                            {
                                sb.Append("TreeGridAdd('.treeTable', '" + ParentId + "', CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsView ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "','#node-" + (int.Parse(CategoryModel.Depth) - 1).ToString() + "-" + CategoryModel.ParentId + "');");
                            }
                            else
                            {
                                sb.Append("TreeGridAdd('.treeTable', '" + ParentId + "', CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsView ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-0-" + CategoryModel.ClassId + "');");
                            }
                            //创建栏目
                            if (site.IsCreateHtml.Equals(1))
                            {
                                // With automatic creation on, the parent path is appended so the
                                // ancestors are regenerated too.
                                sb.Append("CreateHtml('action=class&classid=" + CategoryModel.ClassId + (site.IsAutoCreate.Equals("1") ? "," + CategoryModel.ParentPath : "") + "',1);");
                            }
                            // The source child's own children are copied under the new copy.
                            if (int.Parse(fun.IsZero(cl.ChildNum)) > 0)
                            {
                                //二级栏目
                                sb.Append(ChildAdd(cl.ClassId, CategoryModel.ClassId, site, UserAdmin, IsAdd, IsModi, IsDel, IsOperate, IsOrder, ArtiIsView, ArtiIsAdd, ArtiIsDel));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 修改栏目信息
        /// </summary>
        /// <param name="CategoryModel"></param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Category CategoryModel, bool IsOperate)
        {
            bool isTrue = true;
            string ModelId = "";
            string WebDomain = "";
            // The domain passed to CategorySpecialModiSql is the category's own or the one
            // inherited through its parent.
            if (fun.pnumeric(CategoryModel.DoMainId))
            {
                Domain.GetDomain(CategoryModel.DoMainId, ref WebDomain);
            }
            else
            {
                Domain.GetDomain(0, CategoryModel.ParentId, ref WebDomain);
            }
            List<string> GetPicArray = new List<string>();
            List<string> GetVideoArray = new List<string>();
            List<DbParameter> parm = new List<DbParameter>();
            List<Arti_Openmodel> OpenArray = new List<Arti_Openmodel>();
            // Builds the update parameters for the model fields and collects pictures, videos,
            // open-model values and attachments from the posted form.
            string appFile = Model_Field.CategorySpecialModiSql(ref ModelId, ref parm, "0", CategoryModel.ClassId, WebDomain, IsOperate, ref GetPicArray, ref GetVideoArray, ref OpenArray);
            if (CategoryBLL.Update(CategoryModel, parm, ModelId, IsOperate))
            {
                //自动读取文章图片（编辑器图片）
                if (CategoryModel.PicUrl.Length > 0)
                {
                    GetPicArray.Add(CategoryModel.PicUrl);
                }
                if (CategoryModel.ClassPic.Length > 0)
                {
                    GetPicArray.Add(CategoryModel.ClassPic);
                }
                Arti_Pic.ValueFile(CategoryModel.Content, ref GetPicArray);
                Arti_Pic.ValueFile(CategoryModel.Summary, ref GetPicArray);
                // Mode 1 runs even with no pictures left, so references dropped by the edit lose
                // their counts.
                Arti_Pic.UpdatePic("Category", "0", CategoryModel.ClassId, GetPicArray, 1);
                //附件
                Web.UI.Admin.ArtiFun.File.UpdateFile(appFile, CategoryModel.ClassId, CategoryModel.ClassId, CategoryModel.Type);
                //模型更新
                Web.UI.Admin.Content.Model_Field.ModiUpdate("Category", "0", CategoryModel.ClassId, "", OpenArray);
                #region 静态
                //修改栏目表
                Repeat_Url.Update("0", CategoryModel.ClassId);
                // The four URL slots of the category are cleared before the current class and list
                // URLs are registered again, so a removed template or URL leaves no stale entry.
                Repeat_Url.Update("1", CategoryModel.ClassId);
                Repeat_Url.Update("4", CategoryModel.ClassId);
                Repeat_Url.Update("5", CategoryModel.ClassId);
                if (CategoryModel.Index_Tem.Length > 0 && CategoryModel.ClassUrl.Length > 0)
                {
                    Repeat_Url.Update("0", CategoryModel.ClassId, CategoryModel.ClassUrl);
                    Repeat_Url.SetTemList(CategoryModel.Index_Tem, "4", CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ClassUrl, CategoryModel.DoMainId);
                }
                if (CategoryModel.List_Tem.Length > 0 && CategoryModel.ListUrl.Length > 0)
                {
                    Repeat_Url.Update("1", CategoryModel.ClassId, CategoryModel.ListUrl);
                    Repeat_Url.SetTemList(CategoryModel.List_Tem, "5", CategoryModel.ClassId, CategoryModel.ParentId, CategoryModel.ListUrl, CategoryModel.DoMainId);
                }
                #endregion
                // Log action 2 marks a modify.
                Base.Log.Log.Add(2, "Category");
                //视频
                if (GetVideoArray.Count > 0)
                {
                    Arti.VideoFileToFlv(GetVideoArray, "", "0", Web.UI.Admin.Content.Model.GetTableName("Category"), "0", CategoryModel.ClassId);
                }
                //清空缓存
                Dispose(CategoryModel.ClassId);
            }
            else
            {
                // The BLL update failed and nothing else was touched.
                isTrue = false;
            }
            return isTrue;
        }
        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string Del(string ClassID, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder)
        {
            #region 缓存
            string sb = "";
            // Any exception is logged and the method returns the script built up to that point, an
            // empty string when it failed before the final steps.
            try
            {
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                // A non-numeric or unknown ClassID returns an empty string.
                if (fun.pnumeric(ClassID) && ViewOne(ref CategoryModel, ClassID))
                {
                    //删除选定节点，同时删除所有子节点
                    List<Web.Model.Admin.Category> CategoryList = CategoryBLL.ReadAllBasicList("','+parentpath+',' like '%," + ClassID + ",%' or classid=" + ClassID);
                    // The list holds the category and every row whose ParentPath contains its id,
                    // that is, the whole subtree.
                    if (CategoryList.Count > 0)
                    {
                        // OrderID ends as the largest OrderId in the subtree, the point after
                        // which later categories are shifted.
                        int OrderID = int.Parse(CategoryList[0].OrderId);
                        string DomainName = "";
                        string OldPath = "";
                        string DoMainId = "";
                        string DoMainId1 = "";
                        string GetSql = "";
                        // Attachment columns to read from each row, as given by
                        // Model_Field.CategorySpecialDelSql; empty when there are none.
                        GetSql = Model_Field.CategorySpecialDelSql("0", ClassID, false);
                        foreach (Web.Model.Admin.Category _clist in CategoryList)
                        {
                            if (int.Parse(_clist.OrderId) > OrderID)
                            {
                                OrderID = int.Parse(_clist.OrderId);
                            }
                            //删除栏目下自定义视图方案
                            CategorySpecial_ViewScheme.Del("0", _clist.ClassId);
                            Web.UI.Admin.System.AutoTask.DelCategorySpecialAutoTask(0, _clist.ClassId);
                            //关联创建
                            CategorySpecial_AssociateCreate.Del(_clist.ClassId, "0");
                            //执行模板布局
                            Web.UI.Admin.Content.Model_Layout.Del_Class("0", _clist.ClassId);
                            // Mode 2 drops every picture reference of the category; the empty file
                            // list plays no part in that mode.
                            Arti_Pic.UpdatePic("Category", "0", _clist.ClassId, "", 2);
                            //删除模型下自定义视图方案
                            Web.UI.Admin.Content.Model_View.ClassDel("0", "0", _clist.ClassId);

                            if (GetSql.Length > 0)
                            {
                                // Every cell of the returned columns is treated as an attachment
                                // to delete.
                                DataTable dt = CategoryBLL.ReadOtherField(GetSql, _clist.ClassId);
                                for (int m = 0; m < dt.Rows.Count; m++)
                                {
                                    for (int n = 0; n < dt.Columns.Count; n++)
                                    {
                                        Web.UI.Admin.ArtiFun.File.Del(dt.Rows[m][n].ToString());
                                    }
                                }
                                dt.Dispose();
                            }
                            //获取全局域名ID
                            DoMainId = _clist.DoMainId;
                            // Generated files are deleted under the effective domain, own or
                            // inherited.
                            if (!fun.pnumeric(DoMainId) && fun.pnumeric(_clist.ParentId))
                            {
                                DoMainId1 = DoMain(_clist.ParentId);
                                if (fun.pnumeric(DoMainId1))
                                {
                                    DoMainId = DoMainId1;
                                }
                            }
                            Domain.GetDomain(DoMainId, ref OldPath, ref DomainName);
                            switch (_clist.Type)
                            {
                                // Content categories lose their index and list pages and their
                                // content rows; type "1" removes only its index page.
                                case "0":
                                    DelFile.CategoryDelFile(_clist.Index_Tem, _clist.ClassUrl, DoMainId, OldPath, DomainName);
                                    DelFile.CategoryDelFile(_clist.List_Tem, _clist.ListUrl, DoMainId, OldPath, DomainName);
                                    Arti.Del(_clist.ClassId, _clist.ModelId, "0", "", "", false);
                                    break;
                                case "1":
                                    DelFile.CategoryDelFile(_clist.Index_Tem, _clist.ClassUrl, DoMainId, OldPath, DomainName);
                                    break;
                            }
                        }
                        Web.UI.Admin.ArtiFun.Info.Link_Class("0", ClassID);
                        //删除所有子节点
                        int Num = CategoryBLL.Delete_All(ClassID);
                        // Delete_All reports the number of rows removed; nothing below runs when
                        // it is zero.
                        if (Num > 0)
                        {
                            //修改栏目表
                            foreach (Web.Model.Admin.Category _clist in CategoryList)
                            {
                                // Each removed category's four URL slots are cleared.
                                Repeat_Url.Update("0", _clist.ClassId);
                                Repeat_Url.Update("1", _clist.ClassId);
                                Repeat_Url.Update("4", _clist.ClassId);
                                Repeat_Url.Update("5", _clist.ClassId);
                            }
                            //排序
                            CategoryBLL.Update_ChildNumJianOne(CategoryModel.ParentId);
                            // The parent loses one child and one sibling index, later siblings
                            // move up one place, and every category after OrderID moves back by
                            // the number of removed rows.
                            CategoryBLL.Update_InsideMaxOrderIdJianOne(CategoryModel.ParentId);
                            CategoryBLL.Update_InsideOrderidJianOne(CategoryModel.ParentId, OrderID.ToString());
                            CategoryBLL.Update_OrderIDJian(CategoryList.Count.ToString(), OrderID.ToString());
                            // The script opens with removing the deleted row; the rows below patch
                            // what the removal changed.
                            sb += "<script type=\"text/javascript\">TreeGridDel('.treeTable', '#node-" + CategoryModel.Depth + "-" + ClassID + "');";
                            // Neighbours at the removed position are redrawn, because their first
                            // and last markers depend on InsideOrderId and InsideMaxOrderId.
                            string PaveClassID = CategoryBLL.Read_PaveClassID(OrderID.ToString(), CategoryModel.ParentId);
                            string NextClassID = CategoryBLL.Read_NextClassID(OrderID.ToString(), CategoryModel.ParentId);
                            bool UserAdmin = Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            if (!UserAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                            // Article permissions are checked against the Arti list, add and
                            // delete pages and passed into the tree script.
                            bool ArtiIsAdd = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
                            bool ArtiIsModi = Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", 4);
                            bool ArtiIsDel = Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);
                            if (fun.pnumeric(PaveClassID))
                            {
                                // ViewOne overwrites CategoryModel with the sibling; siblings
                                // share ParentId and ParentPath, so the parent checks below still
                                // concern the deleted category's parent.
                                ViewOne(ref CategoryModel, PaveClassID);
                                sb += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            }
                            if (fun.pnumeric(NextClassID))
                            {
                                ViewOne(ref CategoryModel, NextClassID);
                                sb += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            }
                            // With static generation and automatic creation on, the ancestors in
                            // the parent path are regenerated.
                            if (!CategoryModel.ParentPath.Equals("0"))
                            {
                                if (site.IsCreateHtml.Equals(1) && site.IsAutoCreate.Equals("1"))
                                {
                                    sb += "CreateHtml('action=class&classid=" + CategoryModel.ParentPath + "',1);";
                                }
                            }
                            if (fun.pnumeric(CategoryModel.ParentId))
                            {
                                // A parent left without children is redrawn as a leaf.
                                int ChildNum = CategoryBLL.ReadOnParentID_ChildNum(CategoryModel.ParentId);
                                if (ChildNum == 0)
                                {
                                    ViewOne(ref CategoryModel, CategoryModel.ParentId);
                                    sb += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                                }
                            }
                            sb += "</script>";
                            Base.Log.Log.Add(3, "Category");
                            //异步调用清空
                            Dispose(CategoryModel.ClassId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return sb;
            #endregion
        }
        /// <summary>
        /// 读取域名ID
        /// </summary>
        public static string DoMain(string Classid)
        {
            // Walks up the parents until a category with a numeric DoMainId is found; returns an
            // empty string when the category is unknown or neither it nor any ancestor has one.
            string DoMainId = "";
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            Web.Model.Admin.Category CategoryModel = BLL.ReadAllBasic(Classid);
            if (CategoryModel != null)
            {
                if (fun.pnumeric(CategoryModel.DoMainId))
                {
                    DoMainId = CategoryModel.DoMainId;
                }
                else if (fun.pnumeric(CategoryModel.ParentId))
                {
                    DoMainId = DoMain(CategoryModel.ParentId);
                }
            }
            return DoMainId;
        }
        /// <summary>
        /// 创建栏目ID
        /// </summary>
        /// <returns></returns>
        public void SetOrderID()
        {
            int Orderid = 0;
            // Rebuilds OrderId, InsideOrderId and InsideMaxOrderId for the whole tree, starting
            // from the top level with counter 0.
            ChldClass("0", ref  Orderid);
        }
        /// <summary>
        /// 读取子栏目
        /// </summary>
        /// <returns></returns>
        private void ChldClass(string ParentID, ref int i)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Children come in the order ReadAllBasicList returns them, and that order decides the
            // new numbering.
            List<Web.Model.Admin.Category> OListarts = BLL.ReadAllBasicList("[ParentID]=" + ParentID);
            int n = 0;
            int m = OListarts.Count;
            foreach (Web.Model.Admin.Category cm in OListarts)
            {
                // Roots A (children A1, A2) and B give OrderIds A 0, A1 1, A2 2, B 3; A1 and A2
                // get sibling indexes 0 and 1 with last index 1, and so do A and B.
                BLL.Update_CateOrderMess(i.ToString(), n.ToString(), (m - 1).ToString(), cm.ClassId);
                i++;
                n++;
                // Recursing before the next sibling keeps a category's descendants directly after
                // it in OrderId.
                ChldClass(cm.ClassId, ref i);
            }
            OListarts = null;
        }
        /// <summary>
        /// 移位
        /// </summary>
        /// <param name="Yid">被移栏目ID</param>
        /// <param name="Mid">移到栏目ID</param>
        /// <returns></returns>
        public string Move(string ClassID, string MoveId, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder)
        {
            StringBuilder sb = new StringBuilder();
            if (fun.pnumeric(ClassID))
            {
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID)) //判断当前信息
                {
                    // Moving to the current parent does nothing and returns an empty string.
                    if (!CategoryModel.ParentId.Equals(MoveId))//判断不能相等
                    {
                        string ClassDepth = CategoryModel.Depth;
                        string ClassOrderID = CategoryModel.OrderId;
                        string ClassParentID = CategoryModel.ParentId;
                        //读取当前排序最小的ClassID
                        string MinClassID = CategoryBLL.Read_MaxOrderID(CategoryModel.ClassId);
                        //计算当前子栏目数
                        string ChildNum = CategoryBLL.Read_ChildNum(CategoryModel.ClassId).ToString();
                        // Old neighbours are read before anything changes so they can be redrawn
                        // at the end; MinClassID (the maximum OrderId the BLL reports for the
                        // moved category) and ChildNum (from Read_ChildNum) are the pivot and size
                        // of the block that is moved.
                        string PaveClassID = CategoryBLL.Read_PaveClassID(CategoryModel.OrderId, CategoryModel.ParentId);
                        string NextClassID = CategoryBLL.Read_NextClassID(CategoryModel.OrderId, CategoryModel.ParentId);
                        //移到栏目在移出前的最大排序(移到上级栏目时，被移栏目还在其中)
                        string MoveOldMaxOrderID = CategoryBLL.Read_MaxOrderID(MoveId);

                        // Detaches the block: later siblings move up one place, the old parent
                        // loses a sibling index and a child, and categories after MinClassID move
                        // back by ChildNum.
                        CategoryBLL.Update_InsideOrderidJianOne(CategoryModel.ParentId, MinClassID);
                        CategoryBLL.Update_InsideMaxOrderIdJianOne(CategoryModel.ParentId);
                        CategoryBLL.Update_OrderIDJian(ChildNum, MinClassID);
                        CategoryBLL.Update_ChildNumJianOne(CategoryModel.ParentId);
                        // The target's maximum OrderId and sibling index are read again after the
                        // detach.
                        string MoveMaxOrderID = CategoryBLL.Read_MaxOrderID(MoveId);
                        string MoveMaxInsideOrderID = CategoryBLL.Read_MaxInsideOrderId(MoveId);
                        // When the target is an ancestor of the moved category, the pre-detach
                        // maximum minus the block size is used: maximum 20 and block size 3 give
                        // 17.
                        if (("," + CategoryModel.ParentPath + ",").Contains("," + MoveId + ","))
                        {
                            MoveMaxOrderID = (int.Parse(MoveOldMaxOrderID) - int.Parse(ChildNum)).ToString();
                        }
                        // A target with children yields the next sibling index; an empty result
                        // means no children, giving index 0.
                        if (fun.pnumeric(MoveMaxInsideOrderID) || MoveMaxInsideOrderID.Equals("0"))
                        {
                            MoveMaxInsideOrderID = (int.Parse(MoveMaxInsideOrderID) + 1).ToString();
                        }
                        else
                        {
                            MoveMaxInsideOrderID = "0";
                        }

                        //移到栏目父级路径
                        string MoveParentPath = GetParentPath(MoveId);
                        // A non-empty target path gets a trailing comma so MoveId can be appended:
                        // target 7 with path "0,3" gives the new path "0,3,7".
                        if (!string.IsNullOrEmpty(MoveParentPath))
                        {
                            MoveParentPath += ",";
                        }
                        //移到栏目深度
                        string MoveDepth = fun.IsZero(CategoryBLL.Read_Depth(MoveId, SiteInfo.CacheTime));
                        //栏目深度偏移
                        int MoveAdd = 0;
                        // Moving to the top level treats the target depth as -1, so the moved
                        // category lands at depth 0.
                        if (MoveId.Equals("0"))
                        {
                            MoveDepth = "-1";
                        }
                        // Depth offset applied to the descendants: a category at depth 3 moved
                        // under a target at depth 0 becomes depth 1, offset 0 - 3 + 1 = -2.
                        MoveAdd = int.Parse(MoveDepth) - int.Parse(ClassDepth) + 1;

                        //修改当前栏目排序
                        CategoryBLL.Update_OrderIDAdd(ChildNum, MoveMaxOrderID, CategoryModel.ClassId);
                        // Opens a gap of ChildNum after the target's maximum, then shifts the
                        // block by the signed distance from its old OrderId to one past that
                        // maximum: old 4 with maximum 9 gives "+6", old 12 with maximum 5 gives
                        // "-6".
                        CategoryBLL.Update_ReplaceParentPathAndOrderID(CategoryModel.ClassId, CategoryModel.ParentPath, MoveId, MoveParentPath, (int.Parse(ClassOrderID) <= int.Parse(MoveMaxOrderID) + 1) ? ("+" + (int.Parse(MoveMaxOrderID) + 1 - int.Parse(ClassOrderID)).ToString()) : ("-" + (int.Parse(ClassOrderID) - (int.Parse(MoveMaxOrderID) + 1)).ToString()));
                        // Writes the new depth, parent, sibling index and ParentPath onto the
                        // moved category itself.
                        CategoryBLL.Update_MoveMessage((int.Parse(MoveDepth) + 1).ToString(), MoveId, MoveMaxInsideOrderID, MoveParentPath + MoveId, CategoryModel.ClassId);
                        CategoryBLL.Update_ChildDepth(MoveAdd, CategoryModel.ClassId);
                        //拥有属性
                        CategoryBLL.Update_AllInsideMaxOrderId(MoveMaxInsideOrderID, MoveId);
                        // The target gains one child after its children receive the new last
                        // sibling index.
                        CategoryBLL.Update_ChildNumAddOne(MoveId);
                        // Re-reads the moved category so the script uses its stored order and
                        // depth.
                        ViewOne(ref CategoryModel, ClassID);
                        sb.Append("<script type=\"text/javascript\">");
                        string _OrderId = CategoryModel.OrderId;
                        bool UserAdmin = Roles.GetRolePer();
                        List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                        if (!UserAdmin)
                        {
                            CpList = ReadDataUser();
                        }
                        // The old row is removed and re-added at its new place; a top-level row
                        // gets no parent node reference.
                        sb.Append("TreeGridDel('.treeTable','#node-" + ClassDepth + "-" + CategoryModel.ClassId + "');");
                        Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                        bool ArtiIsAdd = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
                        bool ArtiIsModi = Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", 4);
                        bool ArtiIsDel = Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);
                        sb.Append("TreeGridAdd('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "'" + (CategoryModel.Depth.Equals("0") ? "" : ",'#node-" + (int.Parse(CategoryModel.Depth) - 1).ToString() + "-" + CategoryModel.ParentId + "'") + ");");
                        //清空缓存
                        Dispose("");
                        // Descendants are re-added one by one from the category list read after
                        // Dispose has cleared the cache.
                        if (!CategoryModel.ChildNum.Equals("0"))
                        {
                            List<Web.Model.Admin.Category> csl = Category_List();
                            // Descendants are rows whose parent is the moved category or whose
                            // ParentPath contains it.
                            List<Web.Model.Admin.Category> csl2 = csl.FindAll(c => c.ParentId == ClassID || (c.ParentPath + ",").Contains("," + ClassID + ","));
                            foreach (Web.Model.Admin.Category cm in csl2)
                            {
                                sb.Append("TreeGridAdd('.treeTable', '" + GetParentId(cm.OrderId) + "', CategoryList([" + ViewTreeData(cm, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + cm.Depth + "-" + cm.ClassId + "','#node-" + (int.Parse(cm.Depth) - 1).ToString() + "-" + cm.ParentId + "');");
                            }
                            csl2 = null; csl = null;
                        }
                        // The old parent and old neighbours are redrawn: the parent may have
                        // become a leaf, and the neighbours may now be first or last.
                        if (fun.pnumeric(ClassParentID))
                        {
                            ViewOne(ref CategoryModel, ClassParentID);
                            if (CategoryModel.ChildNum.Equals("0"))
                            {
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                            if (fun.pnumeric(PaveClassID))
                            {
                                ViewOne(ref CategoryModel, PaveClassID);
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                            if (fun.pnumeric(NextClassID))
                            {
                                ViewOne(ref CategoryModel, NextClassID);
                                sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                            }
                        }
                        // Neighbours at the new position are looked up by the moved category's new
                        // OrderId under the target.
                        PaveClassID = CategoryBLL.Read_PaveClassID(_OrderId, MoveId);
                        NextClassID = CategoryBLL.Read_NextClassID(_OrderId, MoveId);
                        if (fun.pnumeric(PaveClassID))
                        {
                            ViewOne(ref CategoryModel, PaveClassID);
                            sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                        }
                        if (fun.pnumeric(NextClassID))
                        {
                            ViewOne(ref CategoryModel, NextClassID);
                            sb.Append("TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');");
                        }
                        // Log action 5 is shared with UpMove and DownMove.
                        Base.Log.Log.Add(5, "Category");
                        sb.Append("</script>");
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 栏目合并
        /// </summary>
        /// <param name="Yid"></param>
        /// <param name="Mid"></param>
        /// <returns></returns>
        public string Merge(string Yid, string Mid, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder)
        {
            string Info = "";
            // Returns a two-element array literal, '1' or '0' plus a message, followed by any tree
            // script; the checks run in order and the first failure decides the message.
            if (Yid.Equals(Mid))
            {
                Info = "['0','错误：源栏目与目标栏目为同一栏目。']";
            }
            else
            {
                 Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                 ViewOne(ref CategoryModel, Yid);
                // Source and target must both be content categories (Type "0") without children
                // and use the same model.
                if (CategoryModel.Type.Equals("0"))
                {
                    if (CategoryModel.ChildNum.Equals("0"))
                    {
                        string ModelID = CategoryModel.ModelId;
                        ViewOne(ref CategoryModel, Mid);
                        if (CategoryModel.Type.Equals("0"))
                        {
                            if (CategoryModel.ChildNum.Equals("0"))
                            {
                                if (ModelID.Equals(CategoryModel.ModelId))
                                {
                                    // Content moves first and the source is deleted only when that
                                    // succeeds; Del returns an empty string on failure, which is
                                    // reported as a failed merge.
                                    if (Arti.MoveClassid(Yid, Mid, CategoryModel.ModelId, "0"))
                                    {
                                        Info = Del(Yid, IsAdd, IsModi, IsDel, IsOperate, IsOrder);
                                        if (Info.Length > 0)
                                        {

                                            Base.Log.Log.Add(6, "Category");
                                            ViewOne(ref CategoryModel, Mid);
                                            bool ArtiIsAdd = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
                                            bool ArtiIsModi = Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", 4);
                                            bool ArtiIsDel = Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);
                                            Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                                            // The target row is redrawn with its current data
                                            // after the merge.
                                            Info += "<script type=\"text/javascript\">TreeGridModi('.treeTable','" + CategoryModel.ParentId + "',CategoryList([" + ViewTreeData(CategoryModel, Roles.GetRolePer(), ReadDataUser(), site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');</script>";
                                            Info = "['1','栏目合并成功。']" + Info;
                                        }
                                        else
                                        {
                                            Info = "['0','错误：合并失败。']";
                                        }
                                    }
                                    else
                                    {
                                        Info = "['0','错误：合并失败。']";
                                    }
                                }
                                else
                                {
                                    Info = "['0','错误：源栏目与目标栏目使用了不同模型。']";
                                }
                            }
                            else
                            {
                                Info = "['0','错误：目标栏目下有子栏目。']";
                            }
                        }
                        else
                        {
                            Info = "['0','错误：目标栏目不是内部栏目不能合并']";
                        }
                    }
                    else
                    {
                        Info = "['0','错误：源栏目下有子栏目。']";
                    }
                }
                else
                {
                    Info = "['0','错误：源栏目不是内部栏目不能合并']";
                }
            }
            return Info;
        }
        /// <summary>
        /// 专题文章下栏目选择
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string ViewOption1(string ClassID, string Type)
        {
            StringBuilder sb = new StringBuilder();
            // Option list built from Category_Option1 with the Type filter.
            List<Web.Model.Admin.Category> csl = Category_Option1(Type);
            if (csl.Count > 0)
            {
                if (fun.pnumeric(ClassID))
                {
                    // With a ClassID the list narrows to the subtree of its top-level ancestor
                    // (path "0,3,7" gives 3), and ClassID becomes that ancestor, so that is the
                    // option preselected; a path without a comma leaves ClassID unchanged.
                    string PaveParentPath = GetParentPath(ClassID);
                    if (PaveParentPath.Contains(",") && fun.pnumeric(PaveParentPath.Replace(",", "")))
                    {
                        ClassID = PaveParentPath.Split(',')[1];
                    }
                    csl = csl.FindAll(c => c.ClassId == ClassID || (c.ParentPath + ",").Contains("," + ClassID + ","));
                }
                bool IsUserAdmin = Roles.GetRolePer();
                List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                if (!IsUserAdmin)
                {
                    CpList = ReadDataUser();
                }
                foreach (Web.Model.Admin.Category cm in csl)
                {
                    // For non-admins, categories outside their permission list are disabled and
                    // never preselected.
                    sb.Append("<option value=\"" + cm.ClassId + "\"" + ((!IsUserAdmin && CpList.Find(p => p.ClassID == cm.ClassId) == null) ? " disabled=\"disabled\" class=\"disabled\"" : (ClassID.Equals(cm.ClassId) ? "selected" : "")) + ">");
                    // Each depth level adds one "│" indent; └ marks the last sibling
                    // (InsideOrderId equal to InsideMaxOrderId), ├ any other.
                    sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(cm.Depth)));
                    if (cm.InsideOrderId.Equals(cm.InsideMaxOrderId))
                    {
                        sb.Append("└");
                    }
                    else
                    {
                        sb.Append("├");
                    }
                    sb.Append(cm.ClassName + "</option>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 专题文章下栏目选择
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string ViewOptionOnModelID(string ClassID, string ModelID)
        {
            StringBuilder sb = new StringBuilder();
            Category BLL = new Category();
            List<Web.Model.Admin.Category> csl = BLL.Category_Option1("0");
            if (csl.Count > 0)
            {
                foreach (Web.Model.Admin.Category cm in csl)
                {
                    // Only leaf categories of the given model can be chosen; the others stay
                    // listed but disabled, which keeps the tree readable.
                    sb.Append("<option value=\"" + cm.ClassId + "\"" + (ClassID.Equals(cm.ClassId) ? " selected" : "") + (!cm.ChildNum.Equals("0") || !ModelID.Equals(cm.ModelId) ? " disabled=\"disabled\"" : "") + ">");
                    sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(cm.Depth)));
                    if (cm.InsideOrderId.Equals(cm.InsideMaxOrderId))
                    {
                        sb.Append("└");
                    }
                    else
                    {
                        sb.Append("├");
                    }
                    sb.Append(cm.ClassName + "</option>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 栏目选择
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string ViewOption(string ClassID)
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Category> csl = Category_List();
            foreach (Web.Model.Admin.Category cm in csl)
            {
                // Categories other than Type "0" are listed disabled.
                sb.Append("<option value=\"" + cm.ClassId + "\" " + (ClassID.Equals(cm.ClassId) ? "selected" : "") + (cm.Type.Equals("0") ? "" : " disabled='true'") + ">");
                sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(cm.Depth)));
                if (cm.InsideOrderId.Equals(cm.InsideMaxOrderId))
                {
                    sb.Append("└");
                }
                else
                {
                    sb.Append("├");
                }
                sb.Append(cm.ClassName + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 与下栏目互换位置
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string DownMove(string ClassID, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder)
        {
            string ClassName = "";
            if (fun.pnumeric(ClassID))
            {
                //获取当前栏目信息
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID))//判断当前信息
                {
                    // The last sibling, whose InsideOrderId equals InsideMaxOrderId, cannot move
                    // down.
                    if (int.Parse(CategoryModel.InsideOrderId) < int.Parse(CategoryModel.InsideMaxOrderId))
                    {
                        // The next sibling by sibling index is the swap partner.
                        string ChangeClassID = CategoryBLL.Read_Move_NextClassID(CategoryModel.ParentId, CategoryModel.InsideOrderId);
                        if (fun.pnumeric(ChangeClassID))
                        {
                            // NumA and NumB are the block sizes from Read_ChildNum; the current
                            // block moves later by NumB and the partner earlier by NumA, so blocks
                            // at 5–6 and 7–9 (sizes 2 and 3) end at 8–9 and 5–7.
                            int _num = CategoryBLL.Read_ChildNum(CategoryModel.ClassId);
                            string NumA = _num.ToString();
                            int _num2 = CategoryBLL.Read_ChildNum(ChangeClassID);
                            string NumB = _num2.ToString();
                            CategoryBLL.Update_OrderIDAdd(NumB, CategoryModel.ClassId);
                            CategoryBLL.Update_OrderIDJianOnClassID(NumA, ChangeClassID);
                            //内部排序加一
                            CategoryBLL.Update_InsideOrderidAddOne(CategoryModel.ClassId);
                            // The sibling indexes are swapped by one step each.
                            CategoryBLL.Update_InsideOrderidJianOne(ChangeClassID);
                            // Both rows are re-read after the update and redrawn.
                            ViewOne(ref CategoryModel, CategoryModel.ClassId);
                            bool UserAdmin = Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            if (!UserAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                            bool ArtiIsAdd = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
                            bool ArtiIsModi = Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", 4);
                            bool ArtiIsDel = Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);
                            ClassName = "<script type=\"text/javascript\">TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            ViewOne(ref CategoryModel, ChangeClassID);
                            ClassName += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');</script>";
                            // Logged as a reorder.
                            Base.Log.Log.Add(5, "Category");
                            Dispose("");
                        }
                    }
                }
            }
            return ClassName;
        }
        /// <summary>
        /// 与上栏目互换位置
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string UpMove(string ClassID, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate, bool IsOrder)
        {
            string ClassName = "";
            if (fun.pnumeric(ClassID))
            {

                //获取当前栏目信息
                Web.Model.Admin.Category CategoryModel = new Web.Model.Admin.Category();
                if (ViewOne(ref CategoryModel, ClassID))//判断当前信息
                {
                    // The first sibling (index 0) cannot move up; the previous sibling is the
                    // partner and the shifts mirror DownMove.
                    if (int.Parse(CategoryModel.InsideOrderId) > 0)
                    {
                        string ChangeClassID = CategoryBLL.Read_Move_PaveClassID(CategoryModel.ParentId, CategoryModel.InsideOrderId);
                        if (fun.pnumeric(ChangeClassID))
                        {

                            int _num = CategoryBLL.Read_ChildNum(CategoryModel.ClassId);
                            string NumA = _num.ToString();
                            int _num2 = CategoryBLL.Read_ChildNum(ChangeClassID);
                            string NumB = _num2.ToString();
                            // The current block moves earlier by the partner's size NumB and the
                            // partner later by NumA.
                            CategoryBLL.Update_OrderIDJianOnClassID(NumB, CategoryModel.ClassId);
                            CategoryBLL.Update_OrderIDAdd(NumA, ChangeClassID);
                            //内部排序加一
                            CategoryBLL.Update_InsideOrderidJianOne(CategoryModel.ClassId);
                            CategoryBLL.Update_InsideOrderidAddOne(ChangeClassID);
                            ViewOne(ref CategoryModel, CategoryModel.ClassId);
                            bool UserAdmin = Roles.GetRolePer();
                            List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                            if (!UserAdmin)
                            {
                                CpList = ReadDataUser();
                            }
                            bool ArtiIsAdd = Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
                            bool ArtiIsModi = Users.CheckPermission(Management.GetDirectory() + "Arti/Add.aspx", 4);
                            bool ArtiIsDel = Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);
                            Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                            ClassName = "<script type=\"text/javascript\">TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');";
                            ViewOne(ref CategoryModel, ChangeClassID);
                            ClassName += "TreeGridModi('.treeTable','" + GetParentId(CategoryModel.OrderId) + "',CategoryList([" + ViewTreeData(CategoryModel, UserAdmin, CpList, site.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsAdd ? "1" : "0") + "," + (ArtiIsModi ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + "),'#node-" + CategoryModel.Depth + "-" + CategoryModel.ClassId + "');</script>";
                            Base.Log.Log.Add(5, "Category");
                            Dispose("");
                        }
                    }
                }
            }
            return ClassName;
        }
        #endregion
        #region 读取数据
        /// <summary>
        /// 读取专题文章栏目
        /// </summary>
        public List<Web.Model.Admin.Category> Category_Option1(string Type)
        {
            List<Web.Model.Admin.Category> csl = new List<Web.Model.Admin.Category>();
            // Admins filter the cached full list: a non-empty Type keeps only Type "0", an empty
            // one drops Type "2". Other users get role-filtered lists from the BLL, or an empty
            // list without valid role ids.
            bool AdminUsers = Roles.GetRolePer();
            if (AdminUsers)
            {
                csl = CategoryBLL.Category_List(SiteInfo.CacheTime);
                if (Type.Length > 0)
                {
                    csl = csl.FindAll(c => c.Type == "0");
                }
                else
                {
                    csl = csl.FindAll(c => c.Type != "2"); //排除链接栏目
                }
            }
            else
            {
                UserLogin UL = Users.GetUserInfo();
                if (fun.pnumeric(UL.RoleIDS.Replace(",", "")))
                {
                    if (Type.Length > 0)
                    {
                        csl = CategoryBLL.Category_ListOnTypeZero(UL.RoleIDS);
                    }
                    else
                    {
                        csl = CategoryBLL.Category_ListOnTypeNo2(UL.RoleIDS);
                    }
                }
            }
            return csl;
        }
        /// <summary>
        /// 专题文章读取栏目
        /// </summary>
        public List<Web.Model.Admin.Category> Category_List()
        {
            // Full category list as returned by the BLL with the site cache time.
            return CategoryBLL.Category_List(SiteInfo.CacheTime);
        }
        /// <summary>
        /// 读取一条信息
        /// </summary>
        /// <param name="OrderClassId"></param>
        public bool ViewOne(ref Web.Model.Admin.Category CategoryModel, string ClassID)
        {
            bool IsTrue = false;
            // On a miss CategoryModel becomes null and false is returned.
            CategoryModel = CategoryBLL.Read(ClassID);
            if (CategoryModel != null)
            {
                IsTrue = true;
            }
            return IsTrue;
        }
        /// <summary>
        /// 显示树型数据
        /// </summary>
        /// <returns></returns>
        public string View(string NoTreeList, ref string ClassID)
        {
            StringBuilder strreturn = new StringBuilder();
            List<Web.Model.Admin.Category> csl = Category_List();
            int ClassCount = csl.Count;
            string RootID = "";
            if (ClassCount > 0)
            {
                // With NoTreeList "1" only the top-level ancestor's subtree is shown, and ClassID
                // is handed back to the caller as that ancestor's id.
                if (NoTreeList.Equals("1") && fun.pnumeric(ClassID))
                {
                    string ParentPath = GetParentPath(ClassID);
                    if (ParentPath.Contains(",") && fun.pnumeric(ParentPath.Replace(",", "")))
                    {
                        ClassID = ParentPath.Split(',')[1];
                    }
                    RootID = ClassID;
                    csl = csl.FindAll(c => c.ClassId == RootID || (c.ParentPath + ",").Contains("," + RootID + ","));
                    ClassCount = csl.Count;
                    // An empty subtree returns an empty string rather than "[]"; an empty category
                    // list does the same.
                    if (ClassCount == 0)
                    {
                        return "";
                    }
                }
                Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                strreturn.Append("[");
                bool _RoleIDS = Roles.GetRolePer();
                List<CatagroyPermissions> CpList = new List<CatagroyPermissions>();
                if (!_RoleIDS)
                {
                    CpList = ReadDataUser();
                }
                for (int i = 0; i < ClassCount; i++)
                {
                    // RootID is passed on so ViewTreeData writes 0 for the root row's order
                    // fields.
                    strreturn.Append(ViewTreeData(csl[i], _RoleIDS, CpList, site.IsCreateHtml, RootID));
                    if (i + 1 != ClassCount)
                    {
                        strreturn.Append(",");
                    }
                }
                strreturn.Append("]");
            }
            return strreturn.ToString();
        }
        /// <summary>
        /// 专题文章读取栏目菜单
        /// </summary>
        public string MenuView(ref bool IsManageCategory)
        {
            // IsManageCategory starts true and is cleared for super users, or for other users when
            // a listed top-level category is a content leaf.
            IsManageCategory = true;
            StringBuilder sb = new StringBuilder();
            //权限
            List<Web.Model.Admin.Category> csl = Category_List();
            List<Web.Model.Admin.Category> cslist = new List<Web.Model.Admin.Category>();
            bool IsSuperUser = Users.UserSuperAdmin();
            if (IsSuperUser)
            {
                // Super users see every top-level category.
                cslist = csl.FindAll(c => !fun.pnumeric(c.ParentId));
                IsManageCategory = false;
            }
            else
            {
                List<UserPermissionsCatagroy> cplist = Web.UI.Admin.Manager.CatagroyPermissions.UserCateSpeClassID("0");
                Dictionary<string, string> catelist = new Dictionary<string, string>();
                string str = "";
                foreach (Web.Model.Admin.Category cm in csl)
                {                   
                    // Other users see the top-level ancestors of categories they have permission
                    // on; the second entry of ParentPath is the top-level id, so "0,3,7" gives 3.
                    if (cplist.Find(u => u.ClassID == cm.ClassId) != null)
                    {
                        if (!fun.pnumeric(cm.ParentId))
                        {
                            catelist.Add(cm.ClassId, "");
                        }
                        else
                        {
                            str = cm.ParentPath.Split(',')[1];
                            if (!catelist.ContainsKey(str))
                            {
                                catelist.Add(str, "");
                            }
                        }
                    }
                }
                if (catelist.Count > 0)
                {
                    cslist = csl.FindAll(c => !fun.pnumeric(c.ParentId) && catelist.ContainsKey(c.ClassId));
                }
            }
            if (cslist.Count > 0)
            {
                foreach (Web.Model.Admin.Category cm in cslist)
                {
                    // CSS classes: "arti" for a content category without children, otherwise "d"
                    // plus the type, and "world" when a domain is bound.
                    sb.Append("<li class=\"two" + (cm.Type.Equals("0") && !fun.pnumeric(cm.ChildNum) ? " arti" : ("" +" d" + cm.Type)) + (fun.pnumeric(cm.DoMainId) ? " world" : "") + "\">");
                    if (IsManageCategory && !IsSuperUser)
                    {
                        if (cm.Type.Equals("0") && cm.ChildNum.Equals("0"))
                        {
                            IsManageCategory = false;
                        }
                    }
                    // The url attribute holds the action: a content leaf opens its article list, a
                    // content category with children loads its subtree view with NoTreeList=1,
                    // other types open the category editor.
                    sb.Append("<a href=\"(\" url=\"" + ((cm.Type.Equals("0")) ? (cm.ChildNum.Equals("0") ? "ArtiViewList(" + cm.ClassId + ")" : "AjaxFun('Category/Lists.aspx', 'action=view&classid=" + cm.ClassId + "&NoTreeList=1', ' ', '.Rnr')") : ("CategoryModi(" + cm.ClassId + "," + cm.Type + ")")) + "\">" + cm.ClassName + "</a></li>");
                }
            }
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// 显示权限分配树
        /// </summary>
        /// <returns></returns>
        public string PassCheckBoxView(string ClassID, string ModelID, bool IsChecked)
        {
            StringBuilder strreturn = new StringBuilder();
            List<Web.Model.Admin.Manager.UserPermissionsCatagroy> cplist = new List<Web.Model.Admin.Manager.UserPermissionsCatagroy>();
            List<Web.Model.Admin.Category> csl = Category_List();
            bool _RoleIDS = Roles.GetRolePer();
            if (!_RoleIDS)
            {
                cplist = Web.UI.Admin.Manager.CatagroyPermissions.UserCateSpeClassID("0");
            }
            // For non-admins, a content leaf missing from their permission list is passed to
            // TreeListData as not checkable, so its row has no input.
            bool isChecked = true;
            int ChildNum;
            foreach (Web.Model.Admin.Category cm in csl)
            {
                isChecked = true;
                ChildNum=int.Parse(cm.ChildNum);
                if (!_RoleIDS && cm.Type.Equals("0") && ChildNum == 0)
                {
                    if (cplist.Count == 0 || cplist.Find(upc => upc.ClassID == cm.ClassId) == null)
                    {
                        isChecked = false;
                    }
                }
                strreturn.Append(TreeListData(cm, ClassID, ModelID, IsChecked, isChecked));
            }
            return strreturn.ToString();
        }
        #region 树型状态分析器
        /// <summary>
        /// 显示树型数据，数据转换
        /// </summary>
        /// <param name="CategoryModel">单个信息实体</param>
        /// <param name="admin">admin=true 管理员 false会员</param>
        /// <param name="CpList">会员组</param>
        /// <returns></returns>
        public string ViewTreeData(Web.Model.Admin.Category CategoryModel, bool admin, List<CatagroyPermissions> CpList, int IsCreateHtml)
        {
            // Same as the overload below with no root id.
            return ViewTreeData(CategoryModel, admin, CpList, IsCreateHtml, "");
        }
        /// <summary>
        /// 显示树型数据，数据转换
        /// </summary>
        /// <param name="CategoryModel">单个信息实体</param>
        /// <param name="admin">admin=true 管理员 false会员</param>
        /// <param name="CpList">会员组</param>
        /// <returns></returns>
        public string ViewTreeData(Web.Model.Admin.Category CategoryModel, bool admin, List<CatagroyPermissions> CpList, int IsCreateHtml, string RootID)
        {
            StringBuilder str = new StringBuilder();
            // Builds a JavaScript object literal for the tree script; keys from User on are
            // unquoted, so the output is not strict JSON. TypeName is looked up in
            // Category.TypeList by the numeric Type.
            str.Append("{\"Classid\": " + CategoryModel.ClassId + ",\"ClassName\":\"" + JScript.htmltojavascriptNoD(CategoryModel.ClassName) + "\",\"Parentid\":" + CategoryModel.ParentId + ",\"Depth\":" + CategoryModel.Depth + ",\"Type\":" + CategoryModel.Type + ",\"TypeName\":\"" + Web.Model.Admin.Category.TypeList[int.Parse(CategoryModel.Type)] + "\",\"ChildNum\":" + CategoryModel.ChildNum + ",\"IsNavi\":" + CategoryModel.IsNavi + ",\"ModelName\":\"" + (fun.pnumeric(CategoryModel.ModelId) ? Web.UI.Admin.Content.Model.GetModelName(CategoryModel.ModelId) : "") + "\"");
            // The view root reports OrderId and MaxOrderId 0; other rows report their sibling
            // index and the last sibling index.
            if (!CategoryModel.ClassId.Equals(RootID))
            {
                str.Append(",\"OrderId\":" + CategoryModel.InsideOrderId + ",\"MaxOrderId\":" + CategoryModel.InsideMaxOrderId);
            }
            else
            {
                str.Append(",\"OrderId\":0,\"MaxOrderId\":0");
            }
            str.Append(",\"Hits\":" + fun.IsZero(CategoryModel.Hits));
            //权限
            if (admin)
            {
                str.Append(",\"Admin\":1");
            }
            else
            {
                str.Append(",\"Admin\":0");
                // Non-admins get User 1 and per-action flags only when their permission list
                // contains this category; otherwise User 0.
                if (CpList != null && CpList.Count > 0)
                {
                    CatagroyPermissions cm = CpList.Find(p => p.ClassID == CategoryModel.ClassId);
                    if (cm != null)
                    {
                        // A non-numeric Pvalue allows every action; otherwise each bit set in
                        // Pvalue denies the action whose bit Users.GetPermissionsValue returns, so
                        // a Pvalue holding the del bit gives IsDel 0 while unset actions stay 1.
                        if (!fun.pnumeric(cm.Pvalue))
                        {
                            str.Append(",\"User\":1,IsAdd:1,IsModi:1,IsDel:1,IsOperate:1,IsOrder:1,IsLayout:1");
                        }
                        else
                        {
                            int PValue = 0;
                            int.TryParse(cm.Pvalue, out PValue);
                            int _add = Users.GetPermissionsValue("add");
                            int _modi = Users.GetPermissionsValue("modi");
                            int _del = Users.GetPermissionsValue("del");
                            int _operate = Users.GetPermissionsValue("operate");
                            int _order = Users.GetPermissionsValue("order");
                            int _layout = Users.GetPermissionsValue("layout");
                            str.Append(",\"User\":1,IsAdd:" + ((PValue & _add) == _add ? "0" : "1") + ",IsModi:" + ((PValue & _modi) == _modi ? "0" : "1") + ",IsDel:" + ((PValue & _del) == _del ? "0" : "1") + ",IsOperate:" + ((PValue & _operate) == _operate ? "0" : "1") + ",IsOrder:" + ((PValue & _order) == _order ? "0" : "1") + ",IsLayout:" + ((PValue & _layout) == _layout ? "0" : "1"));
                        }
                        // Article permissions read PArtiValue the same way for add and delete;
                        // listing stays allowed.
                        if (!fun.pnumeric(cm.PArtiValue)) //文章权限
                        {
                            str.Append(",\"IsArtiList\":1,IsArtiAdd:1,IsArtiDel:1");
                        }
                        else
                        {
                            int PValue = 0;
                            int.TryParse(cm.PArtiValue, out PValue);
                            int _add = Users.GetPermissionsValue("add");
                            int _del = Users.GetPermissionsValue("del");
                            str.Append(",\"IsArtiList\":1,IsArtiAdd:" + ((PValue & _add) == _add ? "0" : "1") + ",IsArtiDel:" + ((PValue & _del) == _del ? "0" : "1") + "");
                        }
                    }
                    else
                    {
                        str.Append(",\"User\":0");
                    }
                }
                else
                {
                    str.Append(",\"User\":0");
                }
            }
            // IsTem and IsUrl are reported only when the site generates static HTML; otherwise
            // both are 0.
            if (IsCreateHtml == 1)
            {
                if (CategoryModel.Index_Tem.Length > 0 || CategoryModel.List_Tem.Length > 0)
                {
                    if (CategoryModel.ClassUrl.Length > 0 || CategoryModel.ListUrl.Length > 0)
                    {
                        str.Append(",IsTem:1,IsUrl:1");
                    }
                    else
                    {
                        str.Append(",IsTem:1,IsUrl:0");
                    }
                }
                else
                {
                    str.Append(",IsTem:0,IsUrl:0");
                }
            }
            else
            {
                str.Append(",IsTem:0,IsUrl:0");
            }
            //域名
            if (fun.pnumeric(CategoryModel.DoMainId)) //域名
            {
                str.Append(",DoMainID:1");
            }
            else
            {
                str.Append(",DoMainID:0");
            }
            str.Append("}");
            return str.ToString();
        }
        /// <summary>
        /// 生成树形值
        /// </summary>
        /// <param name="CModel"></param>
        /// <param name="ClassID"></param>
        /// <param name="IsChecked"></param>
        /// <param name="isChecked"></param>
        /// <returns></returns>
        public string TreeListData(Web.Model.Admin.Category CModel, string ClassID, string ModelID, bool IsChecked, bool isChecked)
        {
            StringBuilder sb = new StringBuilder();
            // Child rows carry a child-of-node class naming the parent's node id, and the node id
            // node-{depth}-{classid} is the same format the TreeGrid scripts in this class use.
            if (fun.pnumeric(CModel.ParentId))
            {
                sb.Append("<tr align=\"center\" id=\"node-" + CModel.Depth + "-" + CModel.ClassId + "\" Depth=\"" + CModel.Depth + "\" class=\"child-of-node-" + (int.Parse(CModel.Depth) - 1) + "-" + CModel.ParentId + "\">");
            }
            else
            {
                sb.Append("<tr align=\"center\" id=\"node-" + CModel.Depth + "-" + CModel.ClassId + "\" Depth=\"" + CModel.Depth + "\">");
            }
            sb.Append("<td align=\"left\"><span class=\"" + (CModel.Type.Equals("0") ? "folder" : "file") + "\">");
            // Only checkable content leaves get an input, and only when their model matches
            // ModelID or ModelID is "0"; IsChecked chooses checkbox over radio, and ids found in
            // the comma list ClassID start checked.
            if (isChecked && CModel.Type.Equals("0") && CModel.ChildNum.Equals("0"))
            {
                if (CModel.ModelId.Equals(ModelID) || ModelID.Equals("0"))
                {
                    sb.Append("<input type=\"" + (IsChecked ? "checkbox" : "radio") + "\" id=\"AddClassId_" + CModel.ClassId + "\" Name=\"AddClassId\" " + (("," + ClassID + ",").Contains("," + CModel.ClassId + ",") ? "Checked" : "") + " value=" + CModel.ClassId + " >");
                }
            }
            sb.Append("<label for=\"AddClassId_" + CModel.ClassId + "\">" + CModel.ClassName + "</label></span></td>");
            sb.Append("</tr>");
            return sb.ToString();
        }
        #endregion
        /// <summary>
        ///根据栏目排序ID读取当前栏目父ID
        /// </summary>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public string GetParentId(string OrderID)
        {
            string ParentId = "";
            // Looks up the category at the given OrderId and returns its row selector, or " tbody"
            // when there is none; callers pass it to the TreeGrid scripts as their second
            // argument.
            Web.Model.Admin.Category Model = CategoryBLL.Read_OnOrderID(OrderID);
            if ((Model != null))
            {
                ParentId = "#node-" + Model.Depth + "-" + Model.ClassId;
            }
            else
            {
                ParentId = " tbody";
            }
            return ParentId;
        }
        /// <summary>
        /// 文章生成栏目
        /// </summary>
        /// <param name="html"></param>
        /// <param name="classid"></param>
        /// <param name="ResponseFileName"></param>
        public void CreateClass(CmsHtml.Html html, string classid, string ResponseFileName)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            List<Web.Model.Admin.Category> csl = BLL.Category_List(SiteInfo.CacheTime);
            // Keeps categories named in the comma list classid that have an index template with a
            // class URL or a list template with a list URL.
            csl = csl.FindAll(c => ("," + classid + ",").Contains("," + c.ClassId + ",") && ((c.Index_Tem != "" && c.ClassUrl != "") || (c.List_Tem != "" && c.ListUrl != "")));
            if (csl.Count > 0)
            {
                int m = 0;
                int a = csl.Count;
                string DoMainId, ParentDoMainId, WebDomain = "", PathDomain = "";
                string Url;
                string TemId;
                string FilePath;
                List<Web.Model.Admin.Tem.List> tList;
                foreach (Web.Model.Admin.Category cm in csl)
                {
                    try
                    {
                        // Effective domain: the category's own or one inherited from the nearest
                        // ancestor.
                        DoMainId = cm.DoMainId;
                        if (!fun.pnumeric(DoMainId) && fun.pnumeric(cm.ParentId))
                        {
                            ParentDoMainId = DoMain(cm.ParentId);
                            if (fun.pnumeric(ParentDoMainId))
                            {
                                DoMainId = ParentDoMainId;
                            }
                        }
                        WebDomain = "";
                        PathDomain = "";
                        // The generator is told whether the domain has a web address through
                        // IsTwoWebpath.
                        Domain.GetDomain(DoMainId, ref WebDomain, ref PathDomain);
                        if (WebDomain.Length > 0)
                        {
                            html.IsTwoWebpath = true;
                        }
                        else
                        {
                            html.IsTwoWebpath = false;
                        }
                        Url = cm.ClassUrl;
                        // The index template's List id; a URL without a numeric id produces no
                        // index page.
                        TemId = Regxp.RegExpValue(cm.Index_Tem, "List");
                        FilePath = "";
                        if (Url.Length > 0 && fun.pnumeric(TemId))
                        {
                            // Domain.DelDomainName removes the domain from the URL and fills
                            // FilePath for the write.
                            Url = Domain.DelDomainName(Url, WebDomain, PathDomain, ref FilePath);
                            //判断URL是否绝对路径
                            if (!Url.Contains("://"))
                            {
                                // Relative URLs are forced to start with "/" and converted by
                                // Arti.UrlFileName; absolute URLs are skipped.
                                if (!Url.StartsWith("/"))
                                {
                                    Url = "/" + Url;
                                }
                                Url = Arti.UrlFileName(Url);
                                try
                                {
                                    // The generator object is reused, so the query string,
                                    // template, path and file name are set again before each page.
                                    html.SetQuerystring = "?Classid=" + cm.ClassId;
                                    html.TemId = TemId;
                                    html.FilePath = FilePath;
                                    html.FileName = Url;
                                    html.CreateHtml();
                                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainId, html.CreateFileList);
                                    // After the main page, each extra template of the same List id
                                    // is written at a URL built by TemUrl from the main URL and
                                    // the template's file name.
                                    tList = Web.UI.Admin.Tem.List.TemList(TemId);
                                    if (tList.Count > 0)
                                    {
                                        foreach (Web.Model.Admin.Tem.List tl in tList)
                                        {
                                            html.TemId = tl.Id;
                                            html.FilePath = FilePath;
                                            html.FileName = Web.UI.Admin.Tem.List.TemUrl(Url, tl.FileName);
                                            html.CreateHtml();
                                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainId, html.CreateFileList);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Errors are logged only in interactive runs without a
                                    // ResponseFileName; background runs carry on silently.
                                    if (ResponseFileName.Length == 0)
                                    {
                                        Error.WriteError(e);
                                    }
                                }
                            }
                        }
                        // FilePath is reset so the list page does not reuse the index page's
                        // directory.
                        FilePath = "";
                        Url = cm.ListUrl;
                        // The list page follows the same steps with the list template and list
                        // URL.
                        TemId = Regxp.RegExpValue(cm.List_Tem, "List");
                        if (Url.Length > 0 && fun.pnumeric(TemId))
                        {
                            Url = Domain.DelDomainName(Url, WebDomain, PathDomain, ref FilePath);
                            //判断URL是否绝对路径
                            if (!Url.Contains("://"))
                            {
                                if (!Url.StartsWith("/"))
                                {
                                    Url = "/" + Url;
                                }
                                Url = Arti.UrlFileName(Url);
                                try
                                {
                                    html.SetQuerystring = "?Classid=" + cm.ClassId;
                                    html.TemId = TemId;
                                    html.FilePath = FilePath;
                                    html.FileName = Url;
                                    html.CreateHtml();
                                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainId, html.CreateFileList);
                                    tList = Web.UI.Admin.Tem.List.TemList(TemId);
                                    if (tList.Count > 0)
                                    {
                                        foreach (Web.Model.Admin.Tem.List tl in tList)
                                        {
                                            html.TemId = tl.Id;
                                            html.FilePath = FilePath;
                                            html.FileName = Web.UI.Admin.Tem.List.TemUrl(Url, tl.FileName);
                                            html.CreateHtml();
                                            Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainId, html.CreateFileList);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    if (ResponseFileName.Length == 0)
                                    {
                                        Error.WriteError(e);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            Error.WriteError(e);
                        }
                    }
                    finally
                    {
                        // The finally block reports progress even when a category failed:
                        // interactive runs call parent.CreateHtmlTree(done, total) and flush,
                        // background runs append a progress line to ResponseFileName except after
                        // the last category.
                        if (ResponseFileName.Length == 0)
                        {
                            HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + (m + 1).ToString() + "," + a.ToString() + ");</script>");
                            HttpContext.Current.Response.Flush();
                        }
                        else
                        {
                            if (m + 1 < a)
                            {
                                Base.IO.File.addFileCon("进度：当前：" + (m + 1).ToString() + "，总：" + a.ToString(), ResponseFileName);
                            }
                        }
                    }
                    m++;
                }
            }
        }
        /// <summary>
        /// 生成文章
        /// </summary>
        public void ModelClass(CmsHtml.Html html, string classid, string ResponseFileName, string Type, string[] Str)
        {
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            List<Web.Model.Admin.Category> csl = BLL.Category_List(SiteInfo.CacheTime);
            // Categories from the list that have a model and a content template; each one's
            // content is generated under its effective domain, with its position m + 1 of a passed
            // for progress.
            csl = csl.FindAll(c => ("," + classid + ",").Contains("," + c.ClassId + ",") && fun.pnumeric(c.ModelId)&& c.Content_Tem != "");
            int m = 0;
            int a = csl.Count;
            string WebDomain = "", PathDomain = "";
            string DoMainId = "";
            foreach (Web.Model.Admin.Category cm in csl)
            {
                DoMainId = DoMain(cm.ClassId);
                Domain.GetDomain(DoMainId, ref PathDomain, ref WebDomain);
                Arti.CreateContent(html, ResponseFileName, cm.ClassId, DoMainId, PathDomain, WebDomain, cm.ModelId, Type, Str, "0", m + 1, a);
                m++;
            }
        }
        #region 模板标签操作
        /// <summary>
        /// 栏目位置
        /// </summary>
        /// <returns></returns>
        public static string GetClassBanner(string classID)
        {
            // Reads the cached list once; the breadcrumb is built from it without further queries.
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category(); List<Web.Model.Admin.Category> csl = BLL.Category_List(SiteInfo.CacheTime);
            //栏目上级
            Web.Model.Admin.Category CategoryModel = csl.Find(c => c.ClassId == classID);
            string Banner = "";
            if (CategoryModel != null)
            {
                Banner = CategoryModel.ClassName;//栏目名称
                // Ancestors named in ParentPath are joined in list order with " >> " before the
                // category name, such as "News >> Local >> Sports" for path "0,3,7"; the "0" entry
                // matches no category and an unknown id yields "".
                csl = csl.FindAll(c => (CategoryModel.ParentPath + ",").Contains("," + c.ClassId + ","));
                for (int i = csl.Count - 1; i >= 0; i--)
                {
                    Banner = csl[i].ClassName + " >> " + Banner;
                }
            }
            return Banner;//栏目名称
        }
        #endregion
        #region A标签操作
        /// <summary>
        /// 栏目菜单
        /// </summary>
        /// <returns></returns>
        public static string CategoryMenu(string ClassID)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            //菜单路径
            string ParentPath = GetParentPath(ClassID);
            // The path must be numeric once its commas are removed, otherwise nothing is listed.
            if (fun.pnumeric(ParentPath.Replace(",", "")))
            {
                List<Web.Model.Admin.Category> csl = BLL.Category_List(SiteInfo.CacheTime);
                csl = csl.FindAll(c => (ParentPath + ",").Contains("," + c.ClassId + ","));
                int ii = csl.Count;
                if (ii > 0)
                {
                    // Ancestors are written in reverse list order, each as ClassID, HTML-encoded
                    // ClassName and Depth; the trailing comma is trimmed on return.
                    for (int i = ii - 1; i >= 0; i--)
                    {
                        str.Append("{ClassID:" + csl[i].ClassId + ",ClassName:'" + HttpContext.Current.Server.HtmlEncode(csl[i].ClassName) + "',Depth:" + csl[i].Depth + "},");
                    }
                }
            }
            return str.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 同级栏目
        /// </summary>
        /// <returns></returns>
        public static string CategorySameGrade(string ClassID)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            List<Web.Model.Admin.Category> csl = BLL.Category_List(SiteInfo.CacheTime);
            //栏目上级
            Web.Model.Admin.Category CategoryModel = csl.Find(c => c.ClassId == ClassID);
            if (CategoryModel != null)
            {
                string ParentID = CategoryModel.ParentId;
                int OrderID = int.Parse(CategoryModel.OrderId);
                string ClassName = CategoryModel.ClassName;
                List<Web.Model.Admin.Category> Backlist = new List<Web.Model.Admin.Category>();
                List<Web.Model.Admin.Category> Forelist = new List<Web.Model.Admin.Category>();
                bool _RoleIDS = Roles.GetRolePer();
                if (_RoleIDS)
                {
                    // Admins take siblings from the cached list: content leaves before the
                    // category, sorted nearest first, and those after it. Other users get
                    // role-filtered lists from the BLL.
                    Backlist = csl.FindAll(c => c.ParentId == ParentID && c.Type == "0" && !fun.pnumeric(c.ChildNum) && int.Parse(c.OrderId) < OrderID);
                    Backlist.Sort(delegate(Web.Model.Admin.Category c1, Web.Model.Admin.Category c2) { return int.Parse(c2.OrderId).CompareTo(int.Parse(c1.OrderId)); });
                    Forelist = csl.FindAll(c => c.ParentId == ParentID && c.Type == "0" && !fun.pnumeric(c.ChildNum) && int.Parse(c.OrderId) > OrderID);
                }
                else
                {
                    UserLogin UL = Users.GetUserInfo();
                    if (fun.pnumeric(UL.RoleIDS.Replace(",", "")))
                    {
                        Backlist = BLL.Read_OnParentIDonRoleIDSDesc(ParentID, OrderID.ToString(), UL.RoleIDS);
                        Forelist = BLL.Read_OnParentIDonRoleIDSAsc(ParentID, OrderID.ToString(), UL.RoleIDS);
                    }
                }
                //共10
                int ii = Backlist.Count;
                // Up to ten neighbours around the category: 8 before and 2 after gives all 8
                // before (limit 10 - 2) and both after; 3 before and 9 after gives 3 before and 7
                // after (limit 10 - 3); none before allows up to 10 after.
                int num = 6;
                if (ii > 0)
                {
                    if (Forelist.Count < 6)
                    {
                        num = 10 - Forelist.Count;
                    }
                    for (int i = 0; i < ii && i < num; i++)
                    {
                        // Inserting at the front turns the nearest-first list back into page
                        // order.
                        str.Insert(0, "{ClassID:" + Backlist[i].ClassId + ",ClassName:'" + fun.NoCon(fun.FNoSql(Backlist[i].ClassName)) + "'},");
                    }
                    if (ii > 5)
                    {
                        num = 6;
                    }
                    else
                    {
                        num = 10 - ii;
                    }
                }
                else
                {
                    num = 10;
                }
                // The current category sits between the earlier and later siblings.
                str.Append("{ClassID:" + ClassID + ",ClassName:'" + fun.NoCon(fun.FNoSql(ClassName)) + "'},");
                ii = Forelist.Count;
                for (int i = 0; i < ii && i < num; i++)
                {
                    str.Append("{ClassID:" + Forelist[i].ClassId + ",ClassName:'" + fun.NoCon(fun.FNoSql(Forelist[i].ClassName)) + "'},");
                }
            }
            return str.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 获取栏目顶级和所有父路径及当前栏目
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetParentPathArray(string ClassID)
        {
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            string ParentPath = GetParentPath(ClassID);
            // Ancestors plus the category itself, or the category alone when the path holds no
            // ids.
            if (fun.pnumeric(ParentPath.Replace(",", "")))
            {
                ParentPath = ParentPath + "," + ClassID;
            }
            else
            {
                ParentPath = ClassID;
            }
            List<Web.Model.Admin.Category> fslist = BLL.Category_List(SiteInfo.CacheTime);
            fslist = fslist.FindAll(c => ("," + ParentPath + ",").Contains("," + c.ClassId + ","));
            int ii = fslist.Count;
            if (ii > 0)
            {
                str.Append("[");
                for (int i = 0; i < ii; i++)
                {
                    // Each entry is [id, depth, sibling index], in list order.
                    str.Append("[" + fslist[i].ClassId + "," + fslist[i].Depth + "," + fslist[i].InsideOrderId + "]" + (i + 1 != ii ? "," : ""));
                }
                str.Append("]");
            }
            return str.ToString();
        }
        #endregion
        #region 模型操作
        /// <summary>
        /// 修改属性
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="wordtype"></param>
        public static string SetProperty(string Id, string wordtype)
        {
            string Value = "";
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            string wtReturn = BLL.Read_FieldValue(Id, wordtype);
            // Toggles a 0/1 field: "1" becomes "0", and any other stored value becomes "1".
            if (wtReturn.Equals("1"))
            {
                wtReturn = "0";
            }
            else
            {
                wtReturn = "1";
            }
            if (BLL.Update_FieldValue(Id, wordtype, wtReturn))
            {
                // Returns the icon for the new value; an empty string tells the caller the update
                // failed.
                Value = "<img src=images/icon/" + (wtReturn == "1" ? "true" : "false") + ".png width=16 height=16/>";
                Base.Log.Log.Add(4, "Category");
                Category obj = new Category();
                obj.Dispose(Id);
            }
            return Value;
        }
        /// <summary>
        /// 修改ID排序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public static string SetOrderID(string OrderID, string ClassID, string FieldID)
        {
            StringBuilder sb = new StringBuilder();
            string ModelID = "";
            // The model comes from FieldID when given, otherwise from ClassID's category.
            if (fun.pnumeric(FieldID))
            {
                ModelID = Model_Field.GetFieldIDModelID(FieldID);
            }
            else if (fun.pnumeric(ClassID))
            {
                ModelID = GetModelId(ClassID);
            }

            if (fun.pnumeric(ModelID))
            {
                string TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                string ModelName = Model_Field.GetModelName(ModelID, "order", "");
                if (TableName.Length > 0 && ModelName.Length > 0)
                {
                    if (!string.IsNullOrEmpty(OrderID))
                    {
                        Web.BLL.ModelTable BLL = new Web.BLL.ModelTable();
                        // OrderID alternates row id and new value: "12,3,15,4" sets row 12 to 3
                        // and row 15 to 4 in the model's order column and returns "3,4".
                        string[] order = OrderID.Split(',');
                        for (int i = 0; i < order.Length; i = i + 2)
                        {
                            sb.Append(order[i + 1] + ",");
                            //修改
                            BLL.Update_FieldValue(TableName, ModelName, fun.IsZero(order[i]), order[i + 1]);
                        }
                    }
                }
            }
            return sb.ToString().TrimEnd(',');
        }
        #endregion 模型操作
        /// <summary>
        /// 创建栏目链接
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string CreateClass(string ClassID)
        {
            string str = "";
            str = GetParentPath(ClassID);
            // Builds a CreateHtml call for the category and its ancestors: path "0,3" with ClassID
            // 7 gives classid=0,3,7, and an empty path gives just the id.
            if (str.Length > 0)
            {
                str += "," + ClassID;
            }
            else
            {
                str = ClassID;
            }
            str = "CreateHtml('action=class&classid=" + str + "',1);";
            return str;
        }
        /// <summary>
        /// 副栏目属性关联
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Content_Tem"></param>
        /// <param name="Content_Url"></param>
        public static void ModiyModelChild(string ClassID, string Content_Tem, string Content_Url)
        {
            // Only a numeric ClassID is updated with the content template and URL.
            if (fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
                BLL.Update_Content_Tem(Content_Tem, Content_Url, ClassID);
            }
        }
        #region  调用设置
        /// <summary>
        /// 调用设置
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static string Info_SetupOption(string ClassID, string FieldType)
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            // Ancestor chain plus the class itself; TrimStart removes the leading comma when the
            // path is empty, leaving just "12".
            string ParentPath = GetParentPath(ClassID) + "," + ClassID;
            ParentPath = ParentPath.TrimStart(',');
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> cslist = BLL.Read_Info_Setup(ParentPath, FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory cm in cslist)
            {
                // The option value packs ClassID, IsAlone and IsExpand separated by "|", and
                // classes with their own rule (IsAlone set) are labelled.
                sb.Append("<option value=\"" + cm.ClassID + "|" + cm.IsAlone + "|" + cm.IsExpand + "\"" + (ClassID.Equals(cm.ClassID) ? " selected=\"selected\"" : "") + ">");
                sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(cm.Depth)));
                sb.Append("└" + cm.ClassName + (cm.IsAlone.Length > 0 ? "&nbsp;&nbsp;[有规则]" : "")); sb.Append("</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 文章选择改变栏目
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public static string Info_SetupOptionUpdate(string ClassID, string FieldType)
        {
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Category BLL = new Web.BLL.Admin.Category();
            string ParentPath = GetParentPath(ClassID) + "," + ClassID;
            ParentPath = ParentPath.TrimStart(',');
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> cslist = BLL.Read_Info_Setup(ParentPath, FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory cm in cslist)
            {
                // Only classes with both IsAlone and IsExpand can be chosen, and the current class
                // is preselected only then.
                sb.Append("<option value=\"" + cm.ClassID + "\"" + (cm.IsAlone.Length > 0 && cm.IsExpand.Length > 0 ? "" : " disabled=\"true\"") + (ClassID.Equals(cm.ClassID) && cm.IsAlone.Length > 0 && cm.IsExpand.Length > 0 ? " selected=\"selected\"" : "") + ">");
                sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(cm.Depth)));
                sb.Append("└" + cm.ClassName + (cm.IsAlone.Length > 0 ? "&nbsp;&nbsp;[有规则]" : "")); sb.Append("</option>");
            }
            return sb.ToString();
        }
        #endregion
        #region 修改栏目类型
        /// <summary>
        /// 判断是否可以修改栏目类型
        /// </summary>
        /// <returns></returns>
        public string ReadModiyType(string Type, string ClassID, string ModelID)
        {
            string Message = "";
            // Only a change away from Type "0" is checked: it is refused while the category has
            // children or content rows in its model table; an empty message lets the change
            // proceed.
            if (Type == "0")
            {
                if (CategoryBLL.ReadOnParentID_ChildNum(ClassID) > 0)
                {
                    Message = "错误：存在下级栏目。";
                }
                else
                {
                    if (fun.pnumeric(ModelID))
                    {
                        string TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                        if (!string.IsNullOrEmpty(TableName))
                        {
                            string ModelName = Model_Field.GetModelName(ModelID, "catid", "");
                            if (!string.IsNullOrEmpty(ModelName))
                            {
                                Web.BLL.ModelTable BLL = new Web.BLL.ModelTable();
                                // Counts model-table rows whose catid column equals this class.
                                if (BLL.Read_FieldWhereCount("ID", TableName, "[" + ModelName + "]=" + ClassID) > 0)
                                {
                                    Message = "错误：栏目下存在内容。";
                                }
                            }
                        }
                    }
                }
            }
            return Message;
        }
        /// <summary>
        /// 修改类型修改
        /// </summary>
        /// <returns></returns>
        public bool SetModiyType(string Type, string ClassID, string NewType, string NewModelID)
        {
            bool IsTure = true;
            // Each target type has its own BLL update: "1" and "2" map to their own updates,
            // anything else to the Type0 update.
            if (NewType.Equals("1"))//链接
            {
                CategoryBLL.Update_ModiTypeType1(NewType, NewModelID, ClassID);
            }
            else if (NewType.Equals("2"))
            {
                CategoryBLL.Update_ModiTypeType2(NewType, NewModelID, ClassID);
            }
            else
            {
                CategoryBLL.Update_ModiTypeType0(NewType, NewModelID, ClassID);
            }
            //删除模型栏目
            if (Type.Equals("0"))
            {
                // When the old type was "0", the category's model views are removed.
                Web.UI.Admin.Content.Model_View.ClassDel("0", "0", ClassID);
            }
            //清空缓存
            Dispose(ClassID);
            // Returns true whatever the BLL updates did.
            return IsTure;
        }
        #endregion
        /// <summary>
        /// 上传按钮
        /// </summary>
        public static string inputPicUp(string inputName, string inputId, string inputValue, string viewName)
        {
            string sb = "";

            // H5 mode renders the UpFile widget into a div named inputId plus "_view", using the
            // site's upload size and extension limits.
            if (SiteInfo.isH5())
            {
                Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
                sb = string.Format("<div id=\"{0}\"></div>", inputId + "_view") + VelbeVio.Window.UpFile.upFileView(inputId + "_view", inputName, inputId, inputValue, site.UpFileSize, site.UpFileExt, "", true, "", "0", "0", false, true, viewName, "pic");
            }
            else
            {
                // Otherwise a text box with upload and choose-picture buttons; {0} is the value,
                // {1} the input id and {2} its name, and a double-click opens the crop dialog.
                sb = string.Format(@"<div style=""float:left;padding:1px 5px 0px 0px;""><input type=""text"" class=""jTip"" value=""{0}"" size=""50"" title=""双击修剪图片[本地]"" ondblclick=""CutPicFun('{1}', this.value);"" name=""{2}"" id=""{1}"" maxlength=""200"" /></div>
        <div style=""float:left;""><input type=""button"" value=""上传图片"" onclick=""UploadFile('{1}','PIC');"" icon=""icon-picture_add"" /></div>
        <div style=""float:left;padding-left:3px;""><input type=""button"" value=""选择图片"" onclick=""DirImgWin($id('{1}'),0);"" icon=""icon-pictures"" /></div>", inputValue, inputId, inputName);
            }
        
            return sb;
        }
    }
}

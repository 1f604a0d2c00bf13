/*
 * Manages a tree of Special records: it reads their cached properties through the BLL, adds,
 * edits, copies, moves, merges and deletes them, and builds HTML and JSON fragments for admin
 * pages. The tree is held as ParentId, Depth and a comma-separated ParentPath whose root value is
 * "0". Add computes these three fields, Move rewrites them for a whole subtree, and Del and
 * ModelSpecial find a subtree by matching ParentPath. Published URLs are registered in Repeat_Url
 * under type codes "2" (index URL), "3" (list URL), "6" and "7" (the attachment pages of those two
 * templates), and Isexist checks them before a copy is added. Domain changes flow from
 * ModiyDomainUrl to ModiyDomainN to the recursive ModiyDoMain. Every method that changes a record
 * ends by calling the private Dispose for that record's id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Data.Common;

using CmsHtml;

using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.Model.Admin.ArtiFun;
using Web.Model.Admin.WebIIS;

using Web.BLL;
using Web.BLL.Admin;

using Web.UI.Admin.Manager;
using Web.UI.Admin.WebIIS;
using Web.UI.Admin.Tem;
using Web.UI.Admin.ArtiFun;
using Web.UI.Admin.Content;
using Web.UI.Admin.NoTable;
using Web.UI.Admin.System;

using Base.Cache;
using Base.Fun;
using Base.Error;
using Base.Log;
using CatagroyPermissions = Web.UI.Admin.Manager.CatagroyPermissions;
using AutoTask = Web.UI.Admin.System.AutoTask;

namespace Web.UI.Admin
{
    using Html = CmsHtml.Html;
    public class Special
    {

        /// <summary>
        /// Instance methods share this one BLL object, while the static helpers below each create
        /// their own, so those helpers can run without a Special instance.
        /// </summary>
        private Web.BLL.Admin.Special SpecialBLL = new Web.BLL.Admin.Special();

        /// <summary>
        /// 清空缓存
        /// </summary>
        /// <param name="specialid"></param>
        private void Dispose(string specialid)
        {
            // Clears nine cache entries whose keys are a fixed prefix joined to the id (for id 12,
            // "Spe_Depth_12", "Spe_ModleID_12" and so on), then disposes the Cache object. Add,
            // Modiy, Del and ModiyDoMain call this after they change a record.
            Cache cache = new Cache();
            cache.clear("Spe_Content_Url_" + specialid);
            cache.clear("Spe_Content_Tem_" + specialid);
            cache.clear("Spe_ModleID_" + specialid);
            cache.clear("Spe_ParentPath_" + specialid);
            cache.clear("Spe_Special_Model_" + specialid);
            cache.clear("Spe_SpecialName_" + specialid);
            cache.clear("Spe_Depth_" + specialid);
            cache.clear("Spe_WorkFlowID_" + specialid);
            cache.clear("Spe_IsPrivileges_" + specialid);
            cache.Dispose();
        }

        /// <summary>
        /// 获得栏目URL
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>专题URL</returns>
        public static string GetSpecialFormatFileName(string SpecialId)
        {
            string FileName = "";

            // First reads the stored content URL pattern, then expands its date and Random tokens
            // at the current time, so two calls can return different names.
            FileName = GetSpecialFileName(SpecialId);

            FileName = FormatFileName(FileName);

            return FileName;
        }

        /// <summary>
        /// 获得栏目URL
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>专题URL</returns>
        public static string GetSpecialFileName(string SpecialId)
        {
            // Each getter below creates a fresh BLL and passes SiteInfo.CacheTime, so whether it
            // reads the database or a cached value depends on the BLL and that setting. This one
            // returns the content URL pattern without token expansion.
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_Content_Url(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得栏目父路径
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>父路径</returns>
        public static string GetParentPath(string SpecialId)
        {
            // Returns the comma-separated ancestor list stored for the record, for example "0,3,7"
            // for a node whose parent is 7 and grandparent is 3. GetParentid, Move, CreateClass
            // and the Info_SetupOption methods build on this value.
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_ParentPath(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得模型ID
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>模型ID</returns>
        public static string GetModelId(string SpecialId)
        {
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_ModelID(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得栏目名称
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>栏目名称</returns>
        public static string GetSpecialName(string SpecialId)
        {
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_SpecialName(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得栏目深度
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>栏目深度</returns>
        public static string GetDepth(string SpecialId)
        {
            // Depth is returned as a string. Move feeds it to int.Parse, so callers that do
            // arithmetic need a record that exists and has a numeric depth.
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_Depth(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得栏目所属工作流程ID
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <returns>工作流程ID</returns>
        public static string GetWorkFlowID(string SpecialId)
        {
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_WorkFlowID(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得栏目权限类型
        /// </summary>
        /// <param name="SpecialId">ID</param>
        /// <returns>权限类型ID</returns>
        public static string GetIsPrivileges(string SpecialId)
        {
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            return specialBLL.Read_IsPrivileges(SpecialId, SiteInfo.CacheTime);
        }

        /// <summary>
        /// 获得模板
        /// </summary>
        /// <param name="SpecialId">专题ID</param>
        /// <param name="Type">类型</param>
        /// <returns></returns>
        public static string GetSpecialContent_Tem(string SpecialId, string Type)
        {
            // The template field holds several named values; RegExpValue extracts the one named by
            // Type. An empty stored template is returned as-is, without calling RegExpValue.
            Web.BLL.Admin.Special specialBLL = new Web.BLL.Admin.Special();
            string Contents = specialBLL.Read_Content_Tem(SpecialId, SiteInfo.CacheTime);
            if (Contents.Length > 0)
            {
                Contents = Base.Fun.Regxp.RegExpValue(Contents, Type);
            }
            return Contents;
        }



        /// <summary>
        /// 修改排序
        /// </summary>
        /// <param name="OrderID">排序ID</param>
        /// <returns></returns>
        public static void SetOrder(string OrderID)
        {
            // OrderID is a flat list of pairs, each an order value followed by an id. For example,
            // "3,15,4,16" gives record 15 order 3 and record 16 order 4. The list must have an
            // even number of elements, because each step reads index i+1.
            string[] SatrIDs = OrderID.Split(',');
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            for (int i = 0; i < SatrIDs.Length; i += 2)
            {
                // Only the order value goes through IsZero; the id in the second slot is passed to
                // the BLL unchanged.
                bll.SetOrder(fun.IsZero(SatrIDs[i]), SatrIDs[i + 1]);
            }
        }











        /// <summary>
        /// 批量替换文件名
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns></returns>
        public static string FormatFileName(string FileName)
        {
            // Date placeholders are filled first from the current time, so any Random(...) text
            // that Get_Date leaves alone is handled next.
            FileName = fun.Get_Date(DateTime.Now, FileName);

            if (FileName.Contains("Random("))
            {
                // Only the text after the first "Random(" is parsed, and it must contain a closing
                // ")". Every copy of that exact token gets the same generated value, but a second
                // token with different arguments stays in the name.
                string[] aa = Regex.Split(FileName, @"Random\(");
                string temp = aa[1].Substring(0, aa[1].IndexOf(")"));
                if (temp.Length > 0)
                {
                    string[] bb = temp.Split(',');
                    // The first argument is parsed as an int, and the optional second one loses
                    // its square brackets and passes through IsZero. For example,
                    // "a/Random(6,[1]).html" calls GetGuidRandom(6, "1") and replaces
                    // "Random(6,[1])" with its result.
                    FileName = FileName.Replace("Random(" + temp.ToString() + ")", fun.GetGuidRandom(int.Parse(bb[0]), fun.IsZero(bb.Length == 2 ? bb[1].Replace("]", "").Replace("[", "") : "")));
                }
                else
                {
                    // An empty "Random()" token is simply removed from the name.
                    FileName = FileName.Replace("Random(" + temp.ToString() + ")", "");
                }
            }

            return FileName;
        }

        /// <summary>
        /// 域名转移
        /// </summary>
        /// <param name="NewDoMainID">新域名ID</param>
        /// <param name="OldDoMainID">旧域名ID</param>
        /// <param name="TjSql">条件</param>
        /// <param name="NewWebDomain">新Web域名地址</param>
        /// <param name="OldWebDomain">旧Web域名地址</param>
        /// <param name="NewPath">新域名目录</param>
        /// <param name="OldPath">旧域名目录</param>
        public static void ModiyDoMain(string TjSql, string OldDoMainID, string OldWebDomain, string OldPath, string NewDoMainID, string NewWebDomain, string NewPath)
        {
            // The old domain directory is handled before any URL is rewritten. Because the method
            // calls itself for each child, this step runs again at every level with the same
            // paths.
            DelFile.CategoryModiyDoMainDelDir(OldPath, NewPath, OldDoMainID);

            Web.BLL.Admin.Special specbll = new Web.BLL.Admin.Special();
            Web.BLL.ModelTable bll = new Web.BLL.ModelTable();
            // TjSql is a raw where-clause fragment. The first call selects by SpecialID or
            // DoMainId, and each recursive call selects by ParentID.
            List<Web.Model.Admin.Special> SpecList = specbll.ReadAllBasicList(TjSql);
            if (SpecList.Count > 0)
            {
                string TableName, NoBorrow_Tem, NoBorrow_Url;
                foreach (Web.Model.Admin.Special info in SpecList)
                {
                    // Per the inline note, a Depth that is not a positive number means a root
                    // record. Only root internal records (Type "0") with a numeric ModelId have
                    // their content URLs rewritten in the model table.
                    if (
                        !(Base.Fun.fun.pnumeric(info.Depth)) &&   //0或空   根
                        Base.Fun.fun.pnumeric(info.ModelId) && info.Type.Equals("0")
                        )
                    {
                        TableName = Content.Model.GetModelTableName(info.ModelId);
                        if (TableName.Length > 0)
                        {
                            // The model table name gets the "_Special" suffix; ClassID is the
                            // column that links those content rows to this record.
                            TableName += "_Special";

                            NoBorrow_Tem = Model_Field.GetModelName(info.ModelId, "template", "");
                            NoBorrow_Url = Model_Field.GetModelName(info.ModelId, "url", "");

                            // The model must define both a template field and a URL field;
                            // otherwise no content row is touched.
                            if (NoBorrow_Tem.Length > 0 && NoBorrow_Url.Length > 0)
                            {
                                // There are three cases. When both domains are set, the old domain
                                // is swapped for the new one. When only the new one is set, it is
                                // applied to the URLs. When only the old one is set,
                                // Update_UrlReplace is called with the old domain alone.
                                if (NewWebDomain.Length > 0)
                                {
                                    if (OldWebDomain.Length > 0)
                                    {
                                        bll.Update_Url(TableName, "ClassID", info.SpecialId, NoBorrow_Url, NewWebDomain, OldWebDomain);
                                    }
                                    else
                                    {
                                        bll.Update_Url(TableName, "ClassID", info.SpecialId, NoBorrow_Url, NewWebDomain);
                                    }
                                }
                                else if (OldWebDomain.Length > 0)
                                {
                                    bll.Update_UrlReplace(TableName, "ClassID", info.SpecialId, NoBorrow_Url, OldWebDomain);
                                }
                            }
                        }
                    }

                    // The index URL is registered again only when the index template yields a
                    // numeric "List" template id; the attachment URLs are rebuilt under type "6"
                    // with the new domain.
                    if (!string.IsNullOrEmpty(info.SpecialUrl) && Base.Fun.fun.pnumeric(Base.Fun.Regxp.RegExpValue(info.Index_Tem, "List")))
                    {
                        Repeat_Url.Update("2", info.SpecialId, info.SpecialUrl);
                        Repeat_Url.SetTemList(info.Index_Tem, "6", info.SpecialId, info.SpecialId, info.SpecialUrl, NewWebDomain);
                    }
                    // The same re-registration runs for the list page, using type codes "3" and
                    // "7".
                    if (!string.IsNullOrEmpty(info.ListUrl) && Base.Fun.fun.pnumeric(Base.Fun.Regxp.RegExpValue(info.List_Tem, "List")))
                    {
                        Repeat_Url.Update("3", info.SpecialId, info.ListUrl);
                        Repeat_Url.SetTemList(info.List_Tem, "7", info.SpecialId, info.SpecialId, info.ListUrl, NewWebDomain);
                    }

                    // The method recurses into the children before the current rows' own URLs are
                    // updated, so the whole subtree is processed depth first.
                    ModiyDoMain(" ParentID=" + info.SpecialId, OldDoMainID, OldWebDomain, OldPath, NewDoMainID, NewWebDomain, NewPath);

                    // The three-way domain rule from the model-table step is applied again, this
                    // time to the Special rows selected by TjSql.
                    if (NewWebDomain.Length > 0)
                    {
                        if (OldWebDomain.Length > 0)
                        {
                            specbll.Update_Url(TjSql, NewWebDomain, OldWebDomain);
                        }
                        else
                        {
                            specbll.Update_Url(TjSql, NewWebDomain);
                        }
                    }
                    else if (OldWebDomain.Length > 0)
                    {
                        specbll.Update_UrlReplace(TjSql, OldWebDomain);
                    }
                    // A throwaway instance is needed because Dispose is an instance method and
                    // this method is static.
                    new Special().Dispose(info.SpecialId);
                }
            }
        }


        /// <summary>
        /// 批量域名设置修改
        /// </summary>
        /// <param name="OldDoMainID">旧域名ID</param>
        /// <param name="DoMainID">新域名ID</param>
        /// <param name="SpecialID">专题ID</param>
        /// <param name="Index_Tem">首页模板</param>
        /// <param name="ClassUrl">首页URL</param>
        /// <param name="List_Tem">列表模板</param>
        /// <param name="ListUrl">列表URL</param>
        private void ModiyDomainN(string SpecialID, string OldDoMainID, string DoMainID, string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {
            // Looks up the name and path of the old and new domains and hands them to ModiyDoMain.
            // Any id that is not numeric, or that DoMain.view cannot find, leaves its name and
            // path empty, which selects one of the three URL rewrite cases in ModiyDoMain.
            string OldWebDomain = "";
            string OldPath = "";

            string NewWebDomain = "";
            string NewPath = "";
            string TjSql = "";
            // Nothing happens unless SpecialID is numeric, and that check also guards its use in
            // the TjSql fragment built below.
            if (Base.Fun.fun.pnumeric(SpecialID))
            {
                WebIIS.DoMain bll = new WebIIS.DoMain();
                Web.Model.Admin.WebIIS.DoMain DoMainInfo = new Web.Model.Admin.WebIIS.DoMain();
                if (Base.Fun.fun.pnumeric(OldDoMainID))
                {
                    DoMainInfo = bll.view(OldDoMainID);
                    if (DoMainInfo != null)
                    {
                        OldWebDomain = DoMainInfo.DoMainName;
                        OldPath = DoMainInfo.Path;
                    }
                }

                if (Base.Fun.fun.pnumeric(DoMainID))
                {
                    DoMainInfo = bll.view(DoMainID);
                    if (DoMainInfo != null)
                    {
                        NewWebDomain = DoMainInfo.DoMainName;
                        NewPath = DoMainInfo.Path;
                    }
                }

                //转移域名内容
                TjSql = " SpecialID=" + SpecialID;
                // The section's own domain id is rewritten only when old and new ids are equal.
                // ModiyDoMain then moves the section, its subtree and their URLs.
                if (OldDoMainID.Equals(DoMainID))
                {
                    //同级栏目转移【仅用于发布地址，和域名绑定转移。外部转移请修改模板。】
                    SpecialBLL.Update_DoMainID(SpecialID, DoMainID);
                }
                // This call runs whether or not the domain id was rewritten in the step above.
                ModiyDoMain(TjSql, OldDoMainID, OldWebDomain, OldPath, DoMainID, NewWebDomain, NewPath);
            }
        }

        /// <summary>
        /// 批量删除域名
        /// </summary>
        /// <param name="DoMainID">域名ID</param>
        /// <param name="OldWebDomain">删除时Web域名</param>
        /// <param name="OldPath">删除时真实目录</param>
        public static void DelDoMain(string DoMainID, string OldWebDomain, string OldPath)
        {
            string TjSql = "";
            // SafeIdList keeps only digits and commas before the ids are placed in the where
            // clause.
            TjSql = " DoMainId=" + SafeIdList(DoMainID);

            Web.BLL.Admin.Special specbll = new Web.BLL.Admin.Special();

            DelFile.CategoryModiyDoMainDelDir(OldPath, "", DoMainID);

            // The empty new-domain values make ModiyDoMain only strip the old domain from the
            // URLs. This has to run before the DoMainID reset on the next lines, because its TjSql
            // finds records by their current DoMainId; after the reset it would match nothing.
            ModiyDoMain(TjSql, DoMainID, OldWebDomain, OldPath, "", "", "");

            //删除域名栏目模板发布地址
            specbll.Update_DoMainIDonDoMainID(DoMainID, "0");
        }

        /// <summary>
        /// 栏目修改后判断是否转移URL栏目
        /// </summary>
        /// <param name="SpecialModel">栏目Model</param>
        /// <param name="DoMainID">新域名ID</param>
        /// <param name="Index_Tem">新首页模板</param>
        /// <param name="ClassUrl">新首页URL</param>
        /// <param name="List_Tem">新列表模板</param>
        /// <param name="ListUrl">新列表URL</param>
        public void ModiyDomainUrl(Web.Model.Admin.Special SpecialModel, string DoMainID, string Index_Tem, string ClassUrl, string List_Tem, string ListUrl)
        {
            // Called after an edit, with the record's stored values in SpecialModel and the new
            // values as separate arguments. It either removes published files whose address
            // changed, or starts a full domain move.
            string WebDomain = "";
            string RelativePath = "";

            // This branch is for a record that had its own domain. The same domain id means only
            // the page addresses may have changed, so CategoryModiDelFile compares the old and new
            // template and URL pairs for the index and list pages.
            if (Base.Fun.fun.pnumeric(SpecialModel.DoMainId))
            {
                //获得域名
                Domain.GetDomain(SpecialModel.DoMainId, ref RelativePath, ref WebDomain);

                if (SpecialModel.DoMainId.Equals(DoMainID))
                {
                    //删除机制为判断已存在地址
                    DelFile.CategoryModiDelFile(SpecialModel.Index_Tem, Index_Tem, SpecialModel.SpecialUrl, ClassUrl, SpecialModel.DoMainId, RelativePath, WebDomain);
                    DelFile.CategoryModiDelFile(SpecialModel.List_Tem, List_Tem, SpecialModel.ListUrl, ListUrl, SpecialModel.DoMainId, RelativePath, WebDomain);
                }
                else
                {
                    //栏目修改域名
                    ModiyDomainN(SpecialModel.SpecialId, SpecialModel.DoMainId, DoMainID, Index_Tem, ClassUrl, List_Tem, ListUrl);
                }
            }
            else
            {
                // This branch is for a record with no domain of its own. GetDomain with 1 and
                // ParentId gives both the old and the current relative path inherited from the
                // parent.
                string OldRelativePath = "";
                Domain.GetDomain(1, SpecialModel.ParentId, ref OldRelativePath, ref RelativePath, ref WebDomain);
                // Picking a domain for a record that had none is treated as a domain move;
                // otherwise the old and new files are compared using the inherited paths.
                if (Base.Fun.fun.pnumeric(DoMainID))
                {
                    //栏目修改域名
                    ModiyDomainN(SpecialModel.SpecialId, SpecialModel.DoMainId, DoMainID, Index_Tem, ClassUrl, List_Tem, ListUrl);
                }
                else
                {
                    //删除机制为判断已存在地址
                    DelFile.CategoryModiDelFile(SpecialModel.Index_Tem, Index_Tem, SpecialModel.SpecialUrl, ClassUrl, OldRelativePath, RelativePath, WebDomain);
                    DelFile.CategoryModiDelFile(SpecialModel.List_Tem, List_Tem, SpecialModel.ListUrl, ListUrl, OldRelativePath, RelativePath, WebDomain);
                }
            }
        }

        /// <summary>
        /// 判断URL是否在系统中已存在，已存在返回id_classname
        /// </summary>
        /// <param name="SpecialModel">专题栏目Model</param>
        /// <returns></returns>
        public string Isexist(ref Web.Model.Admin.Special SpecialModel)
        {
            // Checks whether the record's URLs clash with any in the shared URL table and returns
            // the first hit (per its summary, an id_classname string), or "" when there is none.
            // The record is passed by ref and rewritten as a side effect: its URLs get the domain
            // prefix and are normalised through File.WebFilePath. ChildAdd relies only on that
            // side effect.
            string returnstr = "";
            string WebDomain = "";

            // The domain comes from the record's own id or, failing that, from its parent chain.
            if (Base.Fun.fun.pnumeric(SpecialModel.DoMainId))
            {
                Domain.GetDomain(SpecialModel.DoMainId, ref WebDomain);
            }
            else
            {
                Domain.GetDomain(1, SpecialModel.ParentId, ref WebDomain);
            }

            // The relative list and index URLs are saved before the domain prefix is added,
            // because the attachment URLs are rebuilt below from these raw values with WebDomain
            // in front.
            string url = SpecialModel.ListUrl;
            string surl = SpecialModel.SpecialUrl;
            if (WebDomain.Length > 0)
            {
                SpecialModel.Content_Url = Domain.AddDomainName(WebDomain, SpecialModel.Content_Url);
                SpecialModel.ListUrl = Domain.AddDomainName(WebDomain, SpecialModel.ListUrl);
                SpecialModel.SpecialUrl = Domain.AddDomainName(WebDomain, SpecialModel.SpecialUrl);
            }

            // The index URL is checked first (type "2"); only if it is free are its template's
            // attachment pages checked (type "6"), stopping at the first clash.
            if (SpecialModel.SpecialUrl.Length > 0 && SpecialModel.Index_Tem.Length > 0)
            {
                // A URL that still has no scheme after prefixing is relative, so it is normalised
                // to a web file path before lookup.
                if (!SpecialModel.SpecialUrl.Contains("://"))
                {
                    SpecialModel.SpecialUrl = File.WebFilePath(SpecialModel.SpecialUrl);
                }

                //判断公共URL库对应栏目页面
                returnstr = Repeat_Url.IsExist("2", SpecialModel.SpecialId, SpecialModel.SpecialUrl);
                if (string.IsNullOrEmpty(returnstr))
                {
                    //判断公共URL库对应页面页面
                    List<Web.Model.Admin.Tem.List> TemLabList = Tem.List.TemList(Base.Fun.Regxp.RegExpValue(SpecialModel.Index_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List info in TemLabList)
                    {
                        returnstr = Repeat_Url.IsExist("6", SpecialModel.SpecialId, WebDomain + Tem.List.TemUrl(surl, info.FileName));
                        if (!string.IsNullOrEmpty(returnstr))
                        {
                            break;
                        }
                    }
                }
            }
            // The list page is checked only when the index checks found nothing, so the result
            // always reports the first clash in the order index, index attachments, list, list
            // attachments.
            if (returnstr.Length == 0 && SpecialModel.ListUrl.Length > 0 && SpecialModel.List_Tem.Length > 0)
            {
                if (!SpecialModel.ListUrl.Contains("://"))
                {
                    SpecialModel.ListUrl = File.WebFilePath(SpecialModel.ListUrl);
                }

                //判断公共URL库对应栏目页面
                returnstr = Repeat_Url.IsExist("3", SpecialModel.SpecialId, SpecialModel.ListUrl);

                if (string.IsNullOrEmpty(returnstr))
                {
                    //判断公共URL库对应页面页面
                    List<Web.Model.Admin.Tem.List> TemLabList = Tem.List.TemList(Base.Fun.Regxp.RegExpValue(SpecialModel.List_Tem, "List"));
                    foreach (Web.Model.Admin.Tem.List info in TemLabList)
                    {
                        returnstr = Repeat_Url.IsExist("7", SpecialModel.SpecialId, WebDomain + Tem.List.TemUrl(url, info.FileName));
                        if (!string.IsNullOrEmpty(returnstr))
                        {
                            break;
                        }
                    }
                }
            }
            // Content_Url is normalised only when no clash was found and Content_Tem has more than
            // one character; it is not itself looked up in Repeat_Url.
            if (returnstr.Length == 0 && SpecialModel.Content_Url.Length > 0 && SpecialModel.Content_Tem.Length > 1 && !SpecialModel.Content_Url.Contains("://"))
            {
                SpecialModel.Content_Url = File.WebFilePath(SpecialModel.Content_Url);
            }
            return returnstr;

        }
        /// <summary>
        /// 栏目新增
        /// </summary>
        /// <param name="SpecialModel">专题栏目Model</param>
        /// <param name="IsOperate">是否记录操作(复制情况下使用)</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Special SpecialModel, bool IsOperate)
        {
            // Inserts a new record after deriving its Depth and ParentPath from the parent. On
            // success it registers its files, images, videos, custom fields and public URLs,
            // updates the parent's child count, clears the cache and writes a log entry.
            // SpecialModel is replaced with the object the BLL returns, which carries the new id.
            // The return value is false only when that id is not numeric.
            bool result = true;

            //栏目深度
            SpecialModel.ParentId = Base.Fun.fun.IsZero(SpecialModel.ParentId);
            // IsZero on the line above turns an empty ParentId into "0", so this test separates
            // root records from child records.
            if (Base.Fun.fun.pnumeric(SpecialModel.ParentId))
            {
                SpecialModel.Depth = SpecialBLL.Read_Depth(SpecialModel.ParentId);
                if (SpecialModel.Depth.Length == 0)
                {
                    SpecialModel.Depth = "0";
                }
                else
                {
                    // A child's depth is the parent's depth plus one; for example, a parent at
                    // depth "2" gives "3". If the parent has no stored depth, the child gets "0".
                    SpecialModel.Depth = (int.Parse(SpecialModel.Depth) + 1).ToString();
                }
            }
            else
            {
                SpecialModel.Depth = "0";
            }

            //栏目父路径
            if (Base.Fun.fun.pnumeric(SpecialModel.ParentId))
            {
                SpecialModel.ParentPath = SpecialBLL.Read_ParentPath(SpecialModel.ParentId);
            }
            // ParentPath is the parent's own path plus the parent's id. For example, parent 7 with
            // path "0,3" gives "0,3,7", and a root record gets "0". Move, Del and GetParentid all
            // depend on this format.
            if (SpecialModel.ParentPath.Length == 0)
            {
                SpecialModel.ParentPath = "0";
            }
            else
            {
                SpecialModel.ParentPath += "," + SpecialModel.ParentId;
            }

            // 修改专业字段
            string TableName = "", OpenField = "";
            // CategorySpecialAddSql fills these by ref with the extension table name, its field
            // list, the insert parameters, and the files, videos and custom-list entries found in
            // the submitted fields. Insert then uses them in one call.
            List<DbParameter> UpdateParms = new List<DbParameter>();

            List<string> SaveFile = new List<string>(), Videos = new List<string>();
            List<Arti_Openmodel> ArtiModelList = new List<Arti_Openmodel>();
            //属性字段
            List<Arti_FieldValue> CategoryUpdateModel = Model_Field.CategorySpecialAddSql(ref TableName, ref OpenField, ref UpdateParms, "1", "0", SpecialModel.ParentId, IsOperate, ref SaveFile, ref Videos, ref ArtiModelList, SpecialModel.SpecialId);

            //扩展属性
            SpecialModel = SpecialBLL.Insert(SpecialModel, UpdateParms, TableName, OpenField, IsOperate);
            // The BLL signals a failed insert by returning a model whose SpecialId is not a
            // positive number.
            if (!Base.Fun.fun.pnumeric(SpecialModel.SpecialId))
            {
                result = false;
            }
            else
            {
                // SaveFile gathers every stored file the record refers to: the picture, the index
                // URL, and image paths found in Content and Summary. UpdatePic mode 0 is used for
                // a new record, 1 in Modiy and 2 in Del.
                if (SpecialModel.PicUrl.Length > 0)
                {
                    SaveFile.Add(SpecialModel.PicUrl);
                }
                if (SpecialModel.SpecialUrl.Length > 0)
                {
                    SaveFile.Add(SpecialModel.SpecialUrl);
                }
                //读取存储图片
                Arti_Pic.ValueFile(SpecialModel.Content, ref SaveFile);
                Arti_Pic.ValueFile(SpecialModel.Summary, ref SaveFile);

                Model_Field.UpdateContentArti(ArtiModelList, "1", SpecialModel.SpecialId, "", "Special");

                if (SaveFile.Count > 0)
                {
                    //更新文件表
                    Arti_Pic.UpdatePic("Special", "0", SpecialModel.SpecialId, SaveFile, 0);
                }
                if (Videos.Count > 0)
                {
                    //视频转换为Flv
                    Arti.VideoFileToFlv(Videos, "", "0", Content.Model.GetTableName("Special"), "1", SpecialModel.SpecialId);
                }
                //自定义列表
                Web.UI.Admin.ArtiFun.File.UpdateFile(CategoryUpdateModel, "1", SpecialModel.SpecialId, "SpecialID", SpecialModel.SpecialId, "Special");


                // Public URLs are registered only when both a template and a URL are present.
                // Types "2" and "6" cover the index page and its template attachments; "3" and "7"
                // on the next lines cover the list page.
                if (SpecialModel.Index_Tem.Length > 0 && SpecialModel.SpecialUrl.Length > 0)
                {
                    //公共url
                    Repeat_Url.Update("2", SpecialModel.SpecialId, SpecialModel.SpecialUrl);
                    //栏目公共url
                    Repeat_Url.SetTemList(SpecialModel.Index_Tem, "6", SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.SpecialUrl, SpecialModel.DoMainId);
                }
                if (SpecialModel.List_Tem.Length > 0 && SpecialModel.ListUrl.Length > 0)
                {
                    //公共url
                    Repeat_Url.Update("3", SpecialModel.SpecialId, SpecialModel.ListUrl);

                    //栏目公共url
                    Repeat_Url.SetTemList(SpecialModel.List_Tem, "7", SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.ListUrl, SpecialModel.DoMainId);
                }

                //更新父类子类数
                if (Base.Fun.fun.pnumeric(SpecialModel.ParentId))
                {
                    // The parent's child count must be refreshed, because the tree views use
                    // ChildNum to decide whether a node can be expanded.
                    SpecialBLL.Update_ChildNum(SpecialModel.ParentId);
                }


                Dispose(SpecialModel.SpecialId);

                // Log codes used in this class are 1 for Add, 2 for Modiy, 3 for Del, 4 for
                // SetProperty, 5 for Move and 6 for Merge.
                Log.Add(1, "Special");
            }
            return result;
        }

        /// <summary>
        /// 子栏目循环复制新增
        /// </summary>
        /// <param name="SaveClassID">旧栏目ID</param>
        /// <param name="NewClassID">新栏目ID</param>
        /// <param name="site"></param>
        /// <param name="IsOperate">是否记录操作(复制情况下使用)</param>
        public string ChildAdd(string SaveClassID, string NewClassID, Web.Model.Admin.System.SiteInfo site, bool IsOperate)
        {
            // Copies every child of SaveClassID under NewClassID, calling itself for deeper
            // levels. It returns the concatenated CreateHtml script calls for the copies, or ""
            // when there is nothing to copy or HTML generation is off.
            StringBuilder CreateSpecialStr = new StringBuilder();
            List<Web.Model.Admin.Special> oldSpec = SpecialBLL.ReadAllBasicList(" ParentID=" + SafeIdList(SaveClassID));
            // One model variable is reused for every child; ViewOne replaces it with a freshly
            // read record on each iteration.
            Web.Model.Admin.Special SpecialModel = new Web.Model.Admin.Special();
            if (oldSpec.Count > 0)
            {
                string DoMainID, WebDomain, DoMainIDlist;
                foreach (Web.Model.Admin.Special oldSpecInfo in oldSpec)
                {
                    if (ViewOne(ref SpecialModel, oldSpecInfo.SpecialId))
                    {
                        // A child with no domain of its own takes the first domain found up its
                        // original parent chain, so its URLs can be resolved against the host it
                        // was published on.
                        DoMainID = SpecialModel.DoMainId;
                        if (!fun.pnumeric(DoMainID) && fun.pnumeric(SpecialModel.ParentId))
                        {
                            DoMainIDlist = Special.DoMain(SpecialModel.ParentId);
                            if (fun.pnumeric(DoMainIDlist))
                            {
                                DoMainID = DoMainIDlist;
                            }
                        }
                        // The parent is switched only after the old chain has been read, because
                        // DoMain above walks the original parents.
                        SpecialModel.ParentId = NewClassID;

                        WebDomain = "";
                        // When the source has a domain, all three URLs are passed through
                        // Arti.UrlDoMain with it before the copy is saved.
                        Domain.GetDomain(DoMainID, ref WebDomain);
                        //对外链接
                        if (WebDomain.Length > 0)
                        {
                            SpecialModel.Content_Url = Arti.UrlDoMain(SpecialModel.Content_Url, WebDomain);
                            SpecialModel.SpecialUrl = Arti.UrlDoMain(SpecialModel.SpecialUrl, WebDomain);
                            SpecialModel.ListUrl = Arti.UrlDoMain(SpecialModel.ListUrl, WebDomain);
                        }

                        // If the new parent chain has a domain, relative URLs are kept as they
                        // are; otherwise they get a "_Copy" suffix so the copy does not claim the
                        // original's address.
                        DoMainIDlist = Special.DoMain(NewClassID);

                        if (SpecialModel.Index_Tem.Length > 0 && SpecialModel.SpecialUrl.Length > 0 && !SpecialModel.SpecialUrl.Contains("://") && !fun.pnumeric(DoMainIDlist))
                        {
                            // Every "." in the URL gets the suffix, all with the same random value
                            // drawn once. For example, "news/index.html" becomes
                            // "news/index_Copy<r>.html", while "news/" and "news" both become
                            // "news_Copy<r>/".
                            if (SpecialModel.SpecialUrl.Contains("."))
                            {
                                SpecialModel.SpecialUrl = SpecialModel.SpecialUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (SpecialModel.SpecialUrl.EndsWith("/"))
                            {
                                SpecialModel.SpecialUrl = SpecialModel.SpecialUrl.Substring(0, SpecialModel.SpecialUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                SpecialModel.SpecialUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                        }
                        if (SpecialModel.List_Tem.Length > 0 && SpecialModel.ListUrl.Length > 0 && !SpecialModel.ListUrl.Contains("://") && !fun.pnumeric(DoMainIDlist))
                        {
                            if (SpecialModel.ListUrl.Contains("."))
                            {
                                SpecialModel.ListUrl = SpecialModel.ListUrl.Replace(".", "_Copy" + fun.GetGuidRandom(4, "1") + ".");
                            }
                            else if (SpecialModel.ListUrl.EndsWith("/"))
                            {
                                SpecialModel.ListUrl = SpecialModel.ListUrl.Substring(0, SpecialModel.ListUrl.Length - 1) + "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                            else
                            {
                                SpecialModel.ListUrl += "_Copy" + fun.GetGuidRandom(4, "1") + "/";
                            }
                        }

                        // DoMainId is set to "0" so the copy inherits its domain from the new
                        // parent chain.
                        SpecialModel.DoMainId = "0";

                        // The return value is ignored; the call is made to prefix and normalise
                        // the copy's URLs before Add saves them.
                        Isexist(ref SpecialModel);

                        //新增
                        if (Add(ref SpecialModel, IsOperate))
                        {
                            //复制权限
                            CatagroyPermissions.CopyAdd(oldSpecInfo.SpecialId, SpecialModel.SpecialId, "1");

                            //复制模型名称
                            Content.Model_Name.Copy(oldSpecInfo.SpecialId, SpecialModel.SpecialId, "1");

                            //复制模型模板
                            Model_Layout.CopyLayout(SpecialModel.ModelId, oldSpecInfo.SpecialId, SpecialModel.SpecialId, "1");

                            //复制配置
                            Config.CopyAdd(oldSpecInfo.SpecialId, SpecialModel.SpecialId, "1");

                            //生成HTML
                            if (site.IsCreateHtml.Equals(1))
                            {
                                // When IsAutoCreate is "1", the ancestor path is added to the id
                                // list so the parents are regenerated together with the copy.
                                CreateSpecialStr.Append("CreateHtml('action=special&specialid=" + SpecialModel.SpecialId + (site.IsAutoCreate.Equals("1") ? "," + SpecialModel.ParentPath : "") + "&Classid=" + SpecialModel.SpecialId + (site.IsAutoCreate.Equals("1") ? "," + SpecialModel.ParentPath : "") + "',1);");
                            }

                            //遍历子栏目
                            if (int.Parse(Base.Fun.fun.IsZero(oldSpecInfo.ChildNum)) > 0)
                            {
                                // IsZero makes an empty ChildNum count as 0, so the method
                                // recurses only into sources that really have children; the copies
                                // hang under the new id.
                                CreateSpecialStr.Append(ChildAdd(oldSpecInfo.SpecialId, SpecialModel.SpecialId, site, IsOperate));
                            }
                        }
                    }
                }
            }

            return CreateSpecialStr.ToString();
        }

        /// <summary>
        /// 栏目修改
        /// </summary>
        /// <param name="SpecialModel">专题栏目Model</param>
        /// <param name="IsOperate">是否记录操作(复制情况下使用)</param>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Special SpecialModel, bool IsOperate)
        {
            // Saves the edited record and its extension fields. It then replaces the record's
            // picture references, custom lists and public URL entries, and converts any new
            // videos. Dispose runs whether or not the update succeeded, and false is returned only
            // when SpecialBLL.Update fails.
            bool result = true;

            string TableName = "", OpenField = "";
            string WebDomain = "";

            //修改扩展模块字段
            if (Base.Fun.fun.pnumeric(SpecialModel.DoMainId))
            {
                // The domain is resolved before the extension SQL is built, because
                // CategorySpecialModiSql receives WebDomain to apply to the submitted fields.
                Domain.GetDomain(SpecialModel.DoMainId, ref WebDomain);
            }
            else
            {
                Domain.GetDomain(1, SpecialModel.ParentId, ref WebDomain);
            }


            //属性字段
            List<string> SaveFile = new List<string>(), Videos = new List<string>();
            List<DbParameter> UpdateParms = new List<DbParameter>();
            List<Arti_Openmodel> ArtiModelList = new List<Arti_Openmodel>();
            // 修改专业字段
            TableName = Model_Field.CategorySpecialModiSql(ref OpenField, ref UpdateParms, "1", SpecialModel.SpecialId, WebDomain, IsOperate, ref SaveFile, ref Videos, ref ArtiModelList);

            // CategorySpecialModiSql has already filled UpdateParms and the file lists by ref;
            // this Update writes the record together with those extension parameters.
            if (!SpecialBLL.Update(SpecialModel, UpdateParms, OpenField, IsOperate))
            {
                result = false;
            }
            else
            {
                // Here the picture and SpecialPic are collected (Add collects the index URL
                // instead), and UpdatePic mode 1 replaces the record's existing entries.
                if (SpecialModel.PicUrl.Length > 0)
                {
                    SaveFile.Add(SpecialModel.PicUrl);
                }
                if (SpecialModel.SpecialPic.Length > 0)
                {
                    SaveFile.Add(SpecialModel.SpecialPic);
                }
                //读取存储图片
                Arti_Pic.ValueFile(SpecialModel.Content, ref SaveFile);
                Arti_Pic.ValueFile(SpecialModel.Summary, ref SaveFile);

                //修改图片
                Arti_Pic.UpdatePic("Special", "0", SpecialModel.SpecialId, SaveFile, 1);

                //文件归类-修改内容
                Web.UI.Admin.ArtiFun.File.UpdateFile(TableName, SpecialModel.SpecialId, SpecialModel.SpecialId, "1");

                //自定义列表
                Model_Field.ModiUpdate("Special", "1", SpecialModel.SpecialId, "", ArtiModelList);


                //删除
                Repeat_Url.Update("2", SpecialModel.SpecialId);
                // All four URL types are cleared first and then registered again from the current
                // values, so a URL or template the user removed leaves no stale entry behind.
                Repeat_Url.Update("3", SpecialModel.SpecialId);
                Repeat_Url.Update("6", SpecialModel.SpecialId);
                Repeat_Url.Update("7", SpecialModel.SpecialId);

                if (SpecialModel.Index_Tem.Length > 0 && SpecialModel.SpecialUrl.Length > 0)
                {
                    //公共url
                    Repeat_Url.Update("2", SpecialModel.SpecialId, SpecialModel.SpecialUrl);
                    //栏目公共url
                    Repeat_Url.SetTemList(SpecialModel.Index_Tem, "6", SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.SpecialUrl, SpecialModel.DoMainId);
                }
                if (SpecialModel.List_Tem.Length > 0 && SpecialModel.ListUrl.Length > 0)
                {
                    //公共url
                    Repeat_Url.Update("3", SpecialModel.SpecialId, SpecialModel.ListUrl);

                    //栏目公共url
                    Repeat_Url.SetTemList(SpecialModel.List_Tem, "7", SpecialModel.SpecialId, SpecialModel.ParentId, SpecialModel.ListUrl, SpecialModel.DoMainId);
                }

                if (Videos.Count > 0)
                {
                    //视频转换为Flv
                    Arti.VideoFileToFlv(Videos, "", "0", Content.Model.GetTableName("Special"), "1", SpecialModel.SpecialId);
                }

                Log.Add(2, "Special");
            }

            // This call is outside the success branch, so the cache is cleared even after a failed
            // update.
            Dispose(SpecialModel.SpecialId);


            return result;
        }

        /// <summary>
        /// 栏目删除
        /// </summary>
        /// <param name="SpecialID">专题栏目ID</param>
        public string Del(string SpecialID)
        {
            // Deletes a record and its whole subtree, with their files, statistics, tasks,
            // layouts, pictures and articles. It returns a script block that reloads the grid and
            // may regenerate the parents. "" means the record was missing, no rows matched, or the
            // database delete failed; Merge depends on this.
            string ReData = "";
            Web.Model.Admin.Special SpecialModel = new Web.Model.Admin.Special();
            //提取本级信息
            if (ViewOne(ref SpecialModel, SpecialID))
            {
                //删除相应文件
                List<Web.Model.Admin.Special> TJSpecialList = SpecialBLL.ReadAllBasicList("','+parentpath+',' like '%," + SafeIdList(SpecialID) + ",%' or specialid=" + SafeIdList(SpecialID));
                // Wrapping ParentPath in commas makes the LIKE match whole ids only. For id 7,
                // "0,3,7" and "0,3,7,12" match but "0,17" does not; the OR adds the record itself.
                if (TJSpecialList.Count > 0)
                {
                    string WebDomain = "", RelativePath = "", DoMainIDlist = "", DoMainIDTemp = "";

                    //由外部栏目取自身有父栏目所属域名

                    string ModelName = Content.Model_Field.CategorySpecialDelSql("0", SpecialID, false);
                    // The extension field list is computed once from the root id above and used
                    // for every row in the subtree.
                    foreach (Web.Model.Admin.Special info in TJSpecialList)
                    {
                        //清空访问量
                        CategorySpecial_ViewScheme.Del("1", info.SpecialId);
                        //清空自动任务
                        AutoTask.DelCategorySpecialAutoTask(1, info.SpecialId);

                        CategorySpecial_AssociateCreate.Del(info.SpecialId, "1");
                        //清除模型布局
                        Web.UI.Admin.Content.Model_Layout.Del_Class("1", info.SpecialId);

                        //清除图片
                        Arti_Pic.UpdatePic("Special", "0", info.SpecialId, "", 2);

                        //清除模型浏览
                        Model_View.ClassDel("0", "1", info.SpecialId);
                        if (ModelName.Length > 0)
                        {
                            // Each value stored in the extension fields is treated as a file path
                            // and passed to File.Del.
                            DataTable dt = SpecialBLL.Read_OtherFieldValue(info.SpecialId, ModelName);
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                for (int j = 0; j < dt.Columns.Count; j++)
                                {
                                    Web.UI.Admin.ArtiFun.File.Del(dt.Rows[i][j].ToString());
                                }
                            }
                            dt.Dispose();
                        }

                        // Domain resolution is the same as in ChildAdd: the record's own domain,
                        // or else the first one found up the parent chain.
                        DoMainIDTemp = info.DoMainId;
                        if (!fun.pnumeric(DoMainIDTemp) && fun.pnumeric(info.ParentId))
                        {
                            DoMainIDlist = Special.DoMain(info.ParentId);
                            if (fun.pnumeric(DoMainIDlist))
                            {
                                DoMainIDTemp = DoMainIDlist;
                            }
                        }
                        Domain.GetDomain(DoMainIDTemp, ref RelativePath, ref WebDomain);

                        switch (info.Type)
                        {
                            // Type "0" (internal) records have both an index and a list page plus
                            // articles to remove; Type "1" records have only the index page. Any
                            // other type keeps its files.
                            case "0":
                                DelFile.CategoryDelFile(info.Index_Tem, info.SpecialUrl, DoMainIDTemp, RelativePath, WebDomain);
                                DelFile.CategoryDelFile(info.List_Tem, info.ListUrl, DoMainIDTemp, RelativePath, WebDomain);

                                //同模型删除栏目下文章 1000|等于1为模型  str为指定表名  content和attachment
                                Arti.Del(info.SpecialId, info.ModelId, "1", "", "", false);
                                break;
                            case "1":
                                DelFile.CategoryDelFile(info.Index_Tem, info.SpecialUrl, DoMainIDTemp, RelativePath, WebDomain);
                                break;
                        }
                    }

                    //删除共享文章推荐位
                    ArtiFun.Info.Link_Class("1", SpecialID);
                    //清除数据库
                    if (SpecialBLL.Delete(SpecialID))
                    {
                        // The subtree list read before the delete is reused, because the records
                        // can no longer be queried by path once they are gone.
                        foreach (Web.Model.Admin.Special info in TJSpecialList)
                        {
                            //删除共用URL
                            Repeat_Url.Update("2", info.SpecialId, "");
                            Repeat_Url.Update("3", info.SpecialId, "");
                            Repeat_Url.Update("6", info.SpecialId, "");
                            Repeat_Url.Update("7", info.SpecialId, "");
                        }


                        //更新父类子类数
                        SpecialBLL.Update_ChildNum(SpecialModel.ParentId);

                        // Only the root id's cache entries are cleared here.
                        Dispose(SpecialModel.SpecialId);

                        Log.Add(3, "Special");

                        // $('#flex1').flexReload() refreshes the admin grid on the page that
                        // receives this script.
                        ReData = "<script type=\"text/javascript\">$('#flex1').flexReload();";
                        //重新生成父栏目
                        if (!SpecialModel.ParentPath.Equals("0"))
                        {
                            // When the deleted record was not a root, its ancestor list is
                            // regenerated, and only when both site flags allow automatic HTML
                            // creation.
                            Web.Model.Admin.System.SiteInfo Insite = new SiteInfo().GetInfo();
                            if (Insite.IsCreateHtml.Equals(1) && Insite.IsAutoCreate.Equals("1"))
                            {
                                ReData += "CreateHtml('action=special&specialid=" + SpecialModel.ParentPath + "&classid=" + SpecialModel.ParentPath + "',1);";
                            }
                        }
                        ReData += "</script>";
                    }
                }
            }
            return ReData;
        }

        /// <summary>
        /// 栏目循环获得域名
        /// </summary>
        /// <param name="Specialid">栏目Specialid</param>
        /// <returns>返回域名Domain</returns>
        public static string DoMain(string Specialid)
        {
            // Walks up the parent chain and returns the first numeric DoMainId it finds. For
            // example, if 12 has none and its parent 7 has domain 2, the result is "2". It returns
            // "" when the record is missing or no ancestor has a domain, and it recurses once per
            // level.
            string DoMainID = "";
            Web.BLL.Admin.Special specbll = new Web.BLL.Admin.Special();
            Web.Model.Admin.Special specmodel = specbll.ReadAllBasic(Specialid);
            if (specmodel != null)
            {
                if (Base.Fun.fun.pnumeric(specmodel.DoMainId))
                {
                    DoMainID = specmodel.DoMainId;
                }
                else if (Base.Fun.fun.pnumeric(specmodel.ParentId))
                {
                    DoMainID = DoMain(specmodel.ParentId);
                }
            }
            return DoMainID;
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="SpecialID">专题栏目ID</param>
        /// <param name="MoveId">移动ID</param>
        /// <returns></returns>
        public bool Move(string SpecialID, string MoveId)
        {
            // Moves a record and its subtree under MoveId by rewriting paths and depths, then
            // refreshes both parents' child counts. The result stays true in every case, including
            // when the id is not numeric or the record is missing.
            bool result = true;

            if (Base.Fun.fun.pnumeric(SpecialID))
            {
                Web.Model.Admin.Special SpecialModel = new Web.Model.Admin.Special();
                //读取栏目本身存储信息
                if (ViewOne(ref SpecialModel, SpecialID))
                {
                    // int.Parse on the next lines needs MoveId to exist and to have a numeric
                    // depth.
                    string MoveIdParentPath = GetParentPath(MoveId);//获取移动栏目的父路径
                    string MoveIdDepth = GetDepth(MoveId);//获取移动栏目的父深度

                    // The depth change is applied to every descendant. For example, a node at
                    // depth 3 moved under a target at depth 1 gives 1 - 3 + 1 = -1, so the node
                    // ends at depth 2 and each descendant moves up one level.
                    int UpDepth = int.Parse(MoveIdDepth) - int.Parse(SpecialModel.Depth) + 1;//深度增量


                    //修改父路径
                    SpecialBLL.Update_AllParentPath(SpecialModel.SpecialId, SpecialModel.ParentPath + "," + SpecialModel.SpecialId, MoveIdParentPath + "," + MoveId + "," + SpecialModel.SpecialId);

                    //修改父栏目级数
                    SpecialBLL.Update(SpecialModel.SpecialId, (int.Parse(MoveIdDepth) + 1).ToString(), MoveId, MoveIdParentPath + "," + MoveId);

                    //修改子栏目的级数和父路径
                    SpecialBLL.Update_ChildAllDepth(SpecialModel.SpecialId, UpDepth);


                    //更新父类子类数
                    SpecialBLL.Update_ChildNum(MoveId);
                    // The old parent is taken from SpecialModel, which was read before the move,
                    // so both the new and the old parent get their child counts refreshed.
                    SpecialBLL.Update_ChildNum(SpecialModel.ParentId);
                    Log.Add(5, "Special");
                }
            }
            return result;
        }


        /// <summary>
        /// 栏目页Div里的合并
        /// </summary>
        /// <param name="Yid">源栏目</param>
        /// <param name="Mid">目标栏目</param>
        /// <returns>返回处理结果字符串['1',信息]为合并成功['0',信息]为处理失败</returns>
        public string Merge(string Yid, string Mid)
        {
            // Moves the content of Yid into Mid and then deletes Yid. It returns a string shaped
            // like a script array: ['1',message] on success, ['0',message] on any failed check. An
            // id of Yid that cannot be read returns "".
            string ReData = "";//输出反馈的信息
            if (Yid.Equals(Mid))
            {
                ReData = "['0','错误：源栏目与目标栏目为同一栏目。']";
            }
            else
            {
                Web.Model.Admin.Special Specinfo = new Web.Model.Admin.Special();
                //提取源栏目信息
                if (ViewOne(ref Specinfo, Yid))
                {
                    if (Specinfo.Type.Equals("0"))
                    {
                        if (Specinfo.ChildNum.Equals("0"))
                        {
                            // The source's model id is saved here because the next ViewOne
                            // overwrites Specinfo with the target record.
                            string ModelID = Specinfo.ModelId;
                            //提取目标栏目信息
                            if (ViewOne(ref Specinfo, Mid))
                            {
                                if (Specinfo.Type.Equals("0"))
                                {
                                    if (Specinfo.ChildNum.Equals("0"))
                                    {
                                        // Both records must be internal (Type "0"), have no
                                        // children and use the same model, so the moved articles
                                        // fit the target's model table.
                                        if (ModelID.Equals(Specinfo.ModelId))
                                        {
                                            //移动
                                            if (Arti.MoveClassid(Yid, Mid, Specinfo.ModelId, "1"))
                                            {
                                                //删除源栏目
                                                if (Del(Yid).Length > 0)
                                                {
                                                    // Success requires Del to return a non-empty script,
                                                    // which it does only when the source and its rows
                                                    // were really deleted.
                                                    Log.Add(6, "Special");
                                                    ReData = "['1','栏目合并成功。']" + ReData;
                                                }
                                                else
                                                {
                                                    ReData = "['0','错误：移动失败。']";
                                                }
                                            }
                                            else
                                            {
                                                ReData = "['0','错误：移动失败。']";
                                            }
                                        }
                                        else
                                        {
                                            ReData = "['0','错误：源栏目与目标栏目使用了不同模型。']";
                                        }
                                    }
                                    else
                                    {
                                        ReData = "['0','错误：目标栏目下有子栏目。']";
                                    }
                                }
                                else
                                {
                                    ReData = "['0','错误：目标栏目不是内部栏目不能合并']";
                                }
                            }
                            else
                            {
                                ReData = "['0','错误：目标栏目不存在。']";
                            }
                        }
                        else
                        {
                            ReData = "['0','错误：源栏目下有子栏目。']";
                        }
                    }
                    else
                    {
                        ReData = "['0','错误：源栏目不是内部栏目不能合并']";
                    }
                }
            }
            return ReData;
        }


        /// <summary>
        /// 获得栏目树Li
        /// </summary>
        /// <param name="Type">栏目类型 0内部(内容)栏目 1外部链接栏目 空为无类型</param>
        /// <param name="SpecialID">已有专题栏目ID</param>
        /// <param name="ParentID">父ID</param>
        /// <param name="ModelID">模型id 匹配使用 空不匹配</param>
        /// <param name="Action">使用动作</param>
        /// <param name="Name">内容名字</param>
        /// <param name="PassType">是否权限过滤</param>
        /// <returns>Li格式</returns>
        public string ViewLi(string Type, string SpecialID, string ParentID, string ModelID, string Action, string Name, string PassType)
        {

            // Builds one <li> per child of ParentID for a lazily loaded tree. Only leaf nodes get
            // a radio or checkbox input; a node with children becomes a nested ajax <ul> whose URL
            // loads the next level from Lists_Tree.aspx with the same filters.
            StringBuilder data = new StringBuilder();
            List<Web.Model.Admin.Manager.UserPermissionsCatagroy> UpcList = new List<Web.Model.Admin.Manager.UserPermissionsCatagroy>();
            string Arrthelp = "";

            List<Web.Model.Admin.Special> Prolist = Special_Option(Type, ParentID);

            //读取权限栏目
            if (PassType.Equals("1"))
            {
                // Users for whom GetRolePer is false are limited to the ids returned for type "1";
                // for others UpcList stays empty and is never consulted.
                if (!Manager.Roles.GetRolePer())
                {
                    UpcList = CatagroyPermissions.UserCateSpeClassID("1");
                }
            }

            foreach (Web.Model.Admin.Special Classinfo in Prolist)
            {
                data.Append("<li id='" + Classinfo.SpecialId + "'>");

                // Inputs start out disabled and are enabled only for internal records (Type "0")
                // whose model matches ModelID, or for any internal record when ModelID is empty.
                Arrthelp = " disabled=\"disabled\"";

                if (ModelID.Length == 0 || ModelID == Classinfo.ModelId)
                {
                    if (Classinfo.Type.Equals("0"))
                    {
                        Arrthelp = "";
                    }
                }

                // A ChildNum that is not a positive number marks a leaf, the only kind of node
                // that gets an input in this view.
                if (!fun.pnumeric(Classinfo.ChildNum))
                {
                    data.Append("<span>");

                    // With filtering on, a restricted user sees no input on nodes missing from
                    // their permission list, and none at all when the list is empty; the label is
                    // still shown.
                    bool IsShow = true;

                    //权限
                    if (PassType.Equals("1"))
                    {
                        if (!Manager.Roles.GetRolePer())
                        {
                            if (UpcList.Count > 0)
                            {
                                if (UpcList.Find(upc => upc.ClassID == Classinfo.SpecialId) == null)
                                {
                                    IsShow = false;
                                }
                            }
                            else
                            {
                                IsShow = false;
                            }
                        }
                    }

                    if (IsShow)
                    {
                        //动作控制
                        switch (Action.ToLower())
                        {
                            case "radio":
                                data.Append("<input onclick='event.cancelBubble=true;' type=\"radio\"" + Arrthelp + " Name=\"" + Name + "\" id=\"FSpecialid_" + Classinfo.SpecialId + "\" value=\"" + Classinfo.SpecialId + "\">");
                                break;
                            case "checkbox":
                                // The selected-id list and the node id are both wrapped in commas
                                // so that "1" does not match inside "12".
                                data.Append("<input onclick='event.cancelBubble=true;' type=\"checkbox\"" + Arrthelp + " Name=\"" + Name + "\" " + (("," + SpecialID + ",").Contains("," + Classinfo.SpecialId + ",") ? "Checked" : "") + " id=\"FSpecialid_" + Classinfo.SpecialId + "\" value=\"" + Classinfo.SpecialId + "\">");
                                break;
                            default:
                                break;
                        }
                    }

                    data.Append("<label for=\"FSpecialid_" + Classinfo.SpecialId + "\">" + Classinfo.SpecialName + "</label></span>");
                }
                else
                {
                    data.Append("<span>" + Classinfo.SpecialName + "</span>");

                    data.Append("<ul class=\"ajax\">");
                    data.Append("<li>");
                    // The ajax URL carries every filter forward, so the child level is built by
                    // this same method with Parentid set to this node.
                    data.Append("{url:Special/Lists_Tree.aspx?&PassType=" + PassType + "&Type=" + Type + "&ModelId=" + ModelID + "&Specialid=" + SpecialID + "&action=" + Action + "&Name=" + Name + "&Parentid=" + Classinfo.SpecialId + "}");
                    data.Append("</li>");
                    data.Append("</ul>");
                }
                data.Append("</li>");
            }

            return data.ToString();
        }

        /// <summary>
        /// 获得全部可选栏目树Li
        /// </summary>
        /// <param name="Type">栏目类型 0内部(内容)栏目 1外部链接栏目 空为无类型</param>
        /// <param name="SpecialID">已有专题栏目ID</param>
        /// <param name="ParentID">父ID</param>
        /// <param name="ModelID">模型id 匹配使用 空不匹配</param>
        /// <param name="Action">使用动作</param>
        /// <param name="Name">内容名字</param>
        /// <param name="PassType">是否权限过滤</param>
        /// <returns>Li格式</returns>
        public string ViewLiAll(string Type, string SpecialID, string ParentID, string ModelID, string Action, string Name, string PassType)
        {

            // Works like ViewLi except that every node, parent or leaf, gets an input. The ajax
            // URL adds select=all and does not pass PassType on to the next level.
            StringBuilder data = new StringBuilder();
            List<Web.Model.Admin.Manager.UserPermissionsCatagroy> UpcList = new List<Web.Model.Admin.Manager.UserPermissionsCatagroy>();
            string Arrthelp = "";

            List<Web.Model.Admin.Special> Prolist = Special_Option(Type, ParentID);
            //读取权限栏目
            if (PassType.Equals("1"))
            {
                if (!Manager.Roles.GetRolePer())
                {
                    UpcList = CatagroyPermissions.UserCateSpeClassID("1");
                }
            }

            foreach (Web.Model.Admin.Special Classinfo in Prolist)
            {
                data.Append("<li id='" + Classinfo.SpecialId + "'>");

                Arrthelp = " disabled=\"disabled\"";

                if (ModelID.Length == 0 || Classinfo.ModelId == ModelID)
                {
                    if (Classinfo.Type.Equals("0"))
                    {
                        Arrthelp = "";
                    }
                }

                data.Append("<span>");

                bool IsShow = true;

                //权限
                if (PassType.Equals("1"))
                {
                    if (!Manager.Roles.GetRolePer())
                    {
                        if (UpcList.Count > 0)
                        {
                            if (UpcList.Find(upc => upc.ClassID == Classinfo.SpecialId) == null)
                            {
                                IsShow = false;
                            }
                        }
                        else
                        {
                            IsShow = false;
                        }
                    }
                }

                if (IsShow)
                {
                    //动作控制
                    switch (Action.ToLower())
                    {
                        case "radio":
                            data.Append("<input onclick='event.cancelBubble=true;' type=\"radio\"" + Arrthelp + " Name=\"" + Name + "\" id=\"FSpecialid_" + Classinfo.SpecialId + "\" value=\"" + Classinfo.SpecialId + "\">");
                            break;
                        case "checkbox":
                            data.Append("<input onclick='event.cancelBubble=true;' type=\"checkbox\"" + Arrthelp + " Name=\"" + Name + "\" " + (("," + SpecialID + ",").Contains("," + Classinfo.SpecialId + ",") ? "Checked" : "") + " id=\"FSpecialid_" + Classinfo.SpecialId + "\" value=\"" + Classinfo.SpecialId + "\">");
                            break;
                        default:
                            break;
                    }
                }
                if (!fun.pnumeric(Classinfo.ChildNum))
                {
                    data.Append("<label for=\"FSpecialid_" + Classinfo.SpecialId + "\">" + Classinfo.SpecialName + "</label></span>");
                }
                else
                {
                    data.Append("<label for=\"FSpecialid_" + Classinfo.SpecialId + "\">" + Classinfo.SpecialName + "</label></span>");

                    data.Append("<ul class=\"ajax\">");
                    data.Append("<li>");
                    data.Append("{url:Special/Lists_Tree.aspx?Type=" + Type + "&select=all&ModelId=" + ModelID + "&Specialid=" + SpecialID + "&action=" + Action + "&Name=" + Name + "&Parentid=" + Classinfo.SpecialId + "}");
                    data.Append("</li>");
                    data.Append("</ul>");
                }
                data.Append("</li>");
            }

            return data.ToString();
        }

        /// <summary>
        /// 获得栏目查询List
        /// </summary>
        /// <param name="Type">栏目类型 0内部(内容)栏目 1外部链接栏目 空为无类型</param>
        /// <param name="ParentID">父ID</param>
        /// <returns>List格式</returns>
        public List<Web.Model.Admin.Special> Special_Option(string Type, string ParentID)
        {

            // Returns the direct children of ParentID. The type filter is added only when Type is
            // non-empty, SafeIdList keeps only digits and commas from it, and an empty ParentID
            // becomes "0" (the root level).
            List<Web.Model.Admin.Special> Prolist = new List<Web.Model.Admin.Special>();

            if (Type.Length > 0)
            {
                Prolist = SpecialBLL.ReadAllBasicList("Type=" + SafeIdList(Type) + " and ParentId=" + fun.IsZero(ParentID));
            }
            else
            {
                Prolist = SpecialBLL.ReadAllBasicList("ParentId=" + fun.IsZero(ParentID));
            }
            return Prolist;
        }

        /// <summary>
        /// 哈西获得栏目信息
        /// </summary>
        /// <param name="SpecialModel">栏目信息</param>
        /// <param name="SpecialID">专题栏目ID</param>
        /// <returns></returns>
        public bool ViewOne(ref Web.Model.Admin.Special SpecialModel, string SpecialID)
        {
            // On failure SpecialModel is replaced with null, so callers must check the return
            // value before using the object.
            bool result = true;
            SpecialModel = SpecialBLL.Read(SpecialID);
            if (SpecialModel == null)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 栏目展开查询
        /// </summary>
        /// <param name="ParentID">父类ID</param>
        /// <param name="ParentName">搜索的栏目名称</param>
        /// <returns>数据Json格式</returns>
        public string View(string ParentID, string ParentName)
        {
            // Fetches one page of records as a data string plus a DataTable. It then replaces each
            // "M<id>M" placeholder in the string with a four-character permission code for that
            // row.
            bool IsOwner = Manager.Roles.GetRolePer();
            DataTable dt = new DataTable();
            string Data = SpecialBLL.ReadList(SiteInfo.GetPageSize(), IsOwner, Manager.Users.GetUserInfo().RoleIDS, ParentID, ParentName, ref dt);

            bool IsBrow = true, IsAdd = false, IsModiy = true, IsPath = true;
            string haxpermissions = "";

            //回写权限
            foreach (DataRow dr in dt.Rows)
            {
                // Owners get "1111" for every row. Other users get four digits: browse, modify and
                // path from the first AddContent call, then path again from a second call with its
                // flag set to true. For example, "1011" means everything except modify.
                if (IsOwner)
                {
                    //管理员全部有
                    haxpermissions = "1111";
                }
                else
                {
                    // The flags are passed by ref and kept between iterations, so they are reset
                    // for every row before AddContent fills them.
                    IsBrow = true;
                    IsAdd = false;
                    IsModiy = true;
                    IsPath = true;
                    haxpermissions = "";
                    CatagroyPermissions.AddContent(dr["SpecialID"].ToString(), "1", false, ref IsBrow, ref IsAdd, ref IsModiy, ref IsPath);
                    if (IsBrow)
                    {
                        haxpermissions += "1";
                    }
                    else
                    {
                        haxpermissions += "0";
                    }
                    if (IsModiy)
                    {
                        haxpermissions += "1";
                    }
                    else
                    {
                        haxpermissions += "0";
                    }
                    if (IsPath)
                    {
                        haxpermissions += "1";
                    }
                    else
                    {
                        haxpermissions += "0";
                    }

                    // IsPath is reset before the second call so that the fourth digit reflects
                    // only that call.
                    IsPath = true;
                    CatagroyPermissions.AddContent(dr["SpecialID"].ToString(), "1", true, ref IsBrow, ref IsAdd, ref IsModiy, ref IsPath);
                    if (IsPath)
                    {
                        haxpermissions += "1";
                    }
                    else
                    {
                        haxpermissions += "0";
                    }
                }
                Data = Data.Replace("M" + dr["SpecialID"].ToString() + "M", haxpermissions);
            }
            dt.Dispose();
            return Data;
        }

        /// <summary>
        /// 获取批量专题
        /// </summary>
        /// <param name="SpecialID">专题ID</param>
        public string CreateSpecial(string SpecialID)
        {
            // Returns the generation targets as a script array, for example
            // "['Type=Special&SpecialId=5','Type=Special&SpecialId=9']", or "" when no requested
            // record has a page to generate.
            string ReData = "";

            StringBuilder StrSpecial = new StringBuilder();
            List<Web.Model.Admin.Special> specialList = SpecialBLL.ReadAllBasicList(" Specialid in (" + SafeIdList(SpecialID) + ")");
            if (specialList.Count > 0)
            {
                foreach (Web.Model.Admin.Special info in specialList)
                {
                    // Because && binds tighter than ||, a record qualifies when it has both an
                    // index template and an index URL, or both a list template and a list URL.
                    if (!string.IsNullOrEmpty(info.Index_Tem) && !string.IsNullOrEmpty(info.SpecialUrl) || !string.IsNullOrEmpty(info.List_Tem) && !string.IsNullOrEmpty(info.ListUrl))
                    {
                        StrSpecial.Append("'Type=Special&SpecialId=" + info.SpecialId + "',");
                    }
                }
                if (StrSpecial.Length > 0)
                {
                    ReData += "[" + StrSpecial.ToString().TrimEnd(',') + "]";
                }
            }

            return ReData;
        }

        /// <summary>
        /// 获得专题的模型ID
        /// </summary>
        /// <param name="specialid"></param>
        /// <returns></returns>
        public static string GetSpecial_Model(string specialid)
        {
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            return bll.Read_Special_Model(specialid, SiteInfo.CacheTime);
        }


        /// <summary>
        /// 生成专题 - 根据专题ID查找本专题及下级专题并生成页面和内容
        /// </summary>
        public void ModelSpecial(Html html, string SpecialID, string ResponseFileName, string ContentType, string[] Str)
        {
            // Generates the pages of a record and its whole subtree, selected by the same
            // ParentPath match as Del, and then the content of each. When ResponseFileName is
            // empty, progress is streamed to the browser after each node.
            List<Web.Model.Admin.Special> specList = SpecialBLL.ReadAllBasicList("(','+ParentPath+',') like '%," + SafeIdList(SpecialID) + ",%' or specialid=" + SafeIdList(SpecialID));
            int count = specList.Count;
            if (count > 0)
            {
                string WebDomain = "";
                string RelativePath = "";
                string WebDomaintemp = "";
                for (int i = 0; i < count; i++)
                {
                    // The domain is resolved per node through the parent chain; GetDomain then
                    // fills the relative path and web domain used for both the page and the
                    // content generation.
                    WebDomaintemp = Special.DoMain(specList[i].SpecialId);
                    Domain.GetDomain(WebDomaintemp, ref RelativePath, ref WebDomain);

                    // A failing node is logged only in interactive mode (empty ResponseFileName);
                    // otherwise the exception is dropped and the loop carries on with the next
                    // node.
                    try
                    {
                        CreateSpecial(html, specList[i].SpecialId, specList[i].SpecialUrl, specList[i].Index_Tem, specList[i].ListUrl, specList[i].List_Tem, WebDomaintemp, RelativePath, WebDomain, ResponseFileName);
                        AutoTask.HtmlCreateHtml(1, specList[i].SpecialId);
                    }
                    catch (Exception e)
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            Error.WriteError("专题：Classid=" + specList[i].SpecialId);
                            Error.WriteError(e);
                        }
                    }
                    finally
                    {
                        if (ResponseFileName.Length == 0)
                        {
                            // The finally block writes a progress call to the parent frame
                            // (zero-based index, total) and flushes it, so the page sees progress
                            // even after a failure. Content generation after it sits outside the
                            // try, so an exception there ends the loop.
                            HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + i.ToString() + "," + count.ToString() + ");</script>");
                            HttpContext.Current.Response.Flush();
                        }
                    }


                    //内容生成
                    Arti.CreateContent(html, ResponseFileName, specList[i].SpecialId, WebDomaintemp, RelativePath, WebDomain, specList[i].ModelId, ContentType, Str, "1", i + 1, count);
                }
            }

        }

        /// <summary>
        /// 获得专题导航（带链接）
        /// </summary>
        /// <param name="specialID">专题ID</param>
        /// <returns></returns>
        public static string GetSpecialBanner(string specialID)
        {
            // Builds a clickable breadcrumb: each record listed in ParentPath becomes a link
            // calling SpecialList(id), followed by the current name as plain text. Ancestors come
            // out in the order the BLL returns them, and a record with no numeric parent shows
            // only its name.
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            Web.Model.Admin.Special info = bll.ReadAllBasic(specialID);
            if (info != null)
            {
                if (Base.Fun.fun.pnumeric(info.ParentId))
                {
                    List<Web.Model.Admin.Special> ParentList = bll.ReadAllBasicList(" specialID in (" + info.ParentPath + ")");
                    foreach (Web.Model.Admin.Special parentinfo in ParentList)
                    {
                        sb.Append("<a href=\"#\" onclick=\"SpecialList(" + parentinfo.SpecialId + ");return false;\">" + parentinfo.SpecialName + "</a><span>&nbsp;>>&nbsp;</span>");
                    }
                }
                sb.Append("<span>" + info.SpecialName + "</span>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获得专题导航（无链接）
        /// </summary>
        /// <param name="specialID">专题ID</param>
        /// <returns></returns>
        public static string GetSpecialBannerNoa(string specialID)
        {
            // Works like GetSpecialBanner without links and without the parent check, joining the
            // names with " >> ".
            StringBuilder sb = new StringBuilder();
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            Web.Model.Admin.Special info = bll.ReadAllBasic(specialID);
            if (info != null)
            {
                List<Web.Model.Admin.Special> ParentList = bll.ReadAllBasicList(" specialID in (" + info.ParentPath + ")");
                foreach (Web.Model.Admin.Special parentinfo in ParentList)
                {
                    sb.Append(parentinfo.SpecialName + " >> ");
                }
                sb.Append(info.SpecialName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获得父专题ID
        /// </summary>
        /// <param name="Parentid">专题ID</param>
        /// <returns>父专题ID，无则为0</returns>
        public static string GetParentid(string Parentid)
        {
            // The last element of ParentPath is the direct parent; for example, "0,3,7" gives "7".
            // A path without a comma, such as a root's "0", gives "0".
            string ParentPath = GetParentPath(Parentid);
            if (ParentPath.Contains(","))
            {
                return ParentPath.Substring(ParentPath.LastIndexOf(",") + 1);
            }
            return "0";
        }

        /// <summary>
        /// 切换专题属性
        /// </summary>
        /// <param name="Id">专题ID</param>
        /// <param name="wordtype">字段名</param>
        /// <returns>状态图标</returns>
        public static string SetProperty(string Id, string wordtype)
        {
            string ReData = "";
            // wordtype is used as a column name, so it must look like an identifier (a letter or
            // underscore, then letters, digits or underscores); otherwise "" is returned and
            // nothing is read.
            if (!Regex.IsMatch(wordtype ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return ReData;
            }
            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            string FieldValue = bll.Read_FieldValue(wordtype, Id);
            // The field is toggled: "1" becomes "0", and any other value, including empty, becomes
            // "1".
            if (FieldValue.Equals("1"))
            {
                FieldValue = "0";
            }
            else
            {
                FieldValue = "1";
            }
            if (bll.Update_FieldValue(wordtype, FieldValue, Id))
            {
                // On a successful write the matching true or false icon is returned for the grid
                // cell; a failed write returns "".
                ReData = "<img src=images/icon/" + (FieldValue == "1" ? "true" : "false") + ".png width=16 height=16 hspace=3 vspace=3 />";
                Log.Add(4, "Special");
            }
            return ReData;
        }

        /// <summary>
        /// 修改模型表排序
        /// </summary>
        /// <param name="OrderID">排序ID</param>
        /// <param name="ClassID">专题ID</param>
        /// <param name="FieldID">字段ID</param>
        /// <returns></returns>
        public static string SetOrderID(string OrderID, string ClassID, string FieldID)
        {
            // Sets order values in a model's "_Special" table and returns the ids it touched. For
            // example, OrderID "3,15,4,16" writes 3 to row 15 and 4 to row 16 and returns "15,16".
            StringBuilder sb = new StringBuilder();
            string ModelID = "";
            // The model comes from FieldID when it is numeric, otherwise from ClassID's model;
            // with neither, nothing is written and "" is returned.
            if (Base.Fun.fun.pnumeric(FieldID))
            {
                ModelID = Model_Field.GetFieldIDModelID(FieldID);
            }
            else if (Base.Fun.fun.pnumeric(ClassID))
            {
                ModelID = GetModelId(ClassID);
            }
            if (Base.Fun.fun.pnumeric(ModelID))
            {
                string TableName = Content.Model.GetModelTableName(ModelID);
                // The column to update is the model's field registered under "order".
                string OrderField = Model_Field.GetModelName(ModelID, "order", "");
                if (TableName.Length > 0 && !string.IsNullOrEmpty(OrderID))
                {
                    // As in SetOrder, the list must have an even number of elements, ordered value
                    // then id.
                    string[] SatrIDs = OrderID.Split(',');
                    Web.BLL.ModelTable bll = new Web.BLL.ModelTable();
                    for (int i = 0; i < SatrIDs.Length; i += 2)
                    {
                        sb.Append(SatrIDs[i + 1] + ",");
                        bll.Update_FieldValue(TableName + "_Special", OrderField, Base.Fun.fun.IsZero(SatrIDs[i]), SatrIDs[i + 1]);
                    }
                }
            }
            return sb.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 生成首页
        /// </summary>
        public static void CreateSpecial(Html html, string ClassId, string SpecialUrl, string Index_Tem, string ListUrl, string List_Tem, string Xdomainid, string domainname, string DomainPath, string ResponseFileName)
        {
            // Generates the index page and then the list page of one record, each followed by its
            // template's attachment pages. ModelSpecial passes the resolved relative path as
            // domainname and the web domain as DomainPath. A failure in the index block is logged
            // and does not stop the list block.
            if (domainname.Length > 0)
            {
                html.IsTwoWebpath = true;
            }
            else
            {
                html.IsTwoWebpath = false;
            }

            string topurl = SpecialUrl;
            string path = "";
            // The index template field yields a "List" template id; without a URL and a numeric id
            // this page is skipped.
            string Tem = Base.Fun.Regxp.RegExpValue(Index_Tem, "List");
            if (topurl.Length > 0 && Base.Fun.fun.pnumeric(Tem))
            {
                // DelDomainName removes the domain part and returns the directory in path. A URL
                // that still contains "://" afterwards points elsewhere and is not generated.
                topurl = Domain.DelDomainName(topurl, domainname, DomainPath, ref path);
                if (!topurl.Contains("://"))
                {
                    if (!topurl.StartsWith("/"))
                    {
                        topurl = "/" + topurl;
                    }
                    topurl = Arti.UrlFileName(topurl);
                    try
                    {
                        // Both SpecialID and ClassID are put in the query string, so templates
                        // reading either name see this record.
                        html.SetQuerystring = "?SpecialID=" + ClassId + "&ClassID=" + ClassId;
                        html.TemId = Tem;
                        html.FilePath = path;
                        html.FileName = topurl;
                        html.CreateHtml();
                        WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);

                        //生成附件
                        List<Web.Model.Admin.Tem.List> TemLabList = Web.UI.Admin.Tem.List.TemList(Tem);
                        // Each attachment template is written to a file name derived from the main
                        // page's name through TemUrl, using the same directory.
                        if (TemLabList.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.List info in TemLabList)
                            {
                                html.TemId = info.Id;
                                html.FilePath = path;
                                html.FileName = Web.UI.Admin.Tem.List.TemUrl(topurl, info.FileName);
                                html.CreateHtml();
                                WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Error.WriteError(ex);
                    }
                }
            }
            // The list page repeats the index steps with ListUrl, which is trimmed first, and the
            // list template.
            topurl = ListUrl.Trim();
            path = "";
            Tem = Base.Fun.Regxp.RegExpValue(List_Tem, "List");
            if (topurl.Length > 0 && Base.Fun.fun.pnumeric(Tem))
            {
                topurl = Domain.DelDomainName(topurl, domainname, DomainPath, ref path);
                if (!topurl.Contains("://"))
                {
                    if (!topurl.StartsWith("/"))
                    {
                        topurl = "/" + topurl;
                    }
                    topurl = Arti.UrlFileName(topurl);
                    try
                    {
                        html.SetQuerystring = "?SpecialID=" + ClassId + "&ClassID=" + ClassId;
                        html.TemId = Tem;
                        html.FilePath = path;
                        html.FileName = topurl;
                        html.CreateHtml();
                        WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);

                        //生成附件
                        List<Web.Model.Admin.Tem.List> TemLabList = Web.UI.Admin.Tem.List.TemList(Tem);
                        if (TemLabList.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.List info in TemLabList)
                            {
                                html.TemId = info.Id;
                                html.FilePath = path;
                                html.FileName = Web.UI.Admin.Tem.List.TemUrl(topurl, info.FileName);
                                html.CreateHtml();
                                WebIIS.DoMain.CreateConSole(html.YQTemDepth, Xdomainid, html.CreateFileList);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Error.WriteError(ex);
                    }
                }
            }
        }
        /// <summary>
        /// 获取专题分页  SpecialID 当前专题ID
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public static string SpecialPath(string SpecialID, int pagesize)
        {
            string strpage = "1";
            // The siblings are the records sharing this record's parent; IsZero turns an empty
            // parent id into "0" for root records.
            string sqlClass = fun.IsZero(GetParentid(SpecialID));
            // PageMessage.ReadPage computes the page for SpecialID among those siblings, ordered
            // by OrderId and then Specialid descending, with pagesize items per page.
            strpage = PageMessage.ReadPage(SpecialID, pagesize, "Special", "SpecialID", " Parentid=" + sqlClass, "order by OrderId,Specialid desc");
            return strpage;
        }
        /// <summary>
        /// 获取专题MenuID
        /// </summary>
        /// <param name="SpecialID">当前专题ID</param>
        /// <returns></returns>
        public static string SpecialMenu(string SpecialID)
        {
            StringBuilder sb = new StringBuilder();
            string mainfids = GetParentPath(SpecialID);
            // The path with commas removed must be a positive number. A root's "0" fails and
            // returns "", while "0,3,7" becomes "037" and passes.
            if (fun.pnumeric(mainfids.Replace(",", "")))
            {
                Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
                List<Web.Model.Admin.Special> MenuModelList = bll.ReadAllBasicList(" SpecialID in(" + mainfids + ")");
                foreach (Web.Model.Admin.Special info in MenuModelList)
                {
                    // Each ancestor becomes an object literal with an HTML-encoded name; they are
                    // joined with commas and no surrounding brackets.
                    sb.Append("{ClassID:" + info.SpecialId + ",ClassName:'" + HttpContext.Current.Server.HtmlEncode(info.SpecialName) + "',Depth:" + info.Depth + "},");
                }
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 获取专题同级Json数据
        /// </summary>
        /// <param name="SpecialID">当前专题栏目ID</param>
        /// <returns></returns>
        public static string SpecialSameGrade(string SpecialID)
        {
            // Builds a window of about ten siblings around the current record from the list before
            // it (listup), the record itself and the list after it (listdown), as comma-joined
            // object literals.
            StringBuilder sb = new StringBuilder();

            Web.BLL.Admin.Special bll = new Web.BLL.Admin.Special();
            //当前向上一条
            Web.Model.Admin.Special info = bll.ReadAllBasic(SpecialID);
            List<Web.Model.Admin.Special> listup = new List<Web.Model.Admin.Special>();
            List<Web.Model.Admin.Special> listdown = new List<Web.Model.Admin.Special>();
            if (info != null)
            {
                string parentid = info.ParentId;
                string classname = info.SpecialName;
                // Owners see all siblings. Other users see siblings filtered by their role ids,
                // and when those ids are not numeric both lists stay empty and only the current
                // record is returned.
                if (Manager.Roles.GetRolePer())
                {
                    listup = bll.ReadList_Top10Desc(parentid, SpecialID);
                    listdown = bll.ReadList_Top10Asc(parentid, SpecialID);
                }
                else
                {
                    Web.Model.Admin.Manager.UserLogin ulinfo = Manager.Users.GetUserInfo();
                    if (fun.pnumeric(ulinfo.RoleIDS.Replace(",", "")))
                    {
                        listup = bll.ReadList_Top10Desc(parentid, SpecialID, ulinfo.RoleIDS);
                        listdown = bll.ReadList_Top10Asc(parentid, SpecialID, ulinfo.RoleIDS);
                    }
                }

                int count = listup.Count;
                // By default six earlier siblings are shown; if fewer than six follow, the earlier
                // side gets 10 minus that count. For example, with 3 following, 7 earlier ones are
                // allowed.
                int num = 6;
                if (count > 0)
                {
                    if (listdown.Count < 6)
                    {
                        num = 10 - listdown.Count;
                    }

                    // listup is walked from its last element to its first, and an element is kept
                    // only when its index is below num.
                    for (int i = 0; i < count; i++)
                    {
                        if (count - i - 1 < num)
                        {
                            sb.Append("{ClassID:" + listup[(count - i - 1)].SpecialId + ",ClassName:'" + fun.NoCon(fun.FNoSql(listup[(count - i - 1)].SpecialName)) + "'},");
                        }
                    }
                    // The following side is then capped: 6 when more than five earlier siblings
                    // exist, otherwise 10 minus the earlier count. For example, 2 earlier and 10
                    // following gives 2 + 1 + 8 entries.
                    if (count > 5)
                    {
                        num = 6;
                    }
                    else
                    {
                        num = 10 - count;
                    }
                }
                else
                {
                    // With no earlier siblings, up to ten following siblings are shown.
                    num = 10;
                }
                sb.Append("{ClassID:" + SpecialID + ",ClassName:'" + fun.NoCon(fun.FNoSql(classname)) + "'},");

                count = listdown.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i < num)
                    {
                        sb.Append("{ClassID:" + listdown[i].SpecialId + ",ClassName:'" + fun.NoCon(fun.FNoSql(listdown[i].SpecialName)) + "'},");
                    }
                }
            }
            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// 专题页对应栏目生成
        /// </summary>
        /// <param name="ClassID">ClassID</param>
        /// <returns></returns>
        public static string CreateClass(string ClassID)
        {
            // Returns a CreateHtml script call for a record and all its ancestors. For example,
            // path "0,3" and id 7 give "0,3,7", and an empty path gives just "7".
            string creHTML = "";
            creHTML = GetParentPath(ClassID);

            if (creHTML.Length > 0)
            {
                creHTML = creHTML + "," + ClassID;
            }
            else
            {
                creHTML = ClassID;
            }
            creHTML = "CreateHtml('action=special&specialid=" + creHTML + "&Classid=" + creHTML + "',1);";
            return creHTML;
        }
        /// <summary>
        /// 子类继承父类栏目的模型名称和URL
        /// </summary>
        /// <param name="ClassID">栏目的ID</param>
        /// <param name="Content_Tem">模型名称</param>
        /// <param name="Content_Url">模型的URL</param>
        public static void ModiyModelChild(string ClassID, string Content_Tem, string Content_Url)
        {
            // The BLL applies the content template and URL to the given record only when its id is
            // numeric; the update is otherwise skipped.
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Special deal = new Web.BLL.Admin.Special();
                deal.Update_AllContentTemUrl(Content_Tem, Content_Url, ClassID);
            }
        }

        /// <summary>
        /// 用户自定义父栏目化选择 - 根据用户选择的，显示符合的用户自定义父栏目
        /// 用于:进入页面加载时根据用户组显示
        /// FieldType 自定义父栏目发布规则fieldid_checkbox:  Content：中间的文字
        ///                                                   Value：中间checkbleID对应的值
        /// </summary>
        /// <returns></returns>
        public static string Info_SetupOption(string ClassID, string FieldType)
        {
            // Builds <option> tags for the record and its ancestors that have setup rules for
            // FieldType. Each value is "ClassID|IsAlone|IsExpand", and the record itself is
            // pre-selected.
            StringBuilder sb = new StringBuilder();
            //取出自身ID
            string ClassParent = GetParentPath(ClassID) + "," + ClassID;
            // TrimStart covers an empty parent path, which would otherwise leave a leading comma
            // (",7" becomes "7").
            ClassParent = ClassParent.TrimStart(',');

            Web.BLL.Admin.Special deal = new Web.BLL.Admin.Special();
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> ist = deal.Read_InfoSetupCategory(ClassParent, FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory Category in ist)
            {
                sb.Append("<option value=\"" + Category.ClassID + "|" + Category.IsAlone + "|" + Category.IsExpand + "\"" + (ClassID.Equals(Category.ClassID) ? " selected=\"selected\"" : "") + ">");
                // Indentation repeats the bar marker once per depth level, so Depth must be
                // numeric for int.Parse.
                sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(Category.Depth)));
                sb.Append("└" + Category.ClassName);
                sb.Append("</option>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 用户自定义父栏目化选择 of Ajax刷新用 - 与上头功能相同
        /// 用于:只有超级管理员才能调用此
        /// FieldType 自定义父栏目发布规则fieldid_checkbox:  Content：中间的文字
        ///                                                   Value：中间checkbleID对应的值
        /// </summary>
        /// <returns></returns>
        public static string Info_SetupOptionUpdate(string ClassID, string FieldType)
        {
            StringBuilder sb = new StringBuilder();
            //取出自身ID
            string ClassParent = GetParentPath(ClassID) + "," + ClassID;
            ClassParent = ClassParent.TrimStart(',');

            Web.BLL.Admin.Special deal = new Web.BLL.Admin.Special();
            List<Web.Model.Admin.ArtiFun.InfoSetupCategory> ist = deal.Read_InfoSetupCategory(ClassParent, FieldType);
            foreach (Web.Model.Admin.ArtiFun.InfoSetupCategory Category in ist)
            {
                // Unlike Info_SetupOption, the value is the bare id, and an option is enabled and
                // can be pre-selected only when both IsAlone and IsExpand are non-empty.
                sb.Append("<option value=\"" + Category.ClassID + "\"" + (Category.IsAlone.Length > 0 && Category.IsExpand.Length > 0 ? "" : " disabled=\"true\"") + (ClassID.Equals(Category.ClassID) && Category.IsAlone.Length > 0 && Category.IsExpand.Length > 0 ? " selected=\"selected\"" : "") + ">");
                sb.Append(fun.RepeatString("│&nbsp;&nbsp;&nbsp;", int.Parse(Category.Depth)));
                // Entries with a non-empty IsAlone get the "[有规则]" suffix after the name.
                sb.Append("└" + Category.ClassName + (Category.IsAlone.Length > 0 ? "&nbsp;&nbsp;[有规则]" : ""));
                sb.Append("</option>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 过滤ID列表，只保留数字和逗号
        /// </summary>
        /// <param name="Ids">ID列表</param>
        /// <returns></returns>
        private static string SafeIdList(string Ids)
        {
            // Removes every character except digits and commas, and treats null as empty; for
            // example, "3, 7;x" becomes "3,7". It is applied wherever ids are joined into
            // where-clause text.
            return Regex.Replace(Ids ?? "", "[^0-9,]", "");
        }
    }
}

/*
 * Keeps stored page-URL records, keyed by type, class and template, in step with edits, and
 * reports when a URL is already in use. The shorter Update overloads fill a missing Url or TemID
 * with an empty string. A non-empty Url updates the record, or inserts it when no row was updated;
 * an empty Url deletes it. IsExist turns the first stored match for a class and URL into a message
 * string, naming both types through GetTypeName. SetTemList derives a template id, strips the
 * domain prefix from the URL and stores one record per template file through Update.
 */
using System;
using System.Collections.Generic;

namespace Web.UI.Admin
{
    /// <summary>
    /// 重复地址处理类 2012-05-20
    /// </summary>
    public class Repeat_Url
    {
        /// <summary>
        /// 修改重复地址(删除、修改、添加)
        /// </summary>
        /// <param name="Type">信息类型</param>
        /// <param name="ClassID">栏目编号</param>
        public static void Update(string Type, string ClassID)
        {
            // With Url empty, the full overload deletes the record instead of saving it.
            Update(Type, ClassID, "", "");
        }

        /// <summary>
        /// 修改重复地址(删除、修改、添加)
        /// </summary>
        /// <param name="Type">信息类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="Url">地址</param>
        public static void Update(string Type, string ClassID, string Url)
        {
            Update(Type, ClassID, Url, "");
        }

        /// <summary>
        /// 修改重复地址(删除、修改、添加)
        /// </summary>
        /// <param name="Type">信息类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="Url">新地址</param>
        /// <param name="TemID">模版编号</param>
        public static void Update(string Type, string ClassID, string Url, string TemID)
        {
            // Conn is disposed in the finally block whether the data calls succeed or fail.
            Base.Conn.Database Conn = new Base.Conn.Database();
            try
            {
                Web.BLL.Admin.Repeat_Url Repeat = new Web.BLL.Admin.Repeat_Url();
                Web.Model.Admin.Repeat_Url repeatInfo = new Web.Model.Admin.Repeat_Url(Type, ClassID, TemID, Url);
                // Url is read inside the try, so a null Url throws an exception that is only
                // logged, as are data-layer errors. Callers get no signal that anything failed.
                if (Url.Length > 0)
                {
                    // A return value of 0 means no existing row was updated, so the record is
                    // inserted, which makes the call an update-or-insert.
                    if (Repeat.Update(repeatInfo) == 0)
                    {
                        Repeat.Install(repeatInfo);
                    }
                }
                else
                {
                    Repeat.Delete(repeatInfo);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                Conn.Dispose();
            }
        }

        /// <summary>
        /// 获取类型名称
        /// </summary>
        /// <param name="Type">信息类型</param>
        /// <returns></returns>
        private static string GetTypeName(string Type)
        {
            // Codes "0" to "7" map to labels, and any other code yields an empty name inside the
            // message.
            string TypeName = "";
            switch (Type)
            {
                case "0":
                    TypeName = "栏目地址";
                    break;
                case "1":
                    TypeName = "列表地址";
                    break;
                case "2":
                    TypeName = "专题地址";
                    break;
                case "3":
                    TypeName = "专题列表地址";
                    break;
                case "4":
                    TypeName = "栏目模板关联生成地址";
                    break;
                case "5":
                    TypeName = "列表模板关联生成地址";
                    break;
                case "6":
                    TypeName = "专题模板关联生成地址";
                    break;
                case "7":
                    TypeName = "专题列表模板关联生成地址";
                    break;
            }
            return TypeName;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="Type">信息类型</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="Url">地址</param>
        /// <returns></returns>
        public static string IsExist(string Type, string ClassID, string Url)
        {
            string Json = "";
            Web.BLL.Admin.Repeat_Url Repeat = new Web.BLL.Admin.Repeat_Url();
            // Matches are looked up by ClassID and Url; only the first one returned is reported.
            List<Web.Model.Admin.Repeat_Url> List = Repeat.ReadList(ClassID, Url);
            if (List.Count > 0)
            {
                // The reply is a bracketed array-literal string whose first element is '0'. Its
                // message names the requested type, the banner of the matching record's class and
                // that record's type. With no match an empty string is returned.
                Json = "['0','" + GetTypeName(Type) + "与｛" + Category.GetClassBanner(List[0].ClassID) + "｝" + GetTypeName(List[0].Type) + "相同。','',0]";
            }
            return Json;
        }

        /// <summary>
        /// 检测栏目是否出现地址重复状况
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Url"></param>
        public static void SetTemList(string ListTem, string Type, string ClassID, string ParentID, string Url, string DoMainID)
        {
            // An empty ListTem, or a TemID that fails pnumeric, leaves the stored records
            // unchanged.
            if (!string.IsNullOrEmpty(ListTem))
            {
                string TemID = Base.Fun.Regxp.RegExpValue(ListTem, @"List");
                if (Base.Fun.fun.pnumeric(TemID))
                {
                    string DoMain = "";
                    // There are three cases. A DoMainID that passes pnumeric is used as a domain
                    // record id. An empty one falls back to the parent's domain id. Any other
                    // non-empty value is taken as the prefix itself.
                    if (Base.Fun.fun.pnumeric(DoMainID) || string.IsNullOrEmpty(DoMainID))
                    {
                        string ReadDoMainID = "";

                        if (!Base.Fun.fun.pnumeric(DoMainID))
                        {
                            //1、如果不是顶级栏目,则读取它的父类编号来获取访问的域名
                            if (Base.Fun.fun.pnumeric(ParentID))
                            {
                                // For types 6 and 7 the parent's domain id comes from
                                // Special.DoMain, otherwise from Category.DoMain. A parent id or
                                // domain value failing pnumeric leaves ReadDoMainID empty, so
                                // nothing is stripped.
                                string DoMainPath = Type.Equals("6") || Type.Equals("7") ? Special.DoMain(ParentID) : Category.DoMain(ParentID);
                                if (Base.Fun.fun.pnumeric(DoMainPath))
                                {
                                    ReadDoMainID = DoMainPath;
                                }
                            }
                        }
                        else
                        {
                            ReadDoMainID = DoMainID;
                        }

                        if (Base.Fun.fun.pnumeric(ReadDoMainID))
                        {
                            Web.UI.Admin.WebIIS.DoMain Do = new Web.UI.Admin.WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain DomainInfo = Do.view(ReadDoMainID);//读取的访问实体
                            if (DomainInfo != null && DomainInfo.DoMainName.Length > 0)
                            {
                                DoMain = "http://" + DomainInfo.DoMainName;
                            }
                        }
                    }
                    else
                    {
                        DoMain = DoMainID;
                    }

                    if (!string.IsNullOrEmpty(DoMain))
                    {
                        // Removing the prefix stores a domain-relative URL, so matching in IsExist
                        // compares paths rather than full addresses.
                        Url = Base.Fun.fun.Replace(Url, DoMain, "");
                    }

                    // Each file of the template list gets its own record, keyed by the template
                    // entry's Id. An entry whose TemUrl is empty gets no Update call, so any
                    // record it already has is neither changed nor deleted.
                    List<Web.Model.Admin.Tem.List> List = Web.UI.Admin.Tem.List.TemList(TemID);
                    string TemUrl = "";
                    foreach (Web.Model.Admin.Tem.List info in List)
                    {
                        TemUrl = Web.UI.Admin.Tem.List.TemUrl(Url, info.FileName);
                        if (!string.IsNullOrEmpty(TemUrl))
                        {
                            Update(Type, ClassID, TemUrl, info.Id);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Helpers on the partial Model_Field class that read a content model's field list, pick and sort
 * subsets of it, and turn those subsets into what the category and special admin pages need:
 * lookup values, column lists, index definitions, HTML form rows and SQL fragments with
 * parameters. Most methods start from GetModel_Field, GetAllModel_Field or Content_Model_FieldView
 * and filter by FieldType, by IsSys/IsDisable and by a comma-separated list of excluded field IDs.
 * CategorySpecialDataTable is the shared filter behind the form view, the insert and update
 * builders and the attachment-column list, so changing its predicates changes all four together.
 * The lookup methods near the top log errors through Error.WriteError and return an empty or
 * default value instead of throwing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using System.Web;
using Base;
using Base.DataBase;
using Base.Conn;
using Base.Error;
using Base.Fun;
using Base.DataBase.Model;
using Web.Model.Admin.Content;
using Web.BLL.Admin;
using Web.UI.Admin.Manager;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 模型管理
    /// </summary>
    public partial class Model_Field
    {
        #region 根据字段ID从内容模型中获字段信息

        /// <summary>
        /// 根据字段ID从内容模型中获字段信息
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="FieldType">类型</param>
        /// <param name="FieldID">字段ID</param>
        /// <returns>string[]</returns>
        public static string[] GetModelInfo(string modelID, string fieldType, string FieldID)
        {
            // Both slots start as empty strings, so callers get name and description as "" when no
            // field matches or the lookup throws.
            string[] ReturnModeInfo = new string[2];
            ReturnModeInfo[0] = "";
            ReturnModeInfo[1] = "";
            try
            {
                //获取指定模型的字段信息
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetModel_Field(modelID, "");
                // This instance is replaced by the result of Find, which is null when nothing
                // matches; that is why the null check below is needed.
                Web.Model.Admin.Content.Model_Field Model_FieldModel = new Web.Model.Admin.Content.Model_Field();
                // FieldID is treated as a comma-separated list of field IDs to skip. The exclusion
                // filter is used only when fun.pnumeric accepts that list with its commas removed;
                // otherwise the first field of the given type is taken.
                if (fun.pnumeric(FieldID.Replace(",", "")))
                {
                    // Wrapping both the list and each ID in commas makes the match whole-token.
                    // With FieldID "3,12", the list becomes ",3,12,". Field 1 gives ",1,", which
                    // is not found, so it can be chosen. Field 12 gives ",12,", which is found, so
                    // it is skipped.
                    Model_FieldModel = Model_FieldList.Find(f => f.FieldType == fieldType && !("," + FieldID + ",").Contains("," + f.FieldID + ","));
                }
                else
                {
                    Model_FieldModel = Model_FieldList.Find(f => f.FieldType == fieldType);
                }
                // Only the first field of the requested type that was not excluded fills the
                // result; any later fields of the same type are ignored.
                if (Model_FieldModel!=null)
                {
                    ReturnModeInfo[0] = Model_FieldModel.FieldName;
                    ReturnModeInfo[1] = Model_FieldModel.Description;
                }
            }
            catch(Exception ex)
            {
                Error.WriteError(ex);
            }
            return ReturnModeInfo;
        }
        /// <summary>
        /// 根据字段ID从内容模型中获字段信息
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="FieldID">字段ID</param>
        /// <returns>Web.Model.Admin.Content.Model_Field</returns>
        public static Web.Model.Admin.Content.Model_Field GetModelInfo(string modelID, string FieldID)
        {
            // This default object is returned only when GetModel_Field throws. When the list loads
            // but no FieldID matches, Find returns null and so does this method, so callers must
            // check for null.
            Web.Model.Admin.Content.Model_Field Model_FieldModel = new Web.Model.Admin.Content.Model_Field();
            try
            {
                //获取指定模型的字段信息
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetModel_Field(modelID, "");
                // FieldID is matched by exact string comparison against each field's FieldID.
                Model_FieldModel = Model_FieldList.Find(f => f.FieldID == FieldID);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Model_FieldModel;
        }
        #endregion

        #region 获取模型的栏目属性
        /// <summary>
        /// 获取模型的栏目属性
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="ClassMode">属性</param>
        /// <returns>List[Model_Field]</returns>
        public static List<Web.Model.Admin.Content.Model_Field> GetModelPosid(string modelID, string ClassMode)
        {
            //获取指定模型的字段信息
            List<Web.Model.Admin.Content.Model_Field> Model_FieldList = new List<Web.Model.Admin.Content.Model_Field>();
            try
            {
                Model_FieldList = GetModel_Field(modelID, "");
                // ClassMode is a comma-separated list of field IDs to leave out, handled the same
                // way as the FieldID list in GetModelInfo.
                if (fun.pnumeric(ClassMode.Replace(",", "")))
                {
                    // Keeps only the posid and isaudit fields. For example, with ClassMode "4", a
                    // posid field with ID 4 is dropped and one with ID 6 is kept.
                    Model_FieldList = Model_FieldList.FindAll(f => (f.FieldType == "posid" || f.FieldType == "isaudit") && !("," + ClassMode + ",").Contains("," + f.FieldID + ","));
                }
                else
                {
                    Model_FieldList = Model_FieldList.FindAll(f => f.FieldType == "posid" || f.FieldType == "isaudit");
                }
                // Sorts fields with IsBaseInfo 1 before 0 (the comparison is reversed), then by
                // OrderID ascending, then by FieldID as an integer. With equal IsBaseInfo and
                // OrderID, ID "9" comes before "10", where a string comparison would put "10"
                // first.
                Model_FieldList.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                {
                    //比较IsBaseInfo
                    int resultFilledType = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                    if (resultFilledType == 0)
                    {
                        //按字段排序从小到大排序
                        resultFilledType = f1.OrderID.CompareTo(f2.OrderID);
                        if (resultFilledType == 0)
                        {
                            // int.Parse throws on a FieldID that is not an integer. The exception
                            // escapes Sort, is logged below, and the already filtered list is
                            // still returned.
                            resultFilledType = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                    return resultFilledType;
                }
                );
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Model_FieldList;
        }
        #endregion

        #region 获取不在模型里的字段
        /// <summary>
        /// 获取不在模型里的字段
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="Type">模型类型</param>
        /// <param name="ModelNameOption">选项是否有上级字段</param>
        public static string NoField(string ModelID, Web.Model.Admin.Content.Model.TypeEnum Type, string ModelNameOption)
        {
            // Collects a comma-terminated list of field types. Some come from the model's own
            // fields and some are added by model type, so the same type can appear twice, for
            // example "url,".
            StringBuilder sb = new StringBuilder();
            try
            {
                //获取指定模型的字段信息
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetModel_Field(ModelID, "");
                // Only the url, title, order, template and isaudit types the model already has are
                // recorded; other field types add nothing here.
                foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                {
                    switch (row.FieldType)
                    {
                        case "url":
                            sb.Append("url,");
                            break;
                        case "title":
                            sb.Append("title,");
                            break;
                        case "order":
                            sb.Append("order,");
                            break;
                        case "template":
                            sb.Append("template,");
                            break;
                        case "isaudit":
                            sb.Append("isaudit,");
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            // openmodel is added when ModelNameOption is empty, or for Special, Info and Page
            // models whatever the option holds.
            if (ModelNameOption.Length == 0 || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Special) || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Info) || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Page))
            {
                sb.Append("openmodel,");
            }
            // Every model type except ArtiCategory gets template and url added, even when the
            // model has those fields already.
            if (!Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.ArtiCategory))
            {
                sb.Append("template,url,");
            }
            // Special and Page models also get a fixed longer list. For a Page model whose fields
            // include a title, the result begins
            // "title,openmodel,template,url,author,keyword,url,title,...".
            if (Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Special) || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Page))
            {
                sb.Append("author,keyword,url,title,order,style,template,filelist,googlemap,fieldcall,openmodel,editor,classify,");
            }
            // The string keeps its trailing comma, and when the field read fails the empty catch
            // leaves only the entries added by model type.
            return sb.ToString();
        }
        #endregion


        #region 根据Modeid和字段名返回字段Fieldid的值
        /// <summary>
        /// 模型的字段名
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="FieldID">字段ID</param>
        /// <returns></returns>
        public static string GetModelFieldName(string modelID, string FieldID)
        {
            string FieldName = "";
            try
            {
                // Reads through GetAllModel_Field rather than GetModel_Field and returns that
                // field's FieldName, or "" when the ID is not found.
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetAllModel_Field(modelID, "");
                Web.Model.Admin.Content.Model_Field Model_FieldModel = Model_FieldList.Find(f => f.FieldID == FieldID);
                if (Model_FieldModel != null)
                {
                    FieldName = Model_FieldModel.FieldName;
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return FieldName;
        }
        /// <summary>
        /// 模型的字段名
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="path">物理路径</param>
        /// <returns></returns>
        public static string GetModelFieldName(string modelID,string path, string FieldName)
        {
            // This read sits outside any try block, so an exception from GetAllModel_Field reaches
            // the caller instead of being logged. Note that the parameter order is modelID, path,
            // FieldName.
            List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetAllModel_Field(modelID, path);
            string FieldID = "";
            string timeID = "";
            // FieldName may already be an ID. When fun.pnumeric accepts it, it is used as the ID
            // directly; otherwise it is looked up by name, ignoring case under the current
            // culture.
            if (fun.pnumeric(FieldName))
            {
                FieldID = FieldName;
            }
            else
            {

                try
                {
                    // The first field whose name matches supplies the ID; with no match FieldID
                    // stays "" and the time lookup below is skipped.
                    Web.Model.Admin.Content.Model_Field GetModeModel = Model_FieldList.Find(f => f.FieldName.Equals(FieldName, StringComparison.CurrentCultureIgnoreCase));
                    if (GetModeModel != null)
                    {
                        FieldID = GetModeModel.FieldID;
                    }
                }
                catch (Exception ex)
                {
                    Error.WriteError(ex);
                }
            }
            // Returns the name of the posttime field whose ParentID equals the resolved ID, not
            // the requested field's own name. If field 7 has a child posttime field named "T7",
            // the result is "T7". If int.Parse fails, the error is logged and "" is returned.
            if (fun.pnumeric(FieldID))
            {
                try
                {
                    //获取时间字段ID
                    Web.Model.Admin.Content.Model_Field GetTimeModel = Model_FieldList.Find(f => f.FieldType == "posttime" && f.ParentID == int.Parse(FieldID));
                    if (GetTimeModel != null)
                    {
                        timeID = GetTimeModel.FieldName;
                    }
                }
                catch (Exception ex)
                {
                    Error.WriteError(ex);
                }
            }
            return timeID;
        }

        #endregion


        #region 获取模型的栏目属性
        /// <summary>
        /// 获取模型的栏目属性
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns>List[Model_Field]</returns>
        public static List<Web.Model.Admin.Content.Model_Field> GetModelFileID(string modelID)
        {
            //获取指定模型的字段信息
            List<Web.Model.Admin.Content.Model_Field> Model_FieldList = new List<Web.Model.Admin.Content.Model_Field>();
            try
            {
                Model_FieldList = GetModel_Field(modelID, "");
                // Drops textarea and editor fields and keeps every other type.
                Model_FieldList = Model_FieldList.FindAll(f => f.FieldType != "textarea" && f.FieldType != "editor");
                Model_FieldList.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                {
                    //比较IsBaseInfo
                    int resultFilledType = f1.IsBaseInfo.CompareTo(f2.IsBaseInfo);
                    // Unlike GetModelPosid, IsBaseInfo is compared in ascending order here, so
                    // fields with IsBaseInfo 0 come first; ties still fall back to OrderID and
                    // then the numeric FieldID.
                    if (resultFilledType == 0)
                    {
                        //按字段排序从小到大排序
                        resultFilledType = f1.OrderID.CompareTo(f2.OrderID);
                        if (resultFilledType == 0)
                        {
                            resultFilledType = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                    return resultFilledType;
                }
                );
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Model_FieldList;
        }
        #endregion

        #region 获取可选择型的字段
        /// <summary>
        /// 获取可选择型的字段
        /// </summary>
        /// <param name="mfl">List[Web.Model.Admin.Content.Model_Field]</param>
        public static string SelectString(List<Web.Model.Admin.Content.Model_Field> mfl)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (Web.Model.Admin.Content.Model_Field row in mfl)
                {
                    // Skips a row only when it is neither a system field (IsSys 1) nor enabled
                    // (IsDisable 0). This is the same first condition that
                    // CategorySpecialDataTable applies.
                    if (!row.IsSys.Equals(1) && !row.IsDisable.Equals(0))
                    {
                        continue;
                    }
                    // The id, adduser, modiuser and updatetime columns are never listed, which
                    // matches the fields that CategorySpecialDataTable already removes.
                    if (!row.FieldType.Equals("id") && !row.FieldType.Equals("adduser") && !row.FieldType.Equals("modiuser") && !row.FieldType.Equals("updatetime"))
                    {
                        sb.Append("[" + row.FieldName + "],");
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            // Produces a bracketed column list such as "[Title],[Pic]" for the SELECT in
            // CategorySpecialView; an empty list gives "".
            return sb.ToString().TrimEnd(new char[] { ',' });
        }
        #endregion

        #region 改动字段时删除字段索引
        /// <summary>
        /// 删除模型默认索引
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="FileType">类型</param>
        public static void DelDefaultIndex(string TableName, string FileType)
        {
            // Lower-casing lets the type list match however the caller capitalised it.
            FileType = FileType.ToLower();
            // The caller must wrap each type in commas. ",title,hits," matches, but a bare "title"
            // does not, because every test looks for ",type,". An empty string always matches.
            if (FileType.Equals("") ||
                FileType.Contains(",catid,") ||
                FileType.Contains(",template,") ||
                FileType.Contains(",title,") ||
                FileType.Contains(",pic,") ||
                FileType.Contains(",hits,") ||
                FileType.Contains(",adduser,") ||
                FileType.Contains(",modiuser,") ||
                FileType.Contains(",addtime,") ||
                FileType.Contains(",updatetime,") ||
                FileType.Contains(",posid,") ||
                FileType.Contains(",isaudit,") ||
                FileType.Contains(",url,"))
            {
                // When triggered, every index that ReadIndex reports on the table is dropped, not
                // just the ones CreateDefaultIndex builds.
                DataBase TableIndex = new DataBase();
                List<TableIndex> TableIndexList = TableIndex.ReadIndex(TableName);
                foreach (TableIndex Table in TableIndexList)
                {
                    // Indexes are deleted one by one by name on the same DataBase instance, which
                    // is disposed after the loop.
                    TableIndex.DeleteIndex(TableName, Table.Name);
                }
                TableIndex.Dispose();
            }
        }
        #endregion

        #region 改动字段时索引
        /// <summary>
        /// 模型默认索引
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="Type">类型</param>
        /// <param name="FileType">类型</param>
        public static void CreateDefaultIndex(string modelID, Web.Model.Admin.Content.Model.TypeEnum Type, string FileType)
        {
            // Same trigger rule as DelDefaultIndex, with status and isdel also accepted; the list
            // must be comma-wrapped, and "" always triggers.
            FileType = FileType.ToLower();
            // posttime changes the sort key below but is not in this trigger list, so changing
            // only a posttime field does not rebuild the indexes.
            if (FileType.Equals("") ||
                FileType.Contains(",catid,") ||
                FileType.Contains(",template,") ||
                FileType.Contains(",title,") ||
                FileType.Contains(",pic,") ||
                FileType.Contains(",hits,") ||
                FileType.Contains(",adduser,") ||
                FileType.Contains(",modiuser,") ||
                FileType.Contains(",addtime,") ||
                FileType.Contains(",updatetime,") ||
                FileType.Contains(",isaudit,") ||
                FileType.Contains(",status,") ||
                FileType.Contains(",isdel,") ||
                FileType.Contains(",posid,") ||
                FileType.Contains(",isaudit,") ||
                FileType.Contains(",url,"))
            {
                // Four column lists are built: the sort key and included columns of the view
                // index, and the sort key and included columns of the class index. Each list
                // follows the order of the model's fields.
                string SortFName = "";
                string IncludeFName = "";
                string ClassSortFName = "";
                string ClassIncludeFName = "";
                string TableName = "";
                FieldMessage FieldMessageBll = new FieldMessage();
                //获取模型表名
                TableName = Model.GetModelTableName(modelID);
                // When Model.GetModelTableName returns an empty name, nothing is built.
                if (TableName.Length > 0)
                {
                    //获取模型字段
                    List<Web.Model.Admin.Content.Model_Field> Model_FieldList = GetModel_Field(modelID, "");
                    //栏目类
                    if (Model_FieldList.Count > 0)
                    {
                        //获取模型的排序索引
                        foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                        {
                            switch (row.FieldType)
                            {
                                // catid leads both indexes; in the class index it is the key
                                // column, listed without an explicit direction.
                                case "catid":
                                    SortFName += "[" + row.FieldName + "] asc,";
                                    ClassSortFName += "[" + row.FieldName + "],";
                                    break;
                                // Time and hit columns are ascending keys of the view index and
                                // included columns of the class index.
                                case "updatetime":
                                case "addtime":
                                case "hits":
                                    SortFName += "[" + row.FieldName + "] asc,";
                                    ClassIncludeFName += "[" + row.FieldName + "],";
                                    break;
                                // These display columns are included in both indexes and are not
                                // part of either key.
                                case "template":
                                case "url":
                                case "modiuser":
                                case "adduser":
                                case "pic":
                                case "title":
                                    IncludeFName += "[" + row.FieldName + "],";
                                    ClassIncludeFName += "[" + row.FieldName + "],";
                                    break;
                                // Flag and post-time columns are descending keys of the view index
                                // only.
                                case "isdel":
                                case "status":
                                case "isaudit":
                                case "posttime":
                                    SortFName += "[" + row.FieldName + "] desc,";
                                    break;
                            }
                        }
                        //创建数据表的字段索引
                        if (SortFName.Length > 0 && IncludeFName.Length > 0)
                        {
                            // [id] asc always ends the key. With fields catid "ClassID", addtime
                            // "AddTime" and title "Title", the key becomes "[ClassID]
                            // asc,[AddTime] asc,[id] asc" and the included list becomes "[Title]".
                            SortFName += "[id] asc";
                            IncludeFName = IncludeFName.TrimEnd(new char[] { ',' });
                            // Deleting before adding lets the method run again after every field
                            // change and replace the index with the same name.
                            FieldMessageBll.DeleteMdbIndex(TableName, TableName + "_ViewIndex");
                            FieldMessageBll.AddMdbIndex(TableName, TableName + "_ViewIndex", SortFName, IncludeFName);
                            //专题类
                            if (Model.IsExistSpecial(Type))
                            {
                                // Models for which Model.IsExistSpecial is true get the same index
                                // on the table with the "_Special" suffix.
                                FieldMessageBll.DeleteMdbIndex(TableName + "_Special", TableName + "_Special_ViewIndex");
                                FieldMessageBll.AddMdbIndex(TableName + "_Special", TableName + "_Special_ViewIndex", SortFName, IncludeFName);
                            }
                        }
                        //创建联合主键：栏目
                        if (ClassSortFName.Length > 0 && ClassIncludeFName.Length > 0)
                        {
                            // For the example above, the class key is "[ClassID],[id] asc" and the
                            // included list is "[AddTime],[Title]". The index is built only when
                            // both lists are non-empty.
                            ClassSortFName += "[id] asc";
                            ClassIncludeFName = ClassIncludeFName.TrimEnd(new char[] { ',' });
                            // The class index has its own name ending in "_ClassID_ID", so it is
                            // replaced separately from the view index.
                            FieldMessageBll.DeleteMdbIndex(TableName, TableName + "_ViewIndex_ClassID_ID");
                            FieldMessageBll.AddMdbIndex(TableName, TableName + "_ViewIndex_ClassID_ID", ClassSortFName, ClassIncludeFName);
                            //专题类
                            if (Model.IsExistSpecial(Type))
                            {
                                FieldMessageBll.DeleteMdbIndex(TableName + "_Special", TableName + "_Special_ViewIndex_ClassID_ID");
                                FieldMessageBll.AddMdbIndex(TableName + "_Special", TableName + "_Special_ViewIndex_ClassID_ID", ClassSortFName, ClassIncludeFName);
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region 生成栏目或专题修改表单相关代码
        #region 栏目或专题的字段编辑或添加
        /// <summary>
        /// 栏目或专题的字段编辑或添加
        /// </summary>
        /// <param name="Class_Model">栏目或专题扩展属性类型</param>
        /// <param name="IsOperate">是否是操作</param>
        /// <param name="modelID">模型ID</param>
        public static List<Web.Model.Admin.Content.Model_Field> CategorySpecialDataTable(string Class_Model, bool IsOperate, string modelID)
        {
            List<Web.Model.Admin.Content.Model_Field> Model_FieldList = new List<Web.Model.Admin.Content.Model_Field>();
            // Class_Model is the comma-separated list of field IDs hidden for this category or
            // special. Its IDs are excluded only when fun.pnumeric accepts the list with its
            // commas removed.
            if (fun.pnumeric(Class_Model.Replace(",", "")))
            {
                //编辑
                if (IsOperate)
                {
                    // Edit mode (IsOperate true) keeps system or enabled fields apart from id,
                    // adduser, modiuser and updatetime, and drops the IDs in Class_Model using
                    // comma-wrapped matching.
                    Model_FieldList = Content_Model_FieldView(modelID, f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime" && !("," + Class_Model + ",").Contains("," + f.FieldID + ","));
                }
                //添加
                else
                {
                    // Add mode also hides isaudit, posid and order, so a new category or special
                    // is created without those values being shown or written.
                    Model_FieldList = Content_Model_FieldView(modelID, f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime" && f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order" && !("," + Class_Model + ",").Contains("," + f.FieldID + ","));
                }
            }
            else
            {
                //编辑
                if (IsOperate)
                {
                    // Without a usable ID list, no field is hidden by ID; only the type and
                    // IsSys/IsDisable rules apply.
                    Model_FieldList = Content_Model_FieldView(modelID, f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime");
                }
                //添加
                else
                {
                    Model_FieldList = Content_Model_FieldView(modelID, f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime" && f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order");
                }
            }
            return Model_FieldList;
        }
        #endregion

        #region 栏目或专题的字段修改表单
        /// <summary>
        /// 栏目或专题的字段修改表单
        /// </summary>
        /// <param name="ParentID">栏目或专题父类ID</param>
        /// <param name="ClassID">栏目或专题ID</param>
        /// <param name="Type">栏目或专题类型</param>
        /// <param name="IsOperate">是否是操作</param>
        public static string CategorySpecialView(string ParentID, string ClassID, string Type, bool IsOperate)
        {
            string TableName = "";
            StringBuilder sb = new StringBuilder();
            // Class_Model holds the field IDs this class has hidden; it is passed on to
            // CategorySpecialDataTable.
            string Class_Model = Config.ViewFieldID(ClassID, Type);
            string TypeName = "";
            string DoMainName = "";
            // Type "0" selects categories; any other value is treated as a special.
            if (Type == "0")
            {
                TableName = Model.GetTableName("Category");
                TypeName = "Category";
                DoMainName = Category.DoMain(ClassID);
            }
            else
            {
                TableName = Model.GetTableName("Special");
                TypeName = "Special";
                DoMainName = Special.DoMain(ClassID);
            }
            // The value from Model.GetTableName must pass fun.pnumeric; it is then passed as the
            // model ID to the field readers and the HTML builder. Otherwise an empty string is
            // returned.
            if (fun.pnumeric(TableName))
            {
                Web.Model.Admin.Content.Model.TypeEnum Type2 = Model.GetModelTableType(TableName);
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = CategorySpecialDataTable(Class_Model, IsOperate, TableName);
                DataTable dt = new DataTable();
                // Stored values are read only for an existing class with at least one field. For a
                // new class, dt stays an empty DataTable and GetShowText renders the fields
                // without saved values.
                if (fun.pnumeric(ClassID) && Model_FieldList.Count > 0)
                {
                    Model xsdm = new Model();
                    if (Type == "0")
                    {
                        // Categories are keyed by ClassId and specials by SpecialID, and only the
                        // columns from SelectString are read.
                        dt = xsdm.ReadModelMdbClassDataTable(TypeName, SelectString(Model_FieldList), "ClassId", ClassID);
                    }
                    else
                    {
                        dt = xsdm.ReadModelMdbClassDataTable(TypeName, SelectString(Model_FieldList), "SpecialID", ClassID);
                    }
                }
                // Model_NameList holds this class's own display names, which Model_Name.ViewName
                // uses together with the field's Description.
                List<Web.Model.Admin.Content.Model_Name> Model_NameList = Config.View(ClassID, Type);
                string FieldName;
                Web.Model.Admin.System.SiteInfo SiteInfomodel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                // A domain value that passes fun.pnumeric is resolved through DoMain.view to the
                // domain's name; when no record is found the value is left as it was.
                if (fun.pnumeric(DoMainName))
                {
                    Web.UI.Admin.WebIIS.DoMain webSite = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain model = webSite.view(DoMainName);
                    if (model != null)
                    {
                        DoMainName = model.DoMainName;
                    }
                }
                // The upload permission is checked once, against the article list page, and reused
                // for every field.
                bool IsUploadFilePermission = Users.CheckPermission(Management.GetDirectory() + "ArtiInfo/Lists.aspx", 1);
                foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                {
                    // A new class has no ClassID of its own, so GetShowText receives ParentID
                    // instead when ClassID fails fun.pnumeric.
                    FieldName = Model_Name.ViewName(Model_NameList, row.FieldID, row.Description);
                    if (row.IsBaseInfo.Equals(1))
                    {
                        // fun.Replace is given "<tr", a tag with class tabList_B7_ plus the field
                        // ID, and 1. WebSiteField's checkbox and name input pass '.tabList_B7' and
                        // the same field ID, which ties them to these rows.
                        sb.Append("<tr><td>" + fun.Replace(GetShowText(Type2, (fun.pnumeric(ClassID) ? ClassID : ParentID), row.FieldID, row.FieldName, FieldName, row.Tips, row.FieldType, row.Parameters, row.LongRange, row.Regular, row.RegularTips, ClassID, Type, dt, DoMainName, TableName, SiteInfomodel.IsCreateHtml, IsUploadFilePermission, SiteInfomodel.IsOpenWord, "0", false, Web.Model.Admin.Content.Model_Layout.TypeLayout.Vertical, false), "<tr", "<tr class=\"tabList_B7_" + row.FieldID + "\"", 1) + "</td></tr>");
                    }
                    else
                    {
                        sb.Append("<tr><td>" + fun.Replace(GetShowText(Type2, (fun.pnumeric(ClassID) ? ClassID : ParentID), row.FieldID, row.FieldName, FieldName, row.Tips, row.FieldType, row.Parameters, row.LongRange, row.Regular, row.RegularTips, ClassID, Type, dt, DoMainName, TableName, SiteInfomodel.IsCreateHtml, IsUploadFilePermission, SiteInfomodel.IsOpenWord, "0", false, Web.Model.Admin.Content.Model_Layout.TypeLayout.Vertical, false), "<tr", "<tr class=\"tabList_B7_" + row.FieldID + "\"", 1) + "</td></tr>");
                    }
                }
                // dt is disposed here whether or not any rows were read into it.
                dt.Dispose();
            }
            return sb.ToString();
        }
        #endregion

        #region 栏目的网址完善字段选择
        /// <summary>
        /// 栏目的网址完善字段选择
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">类型：0、栏目；1、专题</param>
        public static string WebSiteField(string ClassID, string Type)
        {
            StringBuilder sb = new StringBuilder();
            List<Web.Model.Admin.Content.Model_Field> Model_FieldList = new List<Web.Model.Admin.Content.Model_Field>();
            // Uses the same field rule as edit mode in CategorySpecialDataTable but with no
            // hidden-ID list, so every configurable field gets a row here, including hidden ones.
            Model_FieldList = Content_Model_FieldView(((Type.Equals("0")) ? Model.GetTableName("Category") : Model.GetTableName("Special")), f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime");
            Web.Model.Admin.Config Configmodel = new Web.Model.Admin.Config();
            Config Configbll = new Config();
            Configmodel.ClassID = ClassID;
            Configmodel.Type = Type;
            // The Config model is reused: each pass sets FieldID and replaces the object with the
            // result of Configbll.View for that field.
            foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
            {
                Configmodel.FieldID = row.FieldID;
                // IsClose "1" means the field is hidden for this class. Its checkbox is then
                // pre-checked and its display-name input is disabled.
                Configmodel = Configbll.View(Configmodel);
                sb.Append("<tr class=\"Category-60\">");
                // The checkbox value is always "1" and its name carries the field ID, so the
                // posted form identifies which fields were ticked. The onclick also passes the
                // total field count.
                sb.Append("<th align=\"right\"><input type=\"checkbox\""+ (Configmodel.IsClose.Equals("1") ? " checked=\"checked\"" : "") +" name=\"Category_Field_60_" + row.FieldID + "\" value=\"1\" onclick=\"CategoryViewField(this,'#View_7','.Category-60','#$$||$$', " + Model_FieldList.Count + ",'.tabList_B7', " + row.FieldID + ")\" />" + row.Description + "：</th>");
                // The description is encoded for JavaScript first and then for an HTML attribute,
                // because the browser decodes the attribute before the inline script runs;
                // reversing the order would not protect the quoted argument.
                sb.Append("<td align=\"left\""+ (Configmodel.IsClose.Equals("1") ? " disabled=\"disabled\" class=\"disabled\"" : "") +">显示名称：<input type=\"text\"" + (Configmodel.IsClose.Equals("1") ? " disabled=\"disabled\" class=\"disabled\"" : "") +" name=\"Category_FieldName_60_" + row.FieldID + "\" value=\"" + Configmodel.Title + "\" onblur=\"CategoryViewFileName(this, '.tabList_B7', " + row.FieldID + ",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(fun.FNoCon(row.Description))) + "')\" size=\"30\" /></td>");
                sb.Append("</tr>");
            }
            return sb.ToString();
        }
        #endregion
        #endregion

        #region 生成栏目或专题添加处理相关代码
        #region 栏目或专题的字段处理
        /// <summary>
        /// 栏目或专题的字段处理
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="SqlFieldValue">SQL字段</param>
        /// <param name="FieldValue">字段值</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目或专题ID</param>
        /// <param name="DoMainID">网站ID</param>
        /// <param name="PicFileList">物理图片地址List[string]</param>
        /// <param name="VideoFileList">物理视频地址List[string]</param>
        /// <param name="IsOperate">是否是操作</param>
        /// <param name="ContentModelID">内容多模型</param>
        /// <param name="CopyClassID">复制栏目ID</param>
        public static List<Web.Model.Admin.Arti_FieldValue> CategorySpecialAddSql(ref string FieldName, ref string SqlFieldValue, ref List<DbParameter> FieldValue, string Type, string ClassID, string DoMainID, bool IsOperate, ref List<string> PicFileList, ref List<string> VideoFileList, ref List<Web.Model.Admin.Arti_Openmodel> ContentModelID, string CopyClassID)
        {
            string TableName = "";
            List<Web.Model.Admin.Arti_FieldValue> Arti_FieldValueList = new List<Web.Model.Admin.Arti_FieldValue>();
            string DoMain = "";
            // Reads the hidden-field list of ClassID, but the domain comes from DoMainID, so the
            // caller provides both IDs.
            string Class_Model = Config.ViewFieldID(ClassID, Type);
            // Type "0" targets the Category table and any other value targets Special, matching
            // the tables used in the copy queries below.
            if (Type.Equals("0"))
            {
                TableName = Model.GetTableName("Category");
                DoMain = Category.DoMain(DoMainID);
            }
            else
            {
                TableName = Model.GetTableName("Special");
                DoMain = Special.DoMain(DoMainID);
            }
            if (fun.pnumeric(TableName))
            {
                Database DataBaseBll = new Database();
                // The same filter as the form view, so the insert covers exactly the fields that
                // were shown.
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = CategorySpecialDataTable(Class_Model, IsOperate, TableName);
                Web.Model.Admin.ReadFormTypeValue ModelGetValue = new Web.Model.Admin.ReadFormTypeValue();
                string FormValue = "";
                Web.Model.Admin.Content.Model_FieldTypeAndValue FiledStr = new Web.Model.Admin.Content.Model_FieldTypeAndValue();
                Dictionary<string, string> PlusFunList = new Dictionary<string, string>();
                foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                {
                    // Both strings are appended with a leading comma to continue the caller's
                    // lists. If the caller passes "[A]" and "@A", field 5 named "Title" turns them
                    // into "[A],[Title]" and "@A,@Field5".
                    FieldName += ",[" + row.FieldName + "]";
                    SqlFieldValue += ",@Field" + row.FieldID;
                    FiledStr = GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), row.FieldType, row.Parameters, row.LongRange);
                    // Reads the posted value for the field. The PlusFunList entries collected here
                    // across all fields are applied after the loop.
                    ModelGetValue = Arti.ReadFormValue(FiledStr, row, DoMain, TableName, "", ClassID, "0", Type, ref PicFileList, ref VideoFileList, ref PlusFunList, false);
                    //复制ID
                    if (fun.pnumeric(CopyClassID))
                    {
                        //栏目
                        if (Type.Equals("0"))
                        {
                            // When copying, the posted value is replaced with the same column read
                            // from the source category or special row, so the new row takes over
                            // the copied class's data.
                            FormValue = DataBaseBll.GetValue("Select [" + row.FieldName + "] From [Category] Where [ClassID]=" + CopyClassID).ToString();
                        }
                        //专题
                        else
                        {
                            FormValue = DataBaseBll.GetValue("Select [" + row.FieldName + "] From [Special] Where [SpecialID]=" + CopyClassID).ToString();
                        }
                        ModelGetValue.FormValue = FormValue;
                    }
                    // Each parameter is named "Field" plus the field ID, matching the @Field
                    // placeholder added above.
                    Arti.Model_FieldTypeAndValueToSql(DataBaseBll, ref FieldValue, ModelGetValue, "Field" + row.FieldID);
                    // Every parameter in the whole list is checked on each pass; any parameter
                    // without a name gets "" as its value.
                    foreach (DbParameter sp in FieldValue)
                    {
                        if (sp.ParameterName.Equals(""))
                        {
                            sp.Value = "";
                        }
                    }
                    // A non-empty filelist value is recorded in the returned list only when
                    // fun.pnumeric accepts it with its commas removed.
                    if (!String.IsNullOrEmpty(ModelGetValue.FormValue) && row.FieldType.Equals("filelist"))
                    {
                        // For example, a value of "12,15" is checked as "1215".
                        if (fun.pnumeric(ModelGetValue.FormValue.Replace(",", "")))
                        {
                            Arti_FieldValueList.Add(new Web.Model.Admin.Arti_FieldValue(row.FieldID, row.FieldName, ModelGetValue.FormValue));
                        }
                    }
                    //内容多模型
                    else if (row.FieldType.Equals("openmodel"))
                    {
                        // openmodel fields record the first '|'-separated part of Parameters
                        // together with the posted value, for later handling of the content
                        // models.
                        ContentModelID.Add(new Web.Model.Admin.Arti_Openmodel(row.Parameters.Split(new char[] { '|' })[0], ModelGetValue.FormValue, row.FieldID, row.FieldName));
                    }
                }
                // Must run after the loop, because PlusFunList refers to parameters that are added
                // throughout it.
                Arti.ReplaceFieldValueFun(PlusFunList, ref FieldValue);
                DataBaseBll.Dispose();
            }
            return Arti_FieldValueList;
        }
        #endregion

        #region 栏目或专题的附件删除字段处理
        /// <summary>
        /// 栏目或专题的附件删除字段处理
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目或专题ID</param>
        /// <param name="IsOperate">是否是操作</param>
        public static string CategorySpecialDelSql(string Type, string ClassID, bool IsOperate)
        {
            StringBuilder FieldNameDel = new StringBuilder();
            string TableName = "";
            if (Type.Equals("0"))
            {
                TableName = Model.GetTableName("Category");
            }
            else
            {
                TableName = Model.GetTableName("Special");
            }
            if (fun.pnumeric(TableName))
            {
                // Passes an empty field-ID list instead of the class's own list, so the class's
                // hidden-field settings are not read here.
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = CategorySpecialDataTable("", IsOperate, TableName);
                foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                {
                    // Only filelist fields are listed, for example "[Files],[Docs]" once the
                    // trailing comma is trimmed.
                    if (row.FieldType.Equals("filelist"))
                    {
                        FieldNameDel.Append("[" + row.FieldName + "],");
                    }
                }
            }
            // Returns "" when the model value fails fun.pnumeric or when there are no filelist
            // fields.
            return FieldNameDel.ToString().TrimEnd(new char[] { ',' });
        }
        #endregion
        #endregion


        #region 生成栏目或专题修改处理相关代码
        /// <summary>
        /// 栏目或专题的字段处理
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="ps">字段参数</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目或专题ID</param>
        /// <param name="DoMainName">网站名称</param>
        /// <param name="FileList">物理附件地址List[string]</param>
        /// <param name="VideoFileList">物理视频地址List[string]</param>
        /// <param name="IsOperate">是否是操作</param>
        /// <param name="ContentModelID">多内容模型</param>
        public static string CategorySpecialModiSql(ref string FieldName, ref List<DbParameter> ps, string Type, string ClassID, string DoMainName, bool IsOperate, ref List<string> FileList, ref List<string> VideoFileList, ref List<Web.Model.Admin.Arti_Openmodel> ContentModelID)
        {
            string ArchiveList = "";
            string TableName = "";
            // Uses the same hidden-field list and field filter as the form view, so only fields
            // that were shown are updated.
            string Class_Model = Config.ViewFieldID(ClassID, Type);
            if (Type.Equals("0"))
            {
                TableName = Model.GetTableName("Category");
            }
            else
            {
                TableName = Model.GetTableName("Special");
            }
            if (fun.pnumeric(TableName))
            {
                // Edit mode (IsOperate true) keeps isaudit, posid and order in the update; add
                // mode leaves them out.
                List<Web.Model.Admin.Content.Model_Field> Model_FieldList = CategorySpecialDataTable(Class_Model, IsOperate, TableName);
                Web.Model.Admin.ReadFormTypeValue ModelGetValue = new Web.Model.Admin.ReadFormTypeValue();
                Web.Model.Admin.Content.Model_FieldTypeAndValue FiledStr = new Web.Model.Admin.Content.Model_FieldTypeAndValue();
                Database DataBaseBll = new Database();
                Dictionary<string, string> PlusFunList = new Dictionary<string, string>();
                foreach (Web.Model.Admin.Content.Model_Field row in Model_FieldList)
                {
                    FiledStr = GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), row.FieldType, row.Parameters, row.LongRange);
                    // The final argument is true here and false in CategorySpecialAddSql;
                    // otherwise the call matches the insert path.
                    ModelGetValue = Arti.ReadFormValue(FiledStr, row, DoMainName, TableName, "", ClassID, "0", Type, ref FileList, ref VideoFileList, ref PlusFunList, true);
                    // Builds SET pairs with a leading comma, such as ",[Title]=@Field5", which
                    // continue the caller's existing assignment list.
                    FieldName += ",[" + row.FieldName + "]=@Field" + row.FieldID;
                    Arti.Model_FieldTypeAndValueToSql(DataBaseBll, ref ps, ModelGetValue, "Field" + row.FieldID);
                    // Unlike the insert path, filelist values are joined into one string instead
                    // of being returned as objects.
                    if (row.FieldType.Equals("filelist"))
                    {
                        if (fun.pnumeric(ModelGetValue.FormValue.Replace(",", "")))
                        {
                            // Values are joined with commas: "3,4" followed by "9" gives "3,4,9".
                            ArchiveList += (ArchiveList.Length > 0 ? "," : "") + ModelGetValue.FormValue;
                        }
                    }
                    //内容多模型
                    else if (row.FieldType.Equals("openmodel"))
                    {
                        // openmodel values are collected the same way as on the insert path.
                        ContentModelID.Add(new Web.Model.Admin.Arti_Openmodel(row.Parameters.Split(new char[] { '|' })[0], ModelGetValue.FormValue, row.FieldID, row.FieldName));
                    }
                }
                // Applied after all parameters exist, as on the insert path.
                Arti.ReplaceFieldValueFun(PlusFunList, ref ps);
                DataBaseBll.Dispose();
            }
            // The joined attachment values of every filelist field; "" when there are none.
            return ArchiveList;
        }
        #endregion
    }
}

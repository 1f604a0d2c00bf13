/*
 * Manages content types (models) for the back office. It creates, renames and deletes their data
 * tables, their optional "_Special" companion tables and their table mappings through Mdb, and it
 * writes the form folder stubs and menu entries for a model. It also builds option, link and
 * object-literal text from the model list, and reads and writes the "AT:" filter segment kept
 * inside a model's FileName string. Reads go through the business layer's cached model list
 * (bll.Content_ModelList or GetModelValue with SiteInfo.CacheTime). Every successful write calls
 * ClearCache afterwards so that later reads do not return a stale list. Failures are mostly caught
 * and logged through Error.WriteError, and the method then returns an empty string or false
 * instead of throwing.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Web.UI.Admin.Manager;
using Base.Fun;
using Base.Error;
using Base.Log;
using Web.BLL;
using Base.Cache;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.BLL.Admin.Content;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 应用程序级方法
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Shared business-layer instance used only by the instance methods (AddDataTableData, Add,
        /// Modi, ShowPageLists, ViewA); the static methods each create their own instance.
        /// </summary>
        private Web.BLL.Admin.Content.Model ModelBLL = new Web.BLL.Admin.Content.Model();
        #region 模型管理
        #region 模型类型是否有专题类型（排除单网页、页面导引、外部模型）
        /// <summary>
        /// 模型类型是否有专题类型
        /// </summary>
        /// <param name="Type">内容类型</param>
        /// <returns>true:存在,false:不存在</returns>
        public static bool IsExistSpecial(Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            // Everything except the three types 单网页, 页面导引 and 外部连接 gets a second
            // "<TableName>_Special" table and mapping, so Add, Del and ModiTableName all branch on
            // this same test to keep the pair consistent.
            return !(Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.单网页) || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.页面导引) || Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.外部连接));
        }
        #endregion

        #region 删除开放模型信息字段
        /// <summary>
        /// 删除开放模型信息字段
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="FieldID">字段ID</param>
        public static bool DelOpenModelField(string ModelID, string FieldID)
        {
            // Acts only when the ID is numeric, a table name is found for the model and
            // Model_Field.GetModelName yields a non-empty name; otherwise nothing is deleted.
            if (fun.pnumeric(ModelID))
            {
                string TableName = GetModelTableName(ModelID);
                if (!string.IsNullOrEmpty(TableName))
                {
                    string FieldName = Model_Field.GetModelName(ModelID, "field", "");
                    if (!string.IsNullOrEmpty(FieldName))
                    {
                        ModelTable bll=new ModelTable();
                        bll.DelOpenModelField(TableName,FieldName,FieldID);
                    }
                }
            }
            // The result is always true, so callers cannot tell from it whether anything was
            // removed.
            return true;
        }
        #endregion
        #region 添加普通表数据

        /// <summary>
        /// 添加普通表数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="DataRow_i"></param>
        /// <param name="TableValue">数据表</param>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable TableValue)
        {
            // Stays empty when the table is null or has no rows, and then neither the insert, the
            // log entry nor the cache clear happens.
            string strInfoID = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                //主表
                strInfoID = ModelBLL.AddDataTableData(dt, DataRow_i, TableValue);
                // Logging and the cache clear run only after the insert call returns, so an
                // exception inside it skips both and propagates to the caller.
                Log.Add(LogType.添加, Web.BLL.TablePrefix.GetTableName("Content_Model"));
                ClearCache();
            }
            return strInfoID;
        }
        #endregion

        #region 清除模型缓存
        /// <summary>
        /// 清除模型缓存
        /// </summary>
        public static void ClearCache()
        {
            // Drops the cache entry keyed "Content_ModelList"; every write path in this class
            // calls this after a successful change.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("Content_ModelList");
            cache.Dispose();
        }
        #endregion
        #region 创建模型
        /// <summary>
        /// Inserts the model and then registers its table mapping, plus a second mapping for the
        /// "_Special" table when IsExistSpecial allows it. Returns the new model ID, or "" if the
        /// insert gives no numeric ID or anything throws. A throw after the insert still returns ""
        /// although the model row already exists.
        /// </summary>
        public string Add(Web.Model.Admin.Content.Model ModelModel)
        {
            //创建成功，返回此数据编号。
            string strReturn = "";
            try
            {
                //执行
                ModelModel = ModelBLL.Insert(ModelModel);
                // A non-numeric ModelID after Insert means the insert did not produce a row, so no
                // mapping is created.
                if (fun.pnumeric(ModelModel.ModelID))
                {
                    strReturn = ModelModel.ModelID;
                    //添加成功
                    Log.Add(LogType.添加, Web.BLL.TablePrefix.GetTableName("Content_Model"));
                    ClearCache();
                    // The short name is derived from the table name with the known prefixes
                    // removed. Each pass of the loop below overwrites it, so it ends up as the
                    // upper-cased first letter of the last "-"/"_" segment; e.g. a stripped name
                    // "News_Item" splits into "News" and "Item" and gives "I".
                    string ShortName=ModelModel.TableName.Replace("VelbeVio_Form_", "").Replace("VelbeVio_", "");
                    // RemoveEmptyEntries drops the empty pieces that doubled or trailing
                    // separators would produce. If every piece is empty the loop never runs and
                    // ShortName keeps the stripped table name.
                    string[] ShortNameTemp = ShortName.Split(new char[] { '-', '_' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string temp in ShortNameTemp)
                    {
                        ShortName = temp.Substring(0, 1).ToUpper();
                    }
                    //创建数据表对应
                    Mdb bll = new Mdb();
                    Web.Model.Admin.Tem.Mdb ModelMdbModel = new Web.Model.Admin.Tem.Mdb();
                    ModelMdbModel.Title = ModelModel.ModelName;
                    ModelMdbModel.Mdbname = ModelModel.TableName;
                    ModelMdbModel.SqlLink = "VelbeVio";
                    ModelMdbModel.Shortname = ShortName;
                    ModelMdbModel.IsSetup = "0";
                    ModelMdbModel.IsSys = "1";
                    ModelMdbModel.IsView = "0";
                    // When AddTrue returns true for this mapping, a suffix from fun.GetGuidRandom
                    // is appended to the short name before Add, so the stored short name differs
                    // from the plain derived one.
                    if (bll.AddTrue(ModelMdbModel))
                    {
                        ModelMdbModel.Shortname += fun.GetGuidRandom(3, "1");
                    }
                    // Add takes the model by ref, and the same object is then reused for the
                    // special mapping, so every field that must differ is reassigned below.
                    bll.Add(ref ModelMdbModel);
                    if (IsExistSpecial(ModelModel.Type))
                    {
                        // The special mapping uses the "_S" short name and the "_Special" table,
                        // matching the table names that DelTable and ModiTableName build.
                        ModelMdbModel.Title = "专题_" + ModelModel.ModelName;
                        ModelMdbModel.Mdbname = ModelModel.TableName + "_Special";
                        ModelMdbModel.SqlLink = "VelbeVio";
                        ModelMdbModel.Shortname = ShortName + "_S";
                        if (bll.AddTrue(ModelMdbModel))
                        {
                            ModelMdbModel.Shortname += fun.GetGuidRandom(3, "1");
                        }
                        ModelMdbModel.IsSetup = "0";
                        ModelMdbModel.IsSys = "1";
                        ModelMdbModel.IsView = "0";
                        bll.Add(ref ModelMdbModel);
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return strReturn;
        }
        #endregion
        #region 获取模型信息
        /// <summary>
        /// 获取模型表信息
        /// </summary>
        /// <param name="modelID">编号</param>
        /// <returns></returns>
        public static Web.Model.Admin.Content.Model GetInfo(string modelID)
        {
            // List.Find returns null when no model has this ID, so callers get null rather than
            // this empty instance; the empty instance is only kept when loading the list throws.
            Web.Model.Admin.Content.Model Info = new Web.Model.Admin.Content.Model();
            try
            {
                List<Web.Model.Admin.Content.Model> ModelModel = Content_ModelList();
                // Plain == comparison, so the ID must match exactly, including case and
                // whitespace.
                Info = ModelModel.Find(v => v.ModelID == modelID);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Info;
        }
        #endregion
        #region 设置是否开放模型
        /// <summary>
        /// 设置是否开放模型,并取值
        /// </summary>
        /// <param name="ModelID">模型编号</param>
        /// <returns></returns>
        public static string SetIsOpen(string ModelID)
        {
            // Toggles the flag: a stored "0" becomes "1", and any other stored value becomes "0".
            // The new value is both saved and returned.
            Web.Model.Admin.Content.Model ModelModel = GetInfo(ModelID);
            string IsOpen = "0";
            if (ModelModel != null && ModelModel.IsOpen.Equals("0"))
                IsOpen = "1";
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            bll.SetIsOpen(ModelID, IsOpen);
            return IsOpen;
        }
        #endregion
        #region 删除模型
        /// <summary>
        /// 删除模型
        /// </summary>
        /// <param name="modelIDs">编号</param>
        /// <returns></returns>
        public static bool Del(string modelIDs)
        {
            // Deletes one or more models given as a comma-separated ID list. Returns true only if
            // every step ran without an exception; a failure part-way leaves the earlier deletions
            // in place and returns false.
            bool Istrue = false;
            string AppRealPath = Base.Fun.Management.RealDirectory();
            try
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> ModelModel = bll.Content_ModelList(SiteInfo.CacheTime);
                // Wrapping both sides in commas makes the match whole-ID only: for "3,12" the text
                // ",3,12," contains ",12," but not ",1,".
                // System models are skipped, as their rows and fields stay, so their tables stay too.
                ModelModel = ModelModel.FindAll(m => ("," + modelIDs + ",").Contains("," + m.ModelID + ",") && m.Type != Web.Model.Admin.Content.Model.TypeEnum.SystemModel);
                //删除数据表、数据库标识、模型种类表、单据调用、文件标识、栏目发布相关模型、栏目模型、模板模型、导出加载项
                Mdb Bll = new Mdb();
                foreach (Web.Model.Admin.Content.Model model in ModelModel)
                {
                    // 单网页 models have no data table, mapping or sort rows, so only the template
                    // files and layout links are removed for them.
                    if (!model.Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.单网页))
                    {
                        //删除数据表
                        DelTable(model.TableName);
                        // The data tables are dropped first, then their mappings, using the same
                        // IsExistSpecial test that Add used to create the "_Special" pair.
                        if (IsExistSpecial(model.Type))
                            DelTable(model.TableName + "_Special");
                        Bll.DelTableName(model.TableName);
                        if (IsExistSpecial(model.Type))
                            Bll.DelTableName(model.TableName + "_Special");
                        //删除模型种类表
                        Model_Sort.ModelDel(model.ModelID);
                    }
                    //删除单据调用
                    List<string> ModelFileList = Base.IO.Dir.ReadDirFile(AppRealPath + "Template/System/Model/", true);
                    foreach (string FileName in ModelFileList)
                    {
                        string[] FileTemp = FileName.Split('_', '.', 'V');
                        // Because 'V' is also a separator, any 'V' in the file name shifts the
                        // tokens, which changes what is compared here.
                        if (FileTemp.Length >= 2 && FileTemp[1].Equals(model.ModelID))
                        {
                            Base.IO.File.DelFile(AppRealPath + "Template/System/Model/" + FileName);
                        }
                    }
                    //删除相关模型
                    Model_Layout.Del_Model(model.ModelID);
                }
                //删除引用
                Model_Field.Link_Del(modelIDs);
                //删除字段
                Model_Field.ModelDel(modelIDs);
                //删除模型
                bll.Del(modelIDs);
                //记录日志
                Log.Add(LogType.删除, Web.BLL.TablePrefix.GetTableName("Content_Model"));
                Istrue = true;
                //清除模型的缓存
                ClearCache();
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Istrue;
        }
        #endregion

        #region 修改模型名称
        /// <summary>
        /// 修改模型名称
        /// </summary>
        /// <param name="ModelModel">模型</param>
        /// <returns></returns>
        public bool Modi(Web.Model.Admin.Content.Model ModelModel)
        {
            // Returns true once Update and logging complete without an exception; unlike
            // ModiFileName, it does not check how many rows changed.
            bool Istrue = false;
            try
            {
                //修改
                ModelBLL.Update(ModelModel);
                //记录日志
                Log.Add(LogType.修改, Web.BLL.TablePrefix.GetTableName("Content_Model"));
                Istrue = true;
                //清除模型的缓存
                ClearCache();
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Istrue;
        }
        /// <summary>
        /// 修改模型FileName
        /// </summary>
        /// <param name="ModelID">编号</param>
        /// <param name="FileName">FileName</param>
        /// <returns></returns>
        public static bool ModiFileName(string ModelID, string FileName)
        {
            bool Istrue = false;
            try
            {
                //修改
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                int iTrue = bll.ModiFileName(ModelID, FileName);
                // The log entry and the cache clear happen only when at least one row was updated,
                // so an unknown ID returns false and the cache is left alone.
                if (iTrue > 0)
                {
                    //记录日志
                    Log.Add(LogType.修改, Web.BLL.TablePrefix.GetTableName("Content_Model"));
                    Istrue = true;
                    //清除模型的缓存
                    ClearCache();
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Istrue;
        }
        #endregion

        #region 模型管理列表
        /// <summary>
        /// 模型列表
        /// </summary>
        /// <returns></returns>
        public string ShowPageLists(Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            // Returns the JSON for the models of one type, or "" if loading or conversion fails.
            string Datarows = "";
            DataTable dt = new DataTable();
            try
            {
                dt = ModelBLL.Content_ModelListDataTable(SiteInfo.CacheTime);
                // The DataTable comes from the cached list call, so other threads that lock the
                // same instance wait while the view is built.
                lock (dt)
                {
                    // The row filter compares the integer value of the enum, since the Type column
                    // holds the numeric value.
                    DataView view = new DataView(dt, "Type=" + ((int)Type).ToString(), "", DataViewRowState.CurrentRows);
                    Datarows = Base.Conn.Json.DataTable2Json(1, view.Count, view.ToTable());
                    view.Dispose();
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            dt.Dispose();
            return Datarows;
        }
        #endregion
        #region 取HTML值信息
        /// <summary>
        /// 生成HTML
        /// </summary>
        /// <returns></returns>
        public static string GetCreateHtml()
        {
            // Fixed object-literal text that maps the keys CreateHtml_0 and CreateHtml_1 to the
            // labels 否 and 是 for the client side.
            StringBuilder Buder = new StringBuilder();
            Buder.Append("{");
            Buder.Append("CreateHtml_0:'否',");
            Buder.Append("CreateHtml_1:'是'");
            Buder.Append("}");
            return Buder.ToString();
        }
        #endregion
        #region 添加模型
        public static void CreateTable(string tableName)
        {
            // A null or empty name is ignored silently.
            if (!string.IsNullOrEmpty(tableName))
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                bll.CreateTable(tableName);
            }
        }
        #endregion
        #region 修改表名称
        /// <summary>
        /// Renames the main table, then the "_Special" table when the type has one, then the
        /// mapping record. 页面导引 models skip the mapping update. An exception is logged, and any
        /// rename done before it is kept.
        /// </summary>
        public static void ModiTableName(string tableNameOld, string tableNameNew, string modelName, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            try
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                bll.ModiTableName(tableNameOld, tableNameNew);
                if (IsExistSpecial(Type))
                    bll.ModiTableName(tableNameOld + "_Special", tableNameNew + "_Special");
                if (!Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.页面导引))
                {
                    Mdb mdb = new Mdb();
                    mdb.ModiTableName(tableNameOld, tableNameNew, modelName);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion
        #region 删除表
        public static void DelTable(string tableName)
        {
            try
            {
                // Any exception is logged and swallowed, so Del continues with the remaining steps
                // even if a drop fails.
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                bll.DelTable(tableName);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        #endregion
        #region 数据源信息
        /// <summary>
        /// 模型列表Option
        /// </summary>
        /// <param name="selected">选定</param>
        /// <returns></returns>
        public static string GetModelOptions(string selected)
        {
            // Defaults to the 内容类型 type.
            return GetModelOptions(selected, Web.Model.Admin.Content.Model.TypeEnum.内容类型);
        }
        #endregion
        #region 是否存在表名称
        public bool IsExistTableName(Web.Model.Admin.Content.Model ModelTable)
        {
            // True only when another model (different ModelID) already uses this table name; a
            // match found by the case-insensitive lookup on the model's own ID returns false, so
            // an edit that keeps the same name passes.
            bool Istrue = false;
            Web.Model.Admin.Content.Model ModelModel = GetModelTableModelOnTableName(ModelTable.TableName);
            if (fun.pnumeric(ModelModel.ModelID) && !ModelModel.ModelID.Equals(ModelTable.ModelID))
            {
                Istrue = true;
            }
            return Istrue;
        }
        #endregion

        #region 模型管理设置单网页,页面导引
        /// <summary>
        /// 模型列表Option包括单网页，页面导引
        /// </summary>
        /// <param name="selected">选定</param>
        /// <param name="Type">模型类型</param>
        /// <returns></returns>
        public static string GetModelOptions(string selected, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            //返回的值
            StringBuilder Buder = new StringBuilder();
            // Builds one <option> per model of the given type, marking the option whose ID equals
            // selected exactly. Returns whatever was built before an exception, possibly "".
            try
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> ModelModelList = bll.Content_ModelList(SiteInfo.CacheTime);
                List<Web.Model.Admin.Content.Model> ModelSelect = ModelModelList.FindAll(v => v.Type == Type);
                foreach (Web.Model.Admin.Content.Model ModelModel in ModelSelect)
                {
                    // The ID and the name are concatenated without encoding, so they go into the
                    // markup as they are stored.
                    Buder.Append("<option value='"+ModelModel.ModelID+"'");
                    if (ModelModel.ModelID.Equals(selected))
                        Buder.Append(" selected ");
                    Buder.Append(">" + ModelModel.ModelName + "</option>");
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return Buder.ToString();
        }
        #endregion
        #region 取得模型名称
        /// <summary>
        /// 取得模型名称
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns></returns>
        public static string GetModelName(string modelID)
        {
            // A numeric argument is looked up as a model ID; anything else is treated as a table
            // name.
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            //获取当前模型信息
            if (fun.pnumeric(modelID))
                ModelModel = GetModelTableModel(modelID);
            else
                ModelModel = GetModelTableModelOnTableName(modelID);
            return ModelModel.ModelName;
        }
        #endregion

        /// <summary>
        /// Despite its name, this returns the model ID of the first model whose table name matches
        /// case-insensitively, or "" when none does; GetFormModelID relies on this.
        /// </summary>
        public static string GetTableName(string TableName)
        {
            string ModelId = "";
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            List<Web.Model.Admin.Content.Model> ModelModeLlist = bll.GetModelValue(m => m.TableName.Equals(TableName, StringComparison.CurrentCultureIgnoreCase),SiteInfo.CacheTime);
            if (ModelModeLlist != null && ModelModeLlist.Count > 0)
                ModelId = ModelModeLlist[0].ModelID;
            return ModelId;
        }

        #region 取得模型名称
        /// <summary>
        /// 取得模型表名称
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns></returns>
        public static string GetModelTableName(string modelID)
        {
            // Returns "" when no model has this ID.
            string TableName = "";
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            //获取当前模型信息
            List<Web.Model.Admin.Content.Model> ModelModeLlist = bll.GetModelValue(m => m.ModelID == modelID, SiteInfo.CacheTime);
            if (ModelModeLlist != null && ModelModeLlist.Count > 0)
                TableName = ModelModeLlist[0].TableName;
            return TableName;
        }
        #endregion
        #region 取得模型实体
        /// <summary>
        /// 取得模型实体
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns></returns>
        public static Web.Model.Admin.Content.Model GetModelTableModel(string modelID)
        {
            // Returns a new empty model when nothing matches, so callers can read properties
            // without a null check on a miss.
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            //获取当前模型信息
            List<Web.Model.Admin.Content.Model> ModelModeLlist = bll.GetModelValue(m => m.ModelID == modelID, SiteInfo.CacheTime);
            if (ModelModeLlist != null && ModelModeLlist.Count > 0)
                ModelModel = ModelModeLlist[0];
            ModelModeLlist.Clear();
            return ModelModel;
        }
        /// <summary>
        /// 取得模型实体
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <returns></returns>
        public static Web.Model.Admin.Content.Model GetModelTableModelOnTableName(string tableName)
        {
            // The table name is matched case-insensitively; the first match wins.
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            //获取当前模型信息
            List<Web.Model.Admin.Content.Model> ModelModeLlist = bll.GetModelValue(m => m.TableName.Equals(tableName, StringComparison.CurrentCultureIgnoreCase), SiteInfo.CacheTime);
            if (ModelModeLlist != null && ModelModeLlist.Count > 0)
                ModelModel = ModelModeLlist[0];
            ModelModeLlist.Clear();
            return ModelModel;
        }
        #endregion
        #region 保存内容模型所属类型
        public static Web.Model.Admin.Content.Model.TypeEnum GetModelTableType(string modelID)
        {
            // Reads the type via the ID lookup, so an unknown ID yields the type of a new, empty
            // model.
            Web.Model.Admin.Content.Model ModelModel = GetModelTableModel(modelID);
            return ModelModel.Type;
        }
        #endregion
        #region 取得模型FileName(执行)
        /// <summary>
        /// 取得模型值
        /// </summary>
        /// <param name="modelID">模型ID或编号，如果编号不存在则调这表名处理</param>
        /// <returns></returns>
        public static string GetModelFileNameValue(string modelID)
        {
            // The FileName string holds tagged segments such as "F:" and "AT:". A numeric argument
            // is treated as an ID, anything else as a table name, and an empty argument yields the
            // FileName of an empty model.
            Web.Model.Admin.Content.Model ModelModel = new Web.Model.Admin.Content.Model();
            //获取当前模型信息
            if (!string.IsNullOrEmpty(modelID))
            {
                if (fun.pnumeric(modelID))
                    ModelModel = GetModelTableModel(modelID);
                else
                    ModelModel = GetModelTableModelOnTableName(modelID);
            }
            return ModelModel.FileName;
        }
        #endregion
        #region 取得模型FileName(简单地址)
        /// <summary>
        /// 取得模型值
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns></returns>
        public static string GetModelFileName(string modelID)
        {
            // Resolves the page path for a model. An "F:" segment is extracted with Regxp;
            // otherwise a path not starting with "/admin/" is placed under the management
            // directory. The result becomes "" if no file exists at that path under the real
            // directory.
            string ModelFileName = GetModelFileNameValue(modelID);
            // Calling .Length here assumes GetModelFileNameValue returned a non-null string.
            if (ModelFileName.Length > 0)
            {
                if (ModelFileName.Contains("F:"))
                    ModelFileName = Regxp.RegExpValue(ModelFileName, "F");
                else
                {
                    if (!ModelFileName.StartsWith("/admin/", StringComparison.CurrentCultureIgnoreCase))
                        ModelFileName = Base.Fun.Management.GetManagementDirectory() + ModelFileName.TrimStart('/');
                }
                //判断文件是否存在
                if (!Base.IO.File.isexist(Base.Fun.Management.RealDirectory() + ModelFileName))
                    ModelFileName = "";
            }
            return ModelFileName;
        }
        #endregion
        #region 取得模型FileName(AT)
        /// <summary>
        /// 取得模型值
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <returns></returns>
        public static string GetModelAT(string modelID)
        {
            // Returns the URL-decoded value of the "AT:" segment, or "" when the FileName is empty
            // or has no such segment.
            string AtStr = "";
            string ModelFileName = GetModelFileNameValue(modelID);
            if (ModelFileName.Length > 0)
            {
                if (ModelFileName.Contains("AT:"))
                    AtStr = HttpUtility.UrlDecode(Regxp.RegExpValue(ModelFileName, "AT"));
            }
            return AtStr;
        }
        #endregion
        #region 取得模型FileName(AT)保存
        /// <summary>
        /// 取得模型值保存
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="AtStr">已编码字符串</param>
        public static void SaveModelAT(string modelID, string AtStr)
        {
            // Writes AtStr as the "AT:" segment and keeps the rest of FileName. An existing
            // "AT:old;" is replaced in place, a FileName without one gets "AT:<AtStr>;" appended,
            // and an empty FileName becomes just "AT:<AtStr>;".
            string ModelFileName = GetModelFileNameValue(modelID);
            //在尾部加上AT:
            if (ModelFileName.Length > 0)
            {
                if (ModelFileName.Contains("AT:"))
                {
                    // The replace needs the exact text "AT:" + old value + ";", so a stored
                    // segment without the trailing ';' is not matched and stays as it is.
                    ModelFileName = ModelFileName.Replace("AT:" + Regxp.RegExpValue(ModelFileName, "AT") + ";", "AT:" + AtStr + ";");
                }
                else
                    ModelFileName += "AT:" + AtStr + ";";
            }
            else
                ModelFileName = "AT:" + AtStr + ";";
            // The cache is cleared only if ModiFileName updates a row.
            ModiFileName(modelID, ModelFileName);
        }
        #endregion

        public static List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t)
        {
            // A null predicate returns the whole cached list; an exception returns an empty list.
            List<Web.Model.Admin.Content.Model> Model = new List<Web.Model.Admin.Content.Model>();
            try
            {
                Model = Content_ModelList();
                if (t != null)
                    Model = Model.FindAll(t);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Model;
        }
        #region 获取当前模型JavaScript值
        /// <summary>
        /// 获取当前模型JavaScript值
        /// </summary>
        public static string ViewJavaScript()
        {
            // Produces an object literal keyed by model ID, e.g.
            // {ModelID_3:'News',ModelID_5:'Links'}, or "" when there are no models.
            StringBuilder buder = new StringBuilder();
            List<Web.Model.Admin.Content.Model> ModelModel = new List<Web.Model.Admin.Content.Model>();
            try
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                ModelModel = bll.Content_ModelList(SiteInfo.CacheTime);
                if (ModelModel != null && ModelModel.Count > 0)
                {
                    buder.Append("{");
                    int i = 0, j = ModelModel.Count;
                    foreach (Web.Model.Admin.Content.Model model in ModelModel)
                    {
                        // The comma goes after every entry except the last, because i + 1 < j
                        // fails only for the final item.
                        buder.Append("ModelID_" + model.ModelID + ":'" + HttpUtility.JavaScriptStringEncode(model.ModelName) + "'" + (i + 1 < j ? "," : ""));
                        i++;
                    }
                    buder.Append("}");
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return buder.ToString();
        }
        #endregion

        /// <summary>
        /// Shared entry point to the cached model list; GetInfo and GetModelValue read through it.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model> Content_ModelList()
        {
            Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
            return bll.Content_ModelList(SiteInfo.CacheTime);
        }

        #region 信息管理查看所属模型
        /// <summary>
        /// 信息管理查看信息 正常列表用
        /// </summary>
        /// <returns></returns>
        public string ViewA(string Type,ref string ModelID,bool isRecycle)
        {
            // Builds one AJAX link per 内容类型 model, targeting the Recycle or Lists page. ModelID is
            // passed by ref: if the caller's value is not numeric, the first model's ID is written
            // back, so that link is highlighted and the caller learns which model was chosen.
            StringBuilder buder = new StringBuilder();
            try
            {
                List<Web.Model.Admin.Content.Model> ModelModel = ModelBLL.GetModelValue(v=>v.Type==Web.Model.Admin.Content.Model.TypeEnum.内容类型,SiteInfo.CacheTime);
                if (ModelModel != null && ModelModel.Count > 0)
                {
                    foreach (Web.Model.Admin.Content.Model model in ModelModel)
                    {
                        // After the first assignment ModelID is numeric, so only the first model
                        // can be picked this way.
                        if (!fun.pnumeric(ModelID))
                            ModelID = model.ModelID;
                        // The link whose model ID equals ModelID gets class "dq".
                        buder.Append("<a href=\"#\" onclick=\"AjaxFun('ArtiList/" + (isRecycle ? "Recycle" : "Lists") + ".aspx','action=view&Type=" + Type + "&modelID=" + model.ModelID + "', ' ', '.Rnr');return false;\"" + (ModelID.ToString().Equals(model.ModelID) ? " class=\"dq\"" : "") + ">" + model.ModelName + "</a>");
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return buder.ToString();
        }
        /// <summary>
        /// 信息管理查看信息左侧专用
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        public static string ViewAOnLeft(string Url)
        {
            // Appends "&ModelID=<id>" to Url, so the caller must pass a URL that already contains
            // a query string. The displayed name is passed through Fetch.Intercept_Char.
            StringBuilder buder = new StringBuilder();
            try
            {
                Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                List<Web.Model.Admin.Content.Model> ModelModel = bll.GetModelValue(v => v.Type == Web.Model.Admin.Content.Model.TypeEnum.内容类型,SiteInfo.CacheTime);
                if (ModelModel != null && ModelModel.Count > 0)
                {
                    foreach (Web.Model.Admin.Content.Model model in ModelModel)
                    {
                        buder.Append("<li class=\"three\"><a href=\"" + Url + "&ModelID=" + model.ModelID + "\">" + Fetch.Intercept_Char(model.ModelName, 14, 2) + "</a></li>");
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            return buder.ToString();
        }
        #endregion
        #region 创建表单
        /// <summary>
        /// Writes the stub pages for a form model into a folder named after the prefix and the
        /// model ID under the management "Plus" directory, then creates the menu entries. The
        /// folder is checked or created first, so the file writes have a target.
        /// </summary>
        public static void FormCreate(string ModelID, string tableName, string modelName, string memuid)
        {
            //获得存放目录的根目录
            string DirPath = "VelbeVio_Form_" + ModelID;
            string FormPath = Base.IO.Dir.Combine(Base.Fun.Management.RealManagementDirectory(), "/Plus/", DirPath);
            Base.IO.Dir.CheckDir(FormPath);

            //创建aspx文件
            string filedata = "<%@ Page Language=\"c#\" Trace=\"false\" AutoEventWireup=\"false\" %>\r\n";
            // Only the {1} placeholder is used, so each stub page transfers to the shared
            // FormControl page of the same name (Lists, Modi and so on). The second argument to
            // Server.Transfer is true.
            filedata += "<%Server.Transfer(\"../../System/UniversalFrom/FormControl/{1}.aspx\",true);%>";
            Base.IO.File.createfile(string.Format(filedata, tableName, "Lists"), FormPath + "/Lists.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Modi"), FormPath + "/Modi.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Lists_View"), FormPath + "/Lists_View.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Del"), FormPath + "/Del.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Lists_Search"), FormPath + "/Lists_Search.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Lists_Export"), FormPath + "/Lists_Export.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Operate"), FormPath + "/Operate.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "IsAudit"), FormPath + "/IsAudit.aspx");
            Base.IO.File.createfile(string.Format(filedata, tableName, "Add"), FormPath + "/Add.aspx");

            // A second Add.aspx, inheriting Model_Layout_UI.Add, is written to the path that
            // Dir.Combine builds from "/Plus/" and the folder name.
            string FormAdd = "<%@ Page Language=\"c#\" Inherits=\"Web.UI.Admin.Content.Model_Layout_UI.Add\" Trace=\"false\" AutoEventWireup=\"false\" %>";
            File.createfile(FormAdd, Base.IO.Dir.Combine("/Plus/", DirPath, "/Add.aspx"));//添加问题过程中调用
            //创建文件管理
            CreateMenuSys((fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID()), ModelID, modelName, DirPath);
        }
        /// <summary>
        /// Adds the menu file entry for a form model. If the parent menu Pid itself has a numeric
        /// parent, the entry goes straight under Pid with a "~/Plus/&lt;folder&gt;/" URL. Otherwise
        /// a new menu class named "&lt;modelName&gt;管理" is created under Pid first, and the entry
        /// goes under it with the bare URL "Lists.aspx".
        /// </summary>
        private static void CreateMenuSys(string Pid, string ModelID, string modelName, string FormPath)
        {
            MenuClass bll = new MenuClass();
            Web.Model.Admin.Manager.MenuClass mmodel = new Web.Model.Admin.Manager.MenuClass();
            Web.Model.Admin.Manager.MenuClass MenuModel = bll.View(Pid);
            //创建数据字典
            string PidValue = "";
            string Url = "";
            //一级目录，或其它目录
            if (fun.pnumeric(MenuModel.Pid))
            {
                Url = "~/Plus/" + FormPath + "/";
                PidValue = Pid;
            }
            else
            {
                //当前功能模块的目录(固定目录)
                string Psys = MenuClass.GetPlusID();
                mmodel.Pid = Pid;
                mmodel.Name = modelName + "管理";
                mmodel.Ishow = "1";
                mmodel.Issys = "1";
                // Directly under the plus menu the directory is the bare folder name; under any
                // other parent it is the full "~/Plus/<folder>" path.
                if (Psys.Equals(Pid))
                    mmodel.DirectoryName = FormPath;
                else
                    mmodel.DirectoryName = "~/Plus/" + FormPath;
                // The same Key is given to the menu class and the file entry, so FormModi can find
                // them with GetKeyID and remove them with PathDel.
                mmodel.Key = "VelbeVio_" + ModelID;
                if (bll.Add(ref mmodel))
                {
                    PidValue = mmodel.Id;
                }
            }
            // If the menu class could not be added, PidValue stays empty and no file entry is
            // created.
            if (fun.pnumeric(PidValue))
            {
                Web.Model.Admin.Manager.MenuFiles mfmodel = new Web.Model.Admin.Manager.MenuFiles();
                mfmodel.Mcid = PidValue;
                mfmodel.Url = Url + "Lists.aspx";
                mfmodel.FileName = modelName + "管理";
                mfmodel.Ishow = "1";
                mfmodel.Issys = "1";
                mfmodel.Key = "VelbeVio_" + ModelID;
                MenuFiles mbll = new MenuFiles();
                mbll.Add(ref mfmodel);
            }
        }
        #endregion
        #region 修改文件夹名称
        /// <summary>
        /// Updates the menu and the mapping after a model is edited. If the existing menu (found by
        /// key) is still under memuid it is renamed in place and re-created only when the rename
        /// fails. If it sits elsewhere it is deleted and re-created under the new parent.
        /// </summary>
        public static void FormModi(string tableName, string ModelID, string modelName, string memuid)
        {
            //修改菜单
            MenuClass bll = new MenuClass();
            string MenuModelID = MenuClass.GetKeyID("VelbeVio_" + ModelID);
            string FormPath = "VelbeVio_Form_" + ModelID;
            if (MenuModelID.Equals(memuid))
            {
                // The path name passed is the table name without its prefix.
                if (!bll.PathModiName(modelName + "管理", tableName.Replace("VelbeVio_", ""), "VelbeVio_" + ModelID))
                {
                    CreateMenuSys((fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID()), ModelID, modelName, FormPath);
                }
            }
            else
            {
                bll.PathDel("VelbeVio_" + ModelID);
                CreateMenuSys((fun.pnumeric(memuid) ? memuid : MenuClass.GetPlusID()), ModelID, modelName, FormPath);
            }
            //更新数据表对应
            Mdb mdb = new Mdb();
            // The table mapping record is updated on every path through this method.
            mdb.ModiTableName(tableName, modelName);
        }
        #endregion
        #region 自动取得模型实体
        /// <summary>
        /// 自动取得模型实体
        /// </summary>
        /// <returns></returns>
        public static string GetFormModelID(string Path)
        {
            // Maps a request path to a model ID using the folder that holds the page. For example
            // "/Admin/Plus/<prefix>_Form_12/Lists.aspx" splits into "", "Admin", "Plus",
            // "<prefix>_Form_12" and "Lists.aspx", and the second-to-last piece yields "12" after
            // fun.IsZero.
            string modelID = "0";
            //获取路径的最后一个目录，来判断是取前台进来还是 
            string[] PathTemp=Path.Split('/');
            //倒数第二个为文件夹名称
            string LastPath=PathTemp[PathTemp.Length - 2];
            if (!string.IsNullOrEmpty(LastPath))
            {
                if (LastPath.StartsWith("VelbeVio_Form_"))
                {
                    modelID = fun.IsZero(LastPath.Replace("VelbeVio_Form_", ""));
                }
                else
                {
                    // Any other folder name gets the table prefix added and is resolved through
                    // GetTableName, which returns "" when no model uses that table.
                    LastPath = "VelbeVio_" + LastPath;
                    modelID =GetTableName(LastPath);
                }
            }
            return modelID;
        }
        #endregion


        #region 取得ModelMdb某个字段缓存通用函数
        /// <summary>
        /// 返回最多100条的某个相等的值
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <param name="ViewField">返回的字段</param>
        /// <param name="WhereFieldName">条件字段</param>
        /// <param name="WhereFieldValue">条件值</param>
        /// <returns></returns>
        public DataTable ReadModelMdbClassDataTable(string TableName, string ViewField, string WhereFieldName, string WhereFieldValue)
        {
            // All four arguments must be non-empty; otherwise an empty DataTable is returned
            // without a query.
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(TableName) && !string.IsNullOrEmpty(ViewField) && !string.IsNullOrEmpty(WhereFieldName) && !string.IsNullOrEmpty(WhereFieldValue))
            {
                ModelTable Bll = new ModelTable();
                dt = Bll.ReadModelMdbClassDataTable(TableName, ViewField, WhereFieldName, WhereFieldValue);
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// AT调用功能
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="ModelID"></param>
        /// <param name="TableName"></param>
        /// <param name="TableShortName"></param>
        /// <returns></returns>
        public static string AtString(string Filter, string ModelID, string TableName, string TableShortName)
        {
            // Appends the model's "AT:" condition to Filter and rewrites its table qualifier to
            // the caller's alias. Filter is returned unchanged when there is no AT value, no
            // numeric mapping ID, or the built condition is empty.
            string AtString = GetModelAT(ModelID);
            if (AtString.Length > 0)
            {
                string MdbId = Tem.Mdb.GetMdbID(TableName);
                if (fun.pnumeric(MdbId))
                {
                    // IsDefaultAt is set to false before AtFunToStr builds the SQL condition from
                    // the decoded AT text, the mapping ID and its short name.
                    CmsHtml.Html Builder = new CmsHtml.Html();
                    Builder.IsDefaultAt = false;
                    string TableSortName=Tem.Mdb.GetShortName(MdbId);
                    AtString = Builder.AtFunToStr("", AtString, MdbId,TableSortName);
                    Builder.Dispose();
                    if (AtString.Length > 0)
                        Filter += ((Filter.Length > 0 ? " and " : " ") + AtString).Replace(" [" + TableSortName + "].", " " + (TableShortName.Length > 0 ? TableShortName + "." : ""));
                }
            }
            return Filter;
        }

        /// <summary>
        /// 加载模型FileName代码
        /// </summary>
        /// <param name="FileNameData"></param>
        public static string RunFileName(string FileNameData)
        {
            // Executes the given page path in the current request and returns its rendered output.
            // An exception is logged, and whatever was written before the failure, possibly "", is
            // returned. It needs HttpContext.Current, so it only works inside a request.
            StringWriter Ostrmtemp = new StringWriter();
            try
            {
                HttpContext.Current.Server.Execute(FileNameData, Ostrmtemp, false);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            string Str = Ostrmtemp.ToString();
            Ostrmtemp.Dispose();
            return Str;
        }
        #endregion
    }
}

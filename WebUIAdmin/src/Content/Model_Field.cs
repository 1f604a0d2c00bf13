/*
 * Manages the field definitions of content models for the admin side: adding, changing,
 * reordering, toggling flags, choosing search fields and deleting fields with their linked data.
 * Most methods work through a business-layer Model_Field object, either the ModelFieldBLL member
 * or a freshly created instance, then call Dispose(ModelID) so the model is refreshed, and finally
 * write an operation log entry. The log codes used are 1 for adds, 2 for Modi, 3 for deletions and
 * 4 for flag and search changes. Most methods catch exceptions and write them to the error log, so
 * callers only see an empty string or false. Field lookups filter the model's full field list by
 * field ID or by field name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Collections;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {
        /// <summary>
        /// 添加参数
        /// </summary>
        /// <param name="FieldModel">FieldModel</param>
        /// <returns>新字段ID，未添加时为空</returns>
        public string Add(Web.Model.Admin.Content.Model_Field FieldModel)
        {
            // AllAdd returns the new field ID, or an empty string when the name already exists or
            // an exception was logged; only a numeric result triggers the model refresh.
            string Returnstr = AllAdd(FieldModel);
            if (Base.Fun.fun.pnumeric(Returnstr))
            {
                Dispose(FieldModel.ModelID);

            }
            return Returnstr;
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="OrderID">string</param>
        /// <param name="modelID">string</param>
        public static void SetOrder(string OrderID, string modelID)
        {
            Web.BLL.Admin.Content.Model_Field mf = new Web.BLL.Admin.Content.Model_Field();
            // OrderID is a flat comma list read in pairs, so it must hold an even number of
            // entries; "3,10,5,11" gives SetOrder(IsZero("3"), "10") and then
            // SetOrder(IsZero("5"), "11").
            string[] oids = OrderID.Split(',');
            for (int i = 0; i < oids.Length; i += 2)
            {
                mf.SetOrder(Base.Fun.fun.IsZero(oids[i]), oids[i + 1]);
            }

            // The model is refreshed once, after all pairs have been written.
            Dispose(modelID);
        }
        /// <summary>
        /// 数据部分，用于添加数据的函数
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="DataRow_i">数据列 i</param>
        /// <param name="ht">存储修改的内容，如果为空则写入默认数据</param>
        /// <returns>string</returns>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable ht)
        {
            string Returnstr = "";
            try
            {
                // If the business call throws, Returnstr stays empty and no add is logged.
                Returnstr = ModelFieldBLL.AddDataTableData(dt, DataRow_i, ht);
                Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Returnstr;
        }
        /// <summary>
        /// 安装字段
        /// </summary>
        /// <param name="FieldModel">字段Model</param>
        /// <returns>新字段ID，未添加时为空</returns>
        public string AllAdd(Web.Model.Admin.Content.Model_Field FieldModel)
        {
            string ReturnFieldID = "";
            try
            {
                // The duplicate check compares FieldName exactly, so it is case-sensitive, unlike
                // IsExist, which ignores case.
                List<Web.Model.Admin.Content.Model_Field> THelist = ModelFieldBLL.GetAllModel_Field(FieldModel.ModelID, Base.Fun.Management.RealDirectory(), Web.UI.Admin.System.SiteInfo.CacheTime);
                if (THelist.Find(f => f.FieldName == FieldModel.FieldName) == null)
                {
                    // Install returns the stored field model, and its FieldID becomes the result;
                    // when the name is already taken, nothing is installed and the result stays
                    // empty.
                    ReturnFieldID = ModelFieldBLL.Install(FieldModel).FieldID;
                    Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return ReturnFieldID;
        }
        /// <summary>
        /// 获得一个字段的Info
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldID">字段id</param>
        public static Web.Model.Admin.Content.Model_Field GetInfo(string ModelID, string fieldID)
        {
            List<Web.Model.Admin.Content.Model_Field> templist = GetAllModel_Field(ModelID, "");
            // Find returns null when no field of the model has this ID, so callers must check for
            // null.
            Web.Model.Admin.Content.Model_Field tempModel = templist.Find(f => fieldID.Equals(f.FieldID));
            return tempModel;
        }
        /// <summary>
        /// 获得多个字段的Info
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldID">字段ids</param>
        public static List<Web.Model.Admin.Content.Model_Field> GetInfoList(string ModelID, string fieldID)
        {
            List<Web.Model.Admin.Content.Model_Field> templist = GetAllModel_Field(ModelID, "");
            // Both sides are wrapped in commas so IDs only match whole entries; for fieldID "3,12"
            // the text ",3,12," contains ",12," and ",3," but not ",1,", so field 1 is not
            // matched.
            return templist.FindAll(f => ("," + fieldID + ",").Contains("," + f.FieldID + ","));
        }
        /// <summary>
        /// 删除连接的参数
        /// </summary>
        /// <param name="modelID">模型ID</param>
        public static bool Link_Del(string modelID)
        {
            bool ReturnValue = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                // Every field of the model is visited, and the link entries keyed as
                // FieldName_modelID are removed from both Info_Setup and Info.
                List<Web.Model.Admin.Content.Model_Field> hlist = mfb.GetAllModel_Field(modelID, Base.Fun.Management.RealDirectory(), Web.UI.Admin.System.SiteInfo.CacheTime);
                foreach (Web.Model.Admin.Content.Model_Field mf in hlist)
                {
                    UI.Admin.ArtiFun.Info_Setup.Link_Del(mf.FieldName + "_" + modelID);
                    UI.Admin.ArtiFun.Info.Link_Del(mf.FieldName + "_" + modelID);
                }
                Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                ReturnValue = true;
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }

            return ReturnValue;
        }
        /// <summary>
        /// 删除模型中关联模型类型的字段
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        public static void ModelDel(string ModelID)
        {
            try
            {
                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> hlist = mfb.GetAllModel_Field(ModelID, Base.Fun.Management.RealDirectory(), Web.UI.Admin.System.SiteInfo.CacheTime);
                // Only fields of type "openmodel" reference another model; the first '|' segment
                // of their Parameters is passed on with the field ID, and Parameters without '|'
                // is passed whole.
                hlist = hlist.FindAll(f => f.FieldType == "openmodel");
                foreach (Web.Model.Admin.Content.Model_Field mf in hlist)
                {
                    Web.UI.Admin.Content.Model.DelOpenModelField(mf.Parameters.Split('|')[0], mf.FieldID);
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }

        /// <summary>
        /// 删除字段的相关信息
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldIDs">字段ids</param>
        public static void DelFieldMessage(string ModelID, string fieldIDs)
        {
            // This must run before the fields are removed from storage, because GetInfoList can
            // only find fields that still exist; Del calls it first for that reason.
            List<Web.Model.Admin.Content.Model_Field> templist = GetInfoList(ModelID, fieldIDs);
            foreach (Web.Model.Admin.Content.Model_Field modelField in templist)
            {
                DelField(modelField);
                Web.UI.Admin.ArtiFun.Info_Setup.Link_Del(modelField.FieldName + "_" + modelField.ModelID);
                Web.UI.Admin.ArtiFun.Info.Link_Del(modelField.FieldName + "_" + modelField.ModelID);

                // In this first pass, the Word and Relation cleanups are keyed by FieldID, and
                // openmodel references are removed as well.
                Model_Sort.Re_Exist(modelField.ModelID, modelField.FieldID);
                UI.Admin.Tem.Word.SysAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldID);
                UI.Admin.Tem.Relation.VelbevioAutoDel(Model.GetModelTableName(modelField.ModelID), modelField.FieldID);

                if (modelField.FieldType.ToString().Equals("openmodel"))
                {
                    Web.UI.Admin.Content.Model.DelOpenModelField(modelField.Parameters.Split('|')[0], modelField.FieldID);
                }
            }
            // The list is fetched again and the same cleanup is repeated, this time passing
            // FieldName to the Word and Relation cleanups instead of FieldID.
            templist = GetInfoList(ModelID, fieldIDs);
            foreach (Web.Model.Admin.Content.Model_Field modelField in templist)
            {
                DelField(modelField);
                Web.UI.Admin.ArtiFun.Info_Setup.Link_Del(modelField.FieldName + "_" + modelField.ModelID);
                Web.UI.Admin.ArtiFun.Info.Link_Del(modelField.FieldName + "_" + modelField.ModelID);

                Model_Sort.Re_Exist(modelField.ModelID, modelField.FieldID);
                UI.Admin.Tem.Word.SysAutoDel(Web.UI.Admin.Content.Model.GetModelTableName(modelField.ModelID), modelField.FieldName);
                UI.Admin.Tem.Relation.VelbevioAutoDel(UI.Admin.Content.Model.GetModelTableName(modelField.ModelID), modelField.FieldName);

            }
        }
        /// <summary>
        /// 删除一个参数
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldIDs">字段ids</param>
        /// <returns>bool</returns>
        public static bool Del(string ModelID, string fieldIDs)
        {
            bool ReturnValue = false;
            try
            {
                // Linked data is cleaned up while the field rows still exist; only then are the
                // rows themselves deleted.
                DelFieldMessage(ModelID, fieldIDs);

                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                mfb.Del(fieldIDs);
                // The result is set to true right after the rows are deleted, so an exception in
                // the later refresh steps is only logged and the method still returns true.
                ReturnValue = true;
                // A non-numeric ModelID skips the model refresh, the default index and the JS
                // rebuild, but the view update and log below still run.
                if (Base.Fun.fun.pnumeric(ModelID))
                {
                    Dispose(ModelID);

                    Web.Model.Admin.Content.Model.TypeEnum metype;
                    metype = Web.UI.Admin.Content.Model.GetModelTableType(ModelID);
                    CreateDefaultIndex(ModelID, metype, "");//生成默认索引

                    // Category models skip the Mdb and JS rebuild; every other model type rebuilds
                    // the Mdb that matches its table name and then regenerates the JS.
                    if (metype != Web.Model.Admin.Content.Model.TypeEnum.Category)//生成JS
                    {
                        Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                        Tem.Mdb.Create(Tem.Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(ModelID)));
                        mdb.CreateJS();
                    }
                }
                // Every deletion updates the views with the "1" argument, while the flag toggles
                // below pass "0".
                Model_View.ModiField(fieldIDs, "1");
                Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return ReturnValue;
        }
        /// <summary>
        /// Flips the IsDisable flag of each listed field: a current "1" becomes "0" and any other
        /// value becomes "1". The method returns true only if at least one field matched, and the
        /// refresh, view update and log run once per matched field.
        /// </summary>
        public static bool SetIsDisable(string ModelID, string fieldID)
        {
            string temp = "";
            bool Returnbool = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> hlist = GetInfoList(ModelID, fieldID);
                foreach (Web.Model.Admin.Content.Model_Field mf in hlist)
                {
                    temp = mf.IsDisable.ToString();
                    if (temp.Equals("1"))
                    {
                        temp = "0";
                    }
                    else
                    {
                        temp = "1";
                    }
                    // The whole fieldID argument is passed to SetDisable, not the ID of the field
                    // being visited.
                    mfb.SetDisable(temp, fieldID);
                    Returnbool = true;
                    Dispose(ModelID);
                    Web.UI.Admin.Content.Model_View.ModiField(fieldID, "0");
                    Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Returnbool;
        }
        /// <summary>
        /// 设定列表项
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldID">字段id</param>
        /// <returns>bool</returns>
        public static bool SetIsList(string ModelID, string fieldID)
        {
            string temp = "";
            bool Returnbool = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> hlist = GetInfoList(ModelID, fieldID);
                foreach (Web.Model.Admin.Content.Model_Field mf in hlist)
                {
                    temp = mf.IsList.ToString();
                    if (temp.Equals("1"))
                    {
                        temp = "0";
                    }
                    else
                    {
                        temp = "1";
                    }
                    mfb.SetList(temp, fieldID);
                    Returnbool = true;
                    Dispose(ModelID);
                    Web.UI.Admin.Content.Model_View.ModiField(fieldID, "0");
                    Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Returnbool;
        }
        /// <summary>
        /// 判断是否有重复名称
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="FieldID">字段id</param>
        public static bool IsExist(string ModelID, string FieldName, string FieldID)
        {
            // The field whose ID equals FieldID is excluded, so a field keeping its own name is
            // not reported as a duplicate. With field 5 named "Title", IsExist(m, "title", "5") is
            // false and IsExist(m, "title", "7") is true, because case is ignored under the
            // current culture.
            List<Web.Model.Admin.Content.Model_Field> templist = GetModel_Field(ModelID, "");
            bool reIsExist = false;
            if (templist.FindAll(mf => mf.FieldName.Equals(FieldName, StringComparison.CurrentCultureIgnoreCase) && (mf.FieldID.Equals(FieldID) == false)).Count > 0)
            {
                reIsExist = true;
            }
            // The list is emptied and released once the count has been taken.
            templist.Clear();
            templist = null;
            return reIsExist;
        }
        /// <summary>
        /// 设置列表基本信息
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="fieldID">字段id</param>
        public static bool SetBaseInfo(string ModelID, string fieldID)
        {
            string temp = "";
            bool Returnbool = false;
            try
            {
                Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> hlist = GetInfoList(ModelID, fieldID);
                foreach (Web.Model.Admin.Content.Model_Field mf in hlist)
                {
                    temp = mf.IsBaseInfo.ToString();
                    if (temp.Equals("1"))
                    {
                        temp = "0";
                    }
                    else
                    {
                        temp = "1";
                    }
                    mfb.SetBaseInfo(temp, fieldID);
                    Returnbool = true;
                    Dispose(ModelID);
                    Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Returnbool;
        }
        /// <summary>
        /// 设置搜索数据
        /// </summary>
        /// <param name="Modelid">模型ID</param>
        /// <param name="SelectObj">搜索条件</param>
        /// <returns>bool</returns>
        public static bool SetSearch(string Modelid, string SelectObj)
        {
            Web.BLL.Admin.Content.Model_Field mfb = new Web.BLL.Admin.Content.Model_Field();
            // All existing search settings of the model are cleared first, so the list passed in
            // replaces them completely, and an empty SelectObj leaves the model with none.
            mfb.SetLikeSearchKong(Modelid);
            if (!string.IsNullOrEmpty(SelectObj))
            {
                string[] SelectObjarr = SelectObj.Split(',');
                for (int i = 0; i < SelectObjarr.Length; i++)
                {
                    // Each comma entry must split into exactly four '|' parts with a numeric first
                    // part; any other entry is skipped silently.
                    string[] SelectObjTemp = SelectObjarr[i].Split('|');
                    if (SelectObjTemp.Length == 4)
                    {
                        if (Base.Fun.fun.pnumeric(SelectObjTemp[0]))
                        {
                            // The third part is URL-decoded, and the position is the 1-based index
                            // in the original list, skipped entries included; in
                            // "12|x|a%20b|y,bad,15|p|q|r", field 12 gets "a b" at "1" and field 15
                            // gets "q" at "3".
                            mfb.SetSearch(Modelid, SelectObjTemp[0], HttpUtility.UrlDecode(SelectObjTemp[2]), (i + 1).ToString());
                        }
                    }
                }
            }
            Dispose(Modelid);
            Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
            // There is no try/catch here, so exceptions reach the caller; otherwise the result is
            // always true.
            return true;
        }
        /// <summary>
        /// 修改字段
        /// </summary>
        /// <param name="ModelFieldModel">字段model</param>
        /// <returns>bool</returns>
        public bool Modi(Web.Model.Admin.Content.Model_Field ModelFieldModel)
        {
            bool Returnbool = false;
            try
            {
                // The field must already exist in the model under its ID, or nothing is updated
                // and the result is false.
                List<Web.Model.Admin.Content.Model_Field> THelist = GetInfoList(ModelFieldModel.ModelID, ModelFieldModel.FieldID);
                if (THelist != null && THelist.Count > 0)
                {
                    List<Web.Model.Admin.Content.Model_Field> THelist2 = ModelFieldBLL.GetAllModel_Field(THelist[0].ModelID, Base.Fun.Management.RealDirectory(), Web.UI.Admin.System.SiteInfo.CacheTime);
                    // The new name may not be used by any other field of the model; this
                    // comparison is case-sensitive.
                    if (THelist2.Find(f => f.FieldName == ModelFieldModel.FieldName && f.FieldID != ModelFieldModel.FieldID) == null)
                    {
                        ModelFieldBLL.Update(ModelFieldModel);
                        // The refresh runs only after a successful update.
                        Dispose(ModelFieldModel.ModelID);
                        Returnbool = true;
                        Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Content_Model_Field"));
                    }
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            return Returnbool;
        }
        /// <summary>
        /// 刷新模型
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        public static void Dispose(string ModelID)
        {
            // Defaults UserId, ListType, Type and ClassID to "0" and Path to an empty string;
            // every overload ends in the six-argument Dispose.
            Dispose(ModelID, "0", "0", "0", "0", "");
        }
        public static void Dispose(string ModelID, string Path)
        {
            // Same defaults as above, but keeps the given Path.
            Dispose(ModelID, "0", "0", "0", "0", Path);
        }
        /// <summary>
        /// 刷新模块
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="UserId"></param>
        /// <param name="ListType"></param>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void Dispose(string ModelID, string UserId, string ListType, string Type, string ClassID)
        {
            // Passes the given values through and adds an empty Path.
            Dispose(ModelID, UserId, ListType, Type, ClassID, "");
        }

    }
}

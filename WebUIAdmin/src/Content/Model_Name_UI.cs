/*
 * Static and instance helpers over the content BLL classes, holding per-category model settings.
 * Model_Name stores display-name overrides for fields, replaces them wholesale from posted form
 * values and clears their cache key. Model_Setup keeps a popup window's width, height and move
 * flag as one pipe-separated record. Model_Sort keeps named sort definitions and mirrors each one
 * as a database index on both the model's table and its _Special table. Sort rows hold field IDs,
 * so every index change first maps IDs to bracketed field names, and indexes are always named
 * table_ID and table_Special_ID so that a later update or delete can find them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography;
using Base;
using Base.Fun;

namespace Web.UI.Admin.Content
{
    using BLL = Web.BLL.Admin.Content;

    public class Model_Name
    {
        //复制
        public static void Copy(string SourceClassID, string TargetClassID, string Type)
        {
            BLL.Model_Name mn = new BLL.Model_Name();
            mn.Copy(SourceClassID, TargetClassID, Type);
        }

        //更新数据
        public static void Upadate(string ClassID, string Type)
        {
            // Replace-all update: every override for this Type and ClassID is deleted first. A
            // field left out of the post, or posted with an empty title, loses its override, and
            // ViewName then falls back to the default name.
            BLL.Model_Name mn = new BLL.Model_Name();
            mn.Delete(Type, ClassID);
            string updateids = Fetch.getpost("FieldID_List");
            // FieldID_List must be all digits once its commas are removed, or nothing is inserted,
            // though the delete above still stands. For FieldID_List 3,7 with FieldID_Name_3 =
            // Phone and FieldID_Name_7 empty, one row is inserted, for field 3.
            if (updateids.Length > 0 && fun.pnumeric(updateids.Replace(",", "")))
            {
                string[] updateidarr = updateids.Split(',');
                string TitleCon = "";
                for (int i = 0; i < updateidarr.Length; i++)
                {
                    if (fun.pnumeric(updateidarr[i]))
                    {
                        TitleCon = fun.NoCon(Fetch.getpost("FieldID_Name_" + updateidarr[i]));
                        if (TitleCon.Length > 0)
                        {
                            mn.Insert(new Web.Model.Admin.Content.Model_Name(updateidarr[i], TitleCon, Type, ClassID));
                        }
                    }
                }
            }
            Base.Cache.Cache cc = new Base.Cache.Cache();
            // Clears the cache entry keyed by this Type and ClassID, so later reads stop serving
            // the old names.
            cc.clear("Content_Model_Name_" + Type + "_" + ClassID);
            cc.Dispose();
        }

        //浏览此栏目配置
        public static List<Web.Model.Admin.Content.Model_Name> View(string ClassID, string Type)
        {
            BLL.Model_Name mn = new BLL.Model_Name();
            // Reads through the BLL with the site's cache time.
            return mn.ReadList(ClassID, Type, Web.UI.Admin.System.SiteInfo.CacheTime);
        }

        public static string ViewName(List<Web.Model.Admin.Content.Model_Name> NameList, string FieldID, string YName)
        {
            // Returns YName unless the list holds an entry whose FieldID equals the given one; a
            // null list also yields YName.
            string JsonName = YName;
            if (NameList != null)
            {
                var M = NameList.Find(n => n.FieldID == FieldID);
                if (M != null)
                {
                    JsonName = M.Title;
                }
            }
            return JsonName;
        }
    }

    public class Model_Setup
    {
        //设置
        public static bool setSetup(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            bool flag = true;
            // Nothing is stored unless all three values are present. If all three equal 0, the
            // record is deleted. Otherwise an update that touches no rows falls through to an
            // insert, so the record is created on first save. The result is always true.
            if ((SetupModel.WinWidth.Length > 0) && (SetupModel.WinHeight.Length > 0) && (SetupModel.WinMove.Length > 0))
            {
                BLL.Model_Setup ms = new BLL.Model_Setup();
                if (SetupModel.WinWidth.Equals("0") && SetupModel.WinHeight.Equals("0") && SetupModel.WinMove.Equals("0"))
                {
                    ms.Delete(SetupModel);
                }
                else
                {
                    if (ms.Update(SetupModel) < 1)
                    {
                        ms.Insert(SetupModel);
                    }
                }
            }
            return flag;
        }

        //获取
        public static void getSetup(string Type, string ClassID, ref string WinWidth, ref string WinHeight, ref string WinMove)
        {
            BLL.Model_Setup ms = new BLL.Model_Setup();
            // The stored content is width|height|move. It is applied only when it splits into
            // exactly three parts, and each part only when fun.pnumeric accepts it; otherwise the
            // caller's incoming values stay as defaults. 800|600|1 sets all three values; 800|600
            // sets none.
            string content = ms.ReadContent(Type, ClassID);
            if (content.Length > 0)
            {
                string[] info = content.Split('|');
                if (info.Length == 3)
                {
                    if (fun.pnumeric(info[0]))
                    {
                        WinWidth = info[0];
                    }
                    if (fun.pnumeric(info[1]))
                    {
                        WinHeight = info[1];
                    }
                    if (fun.pnumeric(info[2]))
                    {
                        WinMove = info[2];
                    }
                }
            }
        }
    }

    public class Model_Sort
    {

        /// <summary>
        /// Per-instance BLL objects used by the instance methods; the static methods build their
        /// own.
        /// </summary>
        BLL.Model_Sort SortBLL = new BLL.Model_Sort();
        Web.BLL.Admin.FieldMessage FMBLL = new Web.BLL.Admin.FieldMessage();




        /// <summary>
        /// Inserts the sort row and, when a numeric ID comes back, logs it and builds the index.
        /// Column1 lists field IDs with directions and Column2 lists plain field IDs. For Column1 5
        /// desc,2 asc and Column2 5, where field 5 is Price and field 2 is Title, Sort1 becomes
        /// [Price] desc,[Title] asc and Sort2 becomes [Price]. Any exception is logged and yields
        /// false, even after the row was inserted.
        /// </summary>
        public bool Add(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            bool flag = false;
            try
            {
                SortModel = SortBLL.Insert(SortModel);
                if (fun.pnumeric(SortModel.ID))
                {
                    Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string ModelSaveName = Model.GetModelTableName(SortModel.ModelID);//模型数据表名
                    //添加升降序字段
                    if (ModelSaveName.Length > 0)
                    {
                        // Sort1 keeps the directions for the index, while Column1 is stripped of
                        // them so IDs can be matched between commas. The leading comma lets the
                        // first entry match the ,ID pattern too.
                        string Sort1 = SortModel.Column1;//排序字段
                        string Sort2 = "";//字段索引
                        SortModel.Column1 = SortModel.Column1.Replace(" asc", "").Replace(" desc", "");
                        Sort1 = "," + Sort1;

                        //排序
                        List<Web.Model.Admin.Content.Model_Field> ModelFieldList = Model_Field.GetModel_Field(SortModel.ModelID, "");

                        // Only fields named in either column are kept. The sort puts base fields
                        // first, then orders by OrderID, then by numeric FieldID. This fixes the
                        // order of names in Sort2, while Sort1 keeps Column1's order.
                        ModelFieldList = ModelFieldList.FindAll(f => ("," + SortModel.Column1 + "," + SortModel.Column2 + ",").Contains("," + f.FieldID + ","));
                        ModelFieldList.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                        {
                            int i = 0;
                            i = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);//基础字段排序
                            if (i == 0)
                            {
                                i = f1.OrderID.CompareTo(f2.OrderID);//普通字段排序
                                if (i == 0) i = int.Parse(f1.FieldID) - int.Parse(f2.FieldID);
                            }
                            return i;
                        });
                        foreach (Web.Model.Admin.Content.Model_Field Field in ModelFieldList)
                        {
                            if (("," + SortModel.Column1 + ",").Contains("," + Field.FieldID + ","))
                            {
                                // Matches ,ID followed by a space, so ID 5 never touches ,15 desc.
                                Sort1 = Sort1.Replace("," + Field.FieldID + " ", ",[" + Field.FieldName + "] ");//排序字段
                            }
                            if (("," + SortModel.Column2 + ",").Contains("," + Field.FieldID + ","))
                            {
                                Sort2 = Sort2 + "[" + Field.FieldName + "],";//字段索引
                            }

                        }
                        // Sort1 always still has its leading comma here, so the index is built
                        // only when Column2 named at least one existing field. The substrings drop
                        // Sort1's leading comma and Sort2's trailing one.
                        if (Sort1.Length > 0 && Sort2.Length > 0)
                        {
                            Sort1 = Sort1.Substring(1);
                            Sort2 = Sort2.Substring(0, Sort2.Length - 1);
                            FMBLL.AddMdbIndex(ModelSaveName, ModelSaveName + "_" + SortModel.ID, Sort1, Sort2);
                            FMBLL.AddMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + SortModel.ID, Sort1, Sort2);
                        }
                    }
                    flag = true;
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
            return flag;
        }

        /// <summary>
        /// Updates the row and, when a row changed, rebuilds its index the way Add builds it: the
        /// old index on each table is dropped by its table_ID name and recreated from the new
        /// columns. Returns false when no row changed or on a logged exception.
        /// </summary>
        public bool Modi(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            bool flag = false;
            try
            {
                int n = SortBLL.Update(SortModel);
                if (n > 0)
                {
                    ViewOne(SortModel.ID);
                    Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string ModelSaveName = Model.GetModelTableName(SortModel.ModelID);//模型数据表名
                    //添加升降序字段
                    if (ModelSaveName.Length > 0)
                    {
                        string Sort1 = SortModel.Column1;//排序字段
                        string Sort2 = "";//字段索引
                        SortModel.Column1 = SortModel.Column1.Replace(" asc", "").Replace(" desc", "");
                        Sort1 = "," + Sort1;

                        //排序
                        List<Web.Model.Admin.Content.Model_Field> ModelFieldList = Model_Field.GetModel_Field(SortModel.ModelID, "");

                        ModelFieldList = ModelFieldList.FindAll(f => ("," + SortModel.Column1 + "," + SortModel.Column2 + ",").Contains("," + f.FieldID + ","));
                        ModelFieldList.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                        {
                            int i = 0;
                            i = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);//基础字段排序
                            if (i == 0)
                            {
                                i = f1.OrderID.CompareTo(f2.OrderID);//普通字段排序
                                if (i == 0) i = int.Parse(f1.FieldID) - int.Parse(f2.FieldID);
                            }
                            return i;
                        });
                        foreach (Web.Model.Admin.Content.Model_Field Field in ModelFieldList)
                        {
                            if (("," + SortModel.Column1 + ",").Contains("," + Field.FieldID + ","))
                            {
                                Sort1 = Sort1.Replace("," + Field.FieldID + " ", ",[" + Field.FieldName + "] ");//排序字段
                            }
                            if (("," + SortModel.Column2 + ",").Contains("," + Field.FieldID + ","))
                            {
                                Sort2 = Sort2 + "[" + Field.FieldName + "],";//字段索引
                            }

                        }
                        if (Sort1.Length > 0 && Sort2.Length > 0)
                        {
                            Sort1 = Sort1.Substring(1);
                            Sort2 = Sort2.Substring(0, Sort2.Length - 1);
                            FMBLL.DeleteMdbIndex(ModelSaveName, ModelSaveName + "_" + SortModel.ID);
                            FMBLL.DeleteMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + SortModel.ID);
                            FMBLL.AddMdbIndex(ModelSaveName, ModelSaveName + "_" + SortModel.ID, Sort1, Sort2);
                            FMBLL.AddMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + SortModel.ID, Sort1, Sort2);
                        }
                    }
                    flag = true;
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
            return flag;
        }

        /// <summary>
        /// Drops the two indexes of every sort returned for id, then deletes the rows. The table
        /// name comes from the first sort's ModelID, so all returned sorts are treated as belonging
        /// to that model. Returns true only when the delete removed rows; a null list or an
        /// exception yields false.
        /// </summary>
        public bool Del(string id)
        {
            bool flag = false;
            try
            {
                List<Web.Model.Admin.Content.Model_Sort> ModelSortList = SortBLL.ReadList(id);
                //删除索引
                if (ModelSortList != null)
                {
                    string ModelSaveName = Model.GetModelTableName(ModelSortList[0].ModelID);//模型数据表名
                    if (ModelSaveName.Length > 0)
                    {
                        foreach (Web.Model.Admin.Content.Model_Sort SortModel in ModelSortList)
                        {
                            FMBLL.DeleteMdbIndex(ModelSaveName, ModelSaveName + "_" + SortModel.ID);
                            FMBLL.DeleteMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + SortModel.ID);
                        }
                    }
                    if (SortBLL.Delete(id) > 0)
                    {
                        Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                        flag = true;
                    }
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
            return flag;
        }

        //删除字段相关父字段
        public static void Re_Exist(string ModelID, string FieldID)
        {
            // For each sort that references the field, the method drops the two indexes and
            // removes the field's ID asc and ID desc entries from Column1 and its ID from Column2. It then updates
            // the row and recreates the indexes under the same names. Exceptions are logged and
            // swallowed.
            try{
            BLL.Model_Sort ms = new BLL.Model_Sort();
            List<Web.Model.Admin.Content.Model_Sort> SortList = ms.ReadData(ModelID);
            if (SortList != null)
            {
                Web.BLL.Admin.FieldMessage fm = new Web.BLL.Admin.FieldMessage();
                string ModelSaveName = Model.GetModelTableName(ModelID);//模型数据表名
                List<Web.Model.Admin.Content.Model_Field> FieldListNew = new List<Web.Model.Admin.Content.Model_Field>();
                List<Web.Model.Admin.Content.Model_Field> ModelFieldList = Model_Field.GetModel_Field(ModelID, "");
                foreach (Web.Model.Admin.Content.Model_Sort Sort in SortList)
                {
                    if (("," + Sort.Column1).Contains("," + FieldID + " ") || ("," + Sort.Column2 + ",").Contains("," + FieldID + ","))
                    {
                        fm.DeleteMdbIndex(ModelSaveName, ModelSaveName + "_" + Sort.ID);
                        fm.DeleteMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + Sort.ID);
                        string SortFieldID1 = Sort.Column1;
                        string SortFieldID2 = Sort.Column2;
                        string Sort2 = "";//字段索引
                        SortFieldID1 = "," + SortFieldID1 + " ";
                        // Padding with a leading comma and a trailing space lets each entry be
                        // removed as ,ID asc or ,ID desc. With FieldID 5, Column1 2 asc,5 desc
                        // becomes ,2 asc,5 desc then ,2 asc and finally 2 asc.
                        SortFieldID1 = SortFieldID1.Replace("," + FieldID + " asc", "").Replace("," + FieldID + " desc", "");
                        SortFieldID1 = SortFieldID1.Substring(1).Trim();
                        SortFieldID2 = "," + SortFieldID2 + ",";
                        SortFieldID2 = SortFieldID2.Replace("," + FieldID + ",", ",");
                        SortFieldID2 = SortFieldID2.Substring(1).Trim(',');
                        ms.Update(new Web.Model.Admin.Content.Model_Sort(Sort.ID, Sort.ModelID, Sort.Name, SortFieldID1, SortFieldID2));

                        // IDs for matching come from the updated columns with directions stripped.
                        // Names are substituted into Sort1, built from the updated Column1,
                        // without the base-field ordering, so Sort2 follows the model's field list
                        // order.
                        string Sort1 = SortFieldID1;//排序字段
                        SortFieldID1 = SortFieldID1.Replace(" asc", "").Replace(" desc", "");
                        Sort1 = "," + Sort1;
                        FieldListNew = ModelFieldList.FindAll(f => ("," + SortFieldID1 + "," + SortFieldID2 + ",").Contains("," + f.FieldID + ","));
                        foreach (Web.Model.Admin.Content.Model_Field Field in FieldListNew)
                        {
                            if (("," + SortFieldID1 + ",").Contains("," + Field.FieldID + ","))
                            {
                                Sort1 = Sort1.Replace("," + Field.FieldID + " ", ",[" + Field.FieldName + "] ");//排序字段
                            }
                            if (("," + SortFieldID2 + ",").Contains("," + Field.FieldID + ","))
                            {
                                Sort2 = Sort2 + "[" + Field.FieldName + "],";//字段索引
                            }
                        }
                        if (Sort1.Length > 0 && Sort2.Length > 0)
                        {
                            Sort1 = Sort1.Substring(1);
                            Sort2 = Sort2.Substring(0, Sort2.Length - 1);
                            fm.AddMdbIndex(ModelSaveName, ModelSaveName + "_" + Sort.ID, Sort1, Sort2);
                            fm.AddMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + Sort.ID, Sort1, Sort2);
                        }
                    }
                }
            }
            }
            catch (Exception e) { Base.Error.Error.WriteError(e); }
        }

        //删除模型
        public static bool ModelDel(string ModelID)
        {
            // Deletes all sorts of the model, then drops each one's two indexes, using the list
            // read before the delete. Returns true only when sorts existed and the table name was
            // found. When the name is empty, the rows are already gone but no index is dropped.
            bool flag = false;
            try
            {
                BLL.Model_Sort ms = new BLL.Model_Sort();
                Web.BLL.Admin.FieldMessage fm = new Web.BLL.Admin.FieldMessage();
                List<Web.Model.Admin.Content.Model_Sort> SortList = ms.ReadData(ModelID);
                if (SortList != null)
                {
                    ms.DeleteModel(ModelID);
                    Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Content_Model_Sort"));
                    string ModelSaveName = Model.GetModelTableName(ModelID);//模型数据表名
                    if (ModelSaveName.Length > 0)
                    {
                        foreach (Web.Model.Admin.Content.Model_Sort Sort in SortList)
                        {
                            fm.DeleteMdbIndex(ModelSaveName, ModelSaveName + "_" + Sort.ID);
                            fm.DeleteMdbIndex(ModelSaveName + "_Special", ModelSaveName + "_Special_" + Sort.ID);
                        }
                        flag = true;
                    }
                }
            }
            catch (Exception e) 
            {
                Base.Error.Error.WriteError(e);
            }
            return flag;
        }


        //循环浏览

        public string View(string ModelID)
        {
           return SortBLL.View(ModelID);
        }

        public static List<Web.Model.Admin.Content.Model_Sort> ReadData(string ModelID)
        {
            BLL.Model_Sort ms = new BLL.Model_Sort();
            return ms.ReadData(ModelID);
        }

        //浏览某条
        public Web.Model.Admin.Content.Model_Sort ViewOne(string ID)
        {
           return SortBLL.ReadOne(ID);
        }
    }
}

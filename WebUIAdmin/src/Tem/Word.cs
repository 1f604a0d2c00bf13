/*
 * Keeps the per-column option records of a model table in step with its real columns. Each record
 * holds a title, a column name, a type code, and Show, Search, Sort, Get, key and property flags.
 * AddValue is the single save path: it updates or inserts a record and then writes a log entry.
 * SysAutoAdd and SysAutoDel react to a field being added, renamed or dropped on a table that
 * Mdb.GetMdbID knows, and for some field types they also create the Sys_Arti_Info and Arti_File
 * models with fixed options. List and ShowWordList render admin HTML from these records, and
 * CreateWordFile exports them to XML.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;

using Base.DataBase;
using Base.IO;
using Base.Fun;
using Base.Cache;
using Base.Log;

using Web.BLL;
using Base.DataBase.Model;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 选项管理操作类
    /// </summary>
    public class Word
    {

        /// <summary>
        /// Business-layer access for the instance methods. The static methods build their own
        /// instance instead, so they can run without a Word object.
        /// </summary>
        private Web.BLL.Admin.Tem.Word WordBLL = new Web.BLL.Admin.Tem.Word();

        /// <summary>
        /// 清除是系统自定义的字段。
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static bool SysAutoDel(string TableName, string FieldName)
        {
            //判断是否是系统数据
            bool r = false;
            // A table with no model record gives an id that fails fun.pnumeric. In that case
            // nothing is deleted and false is returned.
            string MdbId = Mdb.GetMdbID(TableName);
            if (fun.pnumeric(MdbId))
            {
                Web.BLL.Admin.Tem.Word wordbll = new Web.BLL.Admin.Tem.Word();
                // Looks the option up by model id and field name. If nothing matches, the method
                // returns false.
                string wordId = wordbll.Read_ID(MdbId, FieldName);
                if (fun.pnumeric(wordId))
                {
                    // The result of Delete is not checked, so true only means that a matching
                    // option id was found and a delete was issued.
                    wordbll.Delete(wordId);
                    r = true;
                }
            }
            return r;
        }


        /// <summary>
        /// 自定义字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public static bool SysAutoAdd(string fieldType,string TableName, string OldFieldName, string NewFieldName,string FieldTitle)
        {
            // r becomes true only when the old column is in the table's field list and AddValue
            // saves the option. The system-table steps at the end of the method do not affect it.
            bool r = false;
            //判断是否需要进行系统项自动添加。
            string MdbId = Mdb.GetMdbID(TableName);
            // For a table without a model record, everything up to the system-table steps is
            // skipped. Those steps still run for classify, author and filelist.
            if (fun.pnumeric(MdbId))
            {
                // AddValue is an instance method, so a Word is created just to reach it.
                Word b = new Word();
                Web.BLL.Admin.Tem.Word wordbll = new Web.BLL.Admin.Tem.Word();
                Web.BLL.Admin.FieldMessage fieldmess = new Web.BLL.Admin.FieldMessage();
                //找到旧字段的ID
                string wordOldId = wordbll.Read_ID(MdbId, OldFieldName);
                //字段说明
                List<Base.DataBase.Model.Word> flist = fieldmess.ReadList(TableName);
                //查找字段信息
                Base.DataBase.Model.Word fm = flist.Find(
                p => {
                    // The match ignores case, so an OldFieldName of "title" finds a column listed
                    // as "Title".
                    return string.Compare(p.ColName, OldFieldName,true) == 0;
                });
                // If the old column is not among the table's fields, nothing is saved, even when
                // an option with that name is stored.
                if (fm != null)
                {
                    Web.Model.Admin.Tem.Word wm = new Web.Model.Admin.Tem.Word();
                    //旧字段已经存在就读取旧字段数据
                    if(fun.pnumeric(wordOldId)){
                        // Starting from the stored record keeps its Show, Search, Sort, Get, key,
                        // property and default settings; only the fields set below are
                        // overwritten. If the read model carries its numeric Id, AddValue updates
                        // that record rather than inserting a new one.
                        wm=wordbll.Read(wordOldId);
                    }
                    // These fields are written for new and existing options alike. Wordname takes
                    // the new name, so after a rename the record points at the new column.
                    wm.Mdbid = MdbId;
                    wm.Title = FieldTitle;
                    wm.Wordname = NewFieldName;
                    // DataWordType is built with an empty string here, whereas List passes the
                    // model's SqlLink. SqlType maps the column's type name and scale to an enum,
                    // whose integer value is stored as text.
                    DataWordType dt = new DataWordType("");
                    wm.Type = ((int)dt.SqlType(fm.TypeName, fm.Xscale)).ToString();
                    //旧字段不存在就添加新的选项。
                    if (!fun.pnumeric(wordOldId))
                    {
                        // The defaults from here to the end of this block apply only to a new
                        // option. fieldType is compared with string.Equals, so the matching is
                        // case-sensitive.
                        wm.Show = "1";
                        // Search is on for catid, artiid, id, order, posid, isaudit, title and
                        // keyword. For example, fieldType "keyword" gets Search "1", but from the
                        // lists below it gets Sort "0" and Get "0".
                        if (fieldType.Equals("catid") || fieldType.Equals("artiid") || fieldType.Equals("id") || fieldType.Equals("order") || fieldType.Equals("posid") || fieldType.Equals("isaudit") || fieldType.Equals("title") || fieldType.Equals("keyword"))
                        {
                            wm.Search = "1";
                        }
                        else
                        {
                            wm.Search = "0";
                        }

                        // Sort is on for catid, id, order, posttime, posid, isaudit and datetime.
                        // Title and keyword are not in this list.
                        if (fieldType.Equals("catid") || fieldType.Equals("id") || fieldType.Equals("order") || fieldType.Equals("posttime") || fieldType.Equals("posid") || fieldType.Equals("isaudit") || fieldType.Equals("datetime"))
                        {
                            wm.Sort = "1";
                        }
                        else
                        {
                            wm.Sort = "0";
                        }

                        // Only catid and id get Get "1".
                        if (fieldType.Equals("catid") || fieldType.Equals("id"))
                        {
                            wm.Get = "1";
                        }
                        else
                        {
                            wm.Get = "0";
                        }
                        // The key flag comes from the column metadata, not from fieldType.
                        wm.Iscolstat = fm.ColStat ? "1" : "0";

                        //属性
                        if (fieldType.Equals("title"))
                        {
                            // These codes match the property dropdown in List, where 1 is the
                            // option labelled 标题 and 4 the one labelled 图片.
                            wm.IsProperty = "1";
                        }
                        else if (fieldType.Equals("pic"))
                        {
                            wm.IsProperty = "4";
                        }
                        else
                        {
                            wm.IsProperty = "0";
                        }

                        //默认条件
                        if (fieldType.Equals("isdel") || fieldType.Equals("status"))
                        {
                            // isdel and status get IsDefault "2" with value "0", and isaudit gets
                            // "1" with value "1". Any other type keeps whatever a new model holds
                            // for these two fields.
                            wm.IsDefault = "2";
                            wm.DefaultValue = "0";
                        }
                        else if (fieldType.Equals("isaudit"))
                        {
                            wm.IsDefault = "1";
                            wm.DefaultValue = "1";
                        }
                    }
                    // Unlike the defaults above, the full-text flag is refreshed from the column
                    // metadata when an existing option is updated too.
                    wm.IsFullSearch = fm.IsFulltextindexed ? "1" : "0";
                    //添加或修改
                    if (b.AddValue(wm))
                    {
                        r = true;
                    }
                }
            }

            //是否是系统函数
            if (fieldType.Equals("classify") || fieldType.Equals("author"))
            {
                // classify and author need only Sys_Arti_Info; filelist needs both tables. These
                // steps run whether or not the field was saved, and each helper does nothing when
                // its table already has a model record. A null fieldType throws here even when the
                // earlier block was skipped.
                Add_Sys_Arti_Info();
            }
            else if (fieldType.Equals("filelist"))
            {
                // Sys_Arti_Info is created first because Add_Arti_File ends by relating Arti_File
                // to it.
                Add_Sys_Arti_Info();
                Add_Arti_File();
            }
            return r;
        }


        //内容文件设置
        private static void Add_Arti_File()
        {
            //判断是否存在
            if (!fun.pnumeric(Mdb.GetMdbID("Arti_File")))
            {
                // Runs only while Arti_File has no model record, so a second filelist field does
                // not create it again.
                Mdb mb = new Mdb();
                Web.Model.Admin.Tem.Mdb mmb = new Web.Model.Admin.Tem.Mdb();
                mmb.Title = "内容多文件";
                mmb.Mdbname = "Arti_File";
                mmb.SqlLink = "VelbeVio";
                mmb.Shortname = "AF";
                mmb.IsSetup = "0";
                mmb.IsSys = "1";
                // mb.Add takes the model by ref, and the Id it leaves there is used for every
                // option. If Add fails, no options and no relation are created.
                if (mb.Add(ref mmb))
                {
                    Word w = new Word();
                    Web.Model.Admin.Tem.Word m = new Web.Model.Admin.Tem.Word();
                    m.Mdbid = mmb.Id;

                    //选项
                    m.Id = "";
                    m.Title = "ID";
                    m.Wordname = "ID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "1";
                    // ID is the only option here with Get and the key flag set.
                    m.Iscolstat = "1";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    // AddValue results are not checked, so one failed option does not stop the
                    // rest.
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "文件地址";
                    m.Wordname = "FileUrl";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "文件名称";
                    m.Wordname = "FileName";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    // FileName is the only option here with IsProperty "1".
                    m.IsProperty = "1";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "文件大小";
                    m.Wordname = "FileSize";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);


                    m.Id = "";
                    m.Title = "文件扩展名";
                    m.Wordname = "FileExt";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "其它信息";
                    m.Wordname = "FileMess";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "人气";
                    m.Wordname = "Hits";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "0";
                    // Hits and OrderID are sortable but not searchable. FileType, Type, ClassID
                    // and ArtiID below are both sortable and searchable.
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "排序";
                    m.Wordname = "OrderID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "类型";
                    m.Wordname = "FileType";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "类型(0栏目1专题)";
                    m.Wordname = "Type";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);
                    m.Id = "";
                    m.Title = "栏目ID";
                    m.Wordname = "ClassID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Id = "";
                    m.Title = "内容ID";
                    m.Wordname = "ArtiID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    //将关联进行设置。
                    Relation.SysAutoAdd("Arti_File", "Sys_Arti_Info", "FileType", "ID");
                }
            }
        }

        /// <summary>
        /// Creates the Sys_Arti_Info model and its eight options, using the same pattern as
        /// Add_Arti_File. Nothing happens if the model already exists or mb.Add fails.
        /// </summary>
        private static void Add_Sys_Arti_Info()
        {
            //判断是否存在
            if (!fun.pnumeric(Mdb.GetMdbID("Sys_Arti_Info")))
            {
                Word w = new Word();
                Mdb mb = new Mdb();
                Web.Model.Admin.Tem.Mdb mmb = new Web.Model.Admin.Tem.Mdb();
                mmb.Title = "内容选项";
                mmb.Mdbname = "Sys_Arti_Info";
                mmb.SqlLink = "VelbeVio";
                mmb.Shortname = "SAI";
                mmb.IsSetup = "0";
                mmb.IsSys = "1";
                if (mb.Add(ref mmb))
                {
                    //选项
                    Web.Model.Admin.Tem.Word m = new Web.Model.Admin.Tem.Word();
                    // Every option below shares the model id that mb.Add returned.
                    m.Mdbid = mmb.Id;
                    m.Title = "ID";
                    m.Wordname = "ID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "1";
                    m.Iscolstat = "1";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    // FieldType can be searched but not sorted. Orders and Num below are the
                    // reverse: sortable but not searchable.
                    m.Title = "字段类型";
                    m.Wordname = "FieldType";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "地址";
                    m.Wordname = "Url";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "0";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "标题";
                    m.Wordname = "Title";
                    m.Type = "2";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "0";
                    // Besides ID, Title is the only option here with Get "1", and it is the one
                    // with IsProperty "1".
                    m.Get = "1";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "1";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "排序";
                    m.Wordname = "Orders";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "数量";
                    m.Wordname = "Num";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "0";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "类型(0栏目1专题)";
                    m.Wordname = "Type";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);

                    m.Title = "栏目ID";
                    m.Wordname = "ClassID";
                    m.Type = "1";
                    m.Show = "1";
                    m.Search = "1";
                    m.Sort = "1";
                    m.Get = "0";
                    m.Iscolstat = "0";//是否为主键ID
                    m.IsProperty = "0";
                    m.IsFullSearch = "0";
                    w.AddValue(m);
                }
            } 
        }

        /// <summary>
        /// 添加选项
        /// </summary>
        /// <param name="Mdbid">模型ID</param>
        /// <returns></returns>
        public bool Add1(string Mdbid)
        {
            bool r = true;

            // SetIsBeing is called for the model, its outcome is not checked, and true is always
            // returned.
            WordBLL.SetIsBeing(Mdbid);

            return r;
        }
        /// <summary>
        /// 获取对象属性
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Word View(string id)
        {
            // Returns whatever WordBLL.Read gives for the id. ViewTitle and ViewName check this
            // same call for null.
            return WordBLL.Read(id);
        }

        /// <summary>
        /// 保存选项添加
        /// </summary>
        /// <param name="WordModel">数据模型</param>
        public bool AddValue(Web.Model.Admin.Tem.Word WordModel)
        {
            // Returns false when the update changes no rows, or when the Id returned by the insert
            // fails fun.pnumeric. A log entry is written only on success.
            bool r = true;

            //如果ID不是数字型则进行重新读取
            if (!fun.pnumeric(WordModel.Id))
            {
                // When the Id fails fun.pnumeric, as it does after the helper methods clear it,
                // the model is passed to WordBLL.Read. The model read back then decides between
                // update and insert below.
                WordModel = WordBLL.Read(WordModel);
            }

            //添加或修改数据
            if (fun.pnumeric(WordModel.Id))
            {
                // An Update that returns 0 is treated as a failure.
                if (WordBLL.Update(WordModel) == 0)
                {
                    r = false;
                }
                else
                {
                    //添加操作记录
                    Log.Add(2, TablePrefix.GetTableName("Tem_Mdb_Word"));
                }
            }
            else
            {
                // Success here means the model returned by Insert has an Id that passes
                // fun.pnumeric.
                if (!fun.pnumeric(WordBLL.Insert(WordModel).Id))
                {
                    r = false;
                }
                else
                {
                    //添加操作记录
                    Log.Add(1, TablePrefix.GetTableName("Tem_Mdb_Word"));
                }
            }

            // Clears Id on the model this method last held. When no re-read happened, that is the
            // caller's own instance, so its next AddValue call starts with a lookup again.
            WordModel.Id = "";

            return r;
        }

        /// <summary>
        /// 添加选项的操作步骤
        /// </summary>
        /// <param name="Mdbid">模型</param>
        /// <returns></returns>
        public bool Add2(string Mdbid)
        {
            // Always returns true; the outcome of Delete_IsBeing is not checked.
            bool r = true;

            //删除选项的虚拟标识
            WordBLL.Delete_IsBeing(Mdbid);
            //删除缓存数据
            Cache c = new Cache();
            // The key is Word_ plus the model id, for example Word_3 for Mdbid "3". CreateWordFile
            // clears the same key.
            c.clear("Word_" + Mdbid);
            c.Dispose();

            return r;
        }

        public string ShowWordList(string mdbid)
        {
            StringBuilder settingHTML = new StringBuilder();
            List<Web.Model.Admin.Tem.Word> wordInfoList = WordBLL.ReadList(mdbid);
            foreach (Web.Model.Admin.Tem.Word wordInfoModel in wordInfoList)
            {
                // Each option's value joins Id and Type with |||, so Id 5 and Type 2 give "5|||2".
                // The label puts the type name in brackets before the title. An empty list gives
                // an empty string.
                settingHTML.Append("<option value=\"" + wordInfoModel.Id + "|||" + wordInfoModel.Type + "\">[" + Base.DataBase.DataWordType.GetDataWordTypeName(wordInfoModel.Type) + "]" + wordInfoModel.Title + "</option>");
            }
            return settingHTML.ToString();
        }

        public string ViewTitle(string id)
        {
            string r = "";
            Web.Model.Admin.Tem.Word w = WordBLL.Read(id);
            // An empty string is returned when Read gives null.
            if (w != null)
            {
                r = w.Title;
            }
            return r;
        }

        public string ViewName(string id)
        {
            string r = "";
            Web.Model.Admin.Tem.Word w = WordBLL.Read(id);
            // As in ViewTitle, a null read gives an empty string.
            if (w != null)
            {
                r = w.Wordname;
            }
            return r;
        } 


        /// <summary>
        /// Builds the option editor's HTML, one block per real column of the model's table. Each
        /// column is paired with the option whose Wordname equals its name exactly, and this match
        /// is case-sensitive. Returns an empty string when the model is missing or its table has no
        /// columns.
        /// </summary>
        public string List(string mdbid)
        {

            StringBuilder sb = new StringBuilder();
            //mdb对象
            Mdb fmb = new Mdb();
            Web.Model.Admin.Tem.Mdb fm = fmb.View(mdbid);
            if (fm != null)
            {
                //字段信息
                Web.BLL.Admin.FieldMessage f = new Web.BLL.Admin.FieldMessage();
                // Columns are read from the live table through the model's SqlLink, so columns
                // that have no option yet are listed too.
                List<Base.DataBase.Model.Word> fmlist = f.ReadList(fm.Mdbname,fm.SqlLink);
                //选项
                List<Web.Model.Admin.Tem.Word> fwlist = WordBLL.ReadList(mdbid);

                int SCount = fmlist.Count;

                if (SCount > 0)
                {
                    string filedname = "";
                    // RowsCount equals the column count, and each column gets an index hg from 0
                    // to RowsCount-1 with no gaps. With three columns, for example, the form posts
                    // Title_0, Title_1 and Title_2.
                    sb.Append("<input type=\"hidden\" value=\"" + SCount.ToString() + "\" name=\"RowsCount\" />");
                    string fullsearch = "0";
                    string wordType = "";
                    int hg = 0;
                    // Built with the model's SqlLink. The integer from SqlType, as text, is the
                    // type shown and posted for unmatched columns, and for matched ones when
                    // IsSetup is "0".
                    DataWordType DWT = new DataWordType(fm.SqlLink);
                    foreach (Base.DataBase.Model.Word fmmodel in fmlist)
                    {
                        Web.Model.Admin.Tem.Word fw = fwlist.Find(w => { return w.Wordname == fmmodel.ColName; });

                        //判断是否全文索引字段
                        if (fmmodel.IsFulltextindexed) { fullsearch = "1"; } else { fullsearch = "0"; }
                        //获取类型
                        wordType = ((int)DWT.SqlType(fmmodel.TypeName, fmmodel.Xscale)).ToString();
                        //根据表名和字段名读取字段说明

                        filedname = f.ReadDataDescription(fm.Mdbname, fmmodel.ColName,fm.SqlLink);
                        if (fw != null)
                        {
                            // A matched column with no stored description shows the option's title
                            // instead. When both exist and differ, the description is wrapped in
                            // red; for example, "Price" against a title of "单价" shows in red.
                            if (filedname.Length == 0)
                            {
                                filedname = fw.Title;
                            }
                            else
                            {
                                if (!filedname.Equals(fw.Title))
                                {
                                    filedname = "<font color=red>" + filedname + "</font>";
                                }
                            }
                            // IsSetup "0" gives the full two-row editor with checkboxes, the
                            // property select, the default fields and the full-text flag. Any
                            // other value gives a single row with only the title, type, key flag
                            // and name.
                            if (fm.IsSetup.Equals("0"))
                            {
                                // The key flag is shown and posted as "1" when either the option
                                // or the column metadata marks the column as a key. The type
                                // posted is the one detected now from the column, not fw.Type.
                                sb.Append("<tr><td rowspan=\"2\">" + (hg + 1) + "<br><img src=\"images/icon/true.png\"></td><td align=\"left\" colspan=\"2\">字段说明：<input type=\"text\" value=\"" + fw.Title + "\" name=\"Title_" + hg + "\" />&nbsp;&nbsp;类型：<input type=\"hidden\" value=\"" + wordType + "\" name=\"Type_" +hg + "\" />" + Base.DataBase.DataWordType.GetDataWordTypeName(wordType) + "&nbsp;&nbsp;<input type=\"hidden\" name=\"colstat_" +hg + "\" value=\"" + (fw.Iscolstat.Equals("1") || fmmodel.ColStat ? "1" : "0") + "\"/>" + (fw.Iscolstat.Equals("1") || fmmodel.ColStat ? "<font color=red>主键</font>" : "") + "&nbsp;&nbsp;字段名称：" + fmmodel.ColName + "&nbsp;&nbsp;" + (fullsearch.Equals("1") ? "<font color=blue>全文检索字段</font>" : "非全文检索字段") + "<input type=\"hidden\" value=\"" + fullsearch + "\" name=\"IsFullSearch_" +hg + "\"></td></tr>");
                                // Sort is disabled for type codes 4 and 7, which also drops its
                                // checked state. The browser does not post disabled inputs. The
                                // property select offers codes 0 to 4 and preselects
                                // fw.IsProperty.
                                sb.Append("<tr><td align=\"left\">字段说明：<input type=\"hidden\" value=\"" + fw.Wordname + "\" name=\"WordName_" + hg + "\">" + filedname + "</td><td align=\"left\">显示：<input type=\"checkbox\" name=\"Show_" + hg + "\" " + (fw.Show.Equals("1") ? "checked" : "") + " value=\"1\" />&nbsp;&nbsp;&nbsp;条件：<input type=\"checkbox\" " + (fw.Search.Equals("1") ? "checked" : "") + " name=\"Search_" + hg + "\" value=\"1\" />&nbsp;&nbsp;&nbsp;排序：<input type=\"checkbox\" name=\"Sort_" + hg + "\" " + (wordType.Equals("4") || wordType.Equals("7") ? " disabled=\"disabled\"" : (fw.Sort.Equals("1") ? "checked" : "")) + " value=\"1\" />&nbsp;&nbsp;&nbsp;属性：<select name=\"Property_" + hg + "\"><option " + (fw.IsProperty.Equals("0") ? "selected" : "") + " value=\"0\" >其它</option><option " + (fw.IsProperty.Equals("1") ? "selected" : "") + " value=\"1\" >标题</option><option " + (fw.IsProperty.Equals("2") ? "selected" : "") + " value=\"2\" >内容</option><option " + (fw.IsProperty.Equals("3") ? "selected" : "") + " value=\"3\" >摘要</option><option " + (fw.IsProperty.Equals("4") ? "selected" : "") + " value=\"4\" >图片</option></select>");
                                if (!fw.Iscolstat.Equals("1") && !fmmodel.ColStat)
                                {
                                    // The default-condition select and value box appear only for
                                    // non-key columns of type code 1, 5 or 6. Other columns post
                                    // no IsDefault_ or DefaultValue_ field.
                                    if (wordType.Equals("1")||wordType.Equals("5")||wordType.Equals("6"))
                                    {
                                        sb.Append("&nbsp;&nbsp;&nbsp;<select name=\"IsDefault_" + hg + "\"><option value=\"0\"" + fun.isSelected(fw.IsDefault, "0") + ">选择默认条件范围</option><option value=\"1\"" + fun.isSelected(fw.IsDefault, "1") + ">前台条件</option><option value=\"2\"" + fun.isSelected(fw.IsDefault, "2") + ">预览及前台条件</option></select>&nbsp;值：<input type=\"text\" name=\"DefaultValue_" + hg + "\" value=\"" + fw.DefaultValue + "\" size=\"4\" />");
                                    }
                                }

                                sb.Append("</td></tr><tr style=\"height:1px;font-size:0px;\"><td colspan=\"3\" style=\"height:1px;font-size:0px;border:0px;padding:0px;\"><hr/></td></tr>");
                            }
                            else
                            {
                                // This branch posts fw.Type rather than the detected type, and it
                                // posts no IsFullSearch_ field.
                                sb.Append("<tr><td>" + (hg + 1) + "<br><img src=\"images/icon/true.png\"></td><td align=\"left\" colspan=\"2\">字段说明：<input type=\"text\" value=\"" + fw.Title + "\" name=\"Title_" + hg + "\" />&nbsp;&nbsp;类型：<input type=\"hidden\" value=\"" + fw.Type + "\" name=\"Type_" + hg + "\" />" + Base.DataBase.DataWordType.GetDataWordTypeName(fw.Type) + "&nbsp;&nbsp;<input type=\"hidden\" name=\"colstat_" +hg + "\" value=\"" + (fw.Iscolstat.Equals("1") || fmmodel.ColStat ? "1": "0") + "\"/>" + (fw.Iscolstat.Equals("1") || fmmodel.ColStat ? "<font color=red>主键</font>" : "") + "&nbsp;&nbsp;字段名称：" + fmmodel.ColName + "<input type=\"hidden\" value=\"" + fw.Wordname + "\" name=\"WordName_" + hg + "\"></td></tr><tr style=\"height:1px;font-size:0px;\"><td colspan=\"2\" style=\"height:1px;font-size:0px;border:0px;padding:0px;\"><hr/></td></tr>");
                            }

                        }
                        else
                        {
                            // An unmatched column with no description falls back to its own name,
                            // so the title box is never empty. The false icon shows that no option
                            // exists for it yet.
                            if (filedname.Length == 0) { filedname = fmmodel.ColName; }
                            //没有判断说明对应的名称为原字段名称
                            if (fm.IsSetup.Equals("0"))
                            {
                                sb.Append("<tr><td rowspan=\"2\">" + (hg + 1) + "<br><img src=\"images/icon/false.png\"></td><td align=\"left\" colspan=\"2\">字段说明：<input type=\"text\" value=\"" + filedname + "\" name=\"Title_" +hg + "\" />&nbsp;&nbsp;类型：<input type=\"hidden\" value=\"" + wordType + "\" name=\"Type_" + hg + "\" />" + Base.DataBase.DataWordType.GetDataWordTypeName(wordType) + "&nbsp;&nbsp;<input type=\"hidden\" name=\"colstat_" + hg + "\" value=\"" + (fmmodel.ColStat ? "1" : "0") + "\"/>" + (fmmodel.ColStat ? "<font color=red>主键</font>" : "") + "&nbsp;&nbsp;字段名称：" + fmmodel.ColName + "&nbsp;&nbsp;" + (fullsearch.Equals("1") ? "<font color=blue>全文检索字段</font>" : "非全文检索字段") + "<input type=\"hidden\" value=\"" + fullsearch + "\" name=\"IsFullSearch_" +hg + "\"></td></tr>");
                                // Checkboxes start unchecked, and the property select starts on
                                // code 0.
                                sb.Append("<tr><td align=\"left\">字段说明：<input type=\"hidden\" value=\"" + fmmodel.ColName + "\" name=\"WordName_" + hg + "\">" + filedname + "</td><td align=\"left\">显示：<input type=\"checkbox\" name=\"Show_" + hg + "\" value=\"1\" />&nbsp;&nbsp;&nbsp;条件：<input type=\"checkbox\" name=\"Search_" + hg + "\" value=\"1\" />&nbsp;&nbsp;&nbsp;排序：<input type=\"checkbox\" name=\"Sort_" + hg + "\"" + (wordType.Equals("4") || wordType.Equals("7") ? " disabled=\"disabled\"" : "") + " value=\"1\" />&nbsp;&nbsp;&nbsp;属性：<select name=\"Property_" + hg + "\"><option selected value=\"0\" >其它</option><option value=\"1\" >标题</option><option value=\"2\" >内容</option><option value=\"3\" >摘要</option><option value=\"4\" >图片</option></select>");
                                if (!fmmodel.ColStat)
                                {
                                    if (wordType.Equals("1") || wordType.Equals("5") || wordType.Equals("6"))
                                    {
                                        sb.Append("&nbsp;&nbsp;&nbsp;<select name=\"IsDefault_" + hg + "\"><option value=\"0\">选择默认条件范围</option><option value=\"1\">前台条件</option><option value=\"2\">预览及前台条件</option></select>&nbsp;值：<input type=\"text\" name=\"DefaultValue_" + hg + "\" value=\"\" size=\"4\" />");
                                    }
                                }
                                sb.Append("</td></tr><tr style=\"height:2px;font-size:0px;\"><td colspan=\"3\" style=\"height:2px;font-size:0px;\"><hr></td></tr>");
                            }
                            else
                            {
                                sb.Append("<tr><td>" + (hg + 1) + "<br><img src=\"images/icon/false.png\"></td><td align=\"left\" colspan=\"2\">字段说明：<input type=\"text\" value=\"" + filedname + "\" name=\"Title_" + hg + "\" />&nbsp;&nbsp;类型：<input type=\"hidden\" value=\"" + wordType + "\" name=\"Type_" + hg + "\" />" + Base.DataBase.DataWordType.GetDataWordTypeName(wordType) + "&nbsp;&nbsp;<input type=\"hidden\" name=\"colstat_" +hg + "\" value=\"" + (fmmodel.ColStat ? "1" : "0") + "\"/>" + (fmmodel.ColStat ? "<font color=red>主键</font>" : "") + "&nbsp;&nbsp;字段名称：" + fmmodel.ColName + "<input type=\"hidden\" value=\"" + fmmodel.ColName + "\" name=\"WordName_" + hg + "\"></td></tr><tr style=\"height:1px;font-size:0px;\"><td colspan=\"3\" style=\"height:1px;font-size:0px;border:0px;padding:0px;\"><hr/></td></tr>");
                            }
                        }



                        // hg advances for every column, whether matched or not.
                        hg++;
                    }

                }

            }



            return sb.ToString();
        }

        /// <summary>
        /// 获取选项ID
        /// </summary>
        /// <param name="MdbID">模型ID</param>
        /// <param name="FieldName">字段名称</param>
        /// <returns></returns>
        public static string GetID(string MdbID, string FieldName)
        {
            Web.BLL.Admin.Tem.Word wordbll = new Web.BLL.Admin.Tem.Word();
            // The same lookup SysAutoDel uses, available without an instance. Its result is
            // returned as is, whether or not it passes fun.pnumeric.
            return wordbll.Read_ID(MdbID, FieldName);
        }

        /// <summary>
        /// 生成选项XML文件到数据库目录中
        /// </summary>
        /// <param name="path">要生成文件的根目录</param>
        /// <param name="MdbId">模型ID</param>
        public static void CreateWordFile(string path, string MdbId)
        {
            //数据访问对象
            Web.BLL.Admin.Tem.Word wordbll = new Web.BLL.Admin.Tem.Word();

            // Reads all of the model's options as a DataTable.
            DataTable d=wordbll.ReadListALL_DataTable(MdbId);
            // DataTable.WriteXml uses this name as the element name for each row it writes.
            d.TableName="Tem_Mdb_Word";
            // Writes the schema and the data as two files under Template/System/DataBase. For
            // example, MdbId "3" gives Word_3_Schema.yq and Word_3.yq.
            d.WriteXmlSchema(Dir.Combine(path, "Template/System/DataBase/Word_" + MdbId+"_Schema.yq"));
            d.WriteXml(Dir.Combine(path, "Template/System/DataBase/Word_" + MdbId+".yq"));
            d.Dispose(); 
            //将写打包成统一格式
            File.createfile(0, path, "/Template/System/DataBase/Word_" + MdbId + "_Schema.yq");
            File.createfile(0, path, "/Template/System/DataBase/Word_" + MdbId + ".yq");
            //删除缓存数据
            Cache c = new Cache();
            // Same key that Add2 clears, so exporting a model also drops its Word_ cache entry.
            c.clear("Word_" + MdbId);
            c.Dispose();
        }
    }
}

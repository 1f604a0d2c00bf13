/*
 * Manages the registered database tables and derives the files that other pages read from them.
 * Adding, changing or deleting a table row clears the cached table list and rebuilds Word.js for
 * the admin pages and Setup_Config.js for the public site through CreateJS. Create writes a
 * table's relation and field files, plus those of tables linked to it, under
 * Template/System/DataBase. Deleting a table also removes its files, relations, fields, category
 * entries and style modules. The static helpers build HTML options and links from the tables
 * flagged as visible.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.System;
using Base.DataBase.Model;
using Base.IO;
using Base.Cache;
using Base.Log;
using MdbModel = Web.Model.Admin.Tem.Mdb;
using MdbManage = Web.BLL.Admin.Tem.Mdb;
using RelationModel = Web.Model.Admin.Tem.Relation;
using WordModel = Web.Model.Admin.Tem.Word;

namespace Web.UI.Admin.Tem
{
    public class Mdb
    {
        private MdbManage MBLL = new MdbManage();

        //生成库结构文件
        public static void Create(string MdbId)
        {
            Create(MdbId, Base.Fun.Management.RealDirectory());
        }
        /// <summary>
        /// Clears the cached field list for the table and makes sure the DataBase folder exists
        /// before Relation and Word write into it. Any exception is logged and swallowed, so the
        /// caller is never told of a failure.
        /// </summary>
        public static void Create(string MdbId, string path)
        {
            try
            {
                if (Base.Fun.fun.pnumeric(MdbId))
                {
                    Cache cache = new Cache();
                    cache.clear("Word_"+MdbId);
                    cache.Dispose();
                    
                    // Holds every table id whose files have already been written, so each table is
                    // written at most once in a call.
                    Dictionary<string, string> Ht = new Dictionary<string, string>();
                    Dir.CheckDir(Dir.Combine(path, "/Template/System/DataBase/"));
                    Relation RSBLL = new Relation();
                    RSBLL.CreateRelationFile(path, MdbId);
                    Word.CreateWordFile(path, MdbId);
                    Ht.Add(MdbId, MdbId);
                    // This overload writes no file; it returns every relation row of the table so
                    // the linked tables can be checked.
                    List<RelationModel> ls = RSBLL.CreateRelationFile(MdbId);
                    foreach (RelationModel li in ls)
                    {
                        if (!li.Mdbid.Equals(MdbId) && !Ht.ContainsKey(li.Mdbid))
                        {
                            RSBLL.CreateRelationFile(path, li.Mdbid);
                            Word.CreateWordFile(path, li.Mdbid);
                            Ht.Add(li.Mdbid, li.Mdbid);
                        }
                        if (!li.Relationid.ToString().Equals(MdbId) && !Ht.ContainsKey(li.Relationid))
                        {
                            RSBLL.CreateRelationFile(path, li.Relationid);
                            Word.CreateWordFile(path, li.Relationid);
                            Ht.Add(li.Relationid, li.Relationid);
                        }
                    }
                    Ht = null;
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }
        /// <summary>
        /// Lists the tables of the connection named by SqlLink as options, selecting the one that
        /// matches s without regard to case.
        /// </summary>
        public static string ReadDataBaseOption(string SqlLink, string s)
        {
            StringBuilder BF = new StringBuilder();
            Base.DataBase.DataBase data = new Base.DataBase.DataBase(SqlLink);
            List<Table> ls = data.ReadDataBase();
            bool BT =false;
            // Only the default connection, given as an empty string or as "velbevio" in any case,
            // gets display names from ReadDateBaseName; any other connection shows the raw table
            // name.
            if(SqlLink.Length==0 || SqlLink.ToLower()=="velbevio"){
                BT = true;
            }
            // A single connection serves every name lookup in the loop and is disposed after it.
            Base.Conn.Database DB = new Base.Conn.Database();
            foreach (Table li in ls)
            {
                BF.Append("<option value=\"" + li.Name + "\"" + (s.Equals(li.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + (BT?ReadDateBaseName(li.Name, DB) : li.Name) + "</option>");
            }
            DB.Dispose();
            return BF.ToString();
        }

        public static string ReadDateBaseName(string Name, Base.Conn.Database db)
        {
            return Log.ChineseTableName(0, "tablename", Name, db);
        }

        //是否存在
        public bool AddTrue(MdbModel MdbModel)
        {
            bool BZ = true;
            if (Base.Fun.fun.pnumeric(MdbModel.Id))
            {
                BZ = MBLL.ExistID(MdbModel) > 0;
            }
            else
            {
                BZ = MBLL.Exist(MdbModel) > 0;
            }
            return BZ;
        }
        /// <summary>
        /// On success, the cached table list is cleared before CreateJS so that the next read sees
        /// the new row.
        /// </summary>
        public bool Add(ref MdbModel MdbModel)
        {
            bool BZ = true;
            MdbModel = MBLL.Insert(MdbModel);
            if (!Base.Fun.fun.pnumeric(MdbModel.Id))
            {
                BZ = false;
            }
            else
            {
                Cache cache = new Cache();
                cache.clear("VelbeVioMdb_List");
                cache.Dispose(); 
                Log.Add(1, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_List"));
                CreateJS();
            }
            return BZ;
        }
        public bool Modiy(MdbModel MdbModel)
        {
            bool BZ = true;
            if (MBLL.Udate(MdbModel) == 0)
            {
                BZ = false;
            }
            else
            {
                Cache cache = new Cache();
                cache.clear("VelbeVioMdb_List");
                cache.Dispose(); 

                Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_List"));
                CreateJS();
            }
            return BZ;
        }
        /// <summary>
        /// Renames the registered table. When UpdateTableName changes a row, the id is looked up
        /// again by the new name and its files and scripts are rebuilt. The result is true whether
        /// or not a row changed.
        /// </summary>
        public bool ModiTableName(string OldName, string NewName, String modelName)
        {
            bool BZ = true;
            if (MBLL.UpdateTableName(OldName, modelName, NewName) > 0)
            {
                Create(GetMdbID(NewName));
                CreateJS();
            }
            return BZ;
        }
        /// <summary>
        /// Rebuilds only when the stored title differs from modelName and UpdateTitle reports a
        /// changed row.
        /// </summary>
        public bool ModiTableName(string Name, String modelName)
        {
            bool BZ = true;
            string MdbID = GetMdbID(Name);
            if (Base.Fun.fun.pnumeric(MdbID))
            {
                MdbModel m = MBLL.Read(MdbID);
                if (m != null)
                {
                    if (!modelName.Equals(m.Title))
                    {
                        if (MBLL.UpdateTitle(MdbID, modelName) > 0)
                        {
                            Create(MdbID);
                            CreateJS();
                        }
                    }
                }
            }
            return BZ;
        }
        /// <summary>
        /// Deletes the registration of a table found by name; a name with no id that passes
        /// pnumeric does nothing.
        /// </summary>
        public bool DelTableName(string mdbname)
        {
            bool BZ = true;
            string MdbID = GetMdbID(mdbname);
            if (Base.Fun.fun.pnumeric(MdbID))
            {
                Del(MdbID);
            }
            return BZ;
        }
        /// <summary>
        /// id may be a comma-separated list: Delete gets the whole string, while files, categories
        /// and style modules are handled per id. Ids that fail pnumeric are skipped in the loop but
        /// still reach the relation and field deletes.
        /// </summary>
        public bool Del(string id)
        {
            bool BZ = true;
            if (MBLL.Delete(id) == 0)
            {
                BZ = false;
            }
            else
            {
                string[] str = id.Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    if (Base.Fun.fun.pnumeric(str[i]))
                    {
                        // Create runs before that table's own four files are deleted, so tables
                        // still linked to it get rewritten files.
                        Create(str[i]);
                        File.DelFile("/Template/System/DataBase/Relation_" + str[i] + "_Schema.yq");
                        File.DelFile("/Template/System/DataBase/Relation_" + str[i] + ".yq");
                        File.DelFile("/Template/System/DataBase/Word_" + str[i] + "_Schema.yq");
                        File.DelFile("/Template/System/DataBase/Word_" + str[i] + ".yq");
                        //删除可用库
                        Class CLBLL = new Class();
                        CLBLL.MdbDel(str[i]);
                        //删除模型
                        StyleModule SMBLL = new StyleModule();
                        SMBLL.MdbDel(str[i]);
                    }
                }
                // Relation and field rows are deleted for the whole id string once the per-id work
                // is done.
                Web.BLL.Admin.Tem.Relation ReBLL = new Web.BLL.Admin.Tem.Relation();
                ReBLL.DeleteMdbID(id);
                Web.BLL.Admin.Tem.Word WoBLL = new Web.BLL.Admin.Tem.Word();
                WoBLL.DeleteMdb(id);
                Cache cache = new Cache();
                cache.clear("VelbeVioMdb_List");
                cache.Dispose(); 
                Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_List"));
                CreateJS();
            }
            return BZ;
        }
        public MdbModel View(string id)
        {
            return MBLL.Read(id);
        }
        /// <summary>
        /// Returns the business layer's paged list view, using the site's page size and the issetup
        /// filter.
        /// </summary>
        public string ViewList(string issetup)
        {
            return MBLL.View(Admin.System.SiteInfo.GetPageSize(), issetup);
        }
        /// <summary>
        /// Offers the other tables on the same SqlLink that ReadList_NotRelation returns; an
        /// unknown id gives an empty string.
        /// </summary>
        public string ViewOptionOnSqlLink(string id)
        {
            StringBuilder BF = new StringBuilder();
            MdbModel model = MBLL.Read(id);
            if (model != null)
            {
                List<MdbModel> ls = MBLL.ReadList_NotRelation(id, model.SqlLink);
                foreach (MdbModel li in ls)
                {
                    BF.Append("<option value=\"" + li.Id + "\">" + li.Title + "</option>");
                }
            }
            return BF.ToString();
        }
        public static string ViewOption(string id)
        {
            StringBuilder BF = new StringBuilder();
            MdbManage bll = new MdbManage();
            List<MdbModel> ls = bll.ReadList_IsView();
            foreach (MdbModel li in ls)
            {
                BF.Append("<option value=\"" + li.Id + "\" " + (id.Equals(li.Id) ? "selected" : "") + ">" + li.Title + "</option>");
            }
            return BF.ToString();
        }
        /// <summary>
        /// Picks a default table id. It returns "0" when no table is visible; otherwise it takes
        /// the first visible table that has category entries. If the id held at the end fails
        /// pnumeric, the first visible table is used instead.
        /// </summary>
        public static string ViewListOne()
        {
            string mdbid = "0";
            MdbManage bll = new MdbManage();
            List<MdbModel> ls = bll.ReadList_IsView();
            if (ls.Count > 0)
            {
                Web.BLL.Admin.Tem.Class cbll = new Web.BLL.Admin.Tem.Class();
                foreach (MdbModel li in ls)
                {
                    if (cbll.ExistMdbID(li.Id) > 0)
                    {
                        mdbid = li.Id;
                        break;
                    }
                }
                if(!Base.Fun.fun.pnumeric(mdbid)){
                    mdbid = ls[0].Id;
                }
            }
            return mdbid;
        }
        /// <summary>
        /// Each link calls AjaxFun with Url plus an mdbid parameter. The link whose id equals Id
        /// gets the class dq.
        /// </summary>
        public static string ViewList(string Id, string Url)
        {
            StringBuilder BF = new StringBuilder();
            MdbManage bll = new MdbManage();
            List<MdbModel> ls = bll.ReadList_IsView();
            foreach (MdbModel li in ls)
            {
                BF.Append("<a href=\"#\" onclick=\"AjaxFun('" + Url + "&mdbid=" + li.Id + "', '', ' ', '.Rnr', '.Rnr');return false;\"" + (li.Id.Equals(Id) ? " class=\"dq\"" : "") + ">" + li.Title + "</a>");
            }
            return BF.ToString();
        }
        public bool CreateJS()
        {
            return CreateJS(Base.Fun.Management.RealDirectory(), Base.Fun.Management.RealManagementDirectory());
        }
        /// <summary>
        /// Builds four JavaScript arrays into Word.js under AdminPath and one object, Setup_Config,
        /// into js/Setup_Config.js under WebPath. Any exception is logged and returns false, and in
        /// that case no file is written.
        /// </summary>
        public bool CreateJS(string WebPath, string AdminPath)
        {
            bool BZ = true;
            // BF1 to BF4 hold MdbList, MdbConn, WordList and SysList. BF5 collects site-info field
            // names, and BF6 holds the Setup_Config object.
            StringBuilder BF1 = new StringBuilder();
            StringBuilder BF2 = new StringBuilder();
            StringBuilder BF3 = new StringBuilder();
            StringBuilder BF4 = new StringBuilder();
            StringBuilder BF5 = new StringBuilder();
            StringBuilder BF6 = new StringBuilder();
            try
            {
                List<MdbModel> mls = MBLL.Readlist_IsSetup();
                Web.BLL.Admin.Tem.Relation RBLL = new Web.BLL.Admin.Tem.Relation();
                Web.BLL.Admin.Tem.Word WBLL = new Web.BLL.Admin.Tem.Word();
                BF1.Append("var MdbList=[");
                BF2.Append("var MdbConn=[");
                BF3.Append("var WordList=[");
                // SysList starts with fixed system entries, each an array of a label and a token,
                // followed by optional parameter lists.
                BF4.Append("var SysList=[");
                BF4.Append("[\"获得当前内容ID\",\"VELBEVIO_ID\",1],");
                BF4.Append("[\"获得几级栏目ID\",\"VELBEVIO_Category\",1,\"Depth,Type\",\"T0_0,T0_1\",\"几:Depth\"],");
                BF4.Append("[\"获得当前栏目ID\",\"VELBEVIO_ClassID\",1],");
                BF4.Append("[\"获得上级栏目ID\",\"VELBEVIO_ParentID\",1,\"Type\",\"T0_1\"],");
                BF4.Append("[\"获得栏目是否标识，返回[1,0]\",\"VELBEVIO_ClassSelect\",1,\"Type,Word\",\"T0_1,T0_2\"],");
                BF4.Append("[\"获得当前时间\",\"VELBEVIO_Time\",1,\"Format,Add,Type\",\"T0_3,T0_4,T0_5\"],");
                BF4.Append("[\"获得用户真实IP\",\"VELBEVIO_ip\",1],");
                BF4.Append("[\"获得用户电脑、手机访问\",\"VELBEVIO_useragent\",1],");
                BF4.Append("[\"获得用户操作系统\",\"VELBEVIO_softname\",1],");
                BF4.Append("[\"获得用户浏览器\",\"VELBEVIO_browser\",1],");
                BF4.Append("[\"获得当前地址\",\"VELBEVIO_url\",1],");
                BF4.Append("[\"获得上级页面地址\",\"VELBEVIO_higherurl\",1],");
                BF6.Append("var Setup_Config={");
                if(mls.Count>0){
                    Word BWord = new Word();
                    foreach (MdbModel li in mls)
                    {
                        // Each table row holds the title, short name, table name, id and IsView,
                        // plus the lowercased SqlLink, or "velbevio" when SqlLink is empty.
                        BF1.Append("[\"" + li.Title + "\",\"" + li.Shortname + "\",\"" + li.Mdbname + "\",\"" + li.Id + "\",\"" + li.IsView + "\",\"" + (string.IsNullOrEmpty(li.SqlLink)?"velbevio":li.SqlLink.ToLower()) + "\"],");
                        List<Web.Model.Admin.Tem.RelationMdb> rll = RBLL.ReadRelationListNameWord(li.Id);
                        // MdbConn and WordList get exactly one inner array per table, empty when
                        // there is nothing to add, so their indexes line up with MdbList. For
                        // example, two tables where only the first has a relation give
                        // MdbConn=[[[...]],[]].
                        BF2.Append("[");
                        if (rll.Count > 0)
                        {
                            foreach (Web.Model.Admin.Tem.RelationMdb lll in rll)
                            {
                                BF2.Append("[\"" + lll.MdbName + "\",\"" + BWord.ViewName(lll.MdbWordID) + "\",\"" + BWord.ViewName(lll.RelationWordId) + "\",\""+(string.IsNullOrEmpty(lll.SqlLink) ? "velbevio" : lll.SqlLink.ToLower()) + "\"],");
                            }
                            if (BF2.ToString().EndsWith(","))
                            {
                                BF2.Remove(BF2.Length - 1, 1);
                            }
                        }
                        BF2.Append("],");
                        List<WordModel> wls = WBLL.ReadList(li.Id);
                        BF3.Append("[");
                        if (wls.Count > 0)
                        {
                            foreach (WordModel lll in wls)
                            {
                                // Fields whose IsDefault passes pnumeric are left out of WordList.
                                if (!Base.Fun.fun.pnumeric(lll.IsDefault))
                                {
                                    // Type, Show, Search, Sort, Get, IsProperty and Iscolstat are
                                    // written without quotes, so they must already be valid
                                    // JavaScript literals.
                                    BF3.Append("[\"" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(lll.Title)) + "\",\"" + lll.Wordname + "\"," + lll.Type + "," + lll.Show + "," + lll.Search + "," + lll.Sort + "," + lll.Get + "," + lll.IsProperty + "," + lll.Iscolstat + "],");
                                }
                            }
                            if (BF3.ToString().EndsWith(","))
                            {
                                BF3.Remove(BF3.Length - 1, 1);
                            }
                        }
                        BF3.Append("],");
                    }
                }
                // mls is reused for a second list from Readlist_IsSetupOne, whose fields are added
                // to SysList below.
                mls = MBLL.Readlist_IsSetupOne();
                WebSiteInfo wsi = new WebSiteInfo();
                List<Web.Model.Admin.Tem.WebSiteInfo> whs = wsi.ViewData();
                if (whs.Count > 0)
                {
                    foreach (Web.Model.Admin.Tem.WebSiteInfo li in whs)
                    {
                        BF4.Append("[\"" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(li.Title)) + "\",\"" + li.WordName + "\"],");
                        // Field names are joined with trailing commas, and the last comma is cut
                        // before the query below.
                        BF5.Append(Base.Fun.fun.FNoSql(li.WordName) + ",");
                    }
                }
                if (BF5.Length > 0)
                {
                    BF5.Remove(BF5.Length - 1, 1);
                    Web.BLL.Admin.System.SiteInfo si = new Web.BLL.Admin.System.SiteInfo();
                    DataTable dt = si.Read_DataTable(BF5.ToString());
                    // Only the first row is read; each column becomes a 'name':'value' pair in
                    // Setup_Config.
                    if(dt.Rows.Count>0){
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            BF6.Append("'" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(dt.Columns[i].ToString())) + "':'" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(dt.Rows[0][i].ToString())) + "',");
                        }
                    }
                    dt.Dispose();
                }

                if (mls.Count > 0)
                {
                    foreach (MdbModel li in mls)
                    {
                        List<WordModel> wls = WBLL.ReadList(li.Id);
                        if (wls.Count > 0)
                        {
                            foreach (WordModel lll in wls)
                            {
                                // These entries are labelled "{table title}field title" and point
                                // to shortname.fieldname.
                                BF4.Append("[\"{" + li.Title + "}" + Base.Fun.JScript.htmltojavascript(Base.Fun.fun.FNoSql(lll.Title)) + "\",\"" + li.Shortname + "." + lll.Wordname + "\"],");
                            }
                        }
                        BF6.Append(MBLL.ReadMdbMessage(li.Mdbname, li.Shortname));
                    }
                }

                // Every array drops its trailing comma before it is closed.
                if (BF1.ToString().EndsWith(","))
                {
                    BF1.Remove(BF1.Length - 1, 1);
                }
                BF1.Append("];\r\n");
                if (BF2.ToString().EndsWith(","))
                {
                    BF2.Remove(BF2.Length - 1, 1);
                }
                BF2.Append("];\r\n");
                if (BF3.ToString().EndsWith(","))
                {
                    BF3.Remove(BF3.Length - 1, 1);
                }
                BF3.Append("];\r\n");
                if (BF4.ToString().EndsWith(","))
                {
                    BF4.Remove(BF4.Length - 1, 1);
                }
                BF4.Append("];\r\n");
                // Pairs written above end with a comma, so a final empty "":"" pair closes the
                // object with valid syntax.
                BF6.Append("\"\":\"\"}");
                // Doubled commas in SysList are collapsed to one.
                string js = BF1.ToString() + BF2.ToString() + BF3.ToString() + BF4.ToString().Replace(",,",",");
                Base.IO.File.createfile(js, AdminPath + "Js/Word.js");
                Admin.System.TaskMess.Add_Js("Js/Word.js");
                Base.IO.File.createfile(BF6.ToString(), WebPath + "js/Setup_Config.js");
                File.createfile("/js/Setup_Config.js");
            }
            catch (Exception ex)
            {
                BZ = false;
                Base.Error.Error.WriteError(ex);
            }
            return BZ;
        }
        public static string GetMdbID(string TableName)
        {
            MdbManage MBLL = new MdbManage();
            return MBLL.GetMdbID(TableName);
        }
        public static string GetShortName(string MdbID)
        {
            MdbManage MBLL = new MdbManage();
            return MBLL.GetShortName(MdbID);
        }
        public static string GetTableName(string ModelID)
        {
            MdbManage MBLL = new MdbManage();
            return MBLL.GetTableName(ModelID);
        }
        public static string GetMdbID(string TableName, string SqlLink)
        {
            MdbManage MBLL = new MdbManage();
            return MBLL.GetMdbID(TableName, SqlLink);
        }
        /// <summary>
        /// Flips IsView and returns the new value: "0" becomes "1", and anything else becomes "0".
        /// It returns an empty string when the row is missing or an error is logged. The log entry
        /// is written even when the row is missing.
        /// </summary>
        public string Operate(string id)
        {
            string BZ = "";
            Base.Conn.Database DB = new Base.Conn.Database();
            try
            {

                MdbModel BModel = MBLL.Read(id);
                if (BModel != null)
                {
                    if (BModel.IsView.Equals("0"))
                    {
                        MBLL.SetIsView(id, "1");
                        BZ = "1";
                    }
                    else
                    {
                        MBLL.SetIsView(id, "0");
                        BZ = "0";
                    }

                }
                Log.Add(4, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_List"));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                DB.Dispose();
            }
            return BZ;
        }
    }
}

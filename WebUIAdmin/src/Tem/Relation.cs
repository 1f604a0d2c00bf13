/*
 * Maintains the links between registered tables, each a field of one table joined to a field of
 * another. Static helpers add or remove a link by table and field name, looking up their ids
 * through Mdb and Word. Editing the links of one table is a three-step sequence: Add1, then
 * AddValue once per link, then Add2. View renders the stored links as editable HTML rows, and
 * CreateRelationFile writes a table's links to XML files and clears their cache.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Base.IO;
using Base.Cache;
using RelationModel = Web.Model.Admin.Tem.Relation;
using RelationManage = Web.BLL.Admin.Tem.Relation;
using MdbModel = Web.Model.Admin.Tem.Mdb;

namespace Web.UI.Admin.Tem
{
    public class Relation
    {
        /// <summary>
        /// Removes every link that uses the named field. Nothing happens when either the table or
        /// the field id fails pnumeric.
        /// </summary>
        public static bool VelbevioAutoDel(string TableName, string FieldName)
        {
            bool BZ = false;
            string MdbID = Mdb.GetMdbID(TableName);
            if (Base.Fun.fun.pnumeric(MdbID))
            {
                string WordID = Word.GetID(MdbID, FieldName);
                if (Base.Fun.fun.pnumeric(WordID))
                {
                    RelationManage BLL = new RelationManage();
                    BLL.Delete_MdbID_FieldID(MdbID, WordID);
                    BZ = true;
                }
            }
            return BZ;
        }
        /// <summary>
        /// Adds an inner join (IsJoin "1") from field 1 of table 1 to field 2 of table 2 only when
        /// Exit finds no such link, so calling it twice creates one row. It returns true once all
        /// four ids resolve, whether or not a row was inserted.
        /// </summary>
        public static bool SysAutoAdd(string TableName_1, string TableName_2, string FieldName_1, string FieldName_2)
        {
            bool BZ = false;
            string MdbID_1 = Mdb.GetMdbID(TableName_1);
            string MdbID_2 = Mdb.GetMdbID(TableName_2);
            if (Base.Fun.fun.pnumeric(MdbID_1) && Base.Fun.fun.pnumeric(MdbID_2))
            {
                string WordID_1 = Word.GetID(MdbID_1, FieldName_1);
                string WordID_2 = Word.GetID(MdbID_2, FieldName_2);
                if (Base.Fun.fun.pnumeric(WordID_1) && Base.Fun.fun.pnumeric(WordID_2))
                {
                    RelationModel r = new RelationModel();
                    r.Mdbid = MdbID_1;
                    r.Relationid = MdbID_2;
                    r.MdbWordid = WordID_1;
                    r.RelationWordid = WordID_2;
                    r.IsJoin = "1";
                    RelationManage BLL = new RelationManage();
                    if (BLL.Exit(r) == 0)
                    {
                        BLL.Insert(r);
                    }
                    BZ = true;
                }
            }
            return BZ;
        }
        RelationManage ReBLL = new RelationManage();

        /// <summary>
        /// First step of an edit: flags the table's existing links through SetIsBeing so that
        /// AddValue can reuse them.
        /// </summary>
        public bool Add1(RelationModel ReModel)
        {
            ReBLL.SetIsBeing(ReModel.Mdbid, "1");
            return true;
        }

        /// <summary>
        /// Reuses the id that ReadIsBeingTrueValue returns for the table and updates that row in
        /// place. When none is returned, it inserts a new row.
        /// </summary>
        public bool AddValue(RelationModel ReModel)
        {
            bool BZ = true;
            ReModel.Id = ReBLL.ReadIsBeingTrueValue(ReModel.Mdbid);
            if (Base.Fun.fun.pnumeric(ReModel.Id))
            {
                if (ReBLL.Update(ReModel) == 0)
                {
                    BZ = false;
                }
                else 
                {
                    Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_Relation"));
                }
            }
            else
            {
                ReModel = ReBLL.Insert(ReModel);
                if (!Base.Fun.fun.pnumeric(ReModel.Id))
                {
                    BZ = false;
                }
                else
                {
                    Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Tem_Mdb_Relation"));
                }
            }
            return BZ;
        }
        /// <summary>
        /// Last step: DeleteIsBeingTrue removes the rows it selects for the table, and the cached
        /// links of both tables are cleared so that readers reload them.
        /// </summary>
        public bool Add2(RelationModel ReModel)
        {
            ReBLL.DeleteIsBeingTrue(ReModel.Mdbid);
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("Relation_" + ReModel.Mdbid);
            cache.clear("Relation_" + ReModel.Relationid);
            cache.Dispose(); 
            return true;
        }
        /// <summary>
        /// Each link becomes a row of hidden inputs named WordId, MdbID, RelationWordId and
        /// RelationIsJoin, which the form posts back. The delete button removes the row only in the
        /// browser. Links whose target table cannot be read are skipped, and an IsJoin other than
        /// "1" is shown as Left.
        /// </summary>
        public string View(string mdbid)
        {
            StringBuilder BF = new StringBuilder();
            List<RelationModel> li = ReBLL.ReadList(mdbid);
            if (li.Count > 0)
            {
                Mdb MBLL = new Mdb();
                Word WBLL = new Word();
                foreach (RelationModel l in li)
                {
                    MdbModel m = MBLL.View(l.Relationid);
                    if(m!=null)
                    BF.Append("<div style=\"border-bottom:1px solid #c0c0c0;text-align:left;height:25px;margin-bottom:5px;\"><div style=\"float:left;\"><input type=\"button\" value=\"删除\" onclick=\"$(this).parent().parent().remove();\" icon=\"icon-delete\"></div><div style=\"float:left;padding:3px;\">&nbsp;字段：" + WBLL.ViewTitle(l.MdbWordid) + "<input type=\"hidden\" value=\"" + l.MdbWordid + "\" Name=\"WordId\">&nbsp;&nbsp;关联库：" + m.Title + "<input type=\"hidden\" value=\"" + l.Relationid + "\" Name=\"MdbID\">&nbsp;&nbsp;关联字段：" + WBLL.ViewTitle(l.RelationWordid) + "<input type=\"hidden\" value=\"" + l.RelationWordid + "\" Name=\"RelationWordId\">&nbsp;&nbsp;关联方式：" + (l.IsJoin.Equals("1") ? "Inner" : "Left") + "<input type=\"hidden\" value=\"" + l.IsJoin + "\" Name=\"RelationIsJoin\"></div></div>");
                }
            }
            return BF.ToString();
        }
        public void CreateRelationFile(string path ,string MdbId)
        {
            global::System.Data.DataTable dt = ReBLL.ReadListAll_DataTable(MdbId);
            // The table name becomes the element name in the written XML, so readers of these
            // files depend on it.
            dt.TableName = "Tem_Mdb_Relation";
            dt.WriteXmlSchema(Dir.Combine(path, "Template/System/DataBase/Relation_" + MdbId + "_Schema.yq"));
            dt.WriteXml(Dir.Combine(path, "Template/System/DataBase/Relation_" + MdbId + ".yq"));
            dt.Dispose();
            File.createfile("/Template/System/DataBase/Relation_" + MdbId + "_Schema.yq");
            File.createfile("/Template/System/DataBase/Relation_" + MdbId + ".yq");
            Cache cache = new Cache();
            cache.clear("Relation_" + MdbId);
            cache.Dispose(); 
        }
        /// <summary>
        /// Despite its name, this overload writes nothing; it returns all link rows of the table.
        /// </summary>
        public List<RelationModel> CreateRelationFile(string MdbId)
        {
            return ReBLL.ReadListAll(MdbId);
        }
    }
}

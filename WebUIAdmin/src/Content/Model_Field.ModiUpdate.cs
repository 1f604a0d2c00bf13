/*
 * Rewrites a multi-value field on a content row from the rows of each linked extension table, then
 * deletes extension rows that the field listed but the query no longer returns. For each entry in
 * the model list, it resolves the extension table and its column names and selects the rows tied
 * to the class or special and to the record. It then writes the IDs of the live rows,
 * comma-joined, into the named field of TableName. The field's old ID list drives the cleanup: IDs
 * the query returns are struck off, and numeric leftovers are deleted. One database connection
 * serves every entry and is disposed at the end.
 */
using Base.Fun;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Model.Admin;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {
        /// <summary>
        /// Does nothing unless the list has entries and ClassID parses as a long; Type "1" means
        /// ClassID is a special ID.
        /// </summary>
        public static void ModiUpdate(string TableName, string Type, string ClassID, string ID, List<Arti_Openmodel> ContentModelID)
        {
            long classNumber;
            if (ContentModelID.Count > 0 && long.TryParse(ClassID, out classNumber))
            {
                string tbname = "";
                long recordNumber = 0;
                // When ID fails either check, the class number stands in as the record key in the
                // query, and the update targets SpecialID or ClassID instead of ID.
                bool hasID = ID.pnumeric() && long.TryParse(ID.Trim(), out recordNumber);
                List<string> downIDS = new List<string>();
                //遍历扩展表
                StringBuilder sb = new StringBuilder();
                Base.Conn.Database conn = new Base.Conn.Database();
                try
                {
                foreach (Arti_Openmodel bmodel in ContentModelID)
                {
                    if (bmodel.ModelID.pnumeric())
                    {
                        // The field's current ID list, trimmed, with empty parts dropped; for
                        // example, "5, 7,,9" gives 5, 7 and 9.
                        downIDS = new List<string>(((Arti_FieldValue)bmodel).FieldValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                        tbname = Model.GetModelTableName(bmodel.ModelID);
                        // An empty name for isdel, status or isaudit means that filter is skipped
                        // and its column is not selected.
                        string cd = GetModelName(bmodel.ModelID, "catid", "");
                        string fd = GetModelName(bmodel.ModelID, "artiid", "");
                        string ff = GetModelName(bmodel.ModelID, "field", "");
                        string g = GetModelName(bmodel.ModelID, "isdel", "");
                        string h = GetModelName(bmodel.ModelID, "status", "");
                        string i = GetModelName(bmodel.ModelID, "isaudit", "");
                        DataTable dt = new DataTable();
                        if (Type.Equals("1"))
                        {
                            //通过特殊专题 ClassID是专题ID
                            tbname = tbname + "_Special";
                        }
                        long fieldNumber = Convert.ToInt64(bmodel.FieldID);
                        // Only numbers are concatenated as values, and every table and column name
                        // goes through BracketName.
                        dt = conn.GetData("Select [ID]" + (g.Length > 0 ? "," + BracketName(g) : "") + (h.Length > 0 ? "," + BracketName(h) : "") + (i.Length > 0 ? "," + BracketName(i) : "") + " From " + BracketName(tbname) + " Where " + BracketName(cd) + "=" + classNumber + " and " + BracketName(ff) + "=" + fieldNumber + " and " + BracketName(fd) + "=" + (hasID ? recordNumber : classNumber) + " order by [id]");

                        // sb is shared across models, so it is emptied before each one.
                        sb.Remove(0, sb.Length);
                        bool ifok = true;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // A row is kept only if isdel is not "1", status is "0" and isaudit is
                            // not "0"; each test applies only when its column name is known.
                            ifok = true;
                            if (g.Length > 0 && dr[g].ToString().Equals("1"))
                            {
                                ifok = false;
                            }
                            if (ifok && h.Length > 0 && !dr[h].ToString().Equals("0"))
                            {
                                ifok = false;
                            }
                            if (ifok && i.Length > 0 && dr[i].ToString().Equals("0"))
                            {
                                ifok = false;
                            }
                            if (ifok)
                            {
                                sb.Append(dr["ID"].ToString() + ",");
                            }
                            // Every returned row is struck from the old list, kept or not, so only
                            // IDs the query did not return are left for deletion.
                            downIDS.Remove(dr["ID"].ToString());
                        }
                        dt.Dispose();
                        // The trailing comma is trimmed and quotes are doubled; for example, kept
                        // rows 5 and 7 give '5,7', and no kept rows give ''.
                        string setClause = "Update " + BracketName(TableName) + " set " + BracketName(((Arti_FieldValue)bmodel).FieldName) + "='" + sb.ToString().TrimEnd(new char[] { ',' }).Replace("'", "''") + "'";
                        if (hasID)
                        {
                            //通过ArtiID/OtherID
                            conn.ExeSql(setClause + " Where [ID]=" + recordNumber);
                        }
                        else if (Type.Equals("1"))
                        {
                            //通过特殊专题 ClassID是专题ID
                            conn.ExeSql(setClause + " Where [SpecialID]=" + classNumber);
                        }
                        else
                        {
                            //通过ClassID
                            conn.ExeSql(setClause + " Where [ClassID]=" + classNumber);
                        }
                        // Only leftovers that parse as longs are deleted, rewritten from the
                        // parsed value; for example, old list 5,7,9 with rows 5 and 7 returned
                        // deletes id 9.
                        List<string> safeIDS = new List<string>();
                        foreach (string downID in downIDS)
                        {
                            long idNumber;
                            if (long.TryParse(downID.Trim(), out idNumber))
                            {
                                safeIDS.Add(idNumber.ToString());
                            }
                        }
                        if (safeIDS.Count > 0)
                        {
                            conn.ExeSql("Delete From " + BracketName(tbname) + " Where [id] in (" + string.Join(",", safeIDS.ToArray()) + ")");
                        }
                    }
                }
                }
                finally
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Wraps a name in square brackets, doubling any ']' so it cannot end the bracket early;
        /// null becomes an empty bracket pair.
        /// </summary>
        private static string BracketName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }
    }
}

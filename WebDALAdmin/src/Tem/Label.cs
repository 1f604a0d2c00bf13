/*
 * Reads template labels from the prefixed Tem_Tem_Label table, with each call opening and
 * disposing its own Base.Conn.Database. ReadList returns every label without its Content column,
 * while Read loads a single label including Content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using LabelModel = Web.Model.Admin.Tem.Label;

namespace Web.DAL.Admin.Tem 
{
    public class Label
    {

        /// <summary>
        /// 读取标签列表
        /// </summary>
        public List<LabelModel> ReadList()
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // No filter or ORDER BY, so all labels come back in database order.
            DataTable Dt = Db.GetData("SELECT [ID],[Title],[Type],[LabelType],[UserID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Label") + "]");
            Db.Dispose();
            List<LabelModel> LabelM = new List<LabelModel>();
            LabelModel Model;
            foreach (DataRow Dr in Dt.Rows)
            {
                Model = new LabelModel();
                Model.ID = Dr["ID"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Type = Dr["Type"].ToString();
                Model.LabelType = Dr["LabelType"].ToString();
                Model.UserID = Dr["UserID"].ToString();
                LabelM.Add(Model);

            }
            Dt.Dispose();
            return LabelM;
        }


        /// <summary>
        /// 读取标签
        /// </summary>
        public LabelModel Read(string id)
        {
            // The id is cut down to its digits before concatenation. For example, "12a" reads
            // label 12.
            string digits = new string((id ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length == 0)
            {
                return null;
            }
            Base.Conn.Database Db = new Base.Conn.Database();
            DataTable Dt = Db.GetData("SELECT [ID],[Title],[Type],[Content],[LabelType],[UserID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Label") + "] Where ID=" + digits);
            Db.Dispose();
            // Model stays null when no row matches, so callers must handle a null return.
            LabelModel Model = null;
            if (Dt.Rows.Count > 0)
            {
                Model = new LabelModel();
                // Only the first row is mapped; any further rows are ignored.
                Model.ID = Dt.Rows[0]["ID"].ToString();
                Model.Title = Dt.Rows[0]["Title"].ToString();
                Model.Type = Dt.Rows[0]["Type"].ToString();
                Model.LabelType = Dt.Rows[0]["LabelType"].ToString();
                Model.Content = Dt.Rows[0]["Content"].ToString();
                Model.UserID = Dt.Rows[0]["UserID"].ToString();
            }
            Dt.Dispose();
            return Model;

        }


    }
}

/*
 * Looks up and maintains per-class settings for classified-info fields, falling back to a
 * site-wide default when neither the class nor any ancestor has one. Static helpers keep stored
 * settings in step when a field type is deleted or renamed, and recount how many content rows use
 * each option of a field. The instance methods share one BLL object to read, upsert and delete a
 * single setting keyed by field type, type flag and class id.
 */
using System.Collections.Generic;
using Base.Fun;
using InfoViewSelect = Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect;

namespace Web.UI.Admin.ArtiFun
{
    /// <summary>
    /// 分类信息的栏目独立设置
    /// </summary>
    public class Info_Setup
    {
        /// <summary>
        /// One BLL instance shared by View, Update and Del; the static methods create their own.
        /// </summary>
        private Web.BLL.Admin.ArtiFun.Info_Setup SetupBLL = new Web.BLL.Admin.ArtiFun.Info_Setup();

        /// <summary>
        /// 栏目或其最近上级的独立设置；没有时为全站设置（Type、ClassID 为 0）
        /// </summary>
        public static Web.Model.Admin.ArtiFun.Info_Setup ReadWhereSetup(string FieldType, string Type, string ClassID)
        {
            Web.Model.Admin.ArtiFun.Info_Setup m = null;
            // A non-numeric ClassID or "0" skips the lookup and goes straight to the site-wide
            // default below.
            if (fun.pnumeric(ClassID) && !ClassID.Equals("0"))
            {
                Web.BLL.Admin.ArtiFun.Info_Setup bll = new Web.BLL.Admin.ArtiFun.Info_Setup();
                // Type "1" takes the ancestor chain from Special, any other value from Category.
                string path = Type.Equals("1") ? Special.GetParentPath(ClassID) : Category.GetParentPath(ClassID);
                // Appends the class to its ancestors and strips stray commas: parent path "0,3"
                // with ClassID 12 gives "0,3,12", and an empty parent path gives just "12".
                path = (path.Trim(',') + "," + ClassID).Trim(',');
                // The BLL gets the whole chain, so a setting stored on the class or on one of its
                // ancestors can match.
                m = Type.Equals("1") ? bll.GetReadSpecialClassID(FieldType, Type, path) : bll.GetReadCategoryClassID(FieldType, Type, path);
            }
            // No match yields a new model for this field type with Type and ClassID "0", so
            // callers do not receive null.
            return m ?? new Web.Model.Admin.ArtiFun.Info_Setup(FieldType, "0", "0");
        }

        public static void Link_Del(string FieldType)
        {
            // Removes the stored settings for this field type.
            new Web.BLL.Admin.ArtiFun.Info_Setup().Delete(FieldType);
        }

        public static void Link_Modi(string OldFieldType, string NewFieldType)
        {
            // Moves stored settings from the old field type name to the new one.
            new Web.BLL.Admin.ArtiFun.Info_Setup().ModiFieldType(OldFieldType, NewFieldType);
        }

        /// <summary>
        /// 重新统计字段选项被内容引用的次数（Num）
        /// </summary>
        public static void Link_Update(string FieldType, InfoViewSelect View, string Path)
        {
            // FieldType holds the column name before its last underscore and the model id after
            // it: "Color_5" means column "Color" in the table of model "5".
            int i = FieldType.LastIndexOf('_');
            // No underscore, an underscore in first place, or a view of None leaves the counts
            // untouched.
            if (i < 1 || View.ToString().Equals("None")) return;
            string table = Web.UI.Admin.Content.Model.GetModelTableName(FieldType.Substring(i + 1));
            string field = FieldType.Substring(0, i);
            // An unknown model id gives an empty table name and stops the recount.
            if (table.Length == 0) return;
            Base.Conn.Database db = new Base.Conn.Database();
            db.SetWebPath(Path);
            try
            {
                // Reads every option row defined for this field type; each option Id is what
                // content rows store in their comma-separated column.
                global::System.Data.DataTable dt = db.GetData("Select [Id] From [" + Web.BLL.TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [FieldType]=@FieldType", db.CreateParameter("@FieldType", FieldType, global::System.Data.DbType.String));
                foreach (global::System.Data.DataRow dr in dt.Rows)
                {
                    string id = dr[0].ToString();
                    // The column is wrapped in commas so the pattern ",id," matches whole ids:
                    // option 4 matches a stored "3,4,9" but not "14".
                    object n = db.GetValue("Select Count(*) From [" + table + "] Where " + Base.DataBase.Difference.SplitJointString("", "','", "[" + field + "]", "','") + " like @Like", db.CreateParameter("@Like", "%," + id + ",%", global::System.Data.DbType.String));
                    // The count is passed through fun.IsZero before it is written as Num.
                    db.ExeSql("Update [" + Web.BLL.TablePrefix.GetTableName("Sys_Arti_Info") + "] Set [Num]=@Num Where [Id]=@Id", db.CreateParameter("@Num", fun.IsZero(global::System.Convert.ToString(n)), global::System.Data.DbType.Int32), db.CreateParameter("@Id", id, global::System.Data.DbType.Int32));
                }
            }
            catch (global::System.Exception ex)
            {
                // A failure is logged with the given web path and ends the recount; the connection
                // is disposed after the catch in both cases.
                Base.Error.Error.WriteError(ex, Path);
            }
            db.Dispose();
        }

        public Web.Model.Admin.ArtiFun.Info_Setup View(Web.Model.Admin.ArtiFun.Info_Setup model)
        {
            List<Web.Model.Admin.ArtiFun.Info_Setup> list = SetupBLL.ReadList(model.FieldType, model.Type, model.ClassID);
            // First matching row, or null when no setting exists yet; Update relies on that null.
            return list != null && list.Count > 0 ? list[0] : null;
        }

        public bool Update(Web.Model.Admin.ArtiFun.Info_Setup model, InfoViewSelect View)
        {
            // Upsert: an existing row for the same key is updated, otherwise the model is
            // inserted; true when the BLL reports at least one affected row.
            return (this.View(model) != null ? SetupBLL.Update(model) : SetupBLL.Insert(model)) > 0;
        }

        public bool Del(InfoViewSelect View, Web.Model.Admin.ArtiFun.Info_Setup model)
        {
            // Removes the setting for the model's class; true when a row was deleted.
            return SetupBLL.DeleteClassID(model) > 0;
        }
    }
}

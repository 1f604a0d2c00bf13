/*
 * Reads, renders and maintains the selectable options of a content field, with FieldType naming
 * the field as field name plus model ID. ReadList resolves which setup applies for a column or
 * topic and loads its options. ViewOption turns them into option tags, checkbox or radio list
 * items, or a JSON-like array. The static Link_ methods keep options in step when a field is
 * renamed or deleted, or when a column or topic is deleted. The instance methods share one
 * business object for adding, editing, deleting and reordering, and log each successful change.
 */
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using InfoViewSelect = Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect;

namespace Web.UI.Admin.ArtiFun
{
    /// <summary>
    /// 分类信息（作者、来源、分类等字段的选项，FieldType 为 字段名_模型ID）
    /// </summary>
    public class Info
    {
        /// <summary>
        /// Shared by every instance method below; the static methods create their own.
        /// </summary>
        private Web.BLL.Admin.ArtiFun.Info InfoBLL = new Web.BLL.Admin.ArtiFun.Info();

        /// <summary>
        /// 按栏目（含上级栏目的独立设置）读取字段的选项
        /// </summary>
        public static List<Web.Model.Admin.ArtiFun.Info> ReadList(string FieldType, string Type, string ClassID)
        {
            // The setup found here decides which Type and ClassID the options are read under. Its
            // values are normalised through IsZero before building the query model.
            Web.Model.Admin.ArtiFun.Info_Setup setup = Info_Setup.ReadWhereSetup(FieldType, Type, ClassID);
            Web.Model.Admin.ArtiFun.Info_Setup m = new Web.Model.Admin.ArtiFun.Info_Setup(FieldType, fun.IsZero(setup.Type), fun.IsZero(setup.ClassID));
            // The identity lambda relies on each setup element being usable as an Info.
            return new Web.BLL.Admin.ArtiFun.Info_Setup().ReadWriteSetup("0", m).ConvertAll<Web.Model.Admin.ArtiFun.Info>(c => c);
        }

        /// <summary>
        /// 选项HTML：下拉、单选、复选或JS数据；Value 为已选ID（逗号分隔）
        /// </summary>
        public static string ViewOption(string ObjName, string FieldType, string Type, string ClassID, string Value, InfoViewSelect View, string IdName)
        {
            List<Web.Model.Admin.ArtiFun.Info> list = ReadList(FieldType, Type, ClassID);
            StringBuilder sb = new StringBuilder();
            // Wrapping in commas gives exact matching: Value "2,5" becomes ",2,5,", which contains
            // ",5," but not ",15,". An item is selected if either its Id or its Title matches.
            string sel = "," + Value + ",";
            string name = View.ToString();
            int i = 0;
            foreach (Web.Model.Admin.ArtiFun.Info m in list)
            {
                bool on = sel.Contains("," + m.Id + ",") || sel.Contains("," + m.Title + ",");
                // Element ids use IdName when given, else ObjName, plus the item's position, e.g.
                // "Author_0". Labels point at them through the for attribute.
                string id = (IdName.Length > 0 ? IdName : ObjName) + "_" + i;
                // The enum member's name picks the output form; any name not listed falls to
                // option tags.
                switch (name)
                {
                    case "JavaScript":
                    case "JavaScriptJsON":
                        sb.Append((i > 0 ? "," : "") + "{\"id\":\"" + m.Id + "\",\"name\":\"" + JScript.htmltojavascriptNoD(m.Title) + "\",\"url\":\"" + JScript.htmltojavascriptNoD(m.Url) + "\"}");
                        break;
                    case "CheckedRadio":
                    case "CheckBox":
                    case "Classify":
                    case "Intelligent":
                    case "UpdateTextArea":
                        sb.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input type=\"checkbox\" name=\"" + ObjName + "\" id=\"" + id + "\" value=\"" + m.Id + "\"" + (on ? " checked=\"checked\"" : "") + "/><label for=\"" + id + "\">" + m.Title + "</label></li>");
                        break;
                    case "Radio":
                    case "OneClassify":
                    case "OneIntelligent":
                    case "UpdateText":
                        sb.Append("<li class=\"custom-radio\" style=\"float:left;\"><input type=\"radio\" name=\"" + ObjName + "\" id=\"" + id + "\" value=\"" + m.Id + "\"" + (on ? " checked=\"checked\"" : "") + "/><label for=\"" + id + "\">" + m.Title + "</label></li>");
                        break;
                    default:
                        sb.Append("<option value=\"" + m.Id + "\"" + (on ? " selected=\"selected\"" : "") + ">" + m.Title + "</option>");
                        break;
                }
                i++;
            }
            // JavaScript forms are wrapped in brackets and list items in a ul; option tags are
            // returned bare for the caller's select. With no options, the JavaScript forms give
            // "[]" and the others an empty string.
            if (name.StartsWith("JavaScript")) return "[" + sb + "]";
            if (sb.Length > 0 && sb[0] == '<' && sb.ToString().StartsWith("<li")) return "<ul>" + sb + "</ul>";
            return sb.ToString();
        }

        /// <summary>
        /// 字段删除时删除其全部选项
        /// </summary>
        public static void Link_Del(string FieldType)
        {
            new Web.BLL.Admin.ArtiFun.Info().DeleteOnFieldType(FieldType);
        }

        /// <summary>
        /// 字段改名
        /// </summary>
        public static void Link_Modi(string OldFieldType, string NewFieldType)
        {
            new Web.BLL.Admin.ArtiFun.Info().ModiOnFieldType(OldFieldType, NewFieldType);
        }

        /// <summary>
        /// 栏目（0）或专题（1）删除时删除其独立选项与设置
        /// </summary>
        public static void Link_Class(string Type, string ClassID)
        {
            // ClassID must pass the numeric check before any delete. Type goes through IsZero, and
            // both tables are cleared for that Type and ClassID pair.
            if (!fun.pnumeric(ClassID)) return;
            Base.Conn.Database db = new Base.Conn.Database();
            foreach (string t in new string[] { "Sys_Arti_Info", "Sys_Arti_Info_Setup" })
            {
                db.ExeSql("Delete From [" + Web.BLL.TablePrefix.GetTableName(t) + "] Where [Type]=@Type and [ClassID]=@ClassID",
                    db.CreateParameter("@Type", fun.IsZero(Type), global::System.Data.DbType.Int32),
                    db.CreateParameter("@ClassID", ClassID, global::System.Data.DbType.Int32));
            }
            db.Dispose();
        }

        public bool Add(InfoViewSelect View, Web.Model.Admin.ArtiFun.Info info)
        {
            // Any existing match returned by ReadListID blocks the insert and returns false.
            List<Web.Model.Admin.ArtiFun.Info> same = InfoBLL.ReadListID(info);
            if (same != null && same.Count > 0) return false;
            info = InfoBLL.Insert(info);
            // The insert counts as done only if the returned Id passes the numeric check; log code
            // 1 marks an addition.
            if (!fun.pnumeric(info.Id)) return false;
            Base.Log.Log.Add(1, "Sys_Arti_Info", "ID=" + info.Id);
            return true;
        }

        public bool Modiy(Web.Model.Admin.ArtiFun.Info info, InfoViewSelect View)
        {
            List<Web.Model.Admin.ArtiFun.Info> same = InfoBLL.ReadListID(info);
            if (same != null && same.Count > 0) return false;
            // Zero affected rows is a failure; code 2 marks an edit.
            if (InfoBLL.Update(info) == 0) return false;
            Base.Log.Log.Add(2, "Sys_Arti_Info", "ID=" + info.Id);
            return true;
        }

        public bool Del(string ID, InfoViewSelect View)
        {
            // Code 3 marks a deletion and is logged only when a row was removed.
            if (InfoBLL.Delete(ID) == 0) return false;
            Base.Log.Log.Add(3, "Sys_Arti_Info", "ID=" + ID);
            return true;
        }

        /// <summary>
        /// 排序：info.Orders 为按新顺序排列的ID列表
        /// </summary>
        public bool SetOrders(Web.Model.Admin.ArtiFun.Info info, InfoViewSelect View)
        {
            // Position in the list becomes the order value: "7,3,9" sets 7 to 1, 3 to 2, 9 to 3. A
            // non-numeric entry is skipped but still uses up its position.
            string[] ids = info.Orders.Split(',');
            int n = 0;
            for (int i = 0; i < ids.Length; i++)
            {
                if (fun.pnumeric(ids[i])) n += InfoBLL.SetOrder((i + 1).ToString(), ids[i]);
            }
            // True when at least one SetOrder call reported an updated row.
            return n > 0;
        }

        public Web.Model.Admin.ArtiFun.Info View(string ID)
        {
            return InfoBLL.Read(ID);
        }
    }
}

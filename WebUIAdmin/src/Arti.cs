/*
 * Content items (articles) of the per-model tables. A category's contents live in the model's
 * table, a special's in its "_Special" twin; a sub-list (openmodel field, FieldID) uses the sub
 * model's table. Columns are found by field type (Model_Field.GetModelName): catid, field,
 * artiid, title, url, template, isaudit, isdel, status, adduser, modiuser, addtime, updatetime,
 * order, posid. Form inputs are named FieldName_ModelID, as Model_Field.GetShowText writes them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Base.Conn;
using Base.Fun;
using Web.Model.Admin.Content;
using TypeLayout = Web.Model.Admin.Content.Model_Layout.TypeLayout;
using MArti = Web.Model.Admin.Arti;
using MField = Web.Model.Admin.Content.Model_Field;
using FormGetType = Web.Model.Admin.ReadFormTypeValue.FormGetType;

namespace Web.UI.Admin
{
    /// <summary>
    /// Static helpers, plus three public instance entry points for moving and pushing, that read,
    /// save, list, search, delete and publish content rows of per-model tables. No column name is
    /// fixed: methods ask Col for the column of a field type and usually skip a step when the model
    /// lacks it. Each unit of work creates its own Database and disposes it when its statements are
    /// done; no connection is held in a field.
    /// </summary>
    public class Arti
    {
        #region 模型、表与字段
        /// <summary>
        /// 内容所用模型：有字段ID时为该内容字段的子模型，否则为栏目（0）或专题（1）的模型
        /// </summary>
        public static string GetModelID(string Type, string ClassID, string FieldID)
        {
            // A positive field ID takes priority over the class: the sub-model of that field
            // decides the model, whatever Type and ClassID say.
            if (IsField(FieldID)) return Web.UI.Admin.Content.Model_Field.GetFieldIDModelID(FieldID);
            // Without a numeric class ID no lookup is made and the model ID is empty.
            if (!fun.pnumeric(ClassID)) return "";
            // Only "1" selects a special; any other Type, empty included, is read as a category.
            return Type.Equals("1") ? Special.GetModelId(ClassID) : Category.GetModelId(ClassID);
        }

        /// <summary>
        /// 字段ID（子内容）；"0"为没有字段
        /// </summary>
        static bool IsField(string FieldID)
        {
            // Besides anything fun.pnumeric rejects, "0" also counts as no field, so a FieldID of
            // "0" falls back to the class model.
            return fun.pnumeric(FieldID) && !FieldID.Equals("0");
        }

        /// <summary>
        /// Class-level lookup: an empty FieldID never selects a sub-model.
        /// </summary>
        public static string GetModelID(string Type, string ClassID)
        {
            return GetModelID(Type, ClassID, "");
        }

        public static string ContentModelID(string Type, string ClassID, string FieldID)
        {
            return GetModelID(Type, ClassID, FieldID);
        }

        /// <summary>
        /// Gives the model's table, or its "_Special" twin when Type is "1" and the model's table
        /// type has a special table. For a model table "News", Type "1" gives "News_Special" and
        /// Type "0" gives "News". An empty model table name stays empty; Add, Modi, Del and the
        /// list methods test for that before building SQL.
        /// </summary>
        static string Table(string ModelID, string Type)
        {
            string t = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            return t.Length > 0 && Type.Equals("1") && Web.UI.Admin.Content.Model.IsExistSpecial(Web.UI.Admin.Content.Model.GetModelTableType(ModelID)) ? t + "_Special" : t;
        }

        /// <summary>
        /// Returns the column name of the model field with the given field type, such as "title" or
        /// "isdel"; "" means the model has no field of that type.
        /// </summary>
        static string Col(string ModelID, string FieldType)
        {
            return Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, FieldType, "");
        }

        static List<MField> Fields(string ModelID)
        {
            return Web.UI.Admin.Content.Model_Field.GetModel_Field(ModelID, "");
        }

        /// <summary>
        /// Turns a comma list into a clean "in(...)" list. Each piece is trimmed, kept only if it
        /// parses as a long, and rewritten from the parsed number, so " 3, x,007,,-2" becomes
        /// "3,7,-2". Null or wholly invalid input gives "", which callers test so they never send
        /// an empty "in()".
        /// </summary>
        static string Ids(string IDs)
        {
            List<string> l = new List<string>();
            foreach (string s in (IDs ?? "").Split(',')) { long n; if (long.TryParse(s.Trim(), out n)) l.Add(n.ToString()); }
            return string.Join(",", l.ToArray());
        }

        /// <summary>
        /// Int and long values become Int64 parameters and everything else becomes String; null is
        /// sent as "" rather than DBNull.
        /// </summary>
        static DbParameter P(Database db, string Name, object Value)
        {
            return db.CreateParameter(Name, Value ?? "", Value is int || Value is long ? DbType.Int64 : DbType.String);
        }

        /// <summary>
        /// The WHERE text is inserted as written; every caller in this class builds it only from
        /// parsed numbers or the output of Ids.
        /// </summary>
        static DataTable Rows(string TableName, string Where, params DbParameter[] ps)
        {
            Database db = new Database();
            DataTable dt = db.GetData("Select * From [" + TableName + "]" + (Where.Length > 0 ? " Where " + Where : ""), ps);
            db.Dispose();
            return dt;
        }

        /// <summary>
        /// Returns "" when the column name is empty (the model lacks that field type), when the row
        /// has no such column, or when the value is DBNull, so absent fields never throw.
        /// </summary>
        static string Val(DataRow dr, string Column)
        {
            return Column.Length > 0 && dr.Table.Columns.Contains(Column) ? dr[Column].ToString() : "";
        }

        /// <summary>
        /// Any failure while reading the login, or no login at all, leaves ID "0" and an empty name
        /// and roles, so callers always receive an object.
        /// </summary>
        static UserLoginInfo User()
        {
            UserLoginInfo u = new UserLoginInfo();
            try
            {
                Web.Model.Admin.Manager.UserLogin l = Web.UI.Admin.Manager.Users.GetUserInfo();
                if (l != null) { u.ID = l.UserID; u.Name = l.UserName; u.Roles = l.RoleIDS; }
            }
            catch (Exception) { }
            return u;
        }

        class UserLoginInfo { public string ID = "0", Name = "", Roles = ""; }
        #endregion

        #region 地址
        public static string UrlDoMain(string Url, string DoMainName)
        {
            return UrlDoMain(Url, DoMainName, "");
        }

        /// <summary>
        /// 去掉地址中的域名；给出域名目录时返回相对网站根目录的路径
        /// </summary>
        public static string UrlDoMain(string Url, string DoMainName, string DoMainPath)
        {
            // Nothing can be stripped without both values; a null Url comes back as "".
            if (string.IsNullOrEmpty(Url) || string.IsNullOrEmpty(DoMainName)) return Url ?? "";
            string d = DoMainName.TrimEnd('/');
            if (!d.Contains("://")) d = "http://" + d;
            string rest = null;
            foreach (string pre in new string[] { d, d.Replace("http://", "https://") })
            {
                if (Url.StartsWith(pre + "/", StringComparison.OrdinalIgnoreCase) || Url.Equals(pre, StringComparison.OrdinalIgnoreCase)) { rest = Url.Substring(pre.Length); break; }
            }
            if (rest == null)
            {
                // A URL on another host is returned untouched, and so is a relative one when no
                // site directory is given.
                if (Url.Contains("://") || DoMainPath.Length == 0) return Url;
                rest = Url;
            }
            rest = "/" + rest.TrimStart('/');
            return DoMainPath.Trim('/').Length > 0 ? "/" + DoMainPath.Trim('/') + rest : rest;
        }

        /// <summary>
        /// 目录地址补上默认文件名 index.扩展名
        /// </summary>
        public static string UrlFileName(string Url)
        {
            // Absolute URLs and empty values are returned as given, and null as ""; only
            // site-relative paths are completed.
            if (string.IsNullOrEmpty(Url) || Url.Contains("://")) return Url ?? "";
            string path = Url.Split('?')[0];
            // Only the part before "?" is tested. When it ends in "/", the query is dropped, so
            // "/news/?p=2" becomes "/news/index.html" with the default extension.
            if (path.EndsWith("/"))
            {
                // An empty extension setting falls back to "html", and a leading dot is removed,
                // so ".htm" and "htm" both give "index.htm".
                string ext = new Web.UI.Admin.System.SiteInfo().GetInfo().HtmlExt;
                Url = path + "index." + (string.IsNullOrEmpty(ext) ? "html" : ext.TrimStart('.'));
            }
            return Url;
        }
        #endregion

        #region 统计与权限
        /// <summary>
        /// 栏目下有内容时返回内容数，否则返回空
        /// </summary>
        public static string ArtiNum(string ClassID, string Type)
        {
            // Counts every row of the class in its content table, recycled ones included, since no
            // isdel condition is added.
            string ModelID = GetModelID(Type, ClassID, "");
            string table = Table(ModelID, Type), cat = Col(ModelID, "catid");
            // Without a table or a catid column there is nothing to count.
            if (table.Length == 0 || cat.Length == 0) return "";
            Database db = new Database();
            string n = Convert.ToString(db.GetValue("Select Count(*) From [" + table + "] Where [" + cat + "]=@ClassID", P(db, "@ClassID", ClassID)));
            db.Dispose();
            // A count of "0" or a non-numeric result also gives "", so the caller can show
            // nothing.
            return fun.pnumeric(n) && !n.Equals("0") ? n : "";
        }

        public static Dictionary<string, Model_Layout_Size> WinSizeMess(string Type, string ClassID, string FieldID, string UserRoles)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            // Sub-content is looked up with class "0", so a sub-model's window sizes do not depend
            // on the category it is opened from.
            return Web.UI.Admin.Content.Model_Layout.LayoutSize(ModelID, Type, IsField(FieldID) ? "0" : ClassID, UserRoles);
        }

        /// <summary>
        /// 当前用户能否操作这些内容：超级管理员、有操作权，或都是自己录入的
        /// </summary>
        public static bool AddUserRole(string Type, string ClassID, string IDs)
        {
            // Super administrators skip every later check.
            if (Web.UI.Admin.Manager.Users.UserSuperAdmin()) return true;
            UserLoginInfo u = User();
            // Without the category's operate right the answer is false, even for the user's own
            // items.
            if (!CatagroyPermissionsOperate(ClassID, Type)) return false;
            string ModelID = GetModelID(Type, ClassID, "");
            string add = Col(ModelID, "adduser"), ids = Ids(IDs);
            // A model with no adduser column, or an IDs value with no valid number, needs nothing
            // more.
            if (add.Length == 0 || ids.Length == 0) return true;
            Database db = new Database();
            // Counts the selected rows whose adduser differs from the current user's name; adduser
            // holds names, as ReadFormValue writes them. For IDs "5,6" where only 6 was added by
            // someone else, the count is 1.
            string n = Convert.ToString(db.GetValue("Select Count(*) From [" + Table(ModelID, Type) + "] Where [ID] in(" + ids + ") and [" + add + "]<>@User", P(db, "@User", u.Name)));
            db.Dispose();
            // If every selected row is the user's own, that is enough; otherwise the user needs
            // level 2 rights on the content list page.
            return n.Equals("0") || Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 2);
        }

        static bool CatagroyPermissionsOperate(string ClassID, string Type)
        {
            return Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ClassID, Type, true);
        }

        /// <summary>
        /// 模型是否有排序字段
        /// </summary>
        public static bool GetOrderID(string ClassID, string Type, string FieldID)
        {
            // Reports whether the model (the sub-model when FieldID is given) has an "order"
            // field; no ID is returned.
            return Col(GetModelID(Type, ClassID, FieldID), "order").Length > 0;
        }
        #endregion

        #region 表单取值
        /// <summary>
        /// 读取一个字段的表单值（系统字段自动取值），收集图片、视频与默认值标签
        /// </summary>
        public static Web.Model.Admin.ReadFormTypeValue ReadFormValue(Model_FieldTypeAndValue FiledStr, MField Field, string DoMain, string TableName, string ArtiID, string ClassID, string FieldID, string Type, ref List<string> PicFileList, ref List<string> VideoFileList, ref Dictionary<string, string> PlusFunList, bool IsModi)
        {
            Web.Model.Admin.ReadFormTypeValue v = new Web.Model.Admin.ReadFormTypeValue();
            v.FormType = FiledStr.Type;
            HttpRequest req = HttpContext.Current.Request;
            string name = Field.FieldName + "_" + Field.ModelID;
            // The form takes priority over the query string. Null from both marks the field as not
            // posted, which later decides whether defaults apply.
            string value = req.Form[name] ?? req.QueryString[name];
            bool posted = value != null;
            value = value ?? "";
            // System field types override what was posted. catid always takes ClassID, field and
            // artiid take their arguments only when numeric, and modiuser and updatetime are
            // always refreshed.
            switch (Field.FieldType)
            {
                case "catid": value = ClassID; break;
                case "field": if (fun.pnumeric(FieldID)) value = FieldID; break;
                case "artiid": if (fun.pnumeric(ArtiID)) value = ArtiID; break;
                // On add, the current user's name is always stored; on modify, only a blank value
                // is filled.
                case "adduser": if (!IsModi || value.Length == 0) value = User().Name; break;
                case "modiuser": value = User().Name; break;
                case "updatetime": value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break;
                case "addtime":
                // A posted value is kept only when it is a date; anything else becomes the current
                // time in 24-hour "yyyy-MM-dd HH:mm:ss" form.
                case "posttime": if (!fun.IsDate(value)) value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break;
                // The client IP is recorded on add only.
                case "ip": if (!IsModi) value = fun.GetRealIP(); break;
                // The stored value stays as posted; the picture list gets the path with the site's
                // domain removed, for UpdatePic to link later.
                case "pic": if (value.Length > 0) PicFileList.Add(UrlDoMain(value, DoMain)); break;
                case "video": if (value.Length > 0) VideoFileList.Add(value); break;
                // The template control posts two parts, name_1 and name_2. When the field itself
                // was absent, they are joined as "class|list", so "5" and "12" give "5|12", and
                // the field counts as posted so no default overwrites it.
                case "template": if (!posted && req.Form[name + "_2"] != null) { value = req.Form[name + "_1"] + "|" + req.Form[name + "_2"]; posted = true; } break;
                case "editor":
                    // 关键字链接：表单的 _Link（1 增加、0 移除、2 不使用）
                    if (req.Form[name + "_Link"] != null) value = new Web.UI.Admin.System.ContentKeyword().ContentAddLink(value, req.Form[name + "_Link"]);
                    // Images referenced in the HTML are collected after link processing, so they
                    // are read from the final text.
                    Arti_Pic.ValueFile(value, ref PicFileList); break;
                // Plain text areas are scanned for image files too, without the keyword link step.
                case "textarea": Arti_Pic.ValueFile(value, ref PicFileList); break;
            }
            // Defaults apply only on add, and only to fields that were not posted and are still
            // empty. System fields filled above are not affected unless they came out empty.
            if (!posted && !IsModi && value.Length == 0)
            {
                // A default-value label is stored under "Field" plus the field ID. That is the
                // name ReadForm gives the SQL parameter, minus the "@", so ReplaceFieldValueFun
                // can run the label once every field has been read.
                if (FiledStr.FieldSetupValue.Length > 0) PlusFunList["Field" + Field.FieldID] = FiledStr.FieldSetupValue;
                // Single quotes around a default are removed: "'abc'" gives "abc".
                value = FiledStr.FieldDefaultValue.Trim('\'');
            }
            if (FiledStr.IsKeyWords && value.Length > 0)
            {
                // Full-width commas and spaces both become commas, so "a，b c" gives "a,b,c"; two
                // spaces in a row give an empty entry, as in "a,,b".
                value = value.Replace("，", ",").Replace(" ", ",");
            }
            v.FormValue = value;
            return v;
        }

        /// <summary>
        /// 按字段取值类型加入SQL参数（参数名为 @Name）
        /// </summary>
        public static void Model_FieldTypeAndValueToSql(Database db, ref List<DbParameter> ps, Web.Model.Admin.ReadFormTypeValue Value, string Name)
        {
            string v = Value.FormValue ?? "";
            object o;
            DbType t;
            // A null FormValue was already turned into "", so each branch below works on text.
            switch (Value.FormType)
            {
                // For numeric fields only the first comma piece counts, and anything unparsable
                // becomes 0, so "12,13" gives 12 and "" gives 0.
                case FormGetType.FormTextDate: long n; o = long.TryParse(v.Split(',')[0], out n) ? n : 0L; t = DbType.Int64; break;
                // Decimal field; the value is 0 when the text is not a number.
                case FormGetType.FormInputRadio: decimal d; o = decimal.TryParse(v, out d) ? d : 0m; t = DbType.Decimal; break;
                // A non-date value is stored as DBNull rather than failing the statement.
                case FormGetType.FormDateTime: o = fun.IsDate(v) ? (object)DateTime.Parse(v) : DBNull.Value; t = DbType.DateTime; break;
                default: o = v; t = DbType.String; break;
            }
            // Accepts the name with or without a leading "@": "Field12" and "@Field12" both give
            // "@Field12".
            ps.Add(db.CreateParameter("@" + Name.TrimStart('@'), o, t));
        }

        /// <summary>
        /// 用其余字段值运行默认值标签，结果写入对应参数
        /// </summary>
        public static void ReplaceFieldValueFun(Dictionary<string, string> PlusFunList, ref List<DbParameter> ps)
        {
            // With no labels there is nothing to do, and the parameters keep the defaults
            // ReadFormValue set.
            if (PlusFunList.Count == 0) return;
            StringBuilder q = new StringBuilder();
            // Builds "&Field3=...&Field5=..." from every parameter, URL-encoded, before any label
            // runs. A label therefore sees the other fields' submitted values and the raw defaults
            // of other label fields, not their results.
            foreach (DbParameter p in ps) q.Append("&" + p.ParameterName.TrimStart('@', '?') + "=" + HttpUtility.UrlEncode(Convert.ToString(p.Value)));
            foreach (DbParameter p in ps)
            {
                string label;
                // The parameter name without "@" or "?" is the key that ReadFormValue wrote.
                if (PlusFunList.TryGetValue(p.ParameterName.TrimStart('@', '?'), out label))
                {
                    string r = Web.UI.Html.VelbeVioHtml.RunLabelHtml(label, q.ToString());
                    // String parameters take the label's output as is. Other parameters take it
                    // trimmed and parsed as a long, or 0 when that fails, so " 42 " gives 42 and
                    // "abc" gives 0.
                    long n; p.Value = p.DbType == DbType.String ? (object)r : (object)(long.TryParse(r.Trim(), out n) ? n : 0L);
                }
            }
        }

        /// <summary>
        /// 读出表单全部字段，得到列名、参数与附带信息；Missing 收集必填（长度设置首项不为0）却为空的字段说明
        /// </summary>
        static List<DbParameter> ReadForm(Database db, string ModelID, string ClassID, string Type, string FieldID, string ArtiID, bool IsModi, bool IsOperate, List<string> Cols, List<string> Pics, List<string> Videos, List<Web.Model.Admin.Arti_FieldValue> Files, List<Web.Model.Admin.Arti_Openmodel> Open, List<string> Missing)
        {
            List<DbParameter> ps = new List<DbParameter>();
            Dictionary<string, string> fun2 = new Dictionary<string, string>();
            string domain = "", path = "";
            // The domain of the category, or of the special when Type is "1", is used to strip
            // picture URLs down to site paths.
            Web.UI.Admin.NoTable.Domain.GetDomain(Type.Equals("1") ? 1 : 0, ClassID, ref domain, ref path);
            // These are the caller's own list objects, so pictures and videos added by
            // ReadFormValue reach Add and Update.
            List<string> pics = Pics, videos = Videos;
            foreach (MField f in Fields(ModelID))
            {
                // The id column is never written, and disabled fields are skipped unless they are
                // system fields.
                if (f.FieldType.Equals("id") || (f.IsDisable == 1 && f.IsSys == 0)) continue;
                // On modify, fields fixed at creation keep their stored values. The commas around
                // both the list and the type make the test match whole types only.
                if (IsModi && ",adduser,addtime,ip,catid,field,artiid,".Contains("," + f.FieldType + ",")) continue;
                // Without operate rights, a modify leaves the audit state, position flags and
                // order untouched.
                if (!IsOperate && IsModi && ",isaudit,posid,order,".Contains("," + f.FieldType + ",")) continue;
                Model_FieldTypeAndValue fs = Web.UI.Admin.Content.Model_Field.GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), f.FieldType, f.Parameters, f.LongRange);
                // A type with no storage form is not a column, except openmodel, which still
                // stores its value.
                if (string.IsNullOrEmpty(fs.FieldType) && f.FieldType != "openmodel") continue;
                Web.Model.Admin.ReadFormTypeValue v = ReadFormValue(fs, f, domain, Table(ModelID, Type), ArtiID, ClassID, FieldID, Type, ref pics, ref videos, ref fun2, IsModi);
                // A field is required when the first part of LongRange is not zero: "1|200" makes
                // it required and "0|200" does not. Its description goes to Missing, and reading
                // continues so all missing fields are reported together.
                if (v.FormValue.Trim().Length == 0 && !fun.IsZero(f.LongRange.Split('|')[0]).Equals("0")) Missing.Add(f.Description);
                // filelist values made only of digits and commas, such as "3,8,9", are file IDs to
                // be linked to the item after saving.
                if (f.FieldType.Equals("filelist") && fun.pnumeric(v.FormValue.Replace(",", ""))) Files.Add(new Web.Model.Admin.Arti_FieldValue(f.FieldID, f.FieldName, v.FormValue));
                // The first part of the field's Parameters names the sub-model. The value is
                // trimmed of outer commas, and the assignment inside the call also changes the
                // value that is saved.
                if (f.FieldType.Equals("openmodel")) Open.Add(new Web.Model.Admin.Arti_Openmodel(f.Parameters.Split('|')[0], v.FormValue = v.FormValue.Trim(','), f.FieldID, f.FieldName));
                // One column and one parameter are added per field in the same pass, so Cols[i]
                // always matches ps[i]; FieldParam and the SQL builders rely on this.
                Cols.Add(f.FieldName);
                Model_FieldTypeAndValueToSql(db, ref ps, v, "Field" + f.FieldID);
            }
            // Labels run last so they can read every other field's value.
            ReplaceFieldValueFun(fun2, ref ps);
            return ps;
        }

        static string FieldParam(List<DbParameter> ps, List<string> Cols, string Column)
        {
            // Finds a column's value by its position in Cols; an empty or absent column gives "".
            int i = Column.Length > 0 ? Cols.IndexOf(Column) : -1;
            return i >= 0 ? Convert.ToString(ps[i].Value) : "";
        }
        #endregion

        #region 添加与修改
        /// <summary>
        /// 添加内容（表单提交），返回新ID；Message 为出错时的提示
        /// </summary>
        public static string Add(string ClassID, string Type, string AddType, out string Message, string FieldID, string ArtiID, out MArti Model)
        {
            Message = "";
            Model = new MArti();
            // With a numeric FieldID the item is sub-content, stored in the sub-model's table.
            string ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type);
            // A missing table stops before any form reading.
            if (table.Length == 0) { Message = Alert("错误：模型不存在。"); return ""; }
            List<string> cols = new List<string>(), pics = new List<string>(), videos = new List<string>();
            List<Web.Model.Admin.Arti_FieldValue> files = new List<Web.Model.Admin.Arti_FieldValue>();
            List<Web.Model.Admin.Arti_Openmodel> open = new List<Web.Model.Admin.Arti_Openmodel>();
            Database db = new Database();
            List<string> missing = new List<string>();
            // Adding reads the creation-time fields from the form and, with IsOperate true, the
            // audit, position and order fields too.
            List<DbParameter> ps = ReadForm(db, ModelID, ClassID, Type, FieldID, ArtiID, false, true, cols, pics, videos, files, open, missing);
            // All missing required fields are listed in one message, joined by "、".
            if (missing.Count > 0) { db.Dispose(); Message = Alert("错误：" + string.Join("、", missing.ToArray()) + "必须填写。"); return ""; }
            string title = FieldParam(ps, cols, Col(ModelID, "title"));
            string url = Col(ModelID, "url"), tem = Col(ModelID, "template"), audit = Col(ModelID, "isaudit");
            // The URL, template and audit defaults apply only to top-level items, not to
            // sub-content.
            if (!fun.pnumeric(FieldID))
            {
                // A blank address takes the class's file-name rule. The rule may contain [ID], so
                // ContentUrlFormat expands it after the insert, once the new ID exists.
                if (url.Length > 0 && FieldParam(ps, cols, url).Length == 0) ps[cols.IndexOf(url)].Value = Type.Equals("1") ? Special.GetSpecialFormatFileName(ClassID) : Category.GetClassFormatFileName(ClassID);
                // A blank template takes the class's "class|list" template pair from ContentTem.
                if (tem.Length > 0 && FieldParam(ps, cols, tem).Length == 0) ps[cols.IndexOf(tem)].Value = ContentTem(ClassID, Type);
                // The audit value is always replaced by AuditValue, so a posted value survives
                // only in a class without a workflow.
                if (audit.Length > 0) ps[cols.IndexOf(audit)].Value = long.Parse(AuditValue(ClassID, Type, FieldParam(ps, cols, audit)));
            }
            string sql = "Insert Into [" + table + "]([" + string.Join("],[", cols.ToArray()) + "]) Values(";
            // Parameter names are listed in the same order as cols, so each value lines up with
            // its column.
            for (int i = 0; i < ps.Count; i++) sql += (i > 0 ? "," : "") + ps[i].ParameterName;
            string newid = Convert.ToString(db.GetNewID_List(sql + ")", ps));
            db.Dispose();
            // A non-numeric result means the insert failed, and nothing else has been done yet.
            if (!fun.pnumeric(newid)) { Message = Alert("错误：添加失败。"); return ""; }
            if (url.Length > 0 && !fun.pnumeric(FieldID))
            {
                Database db2 = new Database();
                ContentUrl.ContentUrlFormat(db2, Type, FieldParam(ps, cols, url), url, ClassID, ModelID, table, newid);
                db2.Dispose();
            }
            // Pictures, files, videos and openmodel links are saved only after the row exists,
            // because they need its ID.
            AfterSave(table, ModelID, Type, ClassID, newid, pics, videos, files, open, 0);
            // Re-reads the saved row so the caller gets the title, address, template and publish
            // state needed to generate the page.
            Model = ArtiCreateUrl(ModelID, table, Type, newid);
            // When AddType is "0" and the item is not yet audited, a workflow notice is raised;
            // this applies to top-level items only.
            if (AddType.Equals("0") && Model.IsAudit == false && !fun.pnumeric(FieldID))
            {
                Web.UI.Admin.System.Workflow.AddAuditMess(Type, ClassID, newid, Model.Title, 0);
            }
            // Log type 1 is an add.
            Base.Log.Log.Add(1, table, "ID=" + newid);
            return newid;
        }

        static string Alert(string Text)
        {
            // The text goes into a single-quoted JavaScript string as is.
            return "<script type=\"text/javascript\">Dialog.alert('" + Text + "');</script>";
        }

        /// <summary>
        /// 栏目或专题的内容页模板（"栏目模板|列表模板ID"）
        /// </summary>
        static string ContentTem(string ClassID, string Type)
        {
            // The result always contains "|"; ArtiCreateUrl and CreateContent read the part after
            // it as the template ID.
            return Type.Equals("1") ? Special.GetSpecialContent_Tem(ClassID, "Class") + "|" + Special.GetSpecialContent_Tem(ClassID, "List") : Category.GetClassContent_Tem(ClassID, "Class") + "|" + Category.GetClassContent_Tem(ClassID, "List");
        }

        /// <summary>
        /// 有工作流的栏目中新内容为未审（免审用户除外）
        /// </summary>
        static string AuditValue(string ClassID, string Type, string Posted)
        {
            string wf = Type.Equals("1") ? Special.GetWorkFlowID(ClassID) : Category.GetWorkFlowID(ClassID);
            // Without a workflow (ID non-numeric or "0"), a numeric posted value is kept;
            // otherwise "1" is used.
            if (!fun.pnumeric(wf) || wf.Equals("0")) return fun.pnumeric(Posted) ? Posted : "1";
            string audit = "0";
            UserLoginInfo u = User();
            // With a workflow the item starts as "0", and UserNoAudit may replace that for users
            // who skip review. For workflow "3" and a user who does not skip review, the result
            // stays "0".
            Web.UI.Admin.System.Workflow.UserNoAudit(wf, u.ID, u.Roles, ref audit);
            return audit;
        }

        static void AfterSave(string Table, string ModelID, string Type, string ClassID, string ID, List<string> Pics, List<string> Videos, List<Web.Model.Admin.Arti_FieldValue> Files, List<Web.Model.Admin.Arti_Openmodel> Open, int Mode)
        {
            // Mode 0 is an add and 1 a modify here; DelWhere uses 2 when removing pictures.
            Arti_Pic.UpdatePic(Table, ClassID, ID, Pics, Mode);
            // Update passes an empty file list here and links its files itself.
            if (Files.Count > 0) Web.UI.Admin.ArtiFun.File.UpdateFile(Files, Type, ClassID, "ID", ID, Table);
            if (Videos.Count > 0) VideoFileToFlv(Videos, "", ID, Table, Type, ClassID);
            // openmodel sub-content links are updated only when the form had such fields.
            if (Open.Count > 0) Web.UI.Admin.Content.Model_Field.UpdateContentArti(Open, Type, ClassID, ID, Table);
        }

        /// <summary>
        /// 表单模型（自定义表单等）添加，返回新ID；ReturnStr 为提示
        /// </summary>
        public static string Add(string ModelID, TypeLayout Layout, ref string ReturnStr)
        {
            // Form models use their own table directly, never the "_Special" twin, with ClassID
            // and Type "0".
            string table = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            // ReturnStr is a JavaScript array literal holding a "0" flag and the message.
            if (table.Length == 0) { ReturnStr = "['0','错误：模型不存在。']"; return ""; }
            List<string> cols = new List<string>(), pics = new List<string>(), videos = new List<string>();
            List<Web.Model.Admin.Arti_FieldValue> files = new List<Web.Model.Admin.Arti_FieldValue>();
            List<Web.Model.Admin.Arti_Openmodel> open = new List<Web.Model.Admin.Arti_Openmodel>();
            Database db = new Database();
            List<string> missing = new List<string>();
            List<DbParameter> ps = ReadForm(db, ModelID, "0", "0", "", "", false, true, cols, pics, videos, files, open, missing);
            if (missing.Count > 0) { db.Dispose(); ReturnStr = "['0','" + string.Join("、", missing.ToArray()) + "必须填写。']"; return ""; }
            string sql = "Insert Into [" + table + "]([" + string.Join("],[", cols.ToArray()) + "]) Values(";
            for (int i = 0; i < ps.Count; i++) sql += (i > 0 ? "," : "") + ps[i].ParameterName;
            // With no writable columns no insert is tried, and the result is reported as a
            // failure.
            string newid = cols.Count > 0 ? Convert.ToString(db.GetNewID_List(sql + ")", ps)) : "";
            db.Dispose();
            if (!fun.pnumeric(newid)) { ReturnStr = "['0','错误：提交失败。']"; return ""; }
            // No URL, template, audit or workflow handling is done for form models.
            AfterSave(table, ModelID, "0", "0", newid, pics, videos, files, open, 0);
            Base.Log.Log.Add(1, table, "ID=" + newid);
            return newid;
        }

        /// <summary>
        /// 修改内容（表单提交），返回出错提示（成功为空）
        /// </summary>
        public static string Modi(string ClassID, string ID, string Type, string FieldID, bool IsOperate, string ViewFieldID, string UserRoles, ref MArti Model)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type);
            // Both a table and a numeric ID are needed before anything is read.
            if (table.Length == 0 || !fun.pnumeric(ID)) return Alert("错误：参数传递错误。");
            // The ownership check applies to top-level items only; sub-content is edited without
            // it.
            if (!fun.pnumeric(FieldID) && !AddUserRole(Type, ClassID, ID)) return Alert("错误：你没有权限操作。");
            string err = Update(table, ModelID, Type, ClassID, FieldID, ID, IsOperate);
            // Model is refreshed only on success, so on error the caller keeps what it passed in.
            if (err.Length == 0) Model = ArtiCreateUrl(ModelID, table, Type, ID);
            return err;
        }

        static string Update(string table, string ModelID, string Type, string ClassID, string FieldID, string ID, bool IsOperate)
        {
            List<string> cols = new List<string>(), pics = new List<string>(), videos = new List<string>();
            List<Web.Model.Admin.Arti_FieldValue> files = new List<Web.Model.Admin.Arti_FieldValue>();
            List<Web.Model.Admin.Arti_Openmodel> open = new List<Web.Model.Admin.Arti_Openmodel>();
            Database db = new Database();
            List<string> missing = new List<string>();
            // ReadForm runs in modify mode. It skips the creation-time fields and, without
            // IsOperate, the audit, position and order fields.
            List<DbParameter> ps = ReadForm(db, ModelID, ClassID, Type, FieldID, "", true, IsOperate, cols, pics, videos, files, open, missing);
            if (missing.Count > 0) { db.Dispose(); return Alert("错误：" + string.Join("、", missing.ToArray()) + "必须填写。"); }
            // With no writable columns nothing is updated and success is reported.
            if (cols.Count == 0) { db.Dispose(); return ""; }
            StringBuilder sql = new StringBuilder("Update [" + table + "] Set ");
            // Builds "[col]=@FieldN" pairs in column order.
            for (int i = 0; i < cols.Count; i++) sql.Append((i > 0 ? "," : "") + "[" + cols[i] + "]=" + ps[i].ParameterName);
            // The ID parameter is appended after the field parameters, so their positions still
            // match cols for FieldParam below, and its name cannot clash with the "@Field" names.
            ps.Add(db.CreateParameter("@VelbeVioID", ID, DbType.Int64));
            bool ok = db.ExeSql_List(sql + " Where [ID]=@VelbeVioID", ps);
            db.Dispose();
            if (!ok) return Alert("错误：修改失败。");
            // 地址规则（如 [ID].html）像添加时一样换成本篇的地址
            string url = Col(ModelID, "url");
            // Only top-level items have an address rule to expand.
            if (url.Length > 0 && !fun.pnumeric(FieldID))
            {
                Database db2 = new Database();
                ContentUrl.ContentUrlFormat(db2, Type, FieldParam(ps, cols, url), url, ClassID, ModelID, table, ID);
                db2.Dispose();
            }
            // An empty file list is passed here because files are linked just below by their IDs.
            AfterSave(table, ModelID, Type, ClassID, ID, pics, videos, new List<Web.Model.Admin.Arti_FieldValue>(), open, 1);
            string fileIds = "";
            // Joins the filelist values of all fields: "3,4" and "9" give "3,4,9".
            foreach (Web.Model.Admin.Arti_FieldValue f in files) fileIds += (fileIds.Length > 0 ? "," : "") + f.FieldValue;
            if (fileIds.Length > 0) Web.UI.Admin.ArtiFun.File.UpdateFile(fileIds, ClassID, ID, Type);
            // Log type 2 is a modify.
            Base.Log.Log.Add(2, table, "ID=" + ID);
            return "";
        }

        /// <summary>
        /// 表单模型内容修改，返回出错提示（成功为空）
        /// </summary>
        public static string ModiModel(string ModelID, string ID, bool IsOperate, TypeLayout Layout, string UserRoles)
        {
            string table = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            if (table.Length == 0 || !fun.pnumeric(ID)) return Alert("错误：参数传递错误。");
            // Type and ClassID "0" mean no special table and no category domain.
            return Update(table, ModelID, "0", "0", "", ID, IsOperate);
        }

        /// <summary>
        /// 读出内容的生成信息（标题、地址、模板、审核与状态）
        /// </summary>
        public static MArti ArtiCreateUrl(string ModelID, string TableName, string Type, string ID)
        {
            MArti m = new MArti();
            // A bad ID or a missing table yields an empty model rather than an error.
            if (!fun.pnumeric(ID) || TableName.Length == 0) return m;
            // The ID is parsed to a number before it enters the WHERE text.
            DataTable dt = Rows(TableName, "[ID]=" + long.Parse(ID));
            if (dt.Rows.Count == 0) return m;
            DataRow dr = dt.Rows[0];
            m.ArtiID = ID;
            m.ClassID = Val(dr, Col(ModelID, "catid"));
            m.Title = Val(dr, Col(ModelID, "title"));
            m.AddUser = Val(dr, Col(ModelID, "adduser"));
            m.Url = Val(dr, Col(ModelID, "url"));
            m.TemPlate = Val(dr, Col(ModelID, "template"));
            string audit = Col(ModelID, "isaudit"), del = Col(ModelID, "isdel"), status = Col(ModelID, "status");
            m.AuditValue = Val(dr, audit);
            // No audit column means audited; otherwise any value other than "0" counts as audited.
            m.IsAudit = audit.Length == 0 || !Val(dr, audit).Equals("0");
            // Only "1" marks the item as recycled.
            m.IsDel = Val(dr, del).Equals("1");
            // No status column means normal; otherwise only "0" is normal.
            m.IsStatus = status.Length == 0 || Val(dr, status).Equals("0");
            if (fun.pnumeric(m.ClassID))
            {
                // The domain comes from the item's own category or special, which may differ from
                // the caller's.
                m.DoMainID = Type.Equals("1") ? Special.DoMain(m.ClassID) : Category.DoMain(m.ClassID);
                Web.UI.Admin.NoTable.Domain.GetDomain(m.DoMainID, ref m.DoMainName, ref m.DoMainPath);
            }
            // A template "5|12" gives template ID "12"; a value without "|" gives none.
            string temid = m.TemPlate.Contains("|") ? m.TemPlate.Split('|')[1] : "";
            if (!fun.pnumeric(temid) && fun.pnumeric(m.ClassID))
            {
                //没有自己模板的内容用栏目的内容页模板
                m.TemPlate = ContentTem(m.ClassID, Type);
                // ContentTem always contains "|", so index 1 exists.
                temid = m.TemPlate.Split('|')[1];
            }
            // A page is generated only when all of these hold: the site generates static HTML
            // (IsCreateHtml 1); the item is audited, normal and not recycled; the template ID is
            // numeric; and the address is relative or starts with the item's domain name followed
            // by "/". An absolute URL on another host is never generated.
            m.IsCreate = new Web.UI.Admin.System.SiteInfo().GetInfo().IsCreateHtml.Equals(1) && m.IsAudit && m.IsStatus && !m.IsDel && fun.pnumeric(temid) && m.Url.Length > 0 && (!m.Url.Contains("://") || m.DoMainName.Length > 0 && m.Url.StartsWith(m.DoMainName + "/", StringComparison.OrdinalIgnoreCase));
            return m;
        }
        #endregion

        #region 删除与还原
        /// <summary>
        /// 删除（IsDel 为是时放入回收站，为否时彻底删除）栏目或专题下的内容；IDs 为空时删除栏目下全部内容
        /// </summary>
        public static bool Del(string ClassID, string IDs, string Type, string FieldID, bool IsDel, ref string Script)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type), cat = Col(ModelID, "catid");
            if (table.Length == 0) return false;
            string where;
            // An empty IDs value deletes every item of the class. That needs a catid column and a
            // numeric ClassID; otherwise nothing is deleted.
            if (IDs.Length == 0)
            {
                if (cat.Length == 0 || !fun.pnumeric(ClassID)) return false;
                where = "[" + cat + "]=" + long.Parse(ClassID);
            }
            else
            {
                string ids = Ids(IDs);
                // An IDs value with no valid number gives false rather than widening to the whole
                // class.
                if (ids.Length == 0) return false;
                where = "[ID] in(" + ids + ")" + (cat.Length > 0 && fun.pnumeric(ClassID) && !fun.pnumeric(FieldID) ? " and [" + cat + "]=" + long.Parse(ClassID) : "");
            }
            // For top-level items the ID list was also limited to this class, so IDs of other
            // classes are left alone; DelWhere then recycles or removes the rows.
            bool ok = DelWhere(table, ModelID, Type, where, IsDel);
            // The list reload script is returned only for explicit IDs of top-level items.
            if (ok && !fun.pnumeric(FieldID) && IDs.Length > 0) Script = Web.UI.Admin.Content.Model_Field.ReloadFlex(ClassID, Type);
            return ok;
        }

        /// <summary>
        /// 同上，Script 只带出（Arti/Del.aspx 以 out 调用）；末参数只使它与上面的 ref 形式可以并存
        /// </summary>
        public static bool Del(string ClassID, string IDs, string Type, string FieldID, bool IsDel, out string Script, bool Out = true)
        {
            // Script starts empty so the out parameter is always set, whatever the ref overload
            // does.
            Script = "";
            return Del(ClassID, IDs, Type, FieldID, IsDel, ref Script);
        }

        /// <summary>
        /// 表单模型内容删除
        /// </summary>
        public static bool Del(string ModelID, string IDs, string Type, ref string Script, bool IsDel, bool IsCategory)
        {
            // IsCategory picks the table that follows Type, including its "_Special" twin;
            // otherwise the model's own table is used.
            string table = IsCategory ? Table(ModelID, Type) : Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            string ids = Ids(IDs);
            if (table.Length == 0 || ids.Length == 0) return false;
            return DelWhere(table, ModelID, Type, "[ID] in(" + ids + ")", IsDel);
        }

        /// <summary>
        /// 删除栏目或专题时清除其全部内容
        /// </summary>
        public static bool Del(string ClassID, string ModelID, string Type, string FieldID, string IDs, bool IsDel)
        {
            // A non-numeric ModelID is resolved from the class, so callers may pass "" when they
            // do not know it.
            if (!fun.pnumeric(ModelID)) ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type), cat = Col(ModelID, "catid");
            if (table.Length == 0 || cat.Length == 0 || !fun.pnumeric(ClassID)) return false;
            string ids = Ids(IDs);
            // The delete is always limited to the class. Valid IDs narrow it further, and an empty
            // or invalid list keeps the whole class.
            return DelWhere(table, ModelID, Type, "[" + cat + "]=" + long.Parse(ClassID) + (ids.Length > 0 ? " and [ID] in(" + ids + ")" : ""), IsDel);
        }

        static bool DelWhere(string table, string ModelID, string Type, string Where, bool IsDel)
        {
            string del = Col(ModelID, "isdel");
            Database db = new Database();
            bool ok;
            // Recycling needs both IsDel and an isdel column; in a model without that column, rows
            // are always deleted for good.
            if (IsDel && del.Length > 0)
            {
                // Recycled rows keep their files and pages so RestoreIDs can bring them back.
                ok = db.ExeSql("Update [" + table + "] Set [" + del + "]=1 Where " + Where);
                db.Dispose();
                Base.Log.Log.Add(3, table, Where);
                return ok;
            }
            // Rows are read before the DELETE because the cleanup needs their file IDs, address,
            // template and class.
            DataTable dt = db.GetData("Select * From [" + table + "] Where " + Where);
            List<MField> fields = Fields(ModelID);
            string cat = Col(ModelID, "catid");
            foreach (DataRow dr in dt.Rows)
            {
                string id = dr["ID"].ToString(), classid = Val(dr, cat);
                foreach (MField f in fields)
                {
                    // Attached files of every filelist field are removed.
                    if (f.FieldType.Equals("filelist")) Web.UI.Admin.ArtiFun.File.Del(Val(dr, f.FieldName));
                }
                // Mode 2 removes the item's picture links.
                Arti_Pic.UpdatePic(table, classid, id, "", 2);
                string url = Val(dr, Col(ModelID, "url")), tem = Val(dr, Col(ModelID, "template"));
                // Only relative addresses of items with a numeric class have a generated page here
                // to remove.
                if (url.Length > 0 && !url.Contains("://") && fun.pnumeric(classid))
                {
                    string domain = Type.Equals("1") ? Special.DoMain(classid) : Category.DoMain(classid), name = "", path = "";
                    Web.UI.Admin.NoTable.Domain.GetDomain(domain, ref name, ref path);
                    Web.UI.Admin.NoTable.DelFile.ArtiDelFile(UrlFileName(UrlDoMain(url, name, path)), tem, domain);
                }
                // Pending tasks for the item are dropped.
                Web.UI.Admin.System.TaskMess.Delete(Type, classid, id);
            }
            // After the loop, the same WHERE text removes all the rows at once.
            ok = db.ExeSql("Delete From [" + table + "] Where " + Where);
            db.Dispose();
            Base.Log.Log.Add(3, table, Where);
            return ok;
        }

        /// <summary>
        /// 从回收站还原
        /// </summary>
        public static bool Restore(string ClassID, string IDs, string Type, string FieldID, ref string Script)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            bool ok = RestoreIDs(Table(ModelID, Type), ModelID, IDs);
            // The reload script is returned for top-level items only.
            if (ok && !fun.pnumeric(FieldID)) Script = Web.UI.Admin.Content.Model_Field.ReloadFlex(ClassID, Type);
            return ok;
        }

        public static string Restore(string ModelID, string IDs, string Type)
        {
            // Returns "" on success or an alert script on failure.
            return RestoreIDs(Web.UI.Admin.Content.Model.GetModelTableName(ModelID), ModelID, IDs) ? "" : "Dialog.alert('错误：还原失败。');";
        }

        static bool RestoreIDs(string table, string ModelID, string IDs)
        {
            string del = Col(ModelID, "isdel"), ids = Ids(IDs);
            // Restoring needs an isdel column and at least one valid ID.
            if (table.Length == 0 || del.Length == 0 || ids.Length == 0) return false;
            Database db = new Database();
            // Setting the flag back to 0 makes the rows show in normal lists again, which include
            // every row whose flag is not 1.
            bool ok = db.ExeSql("Update [" + table + "] Set [" + del + "]=0 Where [ID] in(" + ids + ")");
            db.Dispose();
            // Log type 2 is used, with "Restore=" and the ID list.
            Base.Log.Log.Add(2, table, "Restore=" + ids);
            return ok;
        }
        #endregion

        #region 属性
        static bool SafeName(string Name)
        {
            // Column names are bracketed into SQL text, so only ASCII letters, digits and
            // underscores not starting with a digit pass. "Is_Top" passes; "1a" and "a]b" do not.
            return Regex.IsMatch(Name ?? "", "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        static string Icon(string Value)
        {
            // "1" shows true.png, and any other value shows false.png.
            return "<img src=images/icon/" + (Value == "1" ? "true" : "false") + ".png width=16 height=16 hspace=3 vspace=3 />";
        }

        /// <summary>
        /// 切换内容的属性字段（0/1），返回新状态图标
        /// </summary>
        public static string SetProperty(string ID, string ClassID, string WordType, string Type, string FieldID, ref MArti Model)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type);
            // An empty result means the toggle did not run, so there is no icon and no refresh.
            string v = Toggle(table, WordType, ID);
            if (v.Length == 0) return "";
            // The item is re-read so the caller can regenerate its page with the new flag.
            Model = ArtiCreateUrl(ModelID, table, Type, ID);
            return Icon(v);
        }

        public static string SetProperty(string ID, string ModelID, string WordType, string Type)
        {
            string v = Toggle(Web.UI.Admin.Content.Model.GetModelTableName(ModelID), WordType, ID);
            return v.Length == 0 ? "" : Icon(v);
        }

        static string Toggle(string table, string Column, string ID)
        {
            // A missing table, a column name that fails SafeName or a non-numeric ID stops before
            // any SQL.
            if (table.Length == 0 || !SafeName(Column) || !fun.pnumeric(ID)) return "";
            Database db = new Database();
            // "1" turns into "0"; anything else, including "0", "2" or null, turns into "1".
            string v = Convert.ToString(db.GetValue("Select [" + Column + "] From [" + table + "] Where [ID]=" + long.Parse(ID))).Equals("1") ? "0" : "1";
            db.ExeSql("Update [" + table + "] Set [" + Column + "]=" + v + " Where [ID]=" + long.Parse(ID));
            db.Dispose();
            // Log type 4 is a property change.
            Base.Log.Log.Add(4, table, "ID=" + ID);
            return v;
        }

        /// <summary>
        /// 工作流审核：设置审核字段的值（未审0，通过1，退稿2等）
        /// </summary>
        public static void SetPropertyAudit(string ID, string ClassID, string Type, string Value, ref MArti Model)
        {
            string ModelID = GetModelID(Type, ClassID, "");
            string table = Table(ModelID, Type), audit = Col(ModelID, "isaudit");
            // The value goes through SetValue as an integer. Model is refreshed only when the
            // update reports success, and a model with no isaudit column writes nothing.
            if (SetValue(table, audit, Value, ID)) Model = ArtiCreateUrl(ModelID, table, Type, ID);
        }

        /// <summary>
        /// 切换审核属性，返回新状态图标；Message 为内容生成信息
        /// </summary>
        public static string SetPropertyAudit(string ID, string ClassID, string WordType, string Type, string FieldID, out MArti Message)
        {
            Message = new MArti();
            // Toggles the WordType column just as SetProperty does; Message always gets an object,
            // which is refreshed only on success.
            return SetProperty(ID, ClassID, WordType, Type, FieldID, ref Message);
        }

        /// <summary>
        /// 表单模型内容的审核字段取反，返回新值
        /// </summary>
        public static string SetPropertyAudit(string ID, string ModelID, string AuditField, string Type)
        {
            // Returns the new value, "0" or "1", or "" when nothing was changed; it does not
            // return an icon.
            return Toggle(Web.UI.Admin.Content.Model.GetModelTableName(ModelID), AuditField, ID);
        }

        static bool SetValue(string table, string Column, string Value, string IDs)
        {
            string ids = Ids(IDs);
            if (table.Length == 0 || !SafeName(Column) || ids.Length == 0) return false;
            Database db = new Database();
            // The value passes through fun.IsZero and is sent as an Int32 parameter, and the IDs
            // go through Ids.
            bool ok = db.ExeSql("Update [" + table + "] Set [" + Column + "]=@Value Where [ID] in(" + ids + ")", db.CreateParameter("@Value", fun.IsZero(Value), DbType.Int32));
            db.Dispose();
            return ok;
        }

        /// <summary>
        /// 批量保存属性（推荐等 posid 字段，表单名为字段名）
        /// </summary>
        public static bool SaveProperty(string ClassID, string IDs, string Type, ref string Script)
        {
            string ModelID = GetModelID(Type, ClassID, "");
            string table = Table(ModelID, Type);
            bool ok = false;
            foreach (MField f in Fields(ModelID))
            {
                // Only posid and isaudit fields are set in bulk.
                if (!f.FieldType.Equals("posid") && !f.FieldType.Equals("isaudit")) continue;
                // The posted value is named after the column itself, not FieldName_ModelID.
                string v = Fetch.post(f.FieldName);
                // An empty posted value leaves that column alone. Any successful update makes the
                // result true, and every later field is still written.
                if (v.Length > 0) ok = SetValue(table, f.FieldName, v, IDs) | ok;
            }
            // One log entry covers all the fields.
            if (ok) Base.Log.Log.Add(4, table, "ID=" + IDs);
            return ok;
        }

        /// <summary>
        /// 表单模型：设置字段值（Mode 4 为取反），返回新状态图标
        /// </summary>
        public static string SaveProperty(string ID, string ModelID, string FieldName, string Value, int Mode)
        {
            string table = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            // Mode 4 or an empty value toggles the column through SetProperty. Otherwise the given
            // value is written and its icon returned, or "" on failure.
            if (Mode == 4 || Value.Length == 0) return SetProperty(ID, ModelID, FieldName, "0");
            return SetValue(table, FieldName, Value, ID) ? Icon(Value) : "";
        }

        /// <summary>
        /// 修改录入人
        /// </summary>
        public static void ModiyAddUser(string Type, string ClassID, string IDs, string AddUserID)
        {
            string ModelID = GetModelID(Type, ClassID, "");
            // adduser stores a name, so the ID is looked up first. An unknown user, no adduser
            // column or no valid ID changes nothing.
            string add = Col(ModelID, "adduser"), name = Web.UI.Admin.Manager.Users.GetuName(AddUserID), ids = Ids(IDs);
            if (add.Length == 0 || name.Length == 0 || ids.Length == 0) return;
            Database db = new Database();
            db.ExeSql("Update [" + Table(ModelID, Type) + "] Set [" + add + "]=@Name Where [ID] in(" + ids + ")", db.CreateParameter("@Name", name, DbType.String));
            db.Dispose();
        }

        /// <summary>
        /// 栏目内容模板改变后，内容跟随新模板
        /// </summary>
        public static void ModiyModelContent(string ClassID, string Type, string Content_Tem)
        {
            string ModelID = GetModelID(Type, ClassID, "");
            string tem = Col(ModelID, "template"), cat = Col(ModelID, "catid");
            if (tem.Length == 0 || cat.Length == 0 || !fun.pnumeric(ClassID)) return;
            Database db = new Database();
            // Every item of the class gets the class's current "class|list" pair from ContentTem,
            // replacing any template chosen for a single item.
            db.ExeSql("Update [" + Table(ModelID, Type) + "] Set [" + tem + "]=@Tem Where [" + cat + "]=" + long.Parse(ClassID), db.CreateParameter("@Tem", ContentTem(ClassID, Type), DbType.String));
            db.Dispose();
        }

        /// <summary>
        /// 栏目合并或移动时把内容移到新栏目
        /// </summary>
        public static bool MoveClassid(string OldClassID, string NewClassID, string ModelID, string Type)
        {
            string cat = Col(ModelID, "catid"), table = Table(ModelID, Type);
            if (cat.Length == 0 || table.Length == 0 || !fun.pnumeric(OldClassID) || !fun.pnumeric(NewClassID)) return false;
            Database db = new Database();
            // Rows are moved in place within the same table, recycled ones included; both class
            // IDs must be numeric.
            bool ok = db.ExeSql("Update [" + table + "] Set [" + cat + "]=" + long.Parse(NewClassID) + " Where [" + cat + "]=" + long.Parse(OldClassID));
            db.Dispose();
            return ok;
        }

        /// <summary>
        /// 标题是否已存在，存在时返回提示
        /// </summary>
        public static string IsExistArti(string FormName, string ClassID, string Type, string Title, string ModelID)
        {
            string table = Table(ModelID, Type), col = Col(ModelID, "title"), cat = Col(ModelID, "catid");
            if (table.Length == 0 || col.Length == 0) return "";
            Database db = new Database();
            // Looks for an exact title match, limited to the class when ClassID is numeric;
            // recycled items count as well.
            string n = Convert.ToString(db.GetValue("Select Count(*) From [" + table + "] Where [" + col + "]=@Title" + (cat.Length > 0 && fun.pnumeric(ClassID) ? " and [" + cat + "]=" + long.Parse(ClassID) : ""), db.CreateParameter("@Title", Title, DbType.String)));
            db.Dispose();
            // Returns "" when there is no match, otherwise a red notice with the count.
            return fun.pnumeric(n) && !n.Equals("0") ? "<span style=\"color:red;\">已存在" + n + "条相同标题的内容。</span>" : "";
        }

        /// <summary>
        /// 表单防重复提交：同一IP在 Minutes 分钟内再次提交返回真
        /// </summary>
        public static bool FormIpAdd(string ModelID, int Minutes)
        {
            // Zero or negative Minutes turns the check off.
            if (Minutes <= 0) return false;
            // There is one key per model and client IP, so different forms are limited separately.
            string key = "VelbeVioFormIp_" + ModelID + "_" + fun.GetRealIP();
            global::System.Web.Caching.Cache c = HttpRuntime.Cache;
            if (c[key] != null) return true;
            // The first submission stores the key with a fixed expiry. The window therefore runs
            // from that first submission, and later hits do not extend it. HttpRuntime.Cache lives
            // in the running application, so the limit is not shared across servers or restarts.
            c.Insert(key, "1", null, DateTime.Now.AddMinutes(Minutes), global::System.Web.Caching.Cache.NoSlidingExpiration);
            return false;
        }
        #endregion

        #region 移动与推送
        static DataTable Source(string Type, string ModelID, string IDs)
        {
            string ids = Ids(IDs), table = Table(ModelID, Type);
            // An empty DataTable on bad input makes the callers' loops do nothing.
            return ids.Length == 0 || table.Length == 0 ? new DataTable() : Rows(table, "[ID] in(" + ids + ")");
        }

        static string CopyTo(DataRow dr, string ModelID, string ToType, string ToClassID, Dictionary<string, string> Change)
        {
            // The target table follows ToType, so a category item copied to a special lands in the
            // "_Special" table.
            string table = Table(ModelID, ToType);
            Database db = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            List<string> cols = new List<string>();
            foreach (DataColumn c in dr.Table.Columns)
            {
                // ID is left out so the target assigns a new one; the comparison ignores case.
                if (c.ColumnName.Equals("ID", StringComparison.OrdinalIgnoreCase)) continue;
                cols.Add(c.ColumnName);
                string v;
                // Parameters are named @C0, @C1 and so on. A column listed in Change takes its
                // string value, matched by exact column name; otherwise the source value is
                // copied.
                ps.Add(db.CreateParameter("@C" + ps.Count, Change.TryGetValue(c.ColumnName, out v) ? (object)v : dr[c]));
            }
            string sql = "Insert Into [" + table + "]([" + string.Join("],[", cols.ToArray()) + "]) Values(";
            for (int i = 0; i < ps.Count; i++) sql += (i > 0 ? "," : "") + ps[i].ParameterName;
            string id = Convert.ToString(db.GetNewID_List(sql + ")", ps));
            db.Dispose();
            // Picture links are copied from the source item to the new one only after a successful
            // insert.
            if (fun.pnumeric(id)) Arti_Pic.UpdatePic_Copy(table, ToClassID, dr["ID"].ToString(), id);
            return id;
        }

        /// <summary>
        /// 移动内容到其他栏目（ToType 0）或专题（1），返回刷新列表的脚本；没有移动时为空
        /// </summary>
        public string ArtiMove(string Type, string ClassID, string ModelID, string IDs, string ToClassIDs, string ToType)
        {
            string cat = Col(ModelID, "catid");
            // Without a catid column nothing can be moved.
            if (cat.Length == 0) return "";
            foreach (string to in ToClassIDs.Split(','))
            {
                // Non-numeric targets and targets using another model are skipped.
                if (!fun.pnumeric(to) || !GetModelID(ToType, to, "").Equals(ModelID)) continue;
                if (Type.Equals(ToType))
                {
                    // For the same kind (category to category, or special to special), the catid
                    // column is changed in place.
                    SetValue(Table(ModelID, Type), cat, to, IDs);
                }
                else
                {
                    // Across kinds, the rows are copied into the other table with catid set to the
                    // target. The originals are then deleted through Del with IsDel true, which
                    // recycles them when the model has an isdel column.
                    foreach (DataRow dr in Source(Type, ModelID, IDs).Rows) CopyTo(dr, ModelID, ToType, to, new Dictionary<string, string> { { cat, to } });
                    string s = "";
                    Del(ClassID, IDs, Type, "", true, ref s);
                }
                Base.Log.Log.Add(5, Table(ModelID, Type), "ID=" + IDs + "&To=" + to);
                // Returns after the first accepted target, so with ToClassIDs "x,7,9" where 7 has
                // the same model, the items go to 7 and 9 is ignored. The script reloads the
                // target list and the source list.
                return "$('#flex" + to + "_" + ToType + "').flexReload();" + Web.UI.Admin.Content.Model_Field.ReloadFlex(ClassID, Type);
            }
            return "";
        }

        /// <summary>
        /// 推送（复制）内容到其他栏目或专题，返回说明结果的脚本（调用页放进 script）
        /// </summary>
        public string ArtiPush(string Type, string ClassID, string ModelID, string IDs, string ToClassIDs, string ToType, string UserID, string UserRoles)
        {
            return Push(Type, ModelID, IDs, ToClassIDs, ToType, false);
        }

        /// <summary>
        /// 推送链接：在目标栏目建立指向原内容地址的内容
        /// </summary>
        public string ArtiPushLink(string Type, string ModelID, string IDs, string ToClassIDs, string ToType, string UserID, string UserName, string UserRoles)
        {
            return Push(Type, ModelID, IDs, ToClassIDs, ToType, true);
        }

        string Push(string Type, string ModelID, string IDs, string ToClassIDs, string ToType, bool IsLink)
        {
            string cat = Col(ModelID, "catid"), url = Col(ModelID, "url"), tem = Col(ModelID, "template");
            int n = 0;
            // The source rows are read once and copied to every accepted target.
            DataTable dt = Source(Type, ModelID, IDs);
            foreach (string to in ToClassIDs.Split(','))
            {
                if (!fun.pnumeric(to) || !GetModelID(ToType, to, "").Equals(ModelID)) continue;
                foreach (DataRow dr in dt.Rows)
                {
                    Dictionary<string, string> change = new Dictionary<string, string>();
                    // Each copy is placed in the target class.
                    if (cat.Length > 0) change[cat] = to;
                    if (IsLink && url.Length > 0)
                    {
                        MArti a = ArtiCreateUrl(ModelID, Table(ModelID, Type), Type, dr["ID"].ToString());
                        change[url] = a.Url.Contains("://") || a.DoMainName.Length == 0 ? a.Url : a.DoMainName.TrimEnd('/') + "/" + a.Url.TrimStart('/');
                        if (tem.Length > 0) change[tem] = "";
                    }
                    else if (tem.Length > 0) change[tem] = ContentTem(to, ToType);
                    // In copy mode a relative address is cleared so it is rebuilt below for the
                    // target; absolute addresses stay.
                    if (!IsLink && url.Length > 0 && !dr[url].ToString().Contains("://")) change[url] = "";
                    string id = CopyTo(dr, ModelID, ToType, to, change);
                    if (fun.pnumeric(id))
                    {
                        // n counts each successful copy across all targets, so 2 items pushed to 3
                        // classes give up to 6.
                        n++;
                        if (!IsLink && url.Length > 0)
                        {
                            Database db = new Database();
                            // The target's file-name rule is expanded with the new ID, as Add
                            // does.
                            ContentUrl.ContentUrlFormat(db, ToType, ToType.Equals("1") ? Special.GetSpecialFormatFileName(to) : Category.GetClassFormatFileName(to), url, to, ModelID, Table(ModelID, ToType), id);
                            db.Dispose();
                        }
                    }
                }
            }
            // One log entry records the pushed IDs against the target table.
            Base.Log.Log.Add(1, Table(ModelID, ToType), "Push=" + IDs);
            return "Dialog.alert('已推送" + n + "条内容。');";
        }
        #endregion

        #region 搜索
        static List<MField> SearchFields(string ModelID)
        {
            // Keeps fields marked as search conditions that are enabled, or that are system fields
            // even when disabled.
            return Fields(ModelID).FindAll(f => f.IsSearchCondition > 0 && (f.IsDisable == 0 || f.IsSys == 1));
        }

        public static string SearchStr(string ModelID, string Type)
        {
            return SearchStr(ModelID, Type, true);
        }

        /// <summary>
        /// 列表上方的快速搜索：字段下拉与关键字（IsList 为真时用于内容列表，带搜索按钮）
        /// </summary>
        public static string SearchStr(string ModelID, string Type, bool IsList)
        {
            if (!fun.pnumeric(ModelID)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (MField f in Fields(ModelID))
            {
                // Only text-like types are offered; the title is offered even when it is not
                // marked as a search condition.
                if ((f.IsSearchCondition > 0 || f.FieldType == "title") && ",title,text,author,comefrom,keyword,textarea,editor,adduser,".Contains("," + f.FieldType + ","))
                    sb.Append("<option value=\"" + f.FieldName + "\">" + f.Description + "</option>");
            }
            // With no candidate field there is no search bar.
            if (sb.Length == 0) return "";
            // With IsList the button calls ArtiSearch('SearchArti','1'); SearchSql reads
            // SearchField and SearchKey.
            return "<div style=\"float:left;\"><div style=\"float:left;padding:5px 0px 0px 5px;\"><select name=\"SearchField\">" + sb + "</select>&nbsp;<input type=\"text\" name=\"SearchKey\" size=\"20\" /></div>" + (IsList ? "<div style=\"float:left;padding-left:5px;\"><input type=\"button\" value=\"搜索\" onclick=\"ArtiSearch('SearchArti','1');\" icon=\"icon-search\" /></div>" : "") + "</div>";
        }

        /// <summary>
        /// 高级搜索表单：每个搜索条件字段一个输入框（Search_字段名）
        /// </summary>
        public static string SearchStrAll(string ModelID, string Type)
        {
            List<MField> list = SearchFields(ModelID);
            if (list.Count == 0) return "";
            StringBuilder sb = new StringBuilder("<form id=\"SearchArtiAll_" + ModelID + "_" + Type + "\" name=\"FormSearchAll_" + ModelID + "\"><table class=\"table StyleView\" width=\"100%\">");
            foreach (MField f in list)
            {
                sb.Append("<tr><th width=\"100\" align=\"right\">" + f.Description + "：</th><td align=\"left\">");
                // Date fields get a start box, Search_X, and an end box, Search_X_End; these are
                // the names SearchSql reads.
                if (",datetime,addtime,updatetime,posttime,".Contains("," + f.FieldType + ","))
                    sb.Append("<input type=\"text\" name=\"Search_" + f.FieldName + "\" size=\"12\" onclick=\"WdatePicker()\" /> 至 <input type=\"text\" name=\"Search_" + f.FieldName + "_End\" size=\"12\" onclick=\"WdatePicker()\" />");
                else
                    sb.Append("<input type=\"text\" name=\"Search_" + f.FieldName + "\" size=\"30\" />");
                sb.Append("</td></tr>");
            }
            return sb + "</table></form>";
        }

        public static string SearchStrArti(string ClassID, string Type)
        {
            return SearchStr(GetModelID(Type, ClassID, ""), Type, true);
        }

        public static string SearchStrArtiAll(string ClassID, string Type)
        {
            return SearchStrAll(GetModelID(Type, ClassID, ""), Type);
        }

        static string Like(string Value)
        {
            // Escapes a value for a LIKE pattern in single quotes: quotes are doubled, and [, %
            // and _ are wrapped in brackets. "[" goes first so the brackets added later are not
            // escaped again, and "50%_a'b" becomes "50[%][_]a''b".
            return Value.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// 由请求中的搜索值得到条件（文本字段按包含，数字按等于，时间按区间）
        /// </summary>
        public static string SearchSql(string Where, string ModelID, string TableShortName)
        {
            // TableShortName prefixes the columns when the query uses an alias, as ShowModelLists
            // does with "a".
            string a = TableShortName.Length > 0 ? TableShortName + "." : "";
            List<string> w = new List<string>();
            // Where comes first, and everything is joined with " and ".
            if (Where.Length > 0) w.Add(Where);
            List<MField> all = Fields(ModelID);
            string key = Fetch.getpost("SearchKey").Trim(), field = Fetch.getpost("SearchField");
            // The quick-search field must be a model field and pass SafeName; the keyword goes
            // through Like.
            if (key.Length > 0 && all.Exists(f => f.FieldName == field) && SafeName(field)) w.Add(a + "[" + field + "] like '%" + Like(key) + "%'");
            foreach (MField f in SearchFields(ModelID))
            {
                string v = Fetch.getpost("Search_" + f.FieldName).Trim(), end = Fetch.getpost("Search_" + f.FieldName + "_End").Trim();
                string c = a + "[" + f.FieldName + "]";
                if (",datetime,addtime,updatetime,posttime,".Contains("," + f.FieldType + ","))
                {
                    // Start dates are compared with their full timestamp.
                    if (fun.IsDate(v)) w.Add(c + ">='" + DateTime.Parse(v).ToString("yyyy-MM-dd HH:mm:ss") + "'");
                    // An end date covers its whole day: only the date part is kept and 23:59:59 is
                    // added.
                    if (fun.IsDate(end)) w.Add(c + "<='" + DateTime.Parse(end).ToString("yyyy-MM-dd") + " 23:59:59'");
                }
                else if (v.Length > 0)
                {
                    Model_FieldTypeAndValue fs = Web.UI.Admin.Content.Model_Field.GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), f.FieldType, f.Parameters, f.LongRange);
                    // Numeric fields accept only plain numbers such as "-3" or "2.5"; anything
                    // else is ignored rather than searched.
                    if (fs.Type == FormGetType.FormTextDate || fs.Type == FormGetType.FormInputRadio) { if (Regex.IsMatch(v, "^-?\\d+(\\.\\d+)?$")) w.Add(c + "=" + v); }
                    else w.Add(c + " like '%" + Like(v) + "%'");
                }
            }
            // The result is "" when no condition applies.
            return string.Join(" and ", w.ToArray());
        }
        #endregion

        #region 内容列表
        /// <summary>
        /// 列表列定义（flexigrid colModel），取自模型字段缓存（Model_Field.Dispose 生成）
        /// </summary>
        public static string ShowPageHeads(string ClassID, string Type, string FieldID)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            // The per-user file name joins "_[0]" (or "_[2]" for sub-content), Type, the user ID
            // and the class ID (or sub-model ID). Type "0", user 5 and class 12 give
            // "_[0]0_5_12View1.yq". The model default View.yq is used when the user has no file.
            return Heads(ViewFile(ModelID, "_[" + (fun.pnumeric(FieldID) ? "2" : "0") + "]" + Type + "_" + User().ID + "_" + (fun.pnumeric(FieldID) ? ModelID : ClassID) + "View1.yq", "View.yq"));
        }

        /// <summary>
        /// 模型内容列表（ArtiList）的列定义
        /// </summary>
        public static string ShowModelHeads(string ModelID, string Type)
        {
            // Model lists use the "_[1]" prefix and the "View2.yq" suffix.
            return Heads(ViewFile(ModelID, "_[1]" + Type + "_" + User().ID + "_" + ModelID + "View2.yq", "View.yq"));
        }

        /// <summary>
        /// 列定义文件中去掉字段标记$$||字段ID||$$
        /// </summary>
        static string Heads(string Text)
        {
            // Removes markers such as "$$||12||$$" or "$$||-3||$$" from the column definitions.
            return Regex.Replace(Text, @"\$\$\|\|-?\d+\|\|\$\$", "");
        }

        /// <summary>
        /// 列表数据（JSON）：栏目或专题下的内容，或某内容字段的子内容（FieldID、ArtiID）；回收站只列已删除的
        /// </summary>
        public static string ShowPageLists(string ClassID, bool Recycle, string Type, string FieldID, string ArtiID, string SortName, string SortOrder, ref string Page, ref string TableName)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            TableName = Table(ModelID, Type);
            if (TableName.Length == 0) return "";
            // Uses the same naming as ShowPageHeads, with ViewSql1.yq holding the selected
            // columns.
            string fields = ViewFile(ModelID, "_[" + (fun.pnumeric(FieldID) ? "2" : "0") + "]" + Type + "_" + User().ID + "_" + (fun.pnumeric(FieldID) ? ModelID : ClassID) + "ViewSql1.yq", "ViewSql1.yq");
            string cat = Col(ModelID, "catid"), fld = Col(ModelID, "field"), arti = Col(ModelID, "artiid");
            List<string> w = new List<string>();
            if (fun.pnumeric(FieldID))
            {
                // Sub-content is selected by its field and parent item; a non-numeric ArtiID
                // becomes 0.
                if (fld.Length > 0) w.Add("[" + fld + "]=" + long.Parse(FieldID));
                long a; long.TryParse(ArtiID, out a);
                if (arti.Length > 0) w.Add("[" + arti + "]=" + a);
            }
            else if (cat.Length > 0 && fun.pnumeric(ClassID))
            {
                w.Add("[" + cat + "]=" + long.Parse(ClassID));
                // Top-level lists exclude the sub-content rows that share the table, whose field
                // column is not 0.
                if (fld.Length > 0) w.Add("[" + fld + "]=0");
            }
            // An empty column list falls back to [ID]. With neither a numeric field ID nor a
            // numeric class, no scope condition is added and the whole table is listed.
            return PageJson(ModelID, "[" + TableName + "]", "", fields.Length == 0 ? "[ID]" : fields, w, Recycle, SortName, SortOrder, ref Page);
        }

        /// <summary>
        /// 列表数据（JSON）：一个模型在各栏目（Type 0）或各专题（Type 1）下的内容，带所属栏目或专题；回收站只列已删除的
        /// </summary>
        public static string ShowModelLists(string ModelID, bool Recycle, string Type, string SortName, string SortOrder, ref string Page)
        {
            string TableName = Table(ModelID, Type), cat = Col(ModelID, "catid"), fld = Col(ModelID, "field");
            if (TableName.Length == 0 || cat.Length == 0) return "";
            string kind = Type.Equals("1") ? "Special" : "Class";
            // Placeholders in the column file are filled with the Type, "Special" or "Class", and
            // the catid column.
            string fields = ViewFile(ModelID, "_[1]" + Type + "_" + User().ID + "_" + ModelID + "ViewSql2.yq", "ViewSql2.yq").Replace("$$||Type||$$", Type).Replace("$$||TypeName||$$", kind).Replace("$$||ClassName||$$", "[" + cat + "]");
            // A left join keeps items whose category or special no longer exists; b's key column
            // is "ClassID" or "SpecialID".
            string from = "[" + TableName + "] a left join [" + Web.BLL.TablePrefix.GetTableName(Type.Equals("1") ? "Special" : "Category") + "] b on a.[" + cat + "]=b.[" + kind + "ID]";
            List<string> w = new List<string>();
            // Sub-content rows are excluded here too.
            if (fld.Length > 0) w.Add("a.[" + fld + "]=0");
            return PageJson(ModelID, from, "a.", fields.Length == 0 ? "a.[ID]" : fields, w, Recycle, SortName, SortOrder, ref Page);
        }

        /// <summary>
        /// 模型列表文件（Model_Field.Dispose 生成）：用户自己的，没有时为模型默认的（没有时先生成）
        /// </summary>
        static string ViewFile(string ModelID, string UserFile, string DefaultFile)
        {
            string root = Management.RealDirectory("Template/System/Model/Field_" + ModelID);
            string file = root + UserFile;
            // Falls back from the user's file to the model default.
            if (!Base.IO.File.isexist(file)) file = root + DefaultFile;
            // When neither file exists, Model_Field.Dispose rebuilds the model files before the
            // default is read.
            if (!Base.IO.File.isexist(file)) Web.UI.Admin.Content.Model_Field.Dispose(ModelID);
            // Outer commas are trimmed, so ",[ID],[Title]," gives "[ID],[Title]".
            return Base.IO.File.ReadFile(file).Trim(',');
        }

        /// <summary>
        /// 分页查询内容表（From，列前缀A为表别名），条件w之外加回收站、我的文档与搜索条件
        /// </summary>
        static string PageJson(string ModelID, string From, string A, string Select, List<string> w, bool Recycle, string SortName, string SortOrder, ref string Page)
        {
            string del = Col(ModelID, "isdel"), add = Col(ModelID, "adduser");
            // The recycle view shows rows flagged 1; the normal view also shows rows whose flag is
            // null.
            if (del.Length > 0) w.Add(Recycle ? A + "[" + del + "]=1" : "(" + A + "[" + del + "]<>1 or " + A + "[" + del + "] is null)");
            // In "my documents" mode, when velbevio_ismy is "1", the list is limited to items
            // whose adduser is the current name, with quotes doubled.
            if (Fetch.getpost("velbevio_ismy").Equals("1") && add.Length > 0) w.Add(A + "[" + add + "]='" + User().Name.Replace("'", "''") + "'");
            // Search conditions from the request are appended; the alias is passed without its
            // dot.
            string where = SearchSql(string.Join(" and ", w.ToArray()), ModelID, A.TrimEnd('.'));
            // A sort column must pass SafeName and be a model field, matched without regard to
            // case; otherwise ID is used.
            if (!SafeName(SortName) || !Fields(ModelID).Exists(f => f.FieldName.Equals(SortName, StringComparison.OrdinalIgnoreCase))) SortName = "ID";
            // Anything other than "asc", in any case, becomes "desc".
            SortOrder = SortOrder.Equals("asc", StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            string json = "";
            try
            {
                dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                dp.TableName = From;
                dp.Field = Select;
                dp.Index = A + "[ID]";
                dp.Filter = where;
                // ID descending breaks ties, so "Title" with "ASC" gives "order by a.[Title]
                // asc,a.[ID] desc".
                dp.OrderBy = "order by " + A + "[" + SortName + "] " + SortOrder + (SortName.Equals("ID") ? "" : "," + A + "[ID] desc");
                DataTable dt = dp.getrows();
                // Page is set from the paginator after the query.
                Page = dp.Page.ToString();
                json = Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null);
                dt.Dispose();
            }
            catch (Exception ex)
            {
                // On error the exception is logged, and "" is returned with Page unchanged.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dp.Dispose();
            }
            return json;
        }

        /// <summary>
        /// 列表“更多”菜单中的属性设置项（推荐等 posid 字段）
        /// </summary>
        public static string ShowPropertyButton(string ClassID, string Type)
        {
            StringBuilder sb = new StringBuilder();
            string ModelID = GetModelID(Type, ClassID, "");
            // There is one menu item per enabled posid field, and all of them open the same
            // property dialog for the class's list.
            foreach (MField f in Fields(ModelID).FindAll(f => f.FieldType == "posid" && f.IsDisable == 0))
            {
                // Items are joined by commas so they can be inserted into a JavaScript array.
                sb.Append((sb.Length > 0 ? "," : "") + "{ text: '" + f.Description + "', ico: 'images/icon/flag_blue.png', cmd: function() { GridModiy($('#flex" + ClassID + "_" + Type + "'), 'Arti/Operate.aspx?Type=" + Type + "&classid=" + ClassID + "', '属性设置', 'Arti/Operate.aspx?action=save&Type=" + Type + "&classid=" + ClassID + "', 300, 200, 'ArtiOperate', null, null, null, null, null, null,'1'); } }");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 子模型字段（openmodel）列的显示函数
        /// </summary>
        public static string ReadFieldModel(string Type, string ClassID, string ModelID)
        {
            StringBuilder sb = new StringBuilder("function openmodelFun_" + ModelID + "(value,id){");
            foreach (MField f in Web.UI.Admin.Content.Model_Field.GetOpenmodel(ModelID, ""))
            {
                // A value equal to a sub-model field ID becomes a link that opens the item with
                // CategoryModiArti; other values pass through unchanged.
                sb.Append("if(value=='" + f.FieldID + "'){return \"<a href=\\\"\\\" onclick=\\\"CategoryModiArti(" + ClassID + ", '\"+id+\"', " + Type + ", 1);return false;\\\">" + f.Description + "</a>\";}");
            }
            return sb + "return value;}";
        }
        #endregion

        #region 表单
        /// <summary>
        /// 栏目或专题内容的添加、修改、查看表单
        /// </summary>
        public static string GetAddStr(string ClassID, string ID, string Type, string FieldID, string Hidden, bool IsOperate, TypeLayout Layout, string ViewFieldID, string UserRoles)
        {
            string ModelID = GetModelID(Type, ClassID, FieldID);
            string table = Table(ModelID, Type);
            if (table.Length == 0) return "";
            // Only a positive numeric ID loads a row; an ID of "0", or none, means an empty add
            // form.
            DataTable dt = fun.pnumeric(ID) && !ID.Equals("0") ? Rows(table, "[ID]=" + long.Parse(ID)) : null;
            string domain = "", path = "";
            Web.UI.Admin.NoTable.Domain.GetDomain(Type.Equals("1") ? 1 : 0, ClassID, ref domain, ref path);
            // ArtiID is taken from the request and HTML-encoded.
            string hidden = Hidden + "<input type=\"hidden\" name=\"ViewFieldID\" value=\"" + ViewFieldID + "\" /><input type=\"hidden\" name=\"ArtiID\" value=\"" + HttpUtility.HtmlEncode(Fetch.getpost("ArtiID")) + "\" />";
            return Form(ModelID, ClassID, ID, Type, FieldID, dt, domain, Layout, UserRoles, IsOperate, hidden);
        }

        /// <summary>
        /// 按模型列出的内容的查看表单：用内容所在栏目（Type 为 1 时专题）的表单
        /// </summary>
        public static string GetAddStr(string ModelID, string ID, string Type, TypeLayout Layout, string UserRoles)
        {
            string table = Table(ModelID, Type);
            // The item's ClassID column is read from the row. A numeric value means the item
            // belongs to a class, so that class's form is shown without operate rights.
            string classid = table.Length > 0 && fun.pnumeric(ID) ? new Web.BLL.ModelTable().ReadModelMdbFieldValue(table, "ClassID", "ID", ID) : "";
            if (fun.pnumeric(classid)) return GetAddStr(classid, ID, Type, "", "", false, Layout, "", UserRoles);
            // Otherwise the form model's own form is used.
            return GetAddStrModel(ModelID, Layout, ID, false, "0");
        }

        /// <summary>
        /// 表单模型（自定义表单）的添加、修改、查看表单
        /// </summary>
        public static string GetAddStrModel(string ModelID, TypeLayout Layout, string ID, bool IsOperate, string ClassID)
        {
            string table = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
            if (table.Length == 0) return "";
            DataTable dt = fun.pnumeric(ID) && !ID.Equals("0") ? Rows(table, "[ID]=" + long.Parse(ID)) : null;
            // Form models use Type "0", no domain and roles "0"; ClassID passes through
            // fun.IsZero.
            return Form(ModelID, fun.IsZero(ClassID), ID, "0", "", dt, "", Layout, "0", IsOperate, "<input type=\"hidden\" name=\"modelID\" value=\"" + ModelID + "\" />");
        }

        static string Form(string ModelID, string ClassID, string ID, string Type, string FieldID, DataTable dt, string DoMain, TypeLayout Layout, string UserRoles, bool IsOperate, string Hidden)
        {
            Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // Enabled fields and system fields are shown; the id column never is.
            List<MField> mfl = Fields(ModelID).FindAll(f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id");
            // Without operate rights, the audit and position fields are hidden, matching what
            // ReadForm ignores on modify.
            if (!IsOperate) mfl = mfl.FindAll(f => f.FieldType != "isaudit" && f.FieldType != "posid");
            List<Web.Model.Admin.Content.Model_Name> names = Web.UI.Admin.Content.Model_Name.View(ClassID, Type);
            Web.Model.Admin.Content.Model.TypeEnum modelType = Web.UI.Admin.Content.Model.GetModelTableType(ModelID);
            Dictionary<string, StringBuilder> tabs = new Dictionary<string, StringBuilder>();
            int max = 0;
            foreach (MField f in mfl) max = Math.Max(max, f.IsBaseInfo);
            // Creates one bucket per IsBaseInfo value from 0 to the largest, so a largest value of
            // 2 gives keys "0", "1" and "2" and every field later finds its bucket.
            for (int i = 0; i <= max; i++) tabs.Add(i.ToString(), new StringBuilder());
            // Sub-content uses the layout of class "0".
            Web.Model.Admin.Content.Model_Layout lay = Web.UI.Admin.Content.Model_Layout.ReadLayoutContent(ModelID, Type, fun.pnumeric(FieldID) ? "0" : ClassID, UserRoles, Layout);
            string content = lay.Content;
            // 布局的每个分类一张表（分类行的 OrderID，与布局编辑一样）
            foreach (Web.Model.Admin.Content.Model_Field_Class c in Web.UI.Admin.Content.Model_Field_Class.ReadClass(Type, ClassID, ModelID, lay.ID)) if (!tabs.ContainsKey(c.OrderID)) tabs.Add(c.OrderID, new StringBuilder());
            if (content.Length > 0)
            {
                // The layout fills the buckets from its stored content.
                Web.UI.Admin.Content.Model_Layout.ReadLayoutContentView(ClassID, ID, Type, FieldID, DoMain, ModelID, site, mfl, dt, names, content, ref tabs, Layout);
            }
            // Without a layout, or when the layout rendered nothing, every bucket is cleared and
            // each field gets one row in its IsBaseInfo bucket.
            if (content.Length == 0 || tabs.Values.All(b => b.Length == 0))
            {
                foreach (StringBuilder b in tabs.Values) b.Length = 0;
                // System add and modify layouts give extra controls to users with level 1 rights
                // on the ArtiInfo list page.
                bool admin = Web.UI.Admin.Content.Model_Layout.IsSysAddModi(Layout) && Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "ArtiInfo/Lists.aspx", 1);
                foreach (MField f in mfl)
                {
                    tabs[f.IsBaseInfo.ToString()].Append("<tr><td>" + Web.UI.Admin.Content.Model_Field.GetShowText(modelType, ClassID, f.FieldID, f.FieldName, Web.UI.Admin.Content.Model_Name.ViewName(names, f.FieldID, f.Description), f.Tips, f.FieldType, f.Parameters, f.LongRange, f.Regular, f.RegularTips, ID, Type, dt, DoMain, ModelID, site.IsCreateHtml, admin, site.IsOpenWord.ToString(), FieldID, false, Layout, false) + "</td></tr>\r\n");
                }
            }
            // Layout 1 with model 7 gives "ArtiModi_1_7_Form".
            string formid = "ArtiModi_" + ((int)Layout) + "_" + ModelID + "_Form";
            StringBuilder sb = new StringBuilder("<form id=\"" + formid + "\" name=\"" + formid + "\" method=\"post\" action=\"\"><div class=\"ArtiContent\">");
            // 基本信息(IsBaseInfo 1)在前，其余字段在后，全部显示
            foreach (KeyValuePair<string, StringBuilder> t in tabs.OrderByDescending(t => t.Key))
            {
                // Keys are ordered as text, so "2" comes before "10"; empty buckets are left out.
                if (t.Value.Length == 0) continue;
                sb.Append("<table class=\"table StyleView tabList_B" + t.Key + "\" width=\"100%\">" + t.Value + "</table>");
            }
            // The save handler reads action, classid, Type, FieldID and id from these hidden
            // fields.
            sb.Append("</div><input type=\"hidden\" name=\"action\" value=\"save\" /><input type=\"hidden\" name=\"classid\" value=\"" + ClassID + "\" /><input type=\"hidden\" name=\"Type\" value=\"" + Type + "\" />");
            sb.Append("<input type=\"hidden\" name=\"FieldID\" value=\"" + FieldID + "\" /><input type=\"hidden\" name=\"id\" value=\"" + ID + "\" /><input type=\"hidden\" name=\"ImgListInput\" value=\"\" />" + Hidden + "</form>");
            return sb.ToString();
        }
        #endregion

        #region 生成
        /// <summary>
        /// 生成栏目（ClassType 0）或专题（1）下内容的静态页。Type：1 最新 Str[0] 篇，2 时间区间，3 ID区间，4 单篇 Str[0]，其它为全部
        /// </summary>
        public static void CreateContent(CmsHtml.Html html, string ResponseFileName, string ClassID, string DoMainID, string DoMainName, string DoMainPath, string ModelID, string Type, string[] Str, string ClassType, int m, int a)
        {
            string table = Table(ModelID, ClassType);
            string cat = Col(ModelID, "catid"), url = Col(ModelID, "url"), tem = Col(ModelID, "template"), add = Col(ModelID, "addtime");
            // Without a table, a catid or url column, or a numeric class, nothing is generated.
            if (table.Length == 0 || cat.Length == 0 || url.Length == 0 || !fun.pnumeric(ClassID)) return;
            string where = "[" + cat + "]=" + long.Parse(ClassID);
            string del = Col(ModelID, "isdel"), audit = Col(ModelID, "isaudit"), status = Col(ModelID, "status"), order = "order by [ID] desc", top = "";
            // Only live items are generated: not recycled, audit value not 0 and status 0. These
            // are close to the tests ArtiCreateUrl uses for IsCreate.
            if (del.Length > 0) where += " and ([" + del + "]<>1 or [" + del + "] is null)";
            if (audit.Length > 0) where += " and [" + audit + "]<>0";
            if (status.Length > 0) where += " and [" + status + "]=0";
            switch (Type)
            {
                // Mode "1" limits the run to the newest Str[0] items by ID.
                case "1": top = fun.IsZero(Str.Length > 0 ? Str[0] : ""); break;
                // Mode "2" applies only when the model has an addtime column and both bounds are
                // dates.
                case "2": if (add.Length > 0 && Str.Length > 1 && fun.IsDate(Str[0]) && fun.IsDate(Str[1])) where += " and [" + add + "]>='" + DateTime.Parse(Str[0]).ToString("yyyy-MM-dd HH:mm:ss") + "' and [" + add + "]<='" + DateTime.Parse(Str[1]).ToString("yyyy-MM-dd HH:mm:ss") + "'"; break;
                // In mode "3", bounds that do not parse become 0.
                case "3": if (Str.Length > 1) { long s, e; long.TryParse(Str[0], out s); long.TryParse(Str[1], out e); where += " and [ID]>=" + s + " and [ID]<=" + e; } break;
                // In mode "4", an unparsable ID makes the query look for ID 0.
                case "4": long n; long.TryParse(Str.Length > 0 ? Str[0] : "", out n); where += " and [ID]=" + n; break;
            }
            string sql = "Select [ID],[" + url + "]" + (tem.Length > 0 ? ",[" + tem + "]" : "") + " From [" + table + "] Where " + where + " " + order;
            // A positive top is written into the SELECT and passed through Difference.SelectTop
            // for the database in use; "0" or a non-number means no limit.
            if (fun.pnumeric(top) && !top.Equals("0")) sql = Base.DataBase.Difference.SelectTop("", sql.Replace("Select [ID]", "Select top " + long.Parse(top) + " [ID]"));
            Database db = new Database();
            DataTable dt = db.GetData(sql);
            db.Dispose();
            // This list template is the fallback when an item has no numeric template ID of its
            // own.
            string classTem = ClassType.Equals("1") ? Special.GetSpecialContent_Tem(ClassID, "List") : Category.GetClassContent_Tem(ClassID, "List");
            // Tells the generator whether a domain name was given.
            html.IsTwoWebpath = DoMainName.Length > 0;
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i++;
                try
                {
                    string u = dr[url].ToString(), t = tem.Length > 0 ? dr[tem].ToString() : "";
                    // The item's "class|list" value gives its template ID; failing that, the
                    // class's list template is used; failing that, a value read from the stored
                    // text by Regxp.
                    string temid = t.Contains("|") && fun.pnumeric(t.Split('|')[1]) ? t.Split('|')[1] : (fun.pnumeric(classTem) ? classTem : Regxp.RegExpValue(t, "List"));
                    string filePath = "";
                    // filePath receives the domain's directory as the domain is stripped.
                    u = Web.UI.Admin.NoTable.Domain.DelDomainName(u, DoMainName, DoMainPath, ref filePath);
                    // Empty, external or template-less items are skipped.
                    if (u.Length == 0 || u.Contains("://") || !fun.pnumeric(temid)) continue;
                    // "news/" becomes "/news/index.html" with the default extension.
                    u = UrlFileName("/" + u.TrimStart('/'));
                    // The template page receives the class, the item and the kind through this
                    // query.
                    html.SetQuerystring = "?Classid=" + ClassID + "&ID=" + dr["ID"] + "&ClassType=" + ClassType;
                    html.TemId = temid;
                    html.FilePath = filePath;
                    html.FileName = u;
                    html.CreateHtml();
                    Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainID, html.CreateFileList);
                    // Each extra list template tied to the item's template is written to a file
                    // named from u by TemUrl.
                    foreach (Web.Model.Admin.Tem.List tl in Web.UI.Admin.Tem.List.TemList(temid))
                    {
                        html.TemId = tl.Id;
                        html.FilePath = filePath;
                        html.FileName = Web.UI.Admin.Tem.List.TemUrl(u, tl.FileName);
                        html.CreateHtml();
                        Web.UI.Admin.WebIIS.DoMain.CreateConSole(html.YQTemDepth, DoMainID, html.CreateFileList);
                    }
                }
                catch (Exception ex)
                {
                    // A failing item does not stop the loop; errors are logged only when no
                    // progress file is being written.
                    if (ResponseFileName.Length == 0) Base.Error.Error.WriteError(ex);
                }
                // Items skipped by continue write no progress line; failed items do.
                if (ResponseFileName.Length > 0)
                {
                    Base.IO.File.addFileCon("进度：栏目" + m + "/" + a + "，内容：" + i + "/" + dt.Rows.Count, ResponseFileName);
                }
            }
            // In browser mode the parent page is told that class m of a is done, and the output is
            // flushed so it shows at once.
            if (ResponseFileName.Length == 0 && HttpContext.Current != null)
            {
                HttpContext.Current.Response.Write("<script type=\"text/javascript\">parent.CreateHtmlTree(" + m + "," + a + ");</script>");
                HttpContext.Current.Response.Flush();
            }
        }

        /// <summary>
        /// Names of .run files being executed on thread pool threads; every access locks the list.
        /// </summary>
        static readonly List<string> Running = new List<string>();

        /// <summary>
        /// 加入控制台生成任务（RunFile/[用户ID]时间.txt，内容为生成参数）并启动
        /// </summary>
        public static void CreateConSole(string UserID, string Query, string WebPath)
        {
            Base.IO.Dir.CheckDir(WebPath + "RunFile/");
            // Task files are named "[user ID]" plus a millisecond timestamp and ".txt"; without a
            // numeric UserID, the current user's ID is used.
            Base.IO.File.createfile(Query, WebPath + "RunFile/[" + (fun.pnumeric(UserID) ? UserID : User().ID) + "]" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt");
            // Starts the task at once unless another task is running.
            RunNewConSole(WebPath);
        }

        /// <summary>
        /// 正在运行的生成任务（*.run）；进程已结束的任务文件被删除
        /// </summary>
        public static List<string> RemoveRunFileOotRun(string WebPath)
        {
            List<string> list = new List<string>();
            if (!Base.IO.Dir.IsDir(WebPath + "RunFile/")) return list;
            foreach (string f in Base.IO.Dir.ReadDirFile(WebPath + "RunFile/", "*.run"))
            {
                // The process ID follows the last "_", so "task_4321.run" gives "4321".
                string pid = f.Contains("_") ? f.Substring(f.LastIndexOf('_') + 1).Split('.')[0] : "";
                bool alive;
                if (fun.pnumeric(pid))
                {
                    // A missing or exited process counts as finished.
                    try { alive = !Process.GetProcessById(int.Parse(pid)).HasExited; } catch (Exception) { alive = false; }
                }
                else
                {
                    // Thread-mode files have no process ID and are alive only while listed in
                    // Running, so after a restart they count as finished.
                    lock (Running) alive = Running.Contains(f);
                }
                // Finished task files are deleted so they no longer block the queue.
                if (alive) list.Add(f); else Base.IO.File.DelFileNoDir(WebPath + "RunFile/" + f);
            }
            return list;
        }

        /// <summary>
        /// 没有任务在运行时启动最早的等待任务：有 bin/CmsHtmlCmd.exe 时由它执行，否则在后台线程执行
        /// </summary>
        public static void RunNewConSole(string WebPath)
        {
            // Only one task runs at a time.
            if (RemoveRunFileOotRun(WebPath).Count > 0) return;
            List<string> wait = Base.IO.Dir.ReadDirFile(WebPath + "RunFile/", "*.txt");
            if (wait.Count == 0) return;
            // Names start with "[user ID]", so sorting orders by that text first and by time
            // second.
            wait.Sort();
            // Drops ".txt".
            string name = wait[0].Substring(0, wait[0].Length - 4);
            string exe = WebPath + "bin/CmsHtmlCmd.exe";
            if (Base.IO.File.isexist(exe))
            {
                // The external runner gets the site path and the task file path; on Unix it is
                // started through mono.
                Process p = Process.Start(new ProcessStartInfo(Environment.OSVersion.Platform == PlatformID.Unix ? "mono" : exe, (Environment.OSVersion.Platform == PlatformID.Unix ? "\"" + exe + "\" " : "") + "\"" + WebPath + "\" \"" + WebPath + "RunFile/" + wait[0] + "\"") { UseShellExecute = false, CreateNoWindow = true });
                // The file is renamed to name_PID.run so RemoveRunFileOotRun can follow the
                // process; the next task starts on a later call, once this process has exited.
                Base.IO.File.MdFileName(WebPath + "RunFile/" + wait[0], WebPath + "RunFile/" + name + "_" + p.Id + ".run");
                return;
            }
            // Without the runner, the task is renamed to name.run and registered in Running before
            // the work is queued.
            string run = name + ".run";
            Base.IO.File.MdFileName(WebPath + "RunFile/" + wait[0], WebPath + "RunFile/" + run);
            lock (Running) Running.Add(run);
            global::System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                string file = WebPath + "RunFile/" + run;
                try
                {
                    // Only the first line of the task file is the query.
                    string query = Base.IO.File.ReadFile(file).Split(new char[] { '\r', '\n' })[0];
                    CreateArti.Create(query, file, WebPath);
                }
                catch (Exception ex) { Base.Error.Error.WriteError(ex, WebPath); }
                // Cleanup always runs, even after an error, and then the next waiting task is
                // started.
                lock (Running) Running.Remove(run);
                Base.IO.File.DelFileNoDir(file);
                RunNewConSole(WebPath);
            });
        }

        /// <summary>
        /// 视频转为FLV：装有 Bin/Web.Media2Flv.exe 时交给它在后台转换（参数：网站目录、表名、内容ID、视频路径）
        /// </summary>
        public static void VideoFileToFlv(List<string> Videos, string FieldName, string Type, string TableName, string IsClass, string ID)
        {
            string root = Management.RealDirectory();
            // Nothing happens unless the site has conversion enabled.
            if (!Web.UI.Admin.System.SiteInfo.Is2Flv(root)) return;
            string exe = root + "Bin/Web.Media2Flv.exe";
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            foreach (string v in Videos)
            {
                // External URLs and files that are already FLV are skipped.
                if (v.Contains("://") || v.EndsWith(".flv", StringComparison.OrdinalIgnoreCase)) continue;
                try
                {
                    // The arguments are the site root, the table name, a numeric ID and the video
                    // path, with the text values quoted.
                    string args = "\"" + root + "\" \"" + TableName + "\" " + fun.IsZero(ID) + " \"" + v + "\"";
                    // One process is started per video and not waited for; a failure to start is
                    // logged and the next video is tried.
                    Process.Start(new ProcessStartInfo(unix ? "mono" : exe, (unix ? "\"" + exe + "\" " : "") + args) { UseShellExecute = false, CreateNoWindow = true });
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                }
            }
        }
        #endregion
    }
}

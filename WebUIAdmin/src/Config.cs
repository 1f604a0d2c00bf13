/*
 * Stores and edits per-class configuration rows, keyed by Type ("0" for categories, "1" for
 * specials), ClassID and FieldID, each carrying a Title and an IsClose flag. The instance Add is
 * the single write path: it updates, inserts or deletes one row. The static Add and SaveFieldView
 * both feed rows through it. The static Add builds the whole set for one class from posted form
 * values. View, ViewName and ViewFieldID read rows back. FieldView renders the admin fragment that
 * lists and searches classes for one field, and SearchFieldView renders search results using the
 * same input names (DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID) and the same
 * Depth_N and hidden FieldClassID markup.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Web.Model.Admin;
using Web.Model.Admin.Content;

namespace Web.UI.Admin
{
    /// <summary>
    /// Instance members share the ConfigBLL field below, while the static members create their own
    /// BLL object on every call.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// This data-access object belongs to one UI instance and is used by Add, View and
        /// ViewName.
        /// </summary>
        Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
        /// <summary>
        /// Upserts or removes one row: Update runs first, and Insert runs only when Update reports
        /// zero affected rows. Title must be non-null because its Length is read.
        /// </summary>
        public bool Add(Web.Model.Admin.Config ConfigModel)
        {
            bool Result = false;
            // A row is kept when it has a title or is marked closed. For example, Title "" with
            // IsClose "1" is kept as a closed entry, while Title "" with IsClose "0" is deleted.
            if (ConfigModel.Title.Length > 0 || ConfigModel.IsClose.Equals("1"))
            {
                // Update's return is treated as an affected-row count, so zero means no row exists
                // yet for this key. Insert's own result is not checked.
                if (ConfigBLL.Update(ConfigModel) == 0)
                {
                    ConfigBLL.Insert(ConfigModel);
                }
            }
            else
            {
                ConfigBLL.Delete(ConfigModel);
            }
            return Result;
        }

        /// <summary>
        /// 添加栏目参数属性
        /// </summary>
        /// <param name="Type">0为栏目1为归类</param>
        /// <param name="ClassID">栏目ID或归类ID</param>
        public static void Add(string Type, string ClassID)
        {
            // A single model instance is reused for every write. Type and ClassID stay fixed,
            // while IsClose, FieldID and Title are overwritten before each Add, so every step must
            // set all three or it inherits the previous entry's values.
            Config configBLL = new Config();
            Web.Model.Admin.Config configModel = new Web.Model.Admin.Config();
            configModel.Type = Type;
            configModel.ClassID = ClassID;
            // The -100 entry has IsClose "0" and a fixed non-empty title, so Add always updates or
            // inserts it and never deletes it.
            configModel.IsClose = "0";
            configModel.FieldID = "-100";
            configModel.Title = "基本设置";
            configBLL.Add(configModel);
            configModel.IsClose = "0";
            configModel.FieldID = "-1";
            // Entry -1 is forced open, and only its title comes from the form. If the title NoSql
            // returns is empty, Add deletes the row, because IsClose is "0" rather than "1".
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-1"));
            configBLL.Add(configModel);
            // From here on, each entry takes IsClose from the posted Category_Field_<id> value
            // through IsZero, and its title from Category_FieldName_<id> through NoSql. The form's
            // input names must match these FieldIDs exactly.
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-2"));
            configModel.FieldID = "-2";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-2"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-3"));
            configModel.FieldID = "-3";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-3"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-4"));
            configModel.FieldID = "-4";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-4"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-5"));
            configModel.FieldID = "-5";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-5"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-6"));
            configModel.FieldID = "-6";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-6"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-7"));
            configModel.FieldID = "-7";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-7"));
            configBLL.Add(configModel);

            // Entries -101 to -107 take IsClose from View_2 through View_8 in order and carry
            // fixed titles. Because those titles are never empty, Add always keeps or creates
            // these rows.
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_2"));
            configModel.FieldID = "-101";
            configModel.Title = "栏目内容";
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-11"));
            configModel.FieldID = "-11";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-11"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-12"));
            configModel.FieldID = "-12";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-12"));
            configBLL.Add(configModel);

            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_3"));
            configModel.FieldID = "-102";
            configModel.Title = "网页优化";
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-21"));
            configModel.FieldID = "-21";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-21"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-22"));
            configModel.FieldID = "-22";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-22"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-23"));
            configModel.FieldID = "-23";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-23"));
            configBLL.Add(configModel);

            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_4"));
            configModel.FieldID = "-103";
            configModel.Title = "模板设置";
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-31"));
            configModel.FieldID = "-31";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-31"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-32"));
            configModel.FieldID = "-32";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-32"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-33"));
            configModel.FieldID = "-33";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-33"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-34"));
            configModel.FieldID = "-34";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-34"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-35"));
            configModel.FieldID = "-35";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-35"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-36"));
            configModel.FieldID = "-36";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-36"));
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_-37"));
            configModel.FieldID = "-37";
            configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_-37"));
            configBLL.Add(configModel);

            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_5"));
            configModel.FieldID = "-104";
            configModel.Title = "模型参数";
            configBLL.Add(configModel);

            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_6"));
            configModel.FieldID = "-105";
            configModel.Title = "权限设置";
            configBLL.Add(configModel);
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_7"));
            configModel.FieldID = "-106";
            configModel.Title = "扩展属性";
            configBLL.Add(configModel);
            // When Type is "0", the table name registered for "Category" is looked up; any other
            // Type value uses the one for "Special".
            string TableName = "";
            if (Type.Equals("0"))
            {
                TableName = Web.UI.Admin.Content.Model.GetTableName("Category");
            }
            else
            {
                TableName = Web.UI.Admin.Content.Model.GetTableName("Special");
            }
            // Per-field entries are written only when pnumeric accepts TableName. Otherwise the
            // method goes straight to the final -107 entry.
            if (Base.Fun.fun.pnumeric(TableName))
            {
                // The filter keeps a field if it is a system field or is not disabled, and always
                // drops the types id, adduser, modiuser and updatetime. For example, a system
                // field with IsDisable 1 and type "title" is kept, while any field of type "id" is
                // dropped.
                List<Web.Model.Admin.Content.Model_Field> pathList = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(TableName, delegate(Web.Model.Admin.Content.Model_Field f)
                {
                    if ((f.IsSys == 1 || f.IsDisable == 0) && (f.FieldType != "id" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime"))
                    {
                        return true;
                    }
                    return false;
                });
                foreach (Web.Model.Admin.Content.Model_Field Localpath in pathList)
                {
                    // Model fields read their inputs with a 60_ infix. A field with FieldID 25
                    // reads Category_Field_60_25 and Category_FieldName_60_25, but its row is
                    // stored under FieldID 25 itself.
                    configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Category_Field_60_" + Localpath.FieldID));
                    configModel.FieldID = Localpath.FieldID;
                    configModel.Title = Base.Fun.fun.NoSql(Base.Fun.Fetch.post("Category_FieldName_60_" + Localpath.FieldID));
                    configBLL.Add(configModel);
                }
                pathList = null;
            }

            // The -107 entry is written last, after any model fields, whether or not TableName
            // passed the check.
            configModel.IsClose = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("View_8"));
            configModel.FieldID = "-107";
            configModel.Title = "自动生成";
            configBLL.Add(configModel);
        }

        /// <summary>
        /// 查看栏目参数属性
        /// </summary>
        /// <param name="ConfigModel">栏目参数属性</param>
        public Web.Model.Admin.Config View(Web.Model.Admin.Config ConfigModel)
        {
            // Defaults are set before the lookup, so the caller gets IsClose "0" and an empty
            // title when validation fails or no row exists. The passed model is changed in place
            // and returned.
            ConfigModel.IsClose = "0";
            ConfigModel.Title = "";
            // Read runs only when ClassID passes pnumeric and FieldID passes IsNumeric.
            if (Base.Fun.fun.pnumeric(ConfigModel.ClassID) && Base.Fun.fun.IsNumeric(ConfigModel.FieldID))
            {
                Web.Model.Admin.Config tConfigModel = ConfigBLL.Read(ConfigModel);
                if (tConfigModel != null)
                {
                    ConfigModel.IsClose = tConfigModel.IsClose;
                    ConfigModel.Title = tConfigModel.Title;
                }
            }
            return ConfigModel;
        }

        /// <summary>
        /// Returns the stored title for one FieldID. It falls back to defaultName when validation
        /// fails, no row exists, or the stored title is null or empty; for example, defaultName
        /// "Title" with a stored empty title returns "Title". It also writes Title and FieldID into
        /// the caller's model, so that model keeps the last FieldID requested.
        /// </summary>
        public string ViewName(Web.Model.Admin.Config ConfigModel, string fielID, string defaultName)
        {
            ConfigModel.Title = defaultName;
            ConfigModel.FieldID = fielID;
            if (Base.Fun.fun.pnumeric(ConfigModel.ClassID) && Base.Fun.fun.IsNumeric(ConfigModel.FieldID))
            {
                Web.Model.Admin.Config tConfigModel = ConfigBLL.Read(ConfigModel);
                if (tConfigModel != null && !string.IsNullOrEmpty(tConfigModel.Title))
                {
                    ConfigModel.Title = tConfigModel.Title;
                }
            }
            return ConfigModel.Title;
        }

        /// <summary>
        /// 查看栏目属性
        /// </summary>
        /// <param name="ClassID">栏目ID或归类ID</param>
        /// <param name="Type">0为栏目1为归类</param>
        public static List<Model_Name> View(string ClassID, string Type)
        {
            // When ClassID fails pnumeric, the list stays empty rather than null, so callers can
            // iterate without checking. The third ReadList argument is "0" here and "1" in
            // ViewFieldID.
            List<Model_Name> ConfigModelList = new List<Model_Name>();
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
                ConfigModelList = ConfigBLL.ReadList(Type, ClassID, "0");
            }
            return ConfigModelList;
        }

        /// <summary>
        /// 获取调用在栏目参数里的数据
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">0为栏目1为归类</param>
        public static string ViewFieldID(string ClassID, string Type)
        {
            // ClassID is passed to ReadList without the pnumeric check that View applies.
            StringBuilder id = new StringBuilder();
            Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
            List<Model_Name> ConfigModelList = ConfigBLL.ReadList(Type, ClassID, "1");
            foreach (Model_Name ConfigModel in ConfigModelList)
            {
                // Each ID is followed by a comma, and TrimEnd strips the trailing ones. For
                // example, rows -1, -2 and 25 give "-1,-2,25", and no rows give an empty string.
                id.Append(ConfigModel.FieldID + ",");
            }
            return id.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 复制栏目参数数据
        /// </summary>
        /// <param name="SourceClassID">资源ID</param>
        /// <param name="TargetClassID">目标ID</param>
        /// <param name="Type">0为栏目,1为归类</param>
        public static void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            // The copy is done entirely by the BLL, and neither ID is validated here.
            Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
            ConfigBLL.CopyAdd(SourceClassID, TargetClassID, Type);
        }

        /// <summary>
        /// Handles saving a field's class assignment. When FieldClassID is posted, rows are deleted
        /// for that list and closed rows are then written for the classes the BLL returns. Without
        /// FieldClassID, the field is disabled on the model instead, and a reload script is
        /// returned on success.
        /// </summary>
        public static string SaveFieldView(string modelID, string FieldID)
        {
            Web.BLL.Admin.Config ConfigBLL = new Web.BLL.Admin.Config();
            // Type is "0" only when the model's table name equals "category", ignoring case. Any
            // other table maps to "1".
            string Type = "0";
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                Type = "1";
            }
            string str = "";
            // FieldClassID is handled elsewhere in this class as a comma-separated ID list.
            // FieldView emits one hidden FieldClassID input per listed class.
            string FieldClassID = Base.Fun.Fetch.getpost("FieldClassID");
            if (!string.IsNullOrEmpty(FieldClassID))
            {
                // Delete runs before any writes, so the rows for this FieldID reflect the posted
                // list before the loop below adds closed rows.
                ConfigBLL.Delete(Type, FieldClassID, FieldID);
                List<CategorySpecialClassID> ClassIDList = new List<CategorySpecialClassID>();
                DataTable Result = new DataTable();
                if (Type.Equals("0"))
                {
                    Web.BLL.Admin.Category CategoryBLL = new Web.BLL.Admin.Category();
                    ClassIDList = CategoryBLL.ReadNoClassIDList(FieldClassID);
                }
                else
                {
                    Web.BLL.Admin.Special CategoryBLL = new Web.BLL.Admin.Special();
                    ClassIDList = CategoryBLL.ReadNoSpecialIDList(FieldClassID);
                }
                // Each class ID returned by ReadNoClassIDList or ReadNoSpecialIDList gets a row
                // with IsClose "1" and an empty title. Add updates or inserts such rows because
                // IsClose is "1".
                if (ClassIDList.Count > 0)
                {
                    // One model is reused across the loop, and only ClassID changes, so every Add
                    // targets the same FieldID and Type.
                    Web.Model.Admin.Config Model = new Web.Model.Admin.Config();
                    Model.FieldID = FieldID;
                    Model.IsClose = "1";
                    Model.Type = Type;
                    Model.Title = "";
                    // Add is an instance method, so a UI instance is created here, and it brings
                    // its own BLL object.
                    Web.UI.Admin.Config ConfigUI = new Web.UI.Admin.Config();
                    foreach (CategorySpecialClassID ClassID in ClassIDList)
                    {
                        Model.ClassID = ClassID.ClassID;
                        ConfigUI.Add(Model);
                    }
                }
                Result.Dispose();
            }
            else
            {
                //设置此字段为不启用
                if (Web.UI.Admin.Content.Model_Field.SetIsDisable(modelID, FieldID))
                {
                    // FieldID is JavaScript-encoded because it sits inside a quoted script string.
                    // When SetIsDisable fails, and on the FieldClassID path, the method returns an
                    // empty string.
                    str = "<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + HttpUtility.JavaScriptStringEncode(FieldID) + "');</script>";
                }
            }
            return str;
        }
        /// <summary>
        /// 读字段搜索
        /// </summary>
        public static string SearchFieldView(string modelID, string FieldID)
        {
            // Builds the search-result list of categories or specials from request filters,
            // choosing the branch from the model's table name as SaveFieldView does. Rows already
            // in the posted FieldClassID list get a remove link, and all other rows get an add
            // toggle.
            StringBuilder str = new StringBuilder();
            string DepthNum = Base.Fun.Fetch.getpost("DepthNum");
            string ParentID = Base.Fun.Fetch.getpost("ParentID");
            string ClassID = Base.Fun.Fetch.getpost("ClassID");
            string ClassName = Base.Fun.Fetch.getpost("ClassName");
            string FieldClassID = Base.Fun.Fetch.getpost("FieldClassID");
            string InClass = Base.Fun.Fetch.getpost("InClass");
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                Web.BLL.Admin.Special SpecialBLL = new Web.BLL.Admin.Special();
                List<Web.Model.Admin.Special> SpecialList = SpecialBLL.ReadSpecialList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
                // Each result li carries a hidden FieldClassID input and a Depth_N class, matching
                // the assigned-list items so the client script can move a row into
                // #Model_FieldUserList.
                str.Append("<div style=\"height:255px;overflow:auto;clear:both;\"><ul style=\"clear:both;\">");
                if (SpecialList.Count > 0)
                {
                    // All specials are loaded once, so each row's ancestor breadcrumb is built in
                    // memory rather than with a query per row.
                    List<Web.Model.Admin.Special> SpecialAllList = SpecialBLL.ReadAllBasicList();
                    foreach (Web.Model.Admin.Special Model in SpecialList)
                    {
                        str.Append("<li class=\"Depth_" + Model.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + Model.SpecialId + "\" Name=\"FieldClassID\"\"><span style=\"float:right;\">");
                        // Both sides are wrapped in commas so that ID 1 does not match inside 12
                        // or 21. For example, FieldClassID "3,12" contains ",12," but not ",1,".
                        if (("," + FieldClassID + ",").Contains("," + Model.SpecialId + ","))
                        {
                            // For an already-assigned row, the link removes the row and also
                            // clicks the link on the matching assigned item, found by
                            // Model_FieldUserList_Li plus the ID.
                            str.Append("<a href=\"\" title=\"移除并从包含中移除自己\" onclick=\"$(this).parent().parent().remove();$('#Model_FieldUserList_Li" + Model.SpecialId + "').find('a').trigger('click');if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/delete.png\" ");
                        }
                        else
                        {
                            // The first click switches the icon to delete.png, prepends the row to
                            // #Model_FieldUserList and calls FirefoxDisabled with '1' for that
                            // depth's button. A later click, detected through the icon source,
                            // removes the row and disables the depth button once no row of that
                            // depth remains.
                            str.Append("<a href=\"\" title=\"添加此栏目到包含中\" onclick=\"if($(this).find('img').attr('src').indexOf('delete.png')!=-1){$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + Model.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + Model.Depth + "');}}else{$(this).find('img').attr('src','images/icon/delete.png');$('#Model_FieldUserList').prepend($(this).parent().parent());FirefoxDisabled('Depth_Button_" + Model.Depth + "','1');}if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/addNew.png\" ");
                        }
                        str.Append("style=\"width:16px;height:16px;middle-valign:center;\"></a></span><span style=\"color:#c0c0c0;\">");
                        // Ancestors are the specials whose ID appears in ParentPath with commas on
                        // both sides. A comma is appended to the path, so the path must start with
                        // a comma for its first ID to match; for example, ",1,5" matches IDs 1 and
                        // 5. The breadcrumb follows SpecialAllList's order, not the path's.
                        List<Web.Model.Admin.Special> ParentList = SpecialAllList.FindAll(delegate(Web.Model.Admin.Special s) { return (Model.ParentPath + ",").Contains("," + s.SpecialId + ","); });
                        foreach (Web.Model.Admin.Special Localmodel in ParentList)
                        {
                            str.Append(HttpUtility.HtmlEncode(Localmodel.SpecialName) + "&nbsp;>>>&nbsp;");
                        }
                        str.Append("</span>");
                        str.Append(HttpUtility.HtmlEncode(Model.SpecialName));
                        str.Append("</li>");
                    }
                }
                else
                {
                    str.Append("<li>未找到相关记录</li>");
                }
                str.Append("</ul></div>");
                // The bulk button clicks every link in #Model_FieldUserAdd and then removes
                // itself. It is shown only when there are results, and the row scripts also remove
                // it once no link remains.
                if (SpecialList.Count > 0)
                {
                    str.Append("<div style=\"height:3px;clear:both;padding-left:500px;padding-top:5px;\"><input type=\"button\" id=\"Depth_Button_Ok\" onclick=\"$('#Model_FieldUserAdd').find('a').trigger('click');$('#Depth_Button_Ok').remove();\" value=\"执行全部操作\"></div>");
                }
            }
            else
            {
                // This branch mirrors the special branch, except that ReadAllBasicList takes
                // SiteInfo.CacheTime and the rows use ClassId and ClassName.
                Web.BLL.Admin.Category CategoryBLL = new Web.BLL.Admin.Category();
                List<Web.Model.Admin.Category> CategoryList = CategoryBLL.ReadCategoryList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
                str.Append("<div style=\"height:255px;overflow:auto;clear:both;\"><ul style=\"clear:both;\">");
                if (CategoryList.Count > 0)
                {
                    List<Web.Model.Admin.Category> CategoryAllList = CategoryBLL.ReadAllBasicList(Web.UI.Admin.System.SiteInfo.CacheTime);
                    foreach (Web.Model.Admin.Category Model in CategoryList)
                    {
                        str.Append("<li class=\"Depth_" + Model.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + Model.ClassId + "\" Name=\"FieldClassID\"\"><span style=\"float:right;\">");
                        if (("," + FieldClassID + ",").Contains("," + Model.ClassId + ","))
                        {
                            str.Append("<a href=\"\" title=\"移除并从包含中移除自己\" onclick=\"$(this).parent().parent().remove();$('#Model_FieldUserList_Li" + Model.ClassId + "').find('a').trigger('click');if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/delete.png\" ");
                        }
                        else
                        {
                            str.Append("<a href=\"\" title=\"添加此栏目到包含中\" onclick=\"if($(this).find('img').attr('src').indexOf('delete.png')!=-1){$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + Model.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + Model.Depth + "');}}else{$(this).find('img').attr('src','images/icon/delete.png');$('#Model_FieldUserList').prepend($(this).parent().parent());FirefoxDisabled('Depth_Button_" + Model.Depth + "','1');}if($('#Model_FieldUserAdd').find('a').length<=0){$('#Depth_Button_Ok').remove();};return false;\"><img src=\"images/icon/addNew.png\" ");
                        }
                        // The same comma-wrapped ParentPath match as in the special branch selects
                        // this category's ancestors for the breadcrumb.
                        List<Web.Model.Admin.Category> ParentList = CategoryAllList.FindAll(delegate(Web.Model.Admin.Category c1) { return (Model.ParentPath + ",").Contains("," + c1.ClassId + ","); });
                        str.Append("style=\"width:16px;height:16px;middle-valign:center;\"></a></span><span style=\"color:#c0c0c0;\">");
                        foreach (Web.Model.Admin.Category Localmodel in ParentList)
                        {
                            str.Append(HttpUtility.HtmlEncode(Localmodel.ClassName) + "&nbsp;>>>&nbsp;");
                        }
                        str.Append("</span>");
                        str.Append(HttpUtility.HtmlEncode(Model.ClassName));
                        str.Append("</li>");
                    }
                }
                else
                {
                    str.Append("<li>未找到相关记录</li>");
                }
                str.Append("</ul></div>");
                if (CategoryList.Count > 0)
                {
                    str.Append("<div style=\"height:3px;clear:both;padding-left:500px;padding-top:5px;\"><input type=\"button\" id=\"Depth_Button_Ok\" onclick=\"$('#Model_FieldUserAdd').find('a').trigger('click');$('#Depth_Button_Ok').remove();\" value=\"执行全部操作\"></div>");
                }
            }
            return str.ToString();
        }
        /// <summary>
        /// 读字段
        /// </summary>
        public static string FieldView(string modelID, string FieldID)
        {
            // Builds a two-tab fragment. tabList1 lists the classes that have config rows for this
            // FieldID, with per-depth delete buttons, and tabList2 holds a search form whose
            // results target #Model_FieldUserAdd.
            string Type = "0";
            if (!Web.UI.Admin.Content.Model.GetModelTableName(modelID).ToLower().Equals("category"))
            {
                Type = "1";
            }
            StringBuilder str = new StringBuilder();
            str.Append("<div class=\"tab_container\">");
            str.Append("<div style=\"height:470px;\" id=\"tabList1\" class=\"tab_contentList\">");
            // MaxDepth, set in whichever branch runs, also sizes the depth select in the search
            // tab.
            int MaxDepth = 0;
            if (Type.Equals("0"))
            {
                Web.BLL.Admin.Category CategoryBLL = new Web.BLL.Admin.Category();
                MaxDepth = CategoryBLL.GetMaxDepth();
                str.Append("<div class=\"Tgnk\" style=\"border-left:0px;border-right:0px;\"><div style=\"clear:both;\" class=\"gnANk\"><div style=\"float:left;padding-top:5px;\">删除整级：</div>");
                // Depths are zero-based, while the labels are one-based. For example, MaxDepth 2
                // gives buttons [1]级 to [3]级 with ids Depth_Button_0 to Depth_Button_2.
                for (int d = 0; d <= MaxDepth; d++)
                {
                    // Each button removes every .Depth_d row inside #Model_FieldUser and then
                    // disables itself.
                    str.Append("<input type=\"button\" icon=\"icon-del\" id=\"Depth_Button_" + d + "\" onclick=\"$('#Model_FieldUser').find('.Depth_" + d + "').remove();FirefoxDisabled('Depth_Button_" + d + "');\" value=\"[" + (d + 1) + "]级\">");
                }
                str.Append("</div></div>");
                str.Append("<div style=\"height:428px;overflow:auto;clear:both;\"><ul style=\"clear:both;\" id=\"Model_FieldUserList\">");
                List<Web.Model.Admin.Category> category = CategoryBLL.ReadCategoryListOnConfig(Type, FieldID);
                List<Web.Model.Admin.Category> ConfigCategory = CategoryBLL.ReadAllBasicList(Web.UI.Admin.System.SiteInfo.CacheTime);
                // n collects the distinct depths present, as a list starting with a comma. For
                // example, rows at depths 0, 2 and 0 give ",0,2".
                string n = "";
                foreach (Web.Model.Admin.Category _Model in category)
                {
                    // Comma wrapping stops depth 1 from matching inside 10 or 11.
                    if (!("," + n + ",").Contains("," + _Model.Depth + ","))
                    {
                        n = n + "," + _Model.Depth;
                    }
                    // The li id Model_FieldUserList_Li<ClassId> is what the search results' remove
                    // links look up and click.
                    str.Append("<li id=\"Model_FieldUserList_Li" + _Model.ClassId + "\" class=\"Depth_" + _Model.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + _Model.ClassId + "\" Name=\"FieldClassID\"><span style=\"float:right;\"><a href=\"\" title=\"移除此栏目\" onclick=\"$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + _Model.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + _Model.Depth + "');}return false;\"><img src=\"images/icon/delete.png\" style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                    List<Web.Model.Admin.Category> ParentList = ConfigCategory.FindAll(delegate(Web.Model.Admin.Category c1) { return (_Model.ParentPath + ",").Contains("," + c1.ClassId + ","); });
                    str.Append("<span style=\"color:#c0c0c0;\">");
                    foreach (Web.Model.Admin.Category Localmodel in ParentList)
                    {
                        str.Append(HttpUtility.HtmlEncode(Localmodel.ClassName) + "&nbsp;>>>&nbsp;");
                    }
                    str.Append("</span>");
                    str.Append(HttpUtility.HtmlEncode(_Model.ClassName));
                    str.Append("</li>");
                }
                str.Append("</ul></div>");
                str.Append("<script type=\"text/javascript\">");
                // Every depth with no listed rows has its button disabled. With MaxDepth 2 and n
                // ",0,2", the test string is ",,0,2,", so only Depth_Button_1 is disabled.
                for (int d = 0; d <= MaxDepth; d++)
                {
                    if (!("," + n + ",").Contains("," + d + ","))
                    {
                        str.Append("FirefoxDisabled('Depth_Button_" + d + "');");
                    }
                }
                str.Append("</script>");
            }
            else
            {
                Web.BLL.Admin.Special SpecialBLL = new Web.BLL.Admin.Special();
                MaxDepth = SpecialBLL.GetMaxDepth();
                // The special toolbar differs only in having no leading label and in its button
                // text. The button ids and onclick logic are the same as in the category branch.
                str.Append("<div class=\"Tgnk\" style=\"border-left:0px;border-right:0px;\"><div style=\"clear:both;\" class=\"gnANk\">");
                for (int d = 0; d <= MaxDepth; d++)
                {
                    str.Append("<input type=\"button\" icon=\"icon-del\" id=\"Depth_Button_" + d + "\" onclick=\"$('#Model_FieldUser').find('.Depth_" + d + "').remove();FirefoxDisabled('Depth_Button_" + d + "');\" value=\"删除[" + (d + 1) + "]级\">");
                }
                str.Append("</div></div>");
                str.Append("<div style=\"height:428px;overflow:auto;clear:both;\"><ul style=\"clear:both;\" id=\"Model_FieldUserList\">");
                List<Web.Model.Admin.Special> Special = SpecialBLL.ReadSpecialListOnConfig(Type, FieldID);
                List<Web.Model.Admin.Special> ConfigSpecial = SpecialBLL.ReadAllBasicList();
                string n = "";
                foreach (Web.Model.Admin.Special _Model in Special)
                {
                    // Same distinct-depth tracking as in the category branch, which feeds the
                    // disabling script below.
                    if (!("," + n + ",").Contains("," + _Model.Depth + ","))
                    {
                        n = n + "," + _Model.Depth;
                    }
                    str.Append("<li id=\"Model_FieldUserList_Li" + _Model.SpecialId + "\"  class=\"Depth_" + _Model.Depth + "\" style=\"border-bottom:1px solid #c0c0c0;text-align:left;padding:6px;\"><input type=\"hidden\" value=\"" + _Model.SpecialId + "\" Name=\"FieldClassID\"><span style=\"float:right;\"><a href=\"\" title=\"移除此栏目\" onclick=\"$(this).parent().parent().remove();if($('#Model_FieldUserList .Depth_" + _Model.Depth + "').length<=0){FirefoxDisabled('Depth_Button_" + _Model.Depth + "');}return false;\"><img src=\"images/icon/delete.png\" style=\"width:16px;height:16px;middle-valign:center;\"></a></span>");
                    str.Append("<span style=\"color:#c0c0c0;\">");
                    List<Web.Model.Admin.Special> ParentList = ConfigSpecial.FindAll(delegate(Web.Model.Admin.Special s1) { return (_Model.ParentPath + ",").Contains("," + s1.SpecialId + ","); });
                    foreach (Web.Model.Admin.Special Localmodel in ParentList)
                    {
                        str.Append(HttpUtility.HtmlEncode(Localmodel.SpecialName) + "&nbsp;>>>&nbsp;");
                    }
                    str.Append("</span>");
                    str.Append(HttpUtility.HtmlEncode(_Model.SpecialName));
                    str.Append("</li>");
                }
                str.Append("</ul></div>");
                str.Append("<script type=\"text/javascript\">");
                // As in the category branch, the buttons for depths absent from n are disabled.
                for (int d = 0; d <= MaxDepth; d++)
                {
                    if (!("," + n + ",").Contains("," + d + ","))
                    {
                        str.Append("FirefoxDisabled('Depth_Button_" + d + "');");
                    }
                }
                str.Append("</script>");
            }
            str.Append("</div>");
            str.Append("<div id=\"tabList2\" style=\"height:470px;\" class=\"tab_contentList\">");
            str.Append("<table class=\"table StyleView\" style=\"width:100%;\" width=\"100%\" id=\"Model_FieldUserListTable\">");
            str.Append("<tr>");
            str.Append("<th align=\"right\" width=\"80\">层级：</th>");
            str.Append("<td align=\"left\"><select name=\"DepthNum\">");
            str.Append("<option value=\"\">请选择</option>");
            // Option values are the zero-based depths matching the Depth_N classes, while the
            // labels count from 1.
            for (int i = 0; i <= MaxDepth; i++)
            {
                str.Append("<option value=\"" + i + "\">第" + (i + 1) + "级</option>");
            }
            str.Append("</select></td>");
            str.Append("</tr>");
            str.Append("<tr>");
            str.Append("<th align=\"right\" width=\"80\">父级ID/名称：</th>");
            str.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ParentID\" ></td>");
            str.Append("</tr>");
            str.Append("<tr>");
            str.Append("<th align=\"right\" width=\"80\">栏目ID：</th>");
            str.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ClassID\" ></td>");
            str.Append("</tr>");
            str.Append("<tr>");
            str.Append("<th align=\"right\" width=\"80\">栏目名称：</th>");
            str.Append("<td align=\"left\"><input type=\"text\" size=\"50\" name=\"ClassName\" ></td>");
            str.Append("</tr>");
            str.Append("<tr>");
            str.Append("<th align=\"right\" width=\"80\">附加条件：</th>");
            // InClass values 0, 1 and 2 select excluding in-use classes, including them, or
            // showing only them. Value 0 is checked by default.
            str.Append("<td align=\"left\"><input type=\"radio\" checked=\"checked\" value=\"0\" name=\"InClass\" >不包含使用中栏目&nbsp;<input type=\"radio\" value=\"1\" name=\"InClass\" >包含使用中栏目&nbsp;<input type=\"radio\" value=\"2\" name=\"InClass\" >只显示使用中栏目</td>");
            str.Append("</tr>");
            str.Append("<tr>");
            // The search sends this table's inputs together with the current list's hidden
            // FieldClassID inputs to Lists_User.aspx with action=class, so already-assigned
            // classes can be marked in the results. modelID and FieldID are URL-encoded for the
            // query string.
            str.Append("<td colspan=\"2\" align=\"center\"><div style=\"margin-left:100px;\"><input type=\"button\" onclick=\"AjaxFun('Content/Model_Field/Lists_User.aspx?action=class&modelID=" + HttpUtility.UrlEncode(modelID) + "&id=" + HttpUtility.UrlEncode(FieldID) + "', addFormValue(ReadInputValue('Model_FieldUserListTable'),ReadInputValue('Model_FieldUserList')), ' ', '#Model_FieldUserAdd');\" icon=\"icon-search\" value=\"搜索栏目\"></div></td>");
            str.Append("</tr>");
            str.Append("</table>");
            // This empty container is the target for the search results and for the bulk button's
            // link clicks.
            str.Append("<div id=\"Model_FieldUserAdd\" style=\"clear:both;\"></div>");
            str.Append("</div>");
            str.Append("</div>");
            return str.ToString();
        }
    }
}

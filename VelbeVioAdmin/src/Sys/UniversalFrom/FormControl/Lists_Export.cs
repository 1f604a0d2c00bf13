/*
 * Exports the records of a form model to an Excel file. When no save action is posted, it instead
 * builds the checkbox list of fields the user picks from. On save, the chosen field IDs select the
 * columns and the model's Order layout supplies the sort. ExportType then picks which rows are
 * read: one list page, the top N rows, pages up to the current one, the current page onward, the
 * posted IDs, or all rows. The rows pass through field value conversion, their column headers are
 * replaced by field descriptions, and the table is written to a fixed path under the upload folder
 * before the download response is sent.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Conn;
using Base.Fun;
using Base.Page;
using Base.Xml;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.System;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Lists_Export : Permissions
    {
        /// <summary>
        /// Posted action. Only "save" runs the export; any other value renders the field picker.
        /// </summary>
        protected string action = "";
        /// <summary>
        /// Comma-separated record IDs, used only by ExportType 4.
        /// </summary>
        protected string id = "";
        /// <summary>
        /// Holds one checkbox item per model field, filled in the non-save branch for the page
        /// markup.
        /// </summary>
        protected StringBuilder listr = new StringBuilder();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            string modelID = Fetch.getpost("modelID");
            // When no numeric modelID is posted, the model is resolved from the decoded current
            // URL. Either way the ID must be numeric to go on.
            if (!fun.pnumeric(modelID))
            {
                modelID = Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID))
            {
                id = Fetch.getpost("id");
                if (action.Equals("save"))
                {
                    string ExportType = Fetch.getpost("ExportType");
                    string FormField = Fetch.getpost("FormField");
                    // Current list page number, passed through fun.IsZero and later parsed as an
                    // integer by the paging cases.
                    string Page = fun.IsZero(Fetch.getpost("page"));
                    string Num = Fetch.getpost("num");
                    // Removing the commas from a digits-and-commas list leaves only digits, so a
                    // list like "3,12" passes the numeric check as "312".
                    if (fun.pnumeric(FormField.Replace(",", "")))
                    {
                        // Only the top-N export reads Num, so only it requires Num to be numeric.
                        // Response.End stops the request before Num can reach the query.
                        if (ExportType.Equals("1"))
                        {
                            if (!fun.pnumeric(Num))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：数字不正常。");
                                Response.End();
                            }
                        }
                        string TableName = Model.GetModelTableName(modelID);
                        if (TableName.Length > 0)
                        {
                            // Brackets the table name so it is treated as one identifier in the
                            // SQL built below.
                            TableName = "[" + TableName + "]";
                            // Filter is the current search condition as a SQL fragment. When it is
                            // empty, no WHERE or AND clause is added below.
                            string Filter = Web.UI.Admin.Arti.SearchSql("", modelID, "");
                            List<Web.Model.Admin.Content.Model_Field> arrModel_Field = Model_Field.GetAllModel_Field(modelID);
                            // Wrapping both sides in commas makes each match exact: with FormField
                            // "3,12", ",3,12," contains ",12," but not ",1,". The result keeps the
                            // model's field order, not the order in which the IDs were posted.
                            List<Web.Model.Admin.Content.Model_Field> arrModel_Field2 = arrModel_Field.FindAll(f => ("," + FormField + ",").Contains("," + f.FieldID + ","));
                            if (arrModel_Field2.Count > 0)
                            {
                                // The Order layout for the user's roles stores the list sort as
                                // XML.
                                Web.Model.Admin.Content.Model_Layout emodel_fromLayout = Model_Layout.ReadLayoutContent(modelID, UserRoles, Web.Model.Admin.Content.Model_Layout.TypeLayout.Order);
                                string sortname = "";
                                string sortorder = "";
                                #region 获得列表排序
                                Model_Field.FormReadField(modelID);//读取所有字段
                                // Without a saved layout, sortname stays empty and falls back to
                                // "id" just below.
                                if (fun.pnumeric(emodel_fromLayout.ID))
                                {
                                    XmlHelper xl = new XmlHelper("", emodel_fromLayout.Content);
                                    // The order node holds a field ID, which is mapped to that
                                    // field's column name. A non-numeric value or an unknown ID
                                    // falls back to "id".
                                    sortname = xl.GetValue("//order");
                                    if (fun.pnumeric(sortname))
                                    {
                                        Web.Model.Admin.Content.Model_Field efield = arrModel_Field.Find(f => f.FieldID == sortname);
                                        if (efield != null)
                                        {
                                            sortname = efield.FieldName;
                                        }
                                        else
                                        {
                                            sortname = "id";
                                        }
                                    }
                                    else
                                    {
                                        sortname = "id";
                                    }
                                    // The sort direction comes from the order node's "by"
                                    // attribute.
                                    sortorder = xl.GetAttributeValue("//order", "by");
                                    xl.Dispose();
                                }
                                if (string.IsNullOrEmpty(sortname))
                                {
                                    sortname = "id";
                                }
                                // Any value other than asc or desc, in any letter case, becomes
                                // desc, so only those two words reach the ORDER BY clause.
                                sortorder = (sortorder ?? "").Trim();
                                if (!string.Equals(sortorder, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(sortorder, "desc", StringComparison.OrdinalIgnoreCase))
                                {
                                    sortorder = "desc";
                                }
                                #endregion

                                #region 读取字段
                                StringBuilder FormFields = new StringBuilder();
                                StringBuilder Field = new StringBuilder();
                                List<string> textdefinition = new List<string>();
                                // FormFields and textdefinition are built in the same pass, so
                                // column i of the query result and header i line up when columns
                                // are renamed later.
                                foreach (Web.Model.Admin.Content.Model_Field ef in arrModel_Field2)
                                {
                                    FormFields.Append("[" + ef.FieldName + "],");
                                    textdefinition.Add(ef.Description);
                                    // ReadFieldID appends to Field for this field. A non-empty
                                    // Field later switches on value conversion.
                                    Model_Field.ReadFieldID(ef, ref Field);
                                }
                                #endregion

                                // Raised so that large multi-page exports are not cut off by the
                                // script timeout.
                                Server.ScriptTimeout = 9000000;
                                DataTable dt = new DataTable();
                                switch (ExportType)
                                {
                                    // Reads only the page given by Page, using the site's list
                                    // page size.
                                    case "0"://直接导出列表页
                                        {
                                            Dividepage dp = new Dividepage();
                                            dp.TableName = TableName;
                                            dp.Field = FormFields.ToString().Trim(',');
                                            dp.Filter = Filter;
                                            dp.Index = "[ID]";
                                            dp.OrderBy = "Order by [" + sortname + "] " + sortorder;
                                            // Page must parse as an integer here and in cases 2
                                            // and 3, or int.Parse throws.
                                            dp.Page = int.Parse(Page);
                                            dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                                            dt = dp.getrows();
                                            dp.Dispose();
                                            break;
                                        }
                                    // Reads the first Num rows in sort order. Num was checked to
                                    // be numeric above.
                                    case "1"://按记录条数导出列表页
                                        {
                                            Database sql = new Database();
                                            dt = sql.GetData(Base.DataBase.Difference.SelectTop("", "Select top " + Num + " " + FormFields.ToString().Trim(',') + " From "+ TableName  + (Filter.Length > 0 ? " Where " + Filter : "") + " Order by [" + sortname + "] " + sortorder));
                                            sql.Dispose(); sql = null;
                                            break;
                                        }
                                    // Reads pages 1 through Page and appends them, so Page 3 means
                                    // three queries. If Page is 0, the loop never runs, dt stays
                                    // empty and the export reports no data.
                                    case "2"://按列表分页导出
                                        {
                                            Dividepage dp = new Dividepage();
                                            dp.TableName = TableName;
                                            dp.Field = FormFields.ToString().Trim(',');
                                            dp.Filter = Filter;
                                            dp.Index = "[ID]";
                                            dp.OrderBy = "Order by [" + sortname + "] " + sortorder;
                                            dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                                            DataTable dtt = new DataTable();
                                            for (int i = 1; i <= int.Parse(Page); i++)
                                            {
                                                dp.Page = i;
                                                dtt = dp.getrows();
                                                // dt starts with no columns, so the first Merge
                                                // brings in the schema. Later merges append rows,
                                                // because there is no primary key to match them on.
                                                dt.Merge(dtt);
                                            }
                                            dtt.Dispose();
                                            dp.Dispose();
                                            break;
                                        }
                                    // Reads the current page and every page after it up to
                                    // MaxPage: with Page 2 and MaxPage 5, that is pages 2, 3, 4
                                    // and 5.
                                    case "3"://当前列表页后面的记录
                                        {
                                            Dividepage dp = new Dividepage();
                                            dp.TableName = TableName;
                                            dp.Field = FormFields.ToString().Trim(',');
                                            dp.Filter = Filter;
                                            dp.Index = "[ID]";
                                            dp.OrderBy = "Order by [" + sortname + "] " + sortorder;
                                            dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                                            dp.Page = int.Parse(Page);
                                            dt = dp.getrows();
                                            int dpcount = dp.MaxPage;

                                            DataTable dtt = new DataTable();
                                            for (int i = int.Parse(Page) + 1; i <= dpcount; i++)
                                            {
                                                dp.Page = i;
                                                dtt = dp.getrows();
                                                dt.Merge(dtt);
                                            }
                                            dtt.Dispose();
                                            dp.Dispose();
                                            break;
                                        }
                                    case "4"://当前列表页面中的记录
                                        {
                                            // The ID list must contain only digits and commas,
                                            // otherwise it becomes "0". The search filter is ANDed
                                            // on, so only posted rows that still match the search
                                            // are exported.
                                            string ids = fun.pnumeric(id.Replace(",", "")) ? id : "0";
                                            Database sql = new Database();
                                            dt = sql.GetData("Select " + FormFields.ToString().Trim(',') + " From " + TableName + " Where [ID] in(" + ids + ") " + (Filter.Length > 0 ? " And " + Filter : "") + " Order by [" + sortname + "] " + sortorder);
                                            sql.Dispose(); sql = null;
                                            break;
                                        }
                                    // Any other ExportType exports every row matching the filter.
                                    default:
                                        {
                                            Database sql = new Database();
                                            dt = sql.GetData("Select " + FormFields.ToString().Trim(',') + " From " + TableName + (Filter.Length > 0 ? " Where " + Filter : "") + " Order by [" + sortname + "] " + sortorder);
                                            sql.Dispose(); sql = null;
                                            break;
                                        }
                                }
                                // An empty result gets the no-data alert instead of a file.
                                if (dt.Rows.Count > 0)
                                {
                                    if (Field.Length > 0)
                                    {
                                        List<Web.Model.Admin.Content.Model_FieldExcel> modelsfe = Model_Field.ReadFieldValue(Field.ToString().Trim(','), arrModel_Field);
                                        // Clone copies only the schema and no rows, so the column
                                        // types can still be changed to string to hold the
                                        // converted text values.
                                        DataTable dttable = dt.Clone();

                                        for (int i = 0; i < dttable.Columns.Count; i++)
                                        {
                                            dttable.Columns[i].DataType = typeof(System.String);
                                        }
                                        #region 字段转换
                                        for (int i = 0; i < dt.Rows.Count; i++)
                                        {
                                            DataRow dr = dttable.NewRow();
                                            int ii = 0;
                                            foreach (DataColumn dc in dttable.Columns)
                                            {
                                                // ii walks the columns in order. Since the clone
                                                // keeps dt's column order, ii also indexes the
                                                // matching source column and field.
                                                dr[dc.ColumnName] = Model_Field.SetRealFieldValue(ii, dt.Rows[i], dt.Columns[ii].ColumnName, dt.Rows[i][dc.ColumnName].ToString(), null, modelsfe, arrModel_Field);
                                                ii += 1;
                                            }
                                            dttable.Rows.Add(dr);
                                            dr = null;
                                        }
                                        #endregion
                                        #region 替换datatable字段名称
                                        dt = dttable.Copy();
                                        dttable.Dispose(); dttable = null;
                                        #endregion
                                    }
                                    #region 替换datatable字段名称
                                    Dictionary<string, string> dicweb = new Dictionary<string, string>();
                                    // Every column is first given a unique temporary name, because
                                    // renaming directly could hit a name another column still
                                    // holds, which DataTable rejects.
                                    for (int i = 0; i < dt.Columns.Count; i++)
                                    {
                                        dt.Columns[i].ColumnName = "_" + i + "_" + Guid.NewGuid().ToString("N");
                                    }
                                    // Headers become field descriptions, indexed in the same order
                                    // as the selected fields. A repeated description gets a suffix
                                    // from GetGuidRandom(3), so a second field described "Phone"
                                    // becomes "Phone_" plus that value.
                                    for (int i = 0; i < dt.Columns.Count; i++)
                                    {
                                        if (dicweb.ContainsKey(textdefinition[i]))
                                        {
                                            dt.Columns[i].ColumnName = textdefinition[i] + "_" + fun.GetGuidRandom(3);
                                        }
                                        else
                                        {
                                            dicweb.Add(textdefinition[i], "");
                                            dt.Columns[i].ColumnName = textdefinition[i];
                                        }
                                    }
                                    dicweb.Clear();
                                    #endregion


                                    string filename = Model.GetModelName(modelID) + "数据记录";
                                    Web.Model.Admin.System.SiteInfo esiteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    // The file name depends only on the model and ExportType, so a
                                    // later export of the same kind writes to the same path.
                                    string path = Management.RealDirectory(esiteinfo.UpFilePath + "Form_" + modelID + "_" + ExportType + ".xls");

                                    #region 导出表单
                                    Base.Office.ExcelHelper.Export(dt, filename, path);
                                    #endregion


                                    // The download response is written before the success alert.
                                    HttpContext.Current.Response.Write(DownFile.DownFileName(path));
                                    WindowsReturn.WindowsReturnAlert(true, "导出成功，正在准备下载。");
                                    dt.Dispose();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("无数据导出。");
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：参数传递错误1。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：参数传递错误2。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误3。");
                    }
                    // Ends the response for every save outcome, whether success or error alert.
                    Response.End();
                }
                else
                {
                    List<Web.Model.Admin.Content.Model_Field> arrModel_Field = Model_Field.GetAllModel_Field(modelID);
                    foreach (Web.Model.Admin.Content.Model_Field ef in arrModel_Field)
                    {
                        // Each checkbox posts its FieldID under the name FormField, which the save
                        // branch reads as a comma list. The validation class asks for at least one
                        // checked box.
                        listr.Append("<li style=\"width:160px;float:left;\"><input type=\"checkbox\" class=\"validate[minCheckbox[1]]\" name=\"FormField\" id=\"FormField_" + ef.FieldID + "\" value=\"" + ef.FieldID + "\"/><label for=\"FormField_" + ef.FieldID + "\">" + ef.Description + "</label></li>");
                    }
                }
            }
            else
            {
                // Reached when neither the request nor the URL gave a numeric model ID.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误4。");
                Response.End();
            }
        }
    }
}

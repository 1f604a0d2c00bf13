/*
 * Adds an index definition for a model whose ID is read from the query string only. On save, it
 * needs a name, at least one key column (Field1) and at least one included column (Field2). Each
 * key column becomes "id order" using that field's Order_ radio. The result is stored through
 * Model_Sort.Add, and the flex1 grid row is reloaded on success. Every save path ends the request.
 * Otherwise two row lists of the model's fields are built for the key and included column pickers.
 */
using System;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using System.Text;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using System.Collections.Generic;

namespace VelbeVio.Admin.Content.Model_Sort
{
    /// <summary>
    /// 添加索引
    /// </summary>
    public class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string modelID;
        /// <summary>
        /// Each key row pairs a Field1 checkbox with asc and desc radios named Order_ plus the
        /// field ID, and FieldList2 rows hold only a Field2 checkbox.
        /// </summary>
        protected StringBuilder FieldList = new StringBuilder();
        protected StringBuilder FieldList2 = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = fun.IsZero(Request.QueryString["modelID"]);
            if (fun.pnumeric(modelID))
            {
                action = fun.NoSql(Fetch.getpost("action"));
                if (action.Equals("save"))
                {
                    string Name = fun.NoSql(Fetch.getpost("Name"));
                    if (Name.Length > 0)
                    {
                        string Field1 = Fetch.getpost("Field1");
                        // Commas are removed before the numeric check, so "3,5,9" is checked as
                        // "359".
                        if (fun.pnumeric(Field1.Replace(",", "")))
                        {
                            string Field2 = Fetch.getpost("Field2");
                            if (fun.pnumeric(Field2.Replace(",", "")))
                            {
                                string[] array = Field1.Split(',');
                                Field1 = "";
                                for (int i = 0; i < array.Length; i++)
                                {
                                    // Only "desc", in any letter case, stays descending; any other
                                    // value becomes asc.
                                    string order = Fetch.getpost("Order_" + array[i]).Trim();
                                    order = order.Equals("desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
                                    Field1 += array[i] + " " + order + ",";
                                }
                                // For example, Field1 "3,5" with Order_3=desc and Order_5=asc
                                // builds "3 desc,5 asc,", and the trailing comma is then cut to
                                // give "3 desc,5 asc".
                                if (Field1.Length > 0)
                                {
                                    Field1 = Field1.Substring(0, Field1.Length - 1);
                                }
                                Web.Model.Admin.Content.Model_Sort _info = new Web.Model.Admin.Content.Model_Sort();
                                _info.ModelID = modelID;
                                _info.Name = Name;
                                _info.Column1 = Field1;
                                // Included columns keep the comma list exactly as posted, with no
                                // order added.
                                _info.Column2 = Field2;
                                Web.UI.Admin.Content.Model_Sort _sort = new Web.UI.Admin.Content.Model_Sort();
                                if (_sort.Add(_info))
                                {
                                    WindowsReturn.WindowsReturnAlert(true, "成功：添加索引成功。");
                                    // The grid reload uses _info.ID as read after Add returns.
                                    Response.Write(GridReload.flexReload("flex1", _info.ID, true));
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：添加索引的失败。");
                                }
                                Response.End();
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：包含性列必须选择。"); Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：索引键列必须选择。"); Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：索引名称必须填写。"); Response.End();
                    }
                }
                List<Web.Model.Admin.Content.Model_Field> _list = Web.UI.Admin.Content.Model_Field.GetModelFileID(modelID);
                foreach (Web.Model.Admin.Content.Model_Field model in _list)
                {
                    // Both lists carry validate[minCheckbox[1]], in line with the server rule that
                    // each group needs at least one ticked box. SelectFieldSort is passed '2' from
                    // key rows and '1' from included rows.
                    FieldList.Append("<tr id=\"" + model.FieldID + "\"><td><input type=\"checkbox\" value=\"" + model.FieldID + "\" onclick=\"SelectFieldSort('" + model.FieldID + "',this,'2')\" class=\"validate[minCheckbox[1]]\" name=\"Field1\" id=\"Field1_" + model.FieldID + "\" /><label for=\"Field1_" + model.FieldID + "\">" + model.FieldName + "&nbsp;&nbsp;" + model.Description + "</label></td><td><input type=\"radio\" value=\"asc\" checked=\"checked\" name=\"Order_" + model.FieldID + "\" />升序&nbsp;<input type=\"radio\" value=\"desc\" name=\"Order_" + model.FieldID + "\"/>降序</td></tr>");
                    FieldList2.Append("<tr id=\"View2_" + model.FieldID + "\"><td><input type=\"checkbox\" value=\"" + model.FieldID + "\" onclick=\"SelectFieldSort('" + model.FieldID + "',this,'1')\" class=\"validate[minCheckbox[1]]\" name=\"Field2\" id=\"Field2_" + model.FieldID + "\" /><label for=\"Field2_" + model.FieldID + "\">" + model.FieldName + "&nbsp;&nbsp;" + model.Description + "</label></td></tr>");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}

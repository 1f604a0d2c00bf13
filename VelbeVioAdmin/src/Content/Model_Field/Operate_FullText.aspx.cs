/*
 * Manages full-text indexing for a model's table and for the same table name with "_Special"
 * added. Without action=save, it lists the table's columns as checkboxes, ticked when
 * IsFullTextIndexed is set. On save, a non-empty columnsID adds newly chosen columns and drops
 * indexed ones that were not chosen, first on the base table and then on the _Special table. An
 * empty columnsID drops the full-text table of both. The FullText instance keeps TableName and
 * ColumnName as state, so each call works on whichever values were set last.
 */
using System;
using System.Text;
using System.Data;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Base.Fun;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 设置全文检索处理类
    /// </summary>
    public class Operate_FullText : Web.UI.Permissions
    {
        protected StringBuilder str = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            string ModelID = Fetch.getpost("modelID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(ModelID))
            {
                // ListColumn gives one row per column of the model's table, with Name and
                // IsFullTextIndexed read below.
                DataTable dt = new DataTable();//检索表结构，添加、修改、删除字段
                FullText Fu = new FullText();
                Fu.TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                dt = Fu.ListColumn();
                if (action.Equals("save"))
                {
                    string columnsID = Fetch.getpost("columnsID");
                    if (columnsID.Length > 0)//添加全文检索
                    {
                        string[] columns = columnsID.Split(',');
                        // dr holds only the columns that are already indexed.
                        DataRow[] dr = dt.Select("IsFullTextIndexed=1");
                        int error = 0;
                        // Names are matched without regard to case, and chosen names are trimmed.
                        // A match blanks both sides, so that column is neither added again nor
                        // dropped, and error counts the matches.
                        for (int i = 0; i < dr.Length; i++)//减去已经生成的字段
                        {
                            for (int j = 0; j < columns.Length; j++)
                            {
                                if (dr[i]["Name"].ToString().ToLower().Equals(columns[j].ToLower().Trim()))
                                {
                                    dr[i]["name"] = "";
                                    columns[j] = "";
                                    error++;
                                    break;
                                }
                            }
                        }
                        // For example, with indexed {Title, Body} and columnsID "title,Summary",
                        // Title matches and error becomes 1. Since 2 > 1, Summary is added, and
                        // Body is later dropped. If every chosen name was already indexed, no
                        // index is built.
                        if (columns.Length > error)
                        {
                            // The order matters: columns are added between TableCreate and
                            // TableActivate, and indexing starts only after activation.
                            Fu.Enable();//检索数据库状态
                            Fu.Create();//创建目录
                            Fu.TableCreate();//创建全文检索表
                            for (int i = 0; i < columns.Length; i++)
                            {
                                if (columns[i].Length > 0)
                                {
                                    Fu.ColumnName = columns[i];
                                    Fu.TableAddColumn();//添加字段信息
                                }
                            }
                            Fu.TableActivate();//激活索引
                            Fu.Start_Full();//创建全文索引
                        }
                        // Rows that are still non-blank are indexed columns that were not chosen,
                        // so they are dropped.
                        for (int i = 0; i < dr.Length; i++)
                        {
                            if (dr[i]["Name"].ToString().Length > 0)
                            {
                                Fu.ColumnName = dr[i]["Name"].ToString();
                                Fu.TableDropColumn();//删除字段
                            }
                        }
                        // The same add and drop pass now repeats on the _Special table, using the
                        // same columns and dr; Enable and Create are not run again.
                        Fu.TableName = Fu.TableName + "_Special";
                        if (columns.Length > error)
                        {
                            Fu.TableCreate();//创建全文检索表
                            for (int i = 0; i < columns.Length; i++)
                            {
                                if (columns[i].Length > 0)
                                {
                                    Fu.ColumnName = columns[i];
                                    Fu.TableAddColumn();//添加字段信息
                                }
                            }
                            Fu.TableActivate();//激活索引
                            Fu.Start_Full();//创建全文索引
                        }
                        for (int i = 0; i < dr.Length; i++)
                        {
                            if (dr[i]["Name"].ToString().Length > 0)
                            {
                                Fu.ColumnName = dr[i]["Name"].ToString();
                                Fu.TableDropColumn();//删除字段
                            }
                        }
                        WindowsReturn.WindowsReturnAlert(true, "生成全文检索成功（如生成静态，请设置相应模板参数）。");
                    }
                    else//删除全文检索
                    {
                        // The base table is dropped first, and only then is TableName given the
                        // suffix for the second drop.
                        Fu.TableDrop();
                        Fu.TableName = Fu.TableName + "_Special";
                        Fu.TableDrop();
                        WindowsReturn.WindowsReturnAlert(true, "删除全文检索成功（如生成静态，请设置相应模板参数）。");
                    }
                    dt.Dispose();
                    Response.End();
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        str.Append("<tr>");
                        str.Append("<td align=\"left\">");
                        str.Append("<input type=\"checkbox\" name=\"columnsID\"" + Checked(dr["IsFullTextIndexed"].ToString()) + " value=\"" + dr["Name"].ToString() + "\" />&nbsp;" + dr["Name"].ToString());
                        str.Append("</td>");
                        str.Append("</tr>");
                    }
                }
                dt.Dispose();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
        /// <summary>
        /// Returns the checked attribute for the text "1" or "True", which is what a bool column
        /// gives through ToString. Any other value gives an empty string.
        /// </summary>
        public string Checked(string Value)
        {
            if (Value.Equals("1") || Value.Equals("True"))
            {
                return " checked";
            }
            return "";
        }
    }
}

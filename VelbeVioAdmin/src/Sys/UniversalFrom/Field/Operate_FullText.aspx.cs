/*
 * Syncs a model table's full-text indexed columns with a posted comma-separated list, then does
 * the same for the table with "_Special" appended to its name. Page_Load fetches the table's
 * columns through FullText.ListColumn. Without action "save", that list is bound to the ColumnList
 * repeater, whose markup can call Checked. On save, columns that are both posted and already
 * indexed are blanked out of both sets, which leaves the columns to add and the columns to drop.
 * An empty list drops the full-text index on both tables instead.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.DataBase;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;
using VelbeVio.Window;


namespace VelbeVio.Admin.Sys.UniversalFrom.Field {

    public class Operate_FullText : Permissions {

    protected void Page_Load(object sender, EventArgs e) {
        string modelID = Fetch.getpost("modelID");
        string action = Fetch.getpost("action");

        if (fun.pnumeric(modelID)) {
            DataTable dt = new DataTable();
            FullText FullTextInfo = new FullText();
            // TableName must be set before ListColumn. Every later FullText call works on whatever
            // TableName and ColumnName hold at that moment.
            FullTextInfo.TableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
            dt = FullTextInfo.ListColumn();

            if (action.Equals("save")) {
                string columnsID = Fetch.getpost("columnsID");
                if (columnsID.Length > 0) {
                    //放入其中搜寻
                    string[] arr = columnsID.Split(',');
                    // Only rows already marked as indexed take part. A posted name is matched
                    // against them case-insensitively after trimming.
                    DataRow[] dtRow = dt.Select("IsFullTextIndexed=1");
                    int dtRowint = 0;
                    for (int i = 0; i < dtRow.Length; i++) {
                        for (int j = 0; j < arr.Length; j++) {
                            // Example: posted "Title,Body" with Title and Author indexed. Title
                            // matches, so its row name and its arr entry both become "" and
                            // dtRowint is 1. That leaves "Body" in arr to add and the Author row
                            // to drop.
                            if (dtRow[i]["Name"].ToString().ToLower().Equals(arr[j].ToLower().Trim())) {
                                dtRow[i]["name"] = "";
                                arr[j] = "";
                                dtRowint++;
                                break;
                            }
                        }
                    }
                    //添加
                    if (arr.Length > dtRowint) {
                        //停止并准备离线活动全文索引的设置
                        FullTextInfo.Enable();
                        //创建全文目录
                        FullTextInfo.Create();
                        FullTextInfo.TableCreate();

                        for (int i = 0; i < arr.Length; i++) {
                            if (arr[i].Length > 0) {
                                FullTextInfo.ColumnName = arr[i];
                                FullTextInfo.TableAddColumn();
                            }
                        }

                        // TableActivate and Start_Full run only after every remaining posted
                        // column has been added to the table.
                        FullTextInfo.TableActivate();
                        FullTextInfo.Start_Full();
                    }
                    //删除
                    for (int i = 0; i < dtRow.Length; i++) {
                        // A row that still holds a name was indexed but is absent from the post,
                        // so its column is dropped.
                        if (dtRow[i]["Name"].ToString().Length > 0) {
                            FullTextInfo.ColumnName = dtRow[i]["Name"].ToString();
                            FullTextInfo.TableDropColumn();
                        }
                    }

                    //静态特征表
                    FullTextInfo.TableName += "_Special";
                    // TableName now carries the "_Special" suffix. The same add and drop steps
                    // repeat on that table, using the arr and dtRow results worked out from the
                    // first table's columns.
                    if (arr.Length > dtRowint) {
                        FullTextInfo.TableCreate();
                        for (int i = 0; i < arr.Length; i++) {
                            if (arr[i].Length > 0) {
                                FullTextInfo.ColumnName = arr[i];
                                FullTextInfo.TableAddColumn();
                            }
                        }
                        FullTextInfo.TableActivate();
                        FullTextInfo.Start_Full();
                    }
                    for (int i = 0; i < dtRow.Length; i++) {
                        if (dtRow[i]["Name"].ToString().Length > 0) {
                            FullTextInfo.ColumnName = dtRow[i]["Name"].ToString();
                            FullTextInfo.TableDropColumn();
                        }
                    }

                    WindowsReturn.WindowsReturnAlert(true, "生成全文检索成功（如生成静态，请设置相应模板参数）。");
                }
                else {
                    //删除
                    //动态
                    FullTextInfo.TableDrop();

                    //静态
                    FullTextInfo.TableName += "_Special";
                    FullTextInfo.TableDrop();

                    WindowsReturn.WindowsReturnAlert(true, "删除全文检索成功（如生成静态，请设置相应模板参数）。");

                }
                dt.Dispose();

                // Ends the save response here, so the repeater binding below runs only when not
                // saving.
                Response.End();
            }
            else {
                Repeater Obj = this.Page.FindControl("ColumnList") as Repeater;
                Obj.DataSource = dt;
                Obj.DataBind();
            }

            dt.Dispose();
        }
        else {
            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            Response.End();
        }
    }

    /// <summary>
    /// Returns " checked", with a leading space, when Value is "1" or "True"; any other value gives
    /// an empty string.
    /// </summary>
    public string Checked(string Value) {
        if (Value.Equals("1") || Value.Equals("True")) {
            return " checked";
        }
        return "";
    }

    }

}

/*
 * Fills each row's keyword field in a content model's table from its title, one page of up to 1000
 * rows per request. The table comes from ModelID, with "_Special" added when Type is "1", and the
 * title and keyword field names come from Model_Field. Each row's keyword is built by
 * ContentKeyword.GetKeyWord and written back with its own UPDATE. The page then redirects to
 * itself with the next page number until Div.MaxPage is reached. A non-numeric ModelID, an unknown
 * table or a missing field name ends the response with no alert.
 */
using System;
using System.Web;
using System.Data;
using System.Data.Common;
using VelbeVio.Window;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Base.Conn;
using Base.Fun;
using Base.Page;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 提取关键词页面
    /// </summary>
    public partial class Add_KeyWords : Web.UI.Permissions
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Fetch.getpost("Type");
            string ModelID = Fetch.getpost("ModelID");

            if (true == fun.pnumeric(ModelID))
            {
                string ID = Fetch.getpost("ID");
                // Page is parsed after fun.IsZero. Any value below 1 is raised to 1 further down.
                int Page = int.Parse(fun.IsZero(Fetch.getpost("Page")));

                // An empty table name means the model could not be resolved, and nothing is
                // updated.
                string TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                if (TableName.Length > 0)
                {
                    if (Type.Equals("1"))
                    {
                        // Type "1" switches to the special table. For example, a model table
                        // "Article" becomes "Article_Special".
                        TableName = TableName + "_Special";
                    }

                    string TitleField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "title", "");
                    string KeyField = Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "keyword", "");
                    // Both the title and the keyword field must exist in the model. Otherwise
                    // there is nothing to read or write.
                    if (TitleField.Length > 0 && KeyField.Length > 0)
                    {
                        if (Page < 1)
                        {
                            Page = 1;
                        }

                        Dividepage Div = new Dividepage();
                        Div.Field = "[ID],[" + TitleField + "]";
                        // A numeric ID limits the run to that row. Without one, the whole table is
                        // processed page by page.
                        if (true == fun.pnumeric(ID))
                        {
                            Div.Filter = "[ID] in (" + ID + ")";
                        }
                        Div.Index = "[ID]";
                        Div.Page = Page;
                        Div.PageSize = 1000;
                        Div.TableName = "[" + TableName + "]";

                        Database Db = new Database();

                        // The timeout is raised so a page of up to 1000 separate updates is not
                        // cut off.
                        Server.ScriptTimeout = 9000000;

                        DataTable Dt = Div.getrows();

                        // MaxPage is read before Div is disposed, because it drives the redirect
                        // below.
                        int MaxPage = Div.MaxPage;
                        Div.Dispose();

                        string Key = "";
                        foreach (DataRow Dr in Dt.Rows)
                        {
                            Key = Web.UI.Admin.System.ContentKeyword.GetKeyWord(Dr[TitleField].ToString());
                            // The keyword and the ID are sent as parameters. The table and field
                            // names are joined into the SQL text.
                            Db.ExeSql("Update [" + TableName + "] Set [" + KeyField + "]=@" + KeyField + " Where [ID]=@ID",
                                Db.CreateParameter("@" + KeyField, Key, DbType.String),
                                Db.CreateParameter("@ID", Dr["ID"].ToString(), DbType.Int32));
                        }

                        Dt.Dispose();
                        Db.Dispose();

                        // With MaxPage 3, pages 1 and 2 redirect to pages 2 and 3. On page 3, 3 <
                        // 3 fails, so the completion alert is shown.
                        if (Page < MaxPage)
                        {
                            Response.Redirect("Add_KeyWords.aspx?Type=" + Type + "&ModelID=" + ModelID + "&ID=" + ID + "&Page=" + (Page + 1).ToString());
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(true, "关键词提取完成。");
                        }
                    }
                }
            }

            Response.End();
        }
    }
}

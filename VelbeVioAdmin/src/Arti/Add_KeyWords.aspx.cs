/*
 * Regenerates the keyword field of the content in a category (Type 0) or special topic (Type 1)
 * from each item's title, 1000 rows per request. It resolves the model, its table, and the title,
 * keyword and category field names. It reads one page of rows through Dividepage and writes
 * ContentKeyword.GetKeyWord of each title back to its row. It then redirects to itself with the
 * next page until the last page, where it shows a completion alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Base.Conn;
using Base.Fun;
using Base.Page;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Arti
{
    public partial class Add_KeyWords : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Fetch.getpost("Type");
            string ClassID = Fetch.getpost("ClassID");
            if (ClassID.pnumeric())
            {
                string ids = Fetch.getpost("ID");
                // Page goes through IsZero before int.Parse, which throws if the result is not an
                // integer; values below 1 become 1 further down.
                int page = int.Parse(Fetch.getpost("Page").IsZero());
                string ModelID = "";
                if (Type.Equals("0")) //栏目目录
                {
                    ModelID = Web.UI.Admin.Category.GetModelId(ClassID);
                }
                else
                {
                    ModelID = Web.UI.Admin.Special.GetModelId(ClassID);
                }
                if (ModelID.pnumeric())
                {
                    string Table = Model.GetModelTableName(ModelID);
                    if (Table.Length > 0)
                    {
                        if (Type.Equals("1"))
                        {
                            // Special-topic content is kept in a table named after the model table
                            // with the _Special suffix.
                            Table += "_Special";
                        }
                        string TitleField = Model_Field.GetModelName(ModelID, "title", "");
                        string KeywordField = Model_Field.GetModelName(ModelID, "keyword", "");
                        string ModelField = Model_Field.GetModelName(ModelID, "catid", "");
                        // If any of the three fields is missing from the model, nothing is updated
                        // and the response ends empty.
                        if (TitleField.Length > 0 && KeywordField.Length > 0 && ModelField.Length > 0)
                        {
                            if (page < 1) page = 1;
                            Dividepage dp = new Dividepage();
                            dp.Field = "[ID],[" + TitleField + "]";
                            dp.Filter = "[" + ModelField + "]=" + ClassID;
                            if (ids.pnumeric())
                            {
                                // An optional ID value narrows the batch to those items; it is
                                // carried into every redirect so later pages keep the same filter.
                                dp.Filter += " and [ID] in (" + ids + ")";
                            }
                            dp.Index = "[ID]";
                            dp.Page = page;
                            dp.PageSize = 1000;
                            dp.TableName = "[" + Table + "]";

                            Database data = new Database();
                            // The long script timeout lets a full 1000-row batch finish within one
                            // request.
                            Server.ScriptTimeout = 9000000;
                            DataTable dt = dp.getrows();
                            // MaxPage is read before Dispose because the redirect decision below
                            // needs it after the pager is released.
                            int maxpage = dp.MaxPage;
                            dp.Dispose();

                            string keywords = "";
                            foreach (DataRow dr in dt.Rows)
                            {
                                keywords = ContentKeyword.GetKeyWord(dr[TitleField].ToString());
                                // The keyword and ID go in as parameters; the table and field
                                // names come from the model definition and are bracketed.
                                data.ExeSql("Update [" + Table + "] Set [" + KeywordField + "]=@" + KeywordField + " Where [ID]=@ID", data.CreateParameter("@" + KeywordField, keywords, DbType.String), data.CreateParameter("@ID", dr["ID"].ToString(), DbType.Int32));
                            }
                            dt.Dispose();
                            data.Dispose();
                            //分页
                            if (page < maxpage)
                            {
                                // Each page is its own request: with MaxPage 3, pages 1 and 2
                                // redirect onward and page 3 shows the completion alert.
                                Response.Redirect("Add_KeyWords.aspx?Type=" + Type + "&ClassID=" + ClassID + "&ID=" + ids + "&Page=" + (page + 1).ToString());
                            }
                            else
                            {
                                Window.WindowsReturn.WindowsReturnAlert(true, "关键词提取完成。");
                            }
                        }
                    }
                }
            }
            // An invalid ClassID, model or field set reaches here with an empty response.
            Response.End();
        }
    }
}

/*
 * Builds two HTML option lists for a category helper form, based on the ModelID and Type in the
 * request. One list holds category tag words and the other holds the model's fields. Page_Load
 * first resolves the model's table name, then gets a tag-word set ID from Type, then fills
 * CateFieldStr and FieldStr for the page markup to render. A non-numeric ModelID or an empty table
 * name shows an alert and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 栏目辅助
    /// </summary>
    public partial class Lists_Advanced : Permissions
    {
        #region 变量

        /// <summary>
        /// Read from the request, then used both to look up the table name and to list the model's
        /// fields.
        /// </summary>
        private string ModelID = "";
        /// <summary>
        /// 附表名称
        /// </summary>
        protected string TableName = "";
        /// <summary>
        /// 类型
        /// </summary>
        protected string Type = "";
        /// <summary>
        /// 栏目参数
        /// </summary>
        protected StringBuilder CateFieldStr = new StringBuilder();
        /// <summary>
        /// 模型参数
        /// </summary>
        protected StringBuilder FieldStr = new StringBuilder();

        #endregion

        #region Pade_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            ModelID = Fetch.getpost("ModelID");
            Type = Fetch.getpost("Type");
            if (fun.pnumeric(ModelID))
            {
                TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                if (TableName.Length > 0)
                {
                    // If MdbID fails fun.pnumeric, both option lists stay empty and no alert is
                    // shown.
                    string MdbID = Mdb.GetMdbID(Type);
                    if (fun.pnumeric(MdbID))
                    {
                        Web.BLL.Admin.Tem.Word BllWord = new Web.BLL.Admin.Tem.Word();
                        List<Web.Model.Admin.Tem.Word> Models=BllWord.ReadList(MdbID);
                        foreach (Web.Model.Admin.Tem.Word Word in Models)
                        {
                            // Each option's value is a tag such as "[Cate.title]" for a word named
                            // "title", and its text is the word's Title followed by its name in
                            // brackets.
                            CateFieldStr.Append("<option value=\"[Cate." + Word.Wordname + "]\">" + Word.Title + "[" + Word.Wordname + "]</option>");
                        }
                        // The filter drops fields whose FieldType is "url". Each remaining field
                        // becomes a "[Model.name]" option, labelled with its Description and name.
                        List<Web.Model.Admin.Content.Model_Field> ModelFields = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(ModelID, f => f.FieldType != "url");
                        foreach (Web.Model.Admin.Content.Model_Field Field in ModelFields)
                        {
                            FieldStr.Append("<option value=\"[Model." + Field.FieldName + "]\">" + Field.Description + "[" + Field.FieldName + "]</option>");
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
        #endregion
    }
}

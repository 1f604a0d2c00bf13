/*
 * Answers whether a document title already exists. The URL-decoded Title, modelID, FormName,
 * ClassID and Type go to IsExistArti, and its string is written back. An empty title or a
 * non-numeric modelID gives an empty response.
 */
using System;
using Web.UI.Admin.Content;
using Base.Fun;
using VelbeVio.Window;
using System.Web;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// IsExist([Type],[Title],[ModelID],[FormName],[ClassID])
    /// 文档标题是否已经存在
    /// </summary>
    public class Lists_IsExist : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Fetch.getpost("Type");
            string Title = Server.UrlDecode(Fetch.getpost("Title"));
            string modelID = Fetch.getpost("modelID");
            string FormName = Fetch.getpost("FormName");
            string ClassID = Fetch.getpost("ClassID");
            if (Title.Length > 0 && fun.pnumeric(modelID))
            {
                string strExist = Web.UI.Admin.Arti.IsExistArti(FormName, ClassID, Type, Title, modelID);
                Response.Write(strExist);
            }
            Response.End();
        }
    }
}

/*
 * Writes the field list that Word.ShowWordList returns for a numeric id as a bare response
 * fragment, or an error alert for any other id, then ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi_LoadWord : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Word bll = new Word();
                Response.Write(bll.ShowWordList(id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("调入出错。");
            }
            Response.End();
        }
    }
}

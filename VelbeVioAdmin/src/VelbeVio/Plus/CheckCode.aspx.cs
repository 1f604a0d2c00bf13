/*
 * Produces a four-character verification image: the code is drawn straight into the response as
 * JPEG and stored in the CmsPlusGetCode session value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.VerifyCode;

namespace VelbeVio.Plus
{
    public partial class CheckCode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            VerifyCode verify = new VerifyCode();
            Response.ContentType = "image/JPEG";
            //获取4位数验证码
            string str = verify.CreateVerifyCode(4);
            //将验证码放到Session中
            verify.CreateImageOnPage(str, this.Context);
            // The old session entry is cleared before the new code is stored, so only the latest
            // image's code is kept.
            Base.Fun.Session.ClearSession("CmsPlusGetCode");
            Session["CmsPlusGetCode"] = str;
            Response.End();
        }
    }
}

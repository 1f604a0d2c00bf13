/*
 * Draws a four-character verification code as a JPEG and stores it in session under CmsGetCode,
 * replacing any earlier code.
 */
using System;
using Base.VerifyCode;
using System.Web;
using Base.Fun;
using Base.Error;

namespace VelbeVio.Admin
{
	public partial class ValidateCode :System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				Response.ContentType = "image/JPEG";
				VerifyCode vc = new VerifyCode();
				string strcheckcode = vc.CreateVerifyCode(4);
				vc.CreateImageOnPage(strcheckcode, this.Context);
				Base.Fun.Session.ClearSession("CmsGetCode");
				Base.Fun.Session.AddSession("CmsGetCode", strcheckcode);
				Response.End();
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				// The ThreadAbortException that Response.End raises is caught separately, so only
				// other failures are logged.
				Base.Error.Error.WriteError(ex);
			}
			finally
			{
				GC.Collect();
			}
		}
	}
}

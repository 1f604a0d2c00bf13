/*
 * Reports the progress of one upload as a JSON-style array and can cancel that upload. The
 * UploadContext is looked up by UploadID. Cancelling sets Abort before the status is written and
 * disposes the context after it is written. The array holds status, percent, current file, rate,
 * seconds left and total length.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using HelpSoft;
    using System;
    using System.Web;
    using System.Web.UI;

    public class GetUploadProgressInfo : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Caching is turned off so that each poll gets fresh figures.
            base.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (!base.IsPostBack && Web.UI.Admin.Manager.Users.CheckLogin())
            {
                string str = Fetch.get("UploadID");
                if (str.Length > 0)
                {
                    try
                    {
                        UploadContext uploadContext = UploadContextFactory.GetUploadContext(str);
                        string text2 = Fetch.get("cmd");
                        if (text2 == "Cancel")
                        {
                            uploadContext.Abort = true;
                        }
                        base.Response.Clear();
                        // The percent is read bytes times 100 divided by the total. For example,
                        // 512 of 2048 bytes gives 25. The rate passes through fun.ByteSize and
                        // gets a per-second suffix.
                        base.Response.Write("[\"" + uploadContext.FormatStatus + "\"," + Convert.ToInt32(uploadContext.Readedlength * 100d / uploadContext.TotalLength).ToString() + ",\"" + uploadContext.CurrentFile + "\",\"" + fun.ByteSize(uploadContext.Ratio.ToString()) + "/秒\",\"" + uploadContext.LeftTime.ToString() + "秒\",\"" + uploadContext.TotalLength.ToString() + "\"]");
                        if (text2 == "Cancel")
                        {
                            // Disposal comes only after the reply is written, so a cancel request
                            // still receives the last progress figures.
                            uploadContext.Dispose(true);
                        }
                        base.Response.End();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}

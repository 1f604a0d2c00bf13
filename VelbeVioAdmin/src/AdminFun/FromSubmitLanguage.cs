/*
 * Lists the language options available to the form validation script. For a logged-in request
 * referred from this site, it scans one script folder and writes one HTML option for each matching
 * file name.
 */
namespace VelbeVio.Admin.AdminFun
{
    using System;
    using System.Text;
    using System.Web.UI;

    public class FromSubmitLanguage : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Base.Fun.fun.IsSelfRefer() && Web.UI.Admin.Manager.Users.CheckLogin())
            {
                StringBuilder builder = new StringBuilder();
                foreach (string str in Base.IO.Dir.ReadDirFile(Base.Fun.Management.RealDirectory("/js/Form/validationEngine/")))
                {
                    if (str.Contains("jquery.validationEngine-"))
                    {
                        // The language code is the text after the first '-' up to the next '.'. So
                        // "jquery.validationEngine-en.js" yields "en", and
                        // "jquery.validationEngine-zh-CN.js" yields only "zh".
                        builder.Append("<option>" + str.Split(new char[] { '-' })[1].Split(new char[] { '.' })[0] + "</option>");
                    }
                }
                base.Response.Write(builder.ToString());
            }
        }
    }
}

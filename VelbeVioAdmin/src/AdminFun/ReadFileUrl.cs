/*
 * Resolves a file URL for a logged-in user and writes it back, optionally cropping the image
 * first. When the second domain is on, a path under the picture domain is mapped to the upload
 * path. Any URL still containing "://" afterwards is not written. With action=cut and a syscutpic
 * value, Web.UI.FileUpExt.SysCutPic is called with its four parts, and on success the reply is
 * prefixed with three of them.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using System.Web.UI;
    using Web.UI.Admin.Manager;

    public class ReadFileUrl : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Users.CheckLogin())
            {
                string text = Fetch.getpost("FileUrl");
                string str3 = Fetch.getpost("action");
                if (text.Length > 0)
                {
                    // An empty FileUrl skips resolution and is written back as an empty string.
                    text = Web.UI.File.FilePath(text);
                }
                if (text.Contains("://"))
                {
                    Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    // The rewrite needs the second domain on, UpFilePath and PicDomainUrl both
                    // set, and the URL starting with PicDomainUrl, ignoring case.
                    if (((info.IsOpenSecondDomain.Equals(1) && (info.UpFilePath.Length > 0)) && (info.PicDomainUrl.Length > 0)) && text.StartsWith(info.PicDomainUrl, StringComparison.CurrentCultureIgnoreCase))
                    {
                        text = fun.Replace(text, info.PicDomainUrl, info.UpFilePath);
                    }
                }
                // A URL that still has a scheme gets an empty body.
                if (!text.Contains("://"))
                {
                    if (str3.Equals("cut"))
                    {
                        string str5 = Fetch.getpost("syscutpic");
                        string str6 = "";
                        string str7 = "";
                        string str8 = "";
                        string str9 = "";
                        if (str5.Length > 0)
                        {
                            // syscutpic must hold at least four '|'-separated parts. Fewer parts
                            // make the index access throw.
                            string[] strArray = str5.Split(new char[] { '|' });
                            str6 = strArray[0];
                            str7 = strArray[1];
                            str8 = strArray[2];
                            str9 = strArray[3];
                            // This is the physical path of the file. SysCutPic may change both it
                            // and text through ref.
                            string str10 = Management.RealDirectory(text);
                            if (Web.UI.FileUpExt.SysCutPic(str6, str7, str8, str9, ref str10, ref text, false))
                            {
                                // For example, "a|100|80|1" answers "(100|80|1)" followed by the
                                // possibly updated path. On failure only the path is written.
                                base.Response.Write("(" + str7 + "|" + str8 + "|" + str9 + ")" + text);
                            }
                            else
                            {
                                base.Response.Write(text);
                            }
                        }
                        else
                        {
                            base.Response.Write(text);
                        }
                    }
                    else
                    {
                        base.Response.Write(text);
                    }
                }
            }
            // Every request ends here, including a failed login, which gets an empty body.
            base.Response.End();
        }
    }
}

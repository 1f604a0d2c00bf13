/*
 * Handles member login, registration, activation mail and password-recovery mail. LoginInfo
 * records the login time and IP, builds a Model.Login with rank and menu, and writes the cookies
 * and session. LoginIn, EmailReg, Add and LoginOnThree each end a successful path by calling
 * LoginInfo. Add either stores the user with status "0" and mails an activation code that EmailReg
 * later checks, or stores status "1" and logs in at once. Password recovery runs in order:
 * EmailSendPassWord mails a code, EmailSendPassWord_1 checks it, and EmailSendPassWord_2 changes
 * the password with it.
 */
using WebLogin.Model;
using WebLogin.DAL;
using Base.Fun;
using System.Text;
using System.Web;
using System;

namespace WebLogin.UI
{
    public class User
    {
        #region 会员信息
        /// <summary>
        /// 获取登录信息
        /// </summary>
        public static Model.Login LoginInfo(Model.User UserModel)
        {
            //修改登录信息
            DAL.User userBll = new DAL.User();
            // The login time and IP are written first, so they are recorded even when the
            // user-type check below withholds the session.
            userBll.UpdateLogin(UserModel.UserID, System.DateTime.Now.ToString(), fun.GetRealIP());
            Model.Login LoginModel = new Model.Login();
            LoginModel.UserID = UserModel.UserID;
            LoginModel.UserName = UserModel.UserName;
            LoginModel.UserEmail = UserModel.UserEmail;
            LoginModel.UserPassWord = UserModel.UserPassword;
            LoginModel.UserFaceUrl = UserModel.UserFaceUrl;
            LoginModel.UserType = UserModel.UserType;
            // UserThree is true whenever ThreeLogin has at least one character.
            LoginModel.UserThree = UserModel.ThreeLogin.Length > 0;
            WebLogin.DAL.UserRank urBll = new WebLogin.DAL.UserRank();
            // The default rank is used in two cases: the stored rank fails fun.pnumeric, or the
            // rank read for that value has an id that fails it.
            if (fun.pnumeric(UserModel.UserRank))
            {
                LoginModel.UserRank = urBll.Read(UserModel.UserRank);
                if (!fun.pnumeric(LoginModel.UserRank.id))
                {
                    LoginModel.UserRank = urBll.ReadOnDef();
                }
            }
            else
            {
                LoginModel.UserRank = urBll.ReadOnDef();
            }
            // UserMenu is filled only when the resolved rank, default included, has an id passing
            // fun.pnumeric; otherwise it keeps the value Model.Login starts with.
            if (fun.pnumeric(LoginModel.UserRank.id))
            {
                DAL.RankJurisdiction rjBll = new DAL.RankJurisdiction();
                LoginModel.UserMenu = rjBll.ReadList(LoginModel.UserRank.id);
            }
            bool sessionLogin = true;
            WebLogin.Model.Setup SetModel = UI.Setup.Read();
            // When IsUserType is "1", a user whose UserType fails fun.pnumeric gets UserType "-1"
            // and no cookies or session. The filled LoginModel is still returned, so callers must
            // check UserType rather than assume a session exists.
            if (SetModel.IsUserType.Equals("1"))
            {
                if (!fun.pnumeric(LoginModel.UserType))
                {
                    LoginModel.UserType = "-1";
                    sessionLogin = false;
                }
            }
            if (sessionLogin)
            {
                Web.BLL.Admin.System.SiteInfo siteBll = new Web.BLL.Admin.System.SiteInfo();
                // Site settings are read with the key 6000, and their CacheName prefixes the
                // cookie name; for example, CacheName "abc" gives the cookie "abc_User".
                Web.Model.Admin.System.SiteInfo siteModel = siteBll.Read(6000);
                string Cookiename = siteModel.CacheName + "_User";
                Cookies.ResponseCookies("UserID", UserModel.UserID, 0, Cookiename);
                Cookies.ResponseCookies("UserPass", UserModel.UserPassword, 0, Cookiename);
                // The session key "UserInfo" holds the whole Login model built above.
                Session.AddObjSession("UserInfo", LoginModel);
            }
            return LoginModel;
        }

        /// <summary>
        /// 登录
        /// </summary>
        public static int LoginIn(string UserName, string UserPass)
        {
            int LoginType = 0;
            DAL.User UserBll = new DAL.User();
            // View matches name and password together. A UserID failing fun.pnumeric means no
            // match and returns 2.
            Model.User UserModel = UserBll.View(UserName, UserPass);
            if (fun.pnumeric(UserModel.UserID))
            {
                // Status "0" returns 3, "2" returns 4 and "3" returns 5, none of them logging in.
                // Any other status, "1" included, returns 1 after LoginInfo.
                if (UserModel.Status.Equals("0"))
                {
                    LoginType = 3;//邮件
                }
                else if (UserModel.Status.Equals("2"))
                {
                    LoginType = 4;//审核
                }
                else if (UserModel.Status.Equals("3"))
                {
                    LoginType = 5;//锁定
                }
                else
                {
                    LoginType = 1;
                    LoginInfo(UserModel);
                }
            }
            else
            {
                LoginType = 2;
            }
            return LoginType;
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        public static bool EmailSend(string UserID, WebLogin.Model.Setup SetModel, string EmailTitle)
        {
            bool issend = false;
            DAL.User UserBLL = new DAL.User();
            Model.User user = UserBLL.View(UserID);
            // The code is saved with UserEmailReg before the mail goes out, so it is stored even
            // if sending fails. The link below carries the same code for EmailReg to check.
            string r = fun.GetGuidRandom(32, "2");
            UserBLL.UserEmailReg(user.UserID, r);
            Web.BLL.Admin.System.SiteInfo siteBll = new Web.BLL.Admin.System.SiteInfo();
            Web.Model.Admin.System.SiteInfo siteModel = siteBll.Read(6000);
            string EmailBody = SetModel.EmailContent;
            EmailBody = EmailBody.Replace("[#UserName#]", user.UserName);
            // [#Time#] becomes the current time plus EmailTime hours when EmailTime passes
            // fun.pnumeric; for example, "24" at 10:00 gives 10:00 the next day. Otherwise it
            // reads 长期.
            if (fun.pnumeric(SetModel.EmailTime))
            {
                EmailBody = EmailBody.Replace("[#Time#]", System.DateTime.Now.AddHours(int.Parse(SetModel.EmailTime)).ToString());
            }
            else
            {
                EmailBody = EmailBody.Replace("[#Time#]", "长期");
            }
            // TrimEnd('/') stops a WebUrl that ends in "/" from producing "//" before
            // User/register.aspx.
            EmailBody = EmailBody.Replace("[#LinkUrl#]", siteModel.WebUrl.TrimEnd('/') + "/User/register.aspx?UserID=" + user.UserID + "&EmailCode=" + r);
            string ss = Base.Mail.SendMail.sendemail(user.UserEmail, siteModel.WebName + "_" + EmailTitle, EmailBody, siteModel.EmailFrom, siteModel.EmailCnName, siteModel.EmailName, siteModel.EmailPass, siteModel.EmailSmtp, true);
            // Only an empty result from sendemail counts as sent; any returned text means failure.
            if (ss.Length == 0) { issend = true; }
            return issend;
        }
        /// <summary>
        /// 会员注册Email回访
        /// </summary>
        public static bool EmailReg(string UserID, string EmailCode)
        {
            bool issend = false;
            DAL.User UserBLL = new DAL.User();
            issend = UserBLL.IsEmailReg(UserID, EmailCode);
            // The status is set and the user logged in only when IsEmailReg matches the code.
            // SetStatus runs before View, so LoginInfo gets the record read after the update.
            if (issend) { UserBLL.SetStatus(UserID); LoginInfo(UserBLL.View(UserID)); }
            return issend;
        }
        /// <summary>
        /// 用户添加
        /// </summary>
        public static string Add(Model.User UserModel)
        {
            // The result is a JSON string whose start is "1" on success and "0" on failure. It
            // stays empty when IsReg is not "1".
            string ss = "";
            DAL.User userBll = new DAL.User();
            ss = "";
            WebLogin.Model.Setup SetModel = UI.Setup.Read();
            if (SetModel.IsReg.Equals("1"))
            {
                // An IsExitEmail result that passes fun.pnumeric is treated as the address already
                // being registered.
                if (fun.pnumeric(userBll.IsExitEmail(UserModel.UserEmail)))
                {
                    ss = "{\"start\":\"0\",\"message\":\"注册失败：邮件地址已经存在。\"}";
                }
                else
                {
                    UserModel.RegisterIP = fun.GetRealIP();
                    UserModel.RegisterTime = System.DateTime.Now.ToString();
                    DAL.UserRank urBll=new DAL.UserRank();
                    // New users always get the default rank, passed through fun.IsZero.
                    UserModel.UserRank=fun.IsZero(urBll.ReadOnDef().id);
                    if (SetModel.IsEmail.Equals("1"))
                    {
                        // IpTime "0" turns off the per-IP limit. Otherwise PreventRefresh with
                        // IpTime minutes under the key website_userreg decides, and int.Parse
                        // throws if IpTime is not an integer.
                        if (SetModel.IpTime == "0" || Session.PreventRefresh(int.Parse(SetModel.IpTime), "website_userreg"))
                        {
                            UserModel.Status = "0";
                            // Add returns the stored model. A UserID failing fun.pnumeric means no
                            // ID came back from the insert.
                            UserModel = userBll.Add(UserModel);
                            if (fun.pnumeric(UserModel.UserID))
                            {
                                // The user row is already saved by this point, so a failed mail
                                // still leaves a stored account with status "0".
                                if (!EmailSend(UserModel.UserID, SetModel, "会员注册激活"))
                                {
                                    ss = "{\"start\":\"0\",\"message\":\"注册失败：激活邮件发送失败，请与系统管理员联系。\"}";
                                }
                                else
                                {
                                    // The success message embeds a RegresendEmail call with the
                                    // new UserID and email so the page can request another
                                    // activation mail.
                                    ss = "{\"start\":\"1\",\"message\":\"<b>注册成功！</b>请登录您的信箱：" + UserModel.UserEmail + "，激活您的会员信息。<br/>1.未您已经退出了此页面，而没有收到邮件的时候，您可以依找回密码的方式激活帐号。<br/>2.如未收到邮件，请单击此处<a href=\\\"\\\" onclick=\\\"RegresendEmail(" + UserModel.UserID + ",'" + UserModel.UserEmail + "');return false;\\\">重新发送激活邮件</a>。<span id=\\\"RegresendView\\\"></span>\"}";
                                }
                            }
                            else
                            {
                                ss = "{\"start\":\"0\",\"message\":\"注册失败：请与系统管理员联系。\"}";
                            }
                        }
                        else
                        {
                            ss = "{\"start\":\"0\",\"message\":\"注册失败：同一IP" + SetModel.IpTime + "分钟内只能注册一次。\"}";
                        }
                    }
                    else
                    {
                        if (SetModel.IpTime == "0" || Session.PreventRefresh(int.Parse(SetModel.IpTime), "website_userreg"))
                        {
                            // Without email activation, the user is stored with status "1" and
                            // logged in at once.
                            UserModel.Status = "1";
                            UserModel = userBll.Add(UserModel);
                            if (fun.pnumeric(UserModel.UserID))
                            {
                                ss = "{\"start\":\"1\",\"message\":\"<b>注册成功！</b>\"}";
                                LoginInfo(UserModel);
                            }
                            else
                            {
                                ss = "{\"start\":\"0\",\"message\":\"注册失败：请联系网站管理员。\"}";
                            }
                        }
                        else
                        {
                            ss = "{\"start\":\"0\",\"message\":\"注册失败：同一IP" + SetModel.IpTime + "分钟内只能注册一次。\"}";
                        }
                    }
                }
            }
            return ss;
        }
        /// <summary>
        /// 发送找回密码邮件
        /// </summary>
        public static bool EmailSendPassWord(string UserID, string UserName, string UserEmail)
        {
            bool ivs = false;
            WebLogin.Model.Setup SetModel = UI.Setup.Read();
            // Nothing is sent and false is returned when PassContent is empty.
            if (SetModel.PassContent.Length > 0)
            {

                string r = fun.GetGuidRandom(32, "2");
                string EmailBody = SetModel.PassContent;
                Web.BLL.Admin.System.SiteInfo siteBll = new Web.BLL.Admin.System.SiteInfo();
                Web.Model.Admin.System.SiteInfo siteModel = siteBll.Read(6000);
                EmailBody = EmailBody.Replace("[#UserName#]", UserName);
                EmailBody = EmailBody.Replace("[#LinkUrl#]", siteModel.WebUrl.TrimEnd('/') + "/User/forget.aspx?UserID=" + UserID + "&PassCode=" + r);
                string ss = Base.Mail.SendMail.sendemail(UserEmail, siteModel.WebName + "_找回密码", EmailBody, siteModel.EmailFrom, siteModel.EmailCnName, siteModel.EmailName, siteModel.EmailPass, siteModel.EmailSmtp, true);
                // The code is saved with SetPassCode only after the mail succeeds, so a failed
                // send leaves the stored code untouched, unlike EmailSend.
                if (ss.Length == 0)
                {
                    DAL.User UserBLL = new DAL.User();
                    UserBLL.SetPassCode(UserID, r);
                    ivs = true;
                }
            }
            return ivs;
        }
        /// <summary>
        /// 验证验证码
        /// </summary>
        public static bool EmailSendPassWord_1(string UserID, string PassCode)
        {
            bool ivs = false;
            DAL.User UserBLL = new DAL.User();
            ivs = UserBLL.IsFilePass(UserID, PassCode);
            return ivs;
        }
        /// <summary>
        /// 凭验证码修改密码
        /// </summary>
        public static bool EmailSendPassWord_2(string UserID, string PassCode, string PassWord)
        {
            bool ivs = false;

            DAL.User UserBLL = new DAL.User();
            ivs = UserBLL.FilePassModiPass(UserID, PassCode, PassWord);
            return ivs;
        }
        /// <summary>
        /// 剪切
        /// </summary>
        public static string UserFaceUrlCut(string Faceurl, string defaulturl, int FaceType)
        {
            string newUrl = "";
            // An empty Faceurl returns defaulturl. FaceType 0, 1 and 2 ask fun.Replace to swap
            // "."+ext for _cen4848, _cen120120 or _cen160160 followed by "."+ext. Any other
            // FaceType returns Faceurl as given.
            if (Faceurl.Length > 0)
            {
                newUrl = Faceurl;
                string path = Base.IO.File.GetFileName(Faceurl);
                string ext = Base.IO.File.FileExt(Faceurl);
                switch (FaceType)
                {
                    case 0:
                        newUrl = fun.Replace(Faceurl, "." + ext, "_cen4848." + ext);
                        break;
                    case 1:
                        newUrl = fun.Replace(Faceurl, "." + ext, "_cen120120." + ext);
                        break;
                    case 2:
                        newUrl = fun.Replace(Faceurl, "." + ext, "_cen160160." + ext);
                        break;
                }
            }
            else
            {
                newUrl = defaulturl;
            }
            return newUrl;
        }
        /// <summary>
        /// 获取头像
        /// </summary>
        public static string UserFaceUrl(string FaceUrl, string WebPath)
        {
            // The result is JSON members without surrounding braces (Large 160, Middle 120, Small
            // 48, all "cen"), so the caller must wrap it in an object.
            StringBuilder sb = new StringBuilder();
            sb.Append("\"Large\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "160", "160", "cen", false) + "\",");
            sb.Append("\"Middle\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "120", "120", "cen", false) + "\",");
            sb.Append("\"Small\":\"" + picfun.GetSrc.HtmlSrcUrl(WebPath, FaceUrl, "48", "48", "cen", false) + "\"");
            return sb.ToString();
        }
        /// <summary>
        /// 会员性别
        /// </summary>
        public static string UserSexStr(string UserSex)
        {
            // Only "1" and "2" map to a sex; any other value, including an empty string, gives
            // 未选择.
            if (UserSex.Equals("1"))
            {
                return "男";
            }
            else if (UserSex.Equals("2"))
            {
                return "女";
            }
            else
            {
                return "未选择";
            }
        }
        /// <summary>
        /// 第三方登录
        /// </summary>
        public static Model.Login LoginOnThree(Model.User tuModel)
        {
            Model.Login loginInfo = new Model.Login();
            // These registration fields are set up front but are only stored when the user name is
            // new.
            tuModel.RegisterTime = System.DateTime.Now.ToString();
            tuModel.RegisterIP = fun.GetRealIP();
            tuModel.Status = "1";
            DAL.User userBll = new DAL.User();
            // An existing name logs in only if its stored password equals Md5.MD5 of the supplied
            // one, so tuModel.UserPassword is compared in unhashed form. A new name is added with
            // the default rank and logged in.
            string UserID = userBll.IsExitUserName(tuModel.UserName);
            if (fun.pnumeric(UserID))
            {
                Model.User userModel = userBll.View(UserID);
                if (userModel.UserPassword.Equals(Md5.MD5(tuModel.UserPassword)))
                {
                    loginInfo = LoginInfo(userModel);
                }
            }
            else
            {
                tuModel.UserRank = fun.IsZero(new DAL.UserRank().ReadOnDef().id);
                tuModel = userBll.Add(tuModel);
                if (fun.pnumeric(tuModel.UserID))
                {
                    loginInfo = LoginInfo(tuModel);
                }
            }
            // When nothing matches or the insert gives no ID, an empty Model.Login is returned, so
            // callers must check its fields.
            return loginInfo;
        }
        #endregion
    }
}

/*
 * With action=save, builds the whole settings model from the post and writes it with one Update.
 * The flag and number fields (IsReg, IsEmail, EmailTime, IpTime, IsOpenLoginCode, IsUserType) go
 * through IsZero, and the text fields are taken as posted.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin
{
    /// <summary>
    /// 会员设置(All_UserSetup)：表单；action=save经Setup.Update保存(并清除缓存VelbeVio_All_UserSetup)
    /// </summary>
    public partial class Setup : Web.UI.Permissions
    {
        protected WebLogin.Model.Setup Model;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Fetch.getpost("action").Equals("save"))
            {
                new WebLogin.DAL.Setup().Update(new WebLogin.Model.Setup
                {
                    IsReg = fun.IsZero(Fetch.post("IsReg")),
                    StopReg = Fetch.post("StopReg"),
                    RegMessage = Fetch.post("RegMessage"),
                    IsEmail = fun.IsZero(Fetch.post("IsEmail")),
                    EmailTime = fun.IsZero(Fetch.post("EmailTime")),
                    EmailContent = Fetch.post("EmailContent"),
                    PassContent = Fetch.post("PassContent"),
                    IpTime = fun.IsZero(Fetch.post("IpTime")),
                    IsOpenLoginCode = fun.IsZero(Fetch.post("IsOpenLoginCode")),
                    IsUserType = fun.IsZero(Fetch.post("IsUserType"))
                });
                Ami.Message(1, "会员设置已保存。");
            }
            // Model is read after any save, so the form shows the settings as stored.
            Model = WebLogin.UI.Setup.Read();
        }
    }
}

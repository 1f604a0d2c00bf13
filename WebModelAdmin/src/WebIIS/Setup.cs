/*
 * Stores an FTP account's user name, password and domain, a flag for using a new folder address,
 * and a port value. Each is a string field behind a pass-through property, with no checks.
 */
namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// 访问FTP空间帐户信息记录（只限本机版本）
    /// </summary>
    public class Setup
    {
         private string username="";
       private string userpassword="";
        private string domain="";
         /// <summary>
         /// Starts at "0", which under the IsCreate comment means the new folder address is not
         /// used.
         /// </summary>
         private string iscreate="0";
         /// <summary>
         /// The port defaults to "80" and is held as a string. Callers needing a number must parse
         /// it, and nothing here rejects non-numeric text.
         /// </summary>
         private string postvalue = "80";
        public Setup()
        { }

        //FTP用户名
        public string UserName
        {
            set { username = value; }
            get { return username; }
        }

        //FTP密码
        public string UserPassWord
        {
            set { userpassword = value; }
            get { return userpassword; }
        }
        
        //域名
        public string DoMain
        {
            set { domain = value; }
            get { return domain; }
        }

        /// <summary>
        ///  0：表示不是使用新文件夹地址 1:是使用新文件夹地址
        /// </summary>
        public string IsCreate
        {
            set { iscreate = value; }
            get { return iscreate; }
        }

        /// <summary>
        /// 安装端口
        /// </summary>
        public string PostValue
        {
            set { postvalue = value; }
            get { return postvalue; }
        }

    }
}

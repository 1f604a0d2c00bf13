namespace Web.Model.Admin.WebIIS
{
    /// <summary>
    /// 绑定域名传送文章到远程FTP空间
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// The defaults are FtpPort "21", FtpPassive "0", Status "0", DelSourceFile "1" and
        /// IsDoMain "0". A fresh DoMain therefore points at the standard FTP port with the passive
        /// flag off.
        /// </summary>
        private string id = "";
        //域名ID
        private string webname = "";
        //域名名称
        private string domainname = "";
        //服务器路径
        private string path = "";
        //域名状态
        private string status = "0";
        //FTP 地址
        private string ftpip = "";
        //FTP 用户名
        private string ftpuname = "";
        //FTP 密码
        private string ftpupass = "";
        //FTP 端口
        private string ftpport = "21";
        //FTP 被动模式
        private string ftppassive = "0";
        //FTP 服务器保存路径
        private string ftppath = "";
        //isdomain 0:非绑定域名 1:已绑定域名
        private string delsourcefile = "1";
        /// <summary>
        /// The 0/1/2 codes for this field are listed on IsDoMain. The comment a few lines up also
        /// refers to this field.
        /// </summary>
        private string isdomain = "0";

        public DoMain()
        { }

        #region Model

        /// <summary>
        /// 域名ID
        /// </summary>
        public string ID
        {
            set { id = value; }
            get { return id; }
        }

        /// <summary>
        /// 类型 0:企业建站系统 1.电子商务 2.视频分享
        /// </summary>
        public string WebName
        {
            set { webname = value; }
            get { return webname; }
        }

        /// <summary>
        /// 域名名称
        /// </summary>
        public string DoMainName
        {
            set { domainname = value; }
            get { return domainname; }
        }

        /// <summary>
        /// 服务器路径
        /// </summary>
        public string Path
        {
            set { path = value; }
            get { return path; }
        }

        /// <summary>
        /// 域名状态
        /// </summary>
        public string Status
        {
            set { status = value; }
            get { return status; }
        }

        /// <summary>
        /// FTP 地址
        /// </summary>
        public string FtpIP
        {
            set { ftpip = value; }
            get { return ftpip; }
        }

        /// <summary>
        /// FTP 用户名
        /// </summary>
        public string FtpUName
        {
            set { ftpuname = value; }
            get { return ftpuname; }
        }

        /// <summary>
        /// FTP 密码
        /// </summary>
        public string FtpUPass
        {
            set { ftpupass = value; }
            get { return ftpupass; }
        }

        /// <summary>
        /// FTP 端口
        /// </summary>
        public string FtpPort
        {
            // The port is kept as text. Converting it to a number is left to the caller, and a
            // non-numeric value is not rejected here.
            set { ftpport = value; }
            get { return ftpport; }
        }

        /// <summary>
        /// FTP 被动模式
        /// </summary>
        public string FtpPassive
        {
            set { ftppassive = value; }
            get { return ftppassive; }
        }

        /// <summary>
        /// FTP 服务器保存路径
        /// </summary>
        public string FtpPath
        {
            set { ftppath = value; }
            get { return ftppath; }
        }

        /// <summary>
        /// 删除已绑定文章源文件  1:删除已绑定文章源文件
        /// </summary>
        public string DelSourceFile
        {
            // This starts as "1", so unless it is set otherwise, bound articles have their
            // source-file delete flag on.
            set { delsourcefile = value; }
            get { return delsourcefile; }
        }

        /// <summary>
        /// 0:非绑定域名 1:已绑定域名 2.外接域名
        /// </summary>
        public string IsDoMain
        {
            set { isdomain = value; }
            get { return isdomain; }
        }

        #endregion Model

    }
}

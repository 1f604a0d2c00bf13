/*
 * Carries the settings and outcome of one FTP job: the server address, credentials, port,
 * passive-mode flag and remote path, plus flags for directory, creation and file deletion, a local
 * file path and an error value. The string fields and the int are exposed through pass-through
 * properties with no validation. Port and passive mode start empty, so a caller must supply them.
 */
namespace Web.Model.Admin.WebIIS
{
    public class FtpMessage
    {
        public FtpMessage()
        { }
        #region Model
        private string ftpID = "";
        private string ftpIP = "";
        private string ftpUName = "";
        private string ftpUPass = "";
        private string ftpPort = "";
        private string ftpPassive = "";
        private string ftpPath = "";
        /// <summary>
        /// The IsDir, IsCreate and DelFile flags all start at "1". A message built without setting
        /// them carries "1" for each.
        /// </summary>
        private string isDir = "1";
        private string isCreate = "1";
        private string delFile = "1";
        private string filePath = "";
        /// <summary>
        /// Error is the only non-string member. It starts at the int default of 0 because it has no
        /// initializer.
        /// </summary>
        private int error;
        public string FtpID
        {
            set { ftpID = value; }
            get { return ftpID; }
        }
        public string FtpIP
        {
            set { ftpIP = value; }
            get { return ftpIP; }
        }
        public string FtpUName
        {
            set { ftpUName = value; }
            get { return ftpUName; }
        }
        public string FtpUPass
        {
            set { ftpUPass = value; }
            get { return ftpUPass; }
        }
        public string FtpPort
        {
            set { ftpPort = value; }
            get { return ftpPort; }
        }
        public string FtpPassive
        {
            set { ftpPassive = value; }
            get { return ftpPassive; }
        }
        public string FtpPath
        {
            set { ftpPath = value; }
            get { return ftpPath; }
        }
        public string IsDir
        {
            set { isDir = value; }
            get { return isDir; }
        }
        public string IsCreate
        {
            set { isCreate = value; }
            get { return isCreate; }
        }
        public string DelFile
        {
            set { delFile = value; }
            get { return delFile; }
        }
        public string FilePath
        {
            set { filePath = value; }
            get { return filePath; }
        }
        public int Error
        {
            set { error = value; }
            get { return error; }
        }
        #endregion Model

    }
}

/*
 * Records one FTP log entry: an ID, a name, an error message, the FTP content and an add time.
 * Each value is a string field exposed through a pass-through property with no logic.
 */
namespace Web.Model.Admin.WebIIS
{
    public class FtpLog
    {
        public FtpLog()
        { }

        private string _id = "";
        /// <summary>
        /// IsDir starts at "0" and IsCreate at "1". A new entry reports these values rather than
        /// empty strings until the caller overrides them.
        /// </summary>
        private string _IsDir = "0";
        private string _IsCreate = "1";

        private string _Name = "";
        private string _ErrorMess = "";
        private string _FtpContent = "";
        /// <summary>
        /// The time is kept as text, so no date parsing happens here. Its format depends entirely
        /// on the writer.
        /// </summary>
        private string _addTime = "";
        #region Model

        public string id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string IsDir
        {
            set { _IsDir = value; }
            get { return _IsDir; }
        }
        public string IsCreate
        {
            set { _IsCreate = value; }
            get { return _IsCreate; }
        }
        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }
        public string ErrorMess
        {
            set { _ErrorMess = value; }
            get { return _ErrorMess; }
        }
        public string FtpContent
        {
            set { _FtpContent = value; }
            get { return _FtpContent; }
        }
        public string addTime
        {
            set { _addTime = value; }
            get { return _addTime; }
        }
        #endregion Model

    }
}

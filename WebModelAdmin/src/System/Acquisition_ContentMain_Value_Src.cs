/*
 * Pairs a Join string with a bool Open flag, starting as empty and false;
 * Acquisition_ContentMain_Value creates one for each value entry.
 */
namespace Web.Model.Admin.System
{
    public class Acquisition_ContentMain_Value_Src
    {
        private string join = "";
        private bool open = false;

        /// <summary>
        /// 附加URL
        /// </summary>
        public string Join
        {
            get { return join; }
            set { join = value; }
        }

        /// <summary>
        /// 是否强制附加
        /// </summary>
        public bool Open
        {
            get { return open; }
            set { open = value; }
        }


    }
}

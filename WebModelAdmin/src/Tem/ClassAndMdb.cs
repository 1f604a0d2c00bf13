/*
 * Extends Class with a content library name that starts empty, so one object carries both the
 * Class fields and that name.
 */
namespace Web.Model.Admin.Tem
{
    public class ClassAndMdb : Class
    {
        private string mdbname = "";

        /// <summary>
        /// 内容库名称
        /// </summary>
        public string MdbName
        {
            get { return mdbname; }
            set { mdbname = value; }
        }
    }
}

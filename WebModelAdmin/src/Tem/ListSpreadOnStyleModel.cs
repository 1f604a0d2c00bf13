/*
 * Extends ListSpread with a style module title that starts empty, carrying the entry fields and
 * the title together.
 */
namespace Web.Model.Admin.Tem
{
    public class ListSpreadOnStyleModel : ListSpread
    {
        private string title = "";
        /// <summary>
        /// 样式模块标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
    }
}

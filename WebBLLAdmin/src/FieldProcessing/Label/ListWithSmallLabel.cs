/*
 * Resolves a template list id to the trimmed Path of its template class. It returns an empty
 * string whenever a step fails.
 */
using System.Collections.Generic;

namespace Web.BLL.Admin.FieldProcessing.Label
{
    /// <summary>
    /// 模板列表所属模板组的目录
    /// </summary>
    public class ListWithSmallLabel
    {
        private Web.DAL.Admin.Tem.List ListDAL = new Web.DAL.Admin.Tem.List();
        private Web.DAL.Admin.Tem.Class ClassDAL = new Web.DAL.Admin.Tem.Class();

        /// <summary>
        /// 列表ID对应模板组的Path，没有为空
        /// </summary>
        public string ReadParentPath(string ListID)
        {
            // Guard before any lookup: if pnumeric rejects ListID, no data-layer call is made and
            // the result is "".
            if (!Base.Fun.fun.pnumeric(ListID))
            {
                return "";
            }
            Web.Model.Admin.Tem.List list = ListDAL.Read(ListID);
            // A missing list, or a Classid that pnumeric rejects, also yields "".
            if (list == null || !Base.Fun.fun.pnumeric(list.Classid))
            {
                return "";
            }
            List<Web.Model.Admin.Tem.Class> classes = ClassDAL.Read(list.Classid);
            // Only the first class returned is used, and an empty list gives "".
            return classes.Count > 0 ? classes[0].Path.Trim() : "";
        }
    }
}

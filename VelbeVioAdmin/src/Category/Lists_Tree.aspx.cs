/*
 * Reads a category ID, a Type and a list of category IDs from the request for the tree page. When
 * the ID is numeric, it looks up the model ID used by that category.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 栏目管理
    /// </summary>
    public partial class Lists_Tree : Permissions
    {
        #region 变量
        /// <summary>
        /// 栏目ID
        /// </summary>
        protected string ClassId = "";
        /// <summary>
        /// 栏目ID列表
        /// </summary>
        protected string AllClassid = "";
        /// <summary>
        /// 模型ID
        /// </summary>
        protected string ModeiId = "0";
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            ClassId = Fetch.getpost("ClassId");
            // Type "0" takes the model ID from Category. Any other value takes it from Special.
            string Type = fun.IsZero(Fetch.getpost("Type"));
            AllClassid = Fetch.getpost("AllClassid");
            // When ClassId fails the check, ModeiId keeps its initial "0" and no error is shown.
            if (fun.pnumeric(ClassId))
            {
                if (Type.Equals("0"))
                {
                    ModeiId = Web.UI.Admin.Category.GetModelId(ClassId);
                }
                else
                {
                    ModeiId = Web.UI.Admin.Special.GetModelId(ClassId);
                }
            }
        }
        #endregion
    }
}

/*
 * Writes one associated-category list item for each ID in a comma-separated ClassID. The request
 * gets only that fragment back.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 无限级栏目关联
    /// </summary>
    public partial class Lists_Category : Permissions
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("ClassID");
            string YClassID = Fetch.getpost("YClassID");
            string ModelID = Fetch.getpost("ModelID");
            // Commas are removed before the numeric check, so "3,7" is tested as "37". Each piece
            // of the split is then written with the same YClassID and ModelID.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                string[] ClassIDs = ClassID.Split(',');
                foreach (string ID in ClassIDs)
                {
                    Response.Write(CategorySpecial_AssociateCreate.WriteLi("0", YClassID, ModelID, ID, "", "", ""));
                }
            }
            // Runs on both branches, so an invalid ClassID returns an empty body.
            Response.End();
        }
        #endregion
    }
}

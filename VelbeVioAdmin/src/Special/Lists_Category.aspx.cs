/*
 * Writes one list item per id in the posted ClassID; for example, "4,9" yields WriteLi calls for
 * "4" then "9", each with the same YClassID and ModelID. ClassID must pass fun_pnumeric once its
 * commas are removed, or nothing is written before the response ends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
namespace VelbeVio.Admin.Special
{
	public partial class Lists_Category : System.Web.UI.Page
	{
		#region lists_category
		protected void Page_Load(object sender, EventArgs e)
		{
			string ClassID = Fetch.getpost("ClassID");
			string YClassID = Fetch.getpost("YClassID");
			string ModelID = Fetch.getpost("ModelID");
			if (ClassID.Replace(",", "").fun_pnumeric())
			{
				string[] arrClass = ClassID.Split(',');
				for (int i = 0; i < arrClass.Length; i++)
				{
					Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.WriteLi("1", YClassID, ModelID, arrClass[i], "", "", ""));
				}
			}
			Response.End();
		}
		#endregion
	}
}

/*
 * Edits which fields of a form model can be searched. A save action stores the posted ObjSelect
 * value with Model_Field.SetSearch and ends the response. Otherwise, the model's search fields are
 * rendered as option tags into two buffers. Fields already flagged as search conditions go into
 * str, and the rest into strn. Some field types are left out of both.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Fun;
using Base.Page;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout
{
    public partial class Lists_Search : Permissions
    {
        /// <summary>
        /// Options for fields whose IsSearchCondition is numeric.
        /// </summary>
        protected StringBuilder str = new StringBuilder();
        /// <summary>
        /// Options for every other listed field that is not skipped.
        /// </summary>
        protected StringBuilder strn = new StringBuilder();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string ModelID = Fetch.getpost("modelID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(ModelID))
            {
                if (action.Equals("save"))
                {
                    string getstr = Fetch.getpost("ObjSelect");
                    Model_Field.SetSearch(ModelID, getstr);
                    WindowsReturn.WindowsReturnAlert(true, "设置搜索字段成功。");
                    Response.End();
                }
                List<Web.Model.Admin.Content.Model_Field> arrobtainstr = Model_Field.ReadSearchField(ModelID);
                foreach (Web.Model.Admin.Content.Model_Field moel in arrobtainstr)
                {
                    // Pipe-delimited matching keeps type checks exact: "|text|" is not found in
                    // this list, although "|textarea|" is.
                    if ("|openmodel|googlemap|fieldcall|editor|id|textarea|".Contains("|" + moel.FieldType + "|"))
                    {
                        continue;
                    }
                    else if (fun.pnumeric(moel.IsSearchCondition.ToString()))
                    {
                        // Each option value packs FieldID, FieldType, the URL-encoded LikeSearch
                        // and a 1 or 0 flag, separated by pipes. Encoding turns any pipe inside
                        // LikeSearch into %7c, so splitting on pipes still yields four parts.
                        // Text-like types get flag 1 and a label suffix.
                        str.Append("<option value=\"" + moel.FieldID + "|" + moel.FieldType + "|" + Server.UrlEncode(moel.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + moel.FieldType + "|") ? "1" : "0") + "\">" + moel.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + moel.FieldType + "|") ? "--[可高级设置]" : "") + "</option>");
                    }
                    else
                    {
                        strn.Append("<option value=\"" + moel.FieldID + "|" + moel.FieldType + "|" + Server.UrlEncode(moel.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + moel.FieldType + "|") ? "1" : "0") + "\">" + moel.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + moel.FieldType + "|") ? "--[可高级设置]" : "") + "</option>");
                    }
                }
            }
        }
    }
}

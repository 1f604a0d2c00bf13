/*
 * Chooses which fields of a model take part in search. With action=save, it passes the posted
 * ObjSelect to SetSearch and ends the request. Otherwise it reads the model's search fields and
 * builds two sets of option tags. str gets fields whose IsSearchCondition passes fun.pnumeric, and
 * strn gets the rest, for the page to render. A non-numeric modelID leaves both builders empty.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Web.Model.Admin.Content;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Tem;
using System.Text;
using System.Collections.Generic;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 自定义字段搜索类
    /// </summary>
    public class Modi_Search : Web.UI.Permissions
    {
        protected StringBuilder str = new StringBuilder();
        protected StringBuilder strn = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            string modelID = Fetch.getpost("modelID");
            string action = Fetch.getpost("action");
            if (fun.pnumeric(modelID))
            {
                if (action.Equals("save"))
                {
                    string ObjSelect = Fetch.getpost("ObjSelect");
                    Web.UI.Admin.Content.Model_Field.SetSearch(modelID, ObjSelect);
                    WindowsReturn.WindowsReturnAlert(true, "设置搜索字段成功。");
                    Response.End(); return;
                }
                List<Web.Model.Admin.Content.Model_Field> _list = Web.UI.Admin.Content.Model_Field.ReadSearchField(modelID, "");
                foreach (Web.Model.Admin.Content.Model_Field model in _list)
                {
                    // The openmodel, googlemap, fieldcall, editor and textarea types are left out.
                    // Matching on "|type|" prevents a type name from matching part of another
                    // name.
                    if (!"|openmodel|googlemap|fieldcall|editor|textarea|".Contains("|" + model.FieldType + "|"))
                    {
                        if (fun.pnumeric(model.IsSearchCondition.ToString()))
                        {
                            // Each option value has the form "FieldID|FieldType|encoded
                            // LikeSearch|flag". The flag is 1 for text, title, author, comefrom
                            // and keyword types, and those types also get a marker on their label.
                            // For example, title field 12 gives "12|title|...|1".
                            str.Append("<option value=\"" + model.FieldID + "|" + model.FieldType + "|" + Server.UrlEncode(model.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "1" : "0") + "\">" + model.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "--[可高级设置]" : "") + "</option>");
                        }
                        else
                        {
                            // Same option format as above, for fields that are not yet search
                            // conditions.
                            strn.Append("<option value=\"" + model.FieldID + "|" + model.FieldType + "|" + Server.UrlEncode(model.LikeSearch) + "|" + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "1" : "0") + "\">" + model.Description + ("|text|title|author|comefrom|keyword|".Contains("|" + model.FieldType + "|") ? "--[可高级设置]" : "") + "</option>");
                        }
                    }
                }
            }
        }
    }
}

/*
 * Builds the HTML for one content-model field as a single-row table, picking the input control
 * from the field type and filling it from a loaded data row when one is passed. GetShowText first
 * derives a validation class string, two element IDs and a split parameter list. It then decides
 * whether the row is hidden and what goes in the label cell. A switch on the field type appends
 * the control markup, often with inline script that wires it to client-side helpers. Parameters
 * arrive as one pipe-separated string whose positions mean different things for each field type,
 * and the layout type decides whether controls are editable, locked, search-oriented or view-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data;
using System.Xml.XPath;
using System.IO;
using Base;
using Base.Fun;
using Base.IO;
using Web.Model.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Plus;
using Web.Model.Admin.Content;
using Web.Model.Admin.ArtiFun;
using Web.BLL.Admin.Manager;
using Web.BLL.Admin.System;
using Web.BLL.Admin.Plus;
using Web.BLL.Admin.Content;
using Web.BLL.Admin.ArtiFun;
using Web.UI.Html;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Admin.ArtiFun;
using Web.UI.Admin.Content;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {

        /// <summary>
        /// 显示字段
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="fieldID"></param>
        /// <param name="fieldName"></param>
        /// <param name="description"></param>
        /// <param name="Tips"></param>
        /// <param name="fieldType"></param>
        /// <param name="parameters"></param>
        /// <param name="longRange"></param>
        /// <param name="regular"></param>
        /// <param name="RegularTips"></param>
        /// <param name="id"></param>
        /// <param name="Type"></param>
        /// <param name="dt1"></param>
        /// <returns></returns>
        public static string GetShowText(Web.Model.Admin.Content.Model.TypeEnum ModelType, string classID, string fieldID, string fieldName, string description,
            string Tips, string fieldType, string parameters, string longRange, string regular, string RegularTips, string id, string Type,
            DataTable dt1, string DoMainName, string modelID, int isCreateHtml, bool isManageArtiCate, string IsOpenWord, string yFieldID, bool IsLock, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, bool IsMaxWin)
        {
            // Prefix for most element IDs: the numeric layout type followed by the record id with
            // hyphens turned into underscores. Two forms for different layouts or records on one
            // page therefore get distinct IDs. For example, layout value 2 and id "ab-12" give
            // "VelbeVioFormArti_2ab_12". Client scripts emitted further down (title lookup,
            // keyword fetch, linked selects) locate elements by this prefix.
            string fromid = "VelbeVioFormArti_" + (int)LayoutType + id.Replace("-", "_");
            // True only when a row set with at least one row is passed. The catid branch uses it
            // to emit the hidden category id input only for a new record, not when editing.
            bool isupdate = dt1 != null && dt1.Rows.Count > 0;
            StringBuilder sbhtml = new StringBuilder();
            string reg = "", style = "";
            // longRange is "first|second". The first part is compared with "0" to choose optional
            // or required validation and becomes the lower bound of the length rule. The second
            // part becomes the width, used as the upper bound and as the maxlength attribute.
            // Split returns at least one element, so index 0 exists even for an empty string.
            string[] setLength = longRange.Split('|');
            string maxlength = fun.IsZero(setLength[0]);
            // Width stays "0" when longRange has no second part. It is then raised to 250 for
            // every type except editor and textarea. For example, longRange "0" on a text field
            // yields width "250", but on a textarea it stays "0".
            string width = "0";
            if (setLength.Length > 1)
            {
                width = fun.IsZero(setLength[1]);
            }
            if (width.Equals("0") && !fieldType.Equals("editor") && !fieldType.Equals("textarea"))
            {
                width = "250";
            }
            // System view layouts force the lock, so every control in such a layout is rendered
            // read-only whatever IsLock was passed in.
            if (Model_Layout.IsSysView(LayoutType))
            {
                IsLock = true;
            }
            // A locked field gets readonly and disabled attributes plus the inputdisabled class,
            // and no validation rules at all. This string is later merged into each control
            // through checkStrClass.
            if (IsLock)
            {
                reg = " readonly=\"readonly\" disabled=\"disabled\" class=\"inputdisabled\"";
            }
            else
            {
                reg = "";
                // When the first longRange part is "0" the field is optional and only length and
                // custom rules are built. Choice-type fields (options, classify, intelligent) and
                // a textarea whose width is exactly 4000 get no length rule. Example: a text field
                // with width "250" and no regular expression ends as
                // class="validate[length[0,250]]".
                if (maxlength.Equals("0"))
                {
                    //非必填
                    if (!fieldType.Equals("options") && !fieldType.Equals("classify") && !fieldType.Equals("intelligent") && (!fieldType.Equals("textarea") || !width.Equals("4000")))
                    {
                        //非选项类型
                        reg = ",length[" + maxlength + "," + width + "]";
                    }
                    // A non-empty regular adds a custom rule, with the tip quoted after a comma
                    // when present. For example, regular "abc" with tip "xyz" appends
                    // ",custom[abc,'xyz']".
                    if (regular.Length > 0)
                    {
                        reg = reg + ",custom[" + regular + (RegularTips.Length > 0 ? ",'" + RegularTips + "'" : "") + "]";
                    }
                    // TrimStart drops the leading comma left by the first appended rule. With no
                    // rules at all the class attribute holds only " inputtitle" for title fields,
                    // or is empty.
                    reg = " class=\"" + (reg.Length > 0 ? "validate[" + reg.TrimStart(',') + "]" : "") + (fieldType.Equals("title") ? " inputtitle" : "") + "\"";
                }
                else
                {
                    //必填
                    reg = " class=\"validate[required";
                    // Required branch: reg was opened as ' class="validate[required' with the
                    // bracket and quote still open, so each rule is appended directly and the
                    // closing happens below. Example: first part "2", width "100" on a text field
                    // gives class="validate[required,length[2,100]]".
                    if (!fieldType.Equals("options") && !fieldType.Equals("classify") && !fieldType.Equals("intelligent") && (!fieldType.Equals("textarea") || !width.Equals("4000")))
                    {
                        //非选项类型
                        reg = reg + ",length[" + maxlength + "," + width + "]";
                    }
                    if (regular.Length > 0)
                    {
                        reg = reg + ",custom[" + regular + (RegularTips.Length > 0 ? ",'" + RegularTips + "'" : "") + "]";
                    }
                    // Closes the validate bracket and the attribute quote opened above, adding the
                    // inputtitle class for title fields.
                    reg = reg + "]" + (fieldType.Equals("title") ? " inputtitle" : "") + "\"";
                }
            }
            // Full element id combining form prefix, field name, class id and model id. It is used
            // by controls that client scripts address directly (title, url, pic, video, filelist).
            string id1 = fromid + "_" + fieldName + "_" + classID + "_" + modelID; //设置完整ID
            // Posted form name, fieldName_modelID. Many auxiliary names derive from it by suffix
            // (_config, _Old, _Select, _View, _Page0 and so on). The filelist sortable script
            // rebuilds the same pattern to find the inputs.
            string id2 = fieldName + "_" + modelID; //其他附属ID
            // Positional per-type settings. Each non-empty piece is passed through fun.FNoSql
            // before any branch reads it, so every later index refers to the processed text.
            string[] parametersArr = parameters.Split('|');
            for (int i = 0; i < parametersArr.Length; i++)
            {
                if (parametersArr[i].Length > 0)
                {
                    parametersArr[i] = fun.FNoSql(parametersArr[i]);
                }
            }
            // The first parameter is the input size attribute, with 30 used when it comes out as
            // "0". For textarea the same slot is the row count, and for editor it selects the
            // toolbar.
            string size = fun.IsZero(parametersArr[0]);
            if (size.Equals("0"))
            {
                size = "30";
            }
            // Rows for isaudit, field and artiid are always emitted hidden. Template rows are
            // hidden unless isCreateHtml is 1, and catid rows are hidden when a numeric yFieldID
            // is given. The controls are still rendered inside the hidden table, so their values
            // still post with the form.
            if (fieldType.Equals("isaudit"))
            {
                style = " style='display:none;'";
            }
            else if (fieldType.Equals("template") && !isCreateHtml.Equals(1))
            {
                style = " style='display:none;'";
            }
            else if (fieldType.Equals("field") || fieldType.Equals("artiid"))
            {
                style = " style='display:none;'";
            }
            else if (fun.pnumeric(yFieldID) && fieldType.Equals("catid"))
            {
                //来源栏目编号
                style = " style='display:none;'";
            }
            // The Field_modelID_fieldID class on the table lets client code find a field's row by
            // model and field id. The hide style from above is attached here.
            sbhtml.Append("<table width=\"100%\" height=\"100%\" cellpadding=\"0\" cellspacing=\"0\" class=\"NoBorderTable Field_" + modelID + "_" + fieldID + "\"" + style + ">");
            sbhtml.Append("<tr>");
            // In system add/modify layouts an editor field's label cell also carries per-save
            // options read from the parameters. These cover saving remote pictures, the cut
            // method, watermarking, and width and height limits.
            if (fieldType.Equals("editor") && Model_Layout.IsSysAddModi(LayoutType))
            {
                sbhtml.Append("<th width=\"100\" align=\"right\">" + description + "：");
                // Each option is checked or selected from a fixed parameter slot: index 3 for
                // remote save, 4 for cut method, 9 for watermark, 5 and 6 for width and height,
                // which are used only when numeric. The length guards are one higher than the
                // index for slots 3 to 6, so slot 3 is honoured only with at least five
                // parameters.
                sbhtml.Append("<div style=\"text-align:left;\"><input type=\"checkbox\" value=\"1\"" + (parametersArr.Length > 4 ? (parametersArr[3].Equals("1") ? " checked=\"checked\"" : "") : "") + " name=\"" + id2 + "_Load\">保存远程图片<br>"
                    + "<select name=\"" + id2 + "_Pic\"><option value=\"\">选择切图方式</option><option value=\"cut\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("cut") ? " selected=\"selected\"" : "") : "") + ">普通切法</option><option value=\"cen\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("cen") ? " selected=\"selected\"" : "") : "") + ">切取中间</option><option value=\"hwc\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("hwc") ? " selected=\"selected\"" : "") : "") + ">高宽比例</option><option value=\"h\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("h") ? " selected=\"selected\"" : "") : "") + ">限制高度</option><option value=\"w\"" + (parametersArr.Length > 5 ? (parametersArr[4].Equals("w") ? " selected=\"selected\"" : "") : "") + ">限制宽度</option></select><br/>"
                    + "<input type=\"checkbox\" name=\"" + id2 + "_PicLogo\" id=\"" + id2 + "_PicLogo\"" + (parametersArr.Length >= 10 ? (parametersArr[9].Equals("1") ? " checked=\"checked\"" : "") : "") + " value=\"1\" ><label for=\"" + id2 + "_PicLogo\">添加水印</label><br>"
                    + "宽：<input type=\"text\" size=\"5\" name=\"" + id2 + "_PicWidth\" value=\"" + (parametersArr.Length > 6 ? (fun.pnumeric(parametersArr[5]) ? parametersArr[5] : "") : "") + "\"><br>"
                    + "高：<input type=\"text\" size=\"5\" name=\"" + id2 + "_PicHeight\" value=\"" + (parametersArr.Length > 7 ? (fun.pnumeric(parametersArr[6]) ? parametersArr[6] : "") : "") + "\"></div>");
                // With more than twelve parameters and a numeric slot 11, the field with that id
                // in the same model is looked up. If it is found, a pre-checked box offers to
                // extract the first picture into it, labelled with that field's description. If it
                // is not found, nothing is added.
                if (parametersArr.Length > 12 && fun.pnumeric(parametersArr[11]))
                {
                    List<Web.Model.Admin.Content.Model_Field> info = GetModel_Field(modelID, "");
                    Web.Model.Admin.Content.Model_Field f = info.Find(f1 => f1.FieldID.Equals(parametersArr[11]));
                    if (f != null)
                    {
                        sbhtml.Append("<div style=\"text-align:left;\"><input type=\"checkbox\" checked=\"checked\" value=\"" + parametersArr[11] + "\" name=\"" + id2 + "_ContentPic\" id=\"" + id2 + "_ContentPic\"><label for=\"" + id2 + "_ContentPic\">提取第一张图片为“" + f.Description + "”</label></div>");
                    }
                }
                // Keyword-link radio group. Slot 10 chooses "1" add, "0" remove or "2" none. With
                // fewer than eleven parameters the add radio is checked by default.
                sbhtml.Append("<br/><fieldset style=\"padding:5px;text-align:left;\"><legend>关键字链接</legend><div>"
                    + "<input type=\"radio\"" + (parametersArr.Length >= 11 ? (parametersArr[10].Equals("1") ? " checked=\"checked\"" : "") : " checked=\"checked\"") + " value=\"1\" name=\"" + id2 + "_Link\">增加<br/>"
                    + "<input type=\"radio\"" + (parametersArr.Length >= 11 ? (parametersArr[10].Equals("0") ? " checked=\"checked\"" : "") : "") + " value=\"0\" name=\"" + id2 + "_Link\">移除<br/>"
                    + "<input type=\"radio\"" + (parametersArr.Length >= 11 ? (parametersArr[10].Equals("2") ? " checked=\"checked\"" : "") : "") + " value=\"2\" name=\"" + id2 + "_Link\">不使用"
                    + "</div></fieldset>");
                sbhtml.Append("</th>");
                sbhtml.Append("<td align=\"left\">");
            }
            else if (description.Trim().Length > 0)
            {
                sbhtml.Append("<th width=\"100\" align=\"right\" height=\"100%\">" + description + "：");
                // For filelist in H5 mode on system add/modify layouts, the type-management button
                // sits in the label cell. The non-H5 branch puts the same button inside its upload
                // fieldset instead. Both require isManageArtiCate.
                if (fieldType.Equals("filelist") && Web.UI.Admin.System.SiteInfo.isH5() && Model_Layout.IsSysAddModi(LayoutType))
                {
                    if (isManageArtiCate)
                    {
                        sbhtml.Append("<div style=\"padding:6px\"><input type=\"button\" value=\"类型管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','." + id2 + "_Select','');\" /></div>");
                    }
                }
                sbhtml.Append("</th>");
                sbhtml.Append("<td align=\"left\">");
            }
            else
            {
                // With an empty description there is no label cell, and the control cell spans
                // both columns.
                sbhtml.Append("<td colspan=\"2\">");
            }
            switch (fieldType)
            {
                case "catid":
                    // Type "0" selects category lookups, any other value selects special lookups.
                    // The same split recurs in the url and template branches.
                    if (Type.Equals("0"))
                    {
                        // Shows the category name as text. The hidden input carrying classID is
                        // added only for a new record (isupdate false), so editing does not post a
                        // category id from this field.
                        sbhtml.Append(Category.GetClassName(classID) + (!isupdate ? "<input type='hidden' name='" + id2 + "' id='" + id2 + "' value='" + classID + "' />" : ""));
                        // The links to file the record under other categories appear only when all
                        // of these hold: yFieldID is not numeric, id is "0", the layout is a
                        // system add layout, and the permission check on the current URL with 256
                        // passes. The two empty hidden inputs are filled by the client functions
                        // AddOtherId and AddClassOtherId.
                        if (!fun.pnumeric(yFieldID) && id == "0" && Model_Layout.IsSysAdd(LayoutType) && Web.UI.Admin.Manager.Users.CheckPermission(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl), 256))
                        {
                            sbhtml.Append("&nbsp;&nbsp;<input type=\"hidden\" value=\"\" name=\"OtherClassid\" id=\"OtherClassid_" + classID + "_" + modelID + "\" /><a href=\"#\" "
                                + "onclick=\"AddOtherId(" + id + "," + classID + ",'OtherClassid_" + classID + "_" + modelID + "','" + Type + "');return false;\">【添加到其他栏目】</a>"
                                + "&nbsp;&nbsp;&nbsp;<a href=\"#\" "
                                + "onclick=\"AddClassOtherId(" + id + "," + classID + ",'OtherSpecialid_" + classID + "_" + modelID + "','" + Type + "');return false;\">【添加到其他专题栏目】</a>"
                                + "<input type='hidden' name='OtherSpecialid' id='OtherSpecialid_" + classID + "_" + modelID + "' value='' />");
                        }

                    }
                    else
                    {
                        // Special variant of the same output. The two add-to-other links appear in
                        // reverse order, and the second targets site categories instead of special
                        // categories.
                        sbhtml.Append(Special.GetSpecialName(classID) + (!isupdate ? "<input type='hidden' name='" + id2 + "' id='" + id2 + "' value='" + classID + "' />" : ""));
                        if (!fun.pnumeric(yFieldID) && id == "0" && Model_Layout.IsSysAdd(LayoutType) && Web.UI.Admin.Manager.Users.CheckPermission(HttpContext.Current.Server.UrlDecode(Fetch.CurrentUrl), 256))
                        {
                            sbhtml.Append("&nbsp;&nbsp;<input type=\"hidden\" value=\"\" name=\"OtherClassid\" id=\"OtherClassid_" + classID + "_" + modelID + "\" /><a href=\"#\" "
                                + "onclick=\"AddClassOtherId(" + id + "," + classID + ",'OtherSpecialid_" + classID + "_" + modelID + "','" + Type + "');return false;\">【添加到其他专题栏目】</a>"
                                + "&nbsp;&nbsp;&nbsp;<a href=\"#\" "
                                + "onclick=\"AddOtherId(" + id + "," + classID + ",'OtherClassid_" + classID + "_" + modelID + "','" + Type + "');return false;\">【添加到其他网站栏目】</a>"
                                + "<input type='hidden' name='OtherSpecialid' id='OtherSpecialid_" + classID + "_" + modelID + "' value='' />");
                        }
                    }
                    break;
                case "artiid":
                    // Hidden input carrying the stored value, defaulting to "0" when there is no
                    // row.
                    sbhtml.Append("<input type='hidden' name='" + id2 + "' id='" + id1 + "' value='" + GetFieldValue(dt1, fieldName, fieldType, "0") + "' />");
                    break;
                case "field":
                    // Posts yFieldID, the id passed in by the caller, rather than any stored
                    // value.
                    sbhtml.Append("<input type='hidden' name='" + id2 + "' id='" + id1 + "' value='" + yFieldID + "' />");
                    break;
                case "order":
                    // Number-style text input. The default comes from slot 1 through
                    // GetShowTextDefaultValue when present, otherwise "0". The width doubles as
                    // the maxlength attribute.
                    sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "0") + "\"  size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text") + "/>");
                    break;
                case "ip":
                case "text":
                    string type = "text";
                    // Slot 2 equal to "1" turns the input into a password box. ip and text
                    // otherwise share identical markup.
                    if (parametersArr.Length > 2 && parametersArr[2].Equals("1"))
                    {
                        type = "password";
                    }
                    sbhtml.Append("<input name=\"" + id2 + "\" type=\"" + type + "\" id=\"" + id1 + "\" value=\"" + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "") + "\"  size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text") + "/>");
                    break;
                case "textarea":
                    // Slot 1 is the column count and slot 0 the row count, but both are used only
                    // when there are at least two parameters; otherwise 50 by 5. Unlike most
                    // branches, the element id is id2. When unlocked and slot 4 is "1", AltDiv
                    // gets a counter of half the width, for example width "400" gives 200 and the
                    // text "200(400字符)".
                    sbhtml.Append("<textarea name=\"" + id2 + "\" cols=\"" + (parametersArr.Length > 1 ? parametersArr[1] : "50") + "\" rows=\"" + (parametersArr.Length > 1 ? parametersArr[0] : "5") + "\" id=\"" + id2 + "\"" + checkStrClass(reg, "textarea") + ">" + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 2 ? GetShowTextDefaultValue(parametersArr[2]) : "") + "</textarea>" + (!IsLock && parametersArr.Length > 4 && parametersArr[4] == "1" ? "<script type=\"text/javascript\">AltDiv('#" + fromid + " #" + id2 + "', -8, '" + (int.Parse(fun.IsZero(width)) / 2) + "(" + width + "字符)个汉字', " + (int.Parse(fun.IsZero(width)) / 2) + ");</script>" : ""));
                    break;
                case "author":
                case "comefrom":
                    // The loaded value is written both to a hidden _config input, keeping the
                    // original, and to the visible text box.
                    string value = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "");
                    // In system add/modify layouts a select of predefined entries is added. Its
                    // onchange copies the chosen option's text into the text box, but only when
                    // the option value is non-empty. The manage button appears only when
                    // isManageArtiCate is also true.
                    sbhtml.Append("<div style=\"float:left;\"><input type=\"hidden\" name=\"" + id2 + "_config\" value=\"" + value + "\" /><input name=\"" + id2 + "\" type=\"text\" id=\"" + fromid + "_" + fieldName + "\" value=\"" + value + "\" size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text") + "/>"
                    + (Model_Layout.IsSysAddModi(LayoutType) ? "&nbsp;<select id=\"_" + id2 + "_Select\" onchange=\"var Did=this.selectedIndex;DV=this.options[Did].value;if(DV.length>0){$id('" + fromid + "_" + fieldName + "').value=this.options[Did].text;}\">" + Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Select, "") + "</select>&nbsp;" : "")
                    + "</div>"
                    + (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','_" + id2 + "_Select','');\" />" : ""));
                    break;
                case "classify":
                    // The default comes from slot 0 but only when there are at least two
                    // parameters. The loaded value goes to the hidden _config input and is passed
                    // to ViewOption so matching entries are pre-selected.
                    string fieldParameters = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "");
                    // Slot 1 chooses the display: "1", or any layout other than system add/modify,
                    // renders checkboxes; other values render a select. The div's type attribute
                    // ("2" or "0") and the manage window's View argument ("1" or "2") follow the
                    // same choice.
                    string showType = (parametersArr.Length >= 2 ? parametersArr[1] : "1");
                    sbhtml.Append("<input type=\"hidden\" name=\"" + id2 + "_config\" value=\"" + fieldParameters + "\"><div style=\"float:left;padding:2px\" id=\"" + fromid + "_" + id2 + "_View\" type=\"" + (showType.Equals("1") || !Model_Layout.IsSysAddModi(LayoutType) ? "2" : "0") + "\">" + Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, fieldParameters, showType.Equals("1") || !Model_Layout.IsSysAddModi(LayoutType) ? Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.CheckBox : Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Select, fromid + "_" + id2 + "_") + "</div><script type=\"text/javascript\">$(\"#" + fromid + "_" + id2 + "_View\").customInput();" + (IsLock ? "FirefoxDisabled($('#" + fromid + "_" + id2 + "_View'));" : "") + "</script>" + (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<div style=\"float:left;\"><input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','" + fromid + "_" + id2 + "_View','&View=" + (showType.Equals("0") ? "2" : "1") + "');\" /></div>" : ""));
                    break;
                case "intelligent":
                    // The stored value is a comma list trimmed at both ends. Slot 1 (default "1")
                    // set to "0" limits the suggestion box to one item (maxLength "1"). Slot 2
                    // holds inline item data, and slot 4 set to "1" switches to server-side
                    // suggestions.
                    string fieldValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "").Trim(',');
                    string editValue = (parametersArr.Length >= 2 ? parametersArr[1] : "1");
                    string itemData = (parametersArr.Length >= 3 ? parametersArr[2] : "");
                    string sAutoDisplay = (parametersArr.Length >= 5 ? parametersArr[4] : "0");
                    string intelligentModelField = (parametersArr.Length >= 6 ? parametersArr[5] : "");
                    string IntelligentModel=String.Empty;
                    // A numeric slot 5 names another field in the same model. When its name
                    // resolves, the suggestion options gain queryName and queryInputName so the
                    // lookup can use that field's input, whose name is fieldName_modelID.
                    if (fun.pnumeric(intelligentModelField))
                    {
                        string intelligentModelFieldName = GetModelFieldName(modelID, intelligentModelField);
                        if (intelligentModelFieldName.Length > 0)
                        {
                            IntelligentModel = ",queryName:'" + intelligentModelFieldName + "',queryInputName:'" + intelligentModelFieldName + "_" + modelID + "'";
                        }
                    }
                    // With item data present the control is an autoSuggest text box. prePopulate
                    // turns the comma list into a JavaScript string array, for example "red,blue"
                    // becomes ["red","blue"].
                    if (itemData.Length > 0)
                    {
                        sbhtml.Append("<input type=\"hidden\" name=\"" + id2 + "_config\" value=\"" + fieldValue + "\"><div style=\"float:left;padding:2px 3px 0px 0px;\" id=\"" + id2 + "_View\">");
                        sbhtml.Append("<input type=\"text\" id=\"" + fromid + "_" + id2 + "\" value=\"" + fieldValue + "\" Change=\"OFF\" name=\"" + id2 + "\">");
                        if (sAutoDisplay.Equals("1"))
                        {
                            // Server-side mode: suggestions come from intelligent.aspx, identified
                            // by Type, ClassID, ModelID and FieldID, with ReadAll off.
                            sbhtml.Append("<script type=\"text/javascript\">$(\"#" + fromid + "_" + id2 + "\").autoSuggest(\"AdminFun/intelligent.aspx?Type=" + Type + "&ClassID=" + classID + "&ModelID=" + modelID + "&FieldID=" + fieldID + "\",{asHtmlID:'" + fromid + "_" + id2 + "_yq',asHtmlName:'" + id2 + "',selectedItemProp: \"name\",maxLength:\"" + (editValue.Equals("0") ? "1" : "0") + "\", searchObjProps: \"name\",ReadAll:false" + IntelligentModel + ",prePopulate:[\"" + fieldValue.Replace(",", "\",\"") + "\"]});</script>");
                        }
                        else
                        {
                            // Inline mode: the item data is run through RunLabelHtml and its
                            // trailing comma removed, then embedded directly as the contents of a
                            // JavaScript array literal.
                            itemData = VelbeVioHtml.RunLabelHtml(itemData, "");
                            itemData = itemData.TrimEnd(',');
                            sbhtml.Append("<script type=\"text/javascript\">$(\"#" + fromid + "_" + id2 + "\").autoSuggest([" + itemData + "],{asHtmlID:'" + fromid + "_" + id2 + "_yq',asHtmlName:'" + id2 + "',selectedItemProp: \"name\",maxLength:\"" + (editValue.Equals("0") ? "1" : "0") + "\", searchObjProps: \"name\",prePopulate:[\"" + fieldValue.Replace(",", "\",\"") + "\"]});</script>");
                        }
                        sbhtml.Append("</div>");
                    }
                    else
                    {
                        // Without item data, ViewOption renders an editable list, as text or
                        // textarea depending on slot 1. The manage button's View argument is "3"
                        // for the single-item case and "4" otherwise.
                        sbhtml.Append("<input type=\"hidden\" name=\"" + id2 + "_config\" value=\"" + fieldValue + "\"><div style=\"float:left;padding:2px 3px 0px 0px;\" id=\"" + id2 + "_View\">" + Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, fieldValue, (editValue.Equals("0") ? Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.UpdateText : Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.UpdateTextArea), fromid + "_" + fieldName) + "</div>");
                        sbhtml.Append((Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','" + id2 + "_View','&idName=" + fromid + "_" + id2 + "&View=" + (editValue.Equals("0") ? "3" : "4") + "');\" />" : ""));
                    }
                    break;
                case "oneclassify":
                    // Single-choice list rendered as radios by ViewOption. As in classify, the
                    // default comes from slot 0 only when there are at least two parameters.
                    string fieldValues = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[0]) : "");
                    sbhtml.Append("<input type=\"hidden\" name=\"" + id2 + "_config\" value=\"" + fieldValues + "\"><div style=\"float:left;padding:3px 3px 0px 0px;\" id=\"" + id2 + "_View\">" + Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, fieldValues, Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Radio, "") + "</div><script type=\"text/javascript\">$(\"#" + id2 + "_View\").customInput();</script>" + (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<input type=\"button\" value=\"管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','" + id2 + "_View','&View=2');\" />" : ""));
                    break;
                case "filelist":
                    // Site settings supply the upload path and picture domain, used both to build
                    // file links and to read the stored file list.
                    Web.Model.Admin.System.SiteInfo fileSite = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    string fileValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    bool isAddModi = Model_Layout.IsSysAddModi(LayoutType);
                    // H5 mode renders an empty list and lets the client function imgFileDivList
                    // fill it from the JSON built by File.ViewH5. The other mode renders the list
                    // on the server.
                    if (Web.UI.Admin.System.SiteInfo.isH5())
                    {
                        sbhtml.Append("<ol style=\"clear:both;\" id=\"" + id2 + "_configView\" class=\"FileListDiv\">");
                        sbhtml.Append("</ol>");
                        string fileJson = Web.UI.Admin.ArtiFun.File.ViewH5(fieldName, fileValue, modelID, fileSite.UpFilePath, fileSite.PicDomainUrl);
                        string fileSize = "0";
                        string fileExt = "File";
                        string fileCheck = "file";
                        // Slot 2 names the allowed file kind. "Other" takes a custom extension
                        // list from slot 3, or falls back to "File" when slot 3 is empty.
                        // fileCheck keeps the lower-cased slot 2 before that substitution, so
                        // "Other" yields "other". Slot 4 is the size limit.
                        if (parametersArr.Length > 2)
                        {
                            if (parametersArr[2].Length > 0)
                            {
                                fileExt = parametersArr[2];
                                fileCheck = fileExt.ToLower();
                                if (fileExt.Equals("Other"))
                                {
                                    if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                    {
                                        fileExt = parametersArr[3];
                                    }
                                    else
                                    {
                                        fileExt = "File";
                                    }
                                }
                            }
                            if (parametersArr.Length > 4)
                            {
                                fileSize = fun.IsZero(parametersArr[4]);
                            }
                        }
                        string cutPic = "", cutType = "", cutWidth = "", cutHeight = "";
                        // Cropping applies only to the "Pic" kind with more than eleven parameters
                        // and a non-empty slot 8. Example: slots 8 to 11 of "cut","1","200","150"
                        // give cutPic "cut|1|200|150", cutWidth "200" and cutHeight "150".
                        if (fileExt.Equals("Pic") && parametersArr.Length > 11 && parametersArr[8].Length > 0)
                        {
                            cutType = parametersArr[8];
                            cutWidth = parametersArr[10];
                            cutHeight = parametersArr[11];
                            cutPic = parametersArr[8] + "|" + parametersArr[9] + "|" + parametersArr[10] + "|" + parametersArr[11];
                        }
                        // Both values go by ref, so the extension and size passed to the client
                        // are whatever FileExtString leaves in them.
                        FileUpExt.FileExtString(ref fileExt, ref fileSize);
                        sbhtml.Append("<script type=\"text/javascript\">");
                        // The tenth argument enables editing only when the field is unlocked and
                        // the layout is add/modify. The type options from ViewOption have single
                        // quotes stripped because they are embedded inside a single-quoted script
                        // argument.
                        sbhtml.Append(string.Format("imgFileDivList(\"{0}\", \"{1}\", \"{2}\", {3}, \"{4}\", \"{5}\", \"{6}\", {7}, {8}, {9}, true, \"{10}\",{11},'{12}');",
                            id2 + "_configView", id2, id1, fun.IsZero(fileSize), fileExt, fileCheck, cutPic, fun.IsZero(cutWidth), fun.IsZero(cutHeight),
                            !IsLock && isAddModi ? "true" : "false", cutType, fileJson,
                            Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Select, "").Replace("'", "")));
                        sbhtml.Append("</script>");
                    }
                    else
                    {
                        // The stored files are rendered on the server by File.View. Upload
                        // controls follow only when the field is unlocked and the layout is
                        // add/modify.
                        sbhtml.Append("<ol style=\"clear:both;\" id=\"" + id2 + "_configView\" class=\"FileListDiv\">");
                        sbhtml.Append(Web.UI.Admin.ArtiFun.File.View(fieldName, fileValue, isAddModi, modelID, fileSite.UpFilePath, fileSite.PicDomainUrl));
                        sbhtml.Append("</ol>");
                        if (!IsLock && isAddModi)
                        {
                            string fileSize = "0";
                            string fileExt = "File";
                            if (parametersArr.Length > 2)
                            {
                                if (parametersArr[2].Length > 0)
                                {
                                    fileExt = parametersArr[2];
                                    if (fileExt.Equals("Other"))
                                    {
                                        if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                        {
                                            fileExt = parametersArr[3];
                                        }
                                        else
                                        {
                                            fileExt = "File";
                                        }
                                    }
                                }
                                if (parametersArr.Length > 4)
                                {
                                    fileSize = fun.IsZero(parametersArr[4]);
                                }
                            }
                            string cutPic = "";
                            if (fileExt.Equals("Pic") && parametersArr.Length > 11 && parametersArr[8].Length > 0)
                            {
                                cutPic = parametersArr[8] + "|" + parametersArr[9] + "|" + parametersArr[10] + "|" + parametersArr[11];
                            }
                            FileUpExt.FileExtString(ref fileExt, ref fileSize);
                            UserLogin user = Web.UI.Admin.Manager.Users.GetUserInfo();
                            // The upload token joins client IP, user id, site version and the
                            // current time with underscores, compresses the result with
                            // Zip.Compress and URL-encodes it. It is passed only to the batch
                            // upload call Content_Arti_FileUpdate.
                            string upToken = fun.GetRealIP() + "_" + user.UserID + "_" + fileSite.VerSion + "_" + DateTime.Now.ToString();
                            upToken = Zip.Compress(upToken);
                            upToken = HttpUtility.UrlEncode(upToken);
                            // The fieldset header holds confirm (FileUpload), type management,
                            // batch upload, batch pick and zip upload buttons. The zip settings
                            // are passed as key:value pairs with URL-encoded values. The body
                            // holds type, name and address inputs; the address input id2_config is
                            // the target of the upload, pick and crop buttons.
                            sbhtml.Append("<div style=\"clear:both;\"><fieldset><legend><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"确定\" onclick=\"FileUpload('" + fieldName + "',null,'" + modelID + "');\" icon=\"icon-save\" /></div>"
                                + (Model_Layout.IsSysAddModi(LayoutType) && isManageArtiCate ? "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"类型管理\" icon=\"icon-collapse-all\" onclick=\"ArtiFunWin(" + Type + "," + classID + ",'" + id2 + "','[" + fieldName + "]" + description + "','" + id2 + "_Select','');\" /></div>" : "")
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"批量上传\" onclick=\"Content_Arti_FileUpdate('" + upToken + "','0','" + fieldName + "','" + modelID + "','" + fileExt + "'," + fileSize + ",'" + cutPic + "');\" icon=\"icon-pictures\" /></div>"
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"批量选择文件\" onclick=\"Content_Arti_FileAll('" + fieldName + "','" + modelID + "','" + fileExt + "'," + fileSize + ",'" + cutPic + "')\" icon=\"icon-pictures_thumbs\" /></div>"
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"上传压缩包(zip)\" onclick=\"UploadFile('ArtiContentFileListZip','|zip|',null,1,'objname:" + HttpUtility.UrlEncode(fieldName) + ";modelid:" + modelID + ";FileSize:" + fileSize + ";FileExt:" + HttpUtility.UrlEncode(fileExt) + ";syscutpic:" + HttpUtility.UrlEncode(cutPic) + ";','上传压缩包(zip)');\" icon=\"icon-picture_clipboard\" /></div></legend>"
                                + "<div style=\"float:left;\">类型：<select id=\"" + id2 + "_Select\" >" + Web.UI.Admin.ArtiFun.Info.ViewOption(id2, id2, Type, classID, "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Select, "") + "</select></div>"
                                + "<div style=\"float:left;\">&nbsp;名称：<input type=\"text\" id=\"" + id2 + "_name\" size=\"30\" maxlength=\"500\" /></div>"
                                + "<div style=\"float:left;\">&nbsp;地址：<input type=\"text\" id=\"" + id2 + "_config\"  size=\"30\" maxlength=\"500\" /></div>"
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"上传文件\" onclick=\"UploadFile('" + id2 + "_config','File','syscutpic=" + HttpUtility.UrlEncode(cutPic) + "',null,null,null,'" + fileExt + "'," + fileSize + ");\" icon=\"icon-picture_add\" /></div>"
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"选择文件\" onclick=\"DirImgWin($id('" + id2 + "_config'),0,'FileExt=" + HttpUtility.UrlEncode(fileExt) + "&FileSize=" + fileSize + "','" + cutPic + "');\" icon=\"icon-pictures\" /></div>"
                                + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" icon=\"icon-picture_edit\" onclick=\"CutPicFun('" + id2 + "_config','');\" value=\"裁剪图片\" /></div></fieldset></div>");
                        }
                    }
                    // In add/modify layouts the list becomes drag-sortable. After a drop, the
                    // values of the inputs named fieldName_modelID are collected in their new
                    // order and posted to ArtiFile.aspx as action=order. That name equals id2, so
                    // it matches the list's own id prefix.
                    if (isAddModi)
                    {
                        sbhtml.Append("<script type=\"text/javascript\">$('#" + fieldName + "_" + modelID + "_configView').sortable({handle: '.FileMove',placeholder: 'ui-state-highlight', stop: function (event, ui) {var SortList = new Array();ui.item.parent().find(\"input[name='" + fieldName + "_" + modelID + "']\").each(function (i) {SortList.push($(this).val());});AjaxFun(\"AdminFun/ArtiFile.aspx\",\"action=order&id=\"+SortList.join(\",\"));SortList = null;}});</script>");
                    }
                    break;
                case "options":
                    // Options need at least two parameters, the option source in slot 0 and the
                    // display mode in slot 1. With fewer, the cell is left empty but still closed
                    // normally after the switch.
                    if (parametersArr.Length < 2)
                    {
                        break;
                    }
                    string optionValue = "";
                    // The stored value is read only in system add/modify layouts, or in system
                    // view when a row exists. Elsewhere, for example in search layouts,
                    // optionValue stays empty and nothing is preselected.
                    if (Model_Layout.IsSysAddModi(LayoutType) || (Model_Layout.IsSysView(LayoutType) && dt1 != null))
                    {
                        optionValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 2 ? GetShowTextDefaultValue(parametersArr[2]) : "");
                    }
                    string optionStyle = "";
                    string linkFieldName = "";
                    string linkFieldValue = "";
                    Web.Model.Admin.Content.Model_Field linkField = null;
                    // Slot 5 gives an item width in pixels. For the select mode ("2") only the
                    // width is set. For checkbox and radio items a 20px height is added, so "120"
                    // becomes "width:120px;height:20px;".
                    if (parametersArr.Length >= 6)
                    {
                        optionStyle = parametersArr[5];
                        if (optionStyle.Length > 0)
                        {
                            if (parametersArr[1] == "2")
                            {
                                optionStyle = "width:" + optionStyle + "px;";
                            }
                            else
                            {
                                optionStyle = "width:" + optionStyle + "px;height:20px;";
                            }
                        }
                        //联动字段取值
                        if (parametersArr.Length >= 7 && fun.pnumeric(parametersArr[6]))
                        {
                            // A numeric slot 6 names a linked field in the same model. That
                            // field's current value is read from the row, defaulting from its slot
                            // 2 when it is itself an options field, otherwise from its slot 0.
                            List<Web.Model.Admin.Content.Model_Field> linkList = GetInfoList(modelID, parametersArr[6]);
                            if (linkList.Count > 0)
                            {
                                linkField = linkList[0];
                                linkFieldName = linkList[0].FieldName;
                                linkFieldValue = GetFieldValue(dt1, linkList[0].FieldName, linkList[0].FieldType, linkList[0].FieldType == "options" ? (linkList[0].Parameters.Split('|').Length > 2 ? GetShowTextDefaultValue(linkList[0].Parameters.Split('|')[2]) : "") : GetShowTextDefaultValue(linkList[0].Parameters.Split('|')[0]));
                            }
                        }
                    }
                    // The option source in slot 0 is rendered through RunLabelHtml with
                    // "linkedName=encodedValue" when a linked field exists, so the source can
                    // depend on the linked value. Slot 0 is overwritten in place.
                    parametersArr[0] = VelbeVioHtml.RunLabelHtml(parametersArr[0], !string.IsNullOrEmpty(linkFieldName) ? linkFieldName + "=" + HttpUtility.UrlEncode(linkFieldValue) : "");
                    bool isGroup = false;
                    // CreateModel parses the rendered source into options and reports through
                    // isGroup whether the options carry group keys.
                    List<Web.Model.Admin.Content.Model_FieldOption.Option> options = Model_FieldOption.Option.CreateModel(parametersArr[0], ref isGroup);
                    if (!string.IsNullOrEmpty(linkFieldName) && isGroup)
                    {
                        // With a linked field and grouped options, only options whose group
                        // appears in the linked value's comma list are kept, plus those in group
                        // "All". Wrapping both sides in commas prevents partial matches: with
                        // "3,5", group "5" matches ",3,5," but group "35" does not.
                        options = options.FindAll(opt => ("," + linkFieldValue + ",").Contains("," + opt.Group + ",") || opt.Group == "All");
                    }
                    int optionCount = options.Count;
                    // Slot 1 chooses the display: "1" checkboxes, "2" a select, anything else
                    // radios. In system search layouts every non-select mode becomes checkboxes so
                    // several values can be searched at once.
                    if (parametersArr[1].Equals("1") || (!parametersArr[1].Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
                    {
                        //多选
                        sbhtml.Append("<ul class=\"CheckBoxView_" + fromid + "_" + id2 + "\">");
                        // The index feeds each checkbox's id and label target. It also counts
                        // separator entries, so the ids can skip numbers.
                        int checkIndex = 0;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in options)
                        {
                            // An entry whose value is "hr" and whose text starts with "hr" is a
                            // separator. The text after the first two characters becomes a heading
                            // line. A separator in the last position is dropped.
                            if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                            {
                                if (checkIndex + 1 != optionCount)
                                {
                                    sbhtml.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (option.Text.Length > 2 ? option.Text.Substring(2) : "") + "<hr/></li>");
                                }
                            }
                            else
                            {
                                // A box is checked when its value is one item of the comma list.
                                // With "2,4" the values 2 and 4 are checked but 24 is not, because
                                // the comparison uses ",2,4," against ",24,".
                                sbhtml.Append("<li class=\"custom-checkbox\" style=\"float:left;" + optionStyle + "\"><input type=\"checkbox\"" + checkStrClass(reg, "checkbox") + " name=\"" + id2 + "\" id=\"" + fromid + "_" + id2 + "_" + checkIndex.ToString() + "\" " + (("," + optionValue + ",").Contains("," + option.Value + ",") ? "checked" : "") + " value=\"" + option.Value + "\" /><label for=\"" + fromid + "_" + id2 + "_" + checkIndex.ToString() + "\">" + option.Text + "</label></li>");
                            }
                            checkIndex++;
                        }
                        sbhtml.Append("</ul>");
                        // Styled inputs are applied only in system layouts. When locked,
                        // FirefoxDisabled is also applied to the list.
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            sbhtml.Append("<script type=\"text/javascript\">$('.CheckBoxView_" + fromid + "_" + id2 + "').customInput();" + (IsLock ? "FirefoxDisabled($('.CheckBoxView_" + fromid + "_" + id2 + "'));" : "") + "</script>");
                        }
                    }
                    else if (parametersArr[1].Equals("2"))
                    {
                        //下拉框
                        sbhtml.Append("<select name=\"" + id2 + "\"" + checkStrClass(reg, "select") + " id=\"" + fromid + "_" + id2 + "\"" + (parametersArr.Length > 3 && parametersArr[3].Equals("1") ? " multiple=\"true\"" : "") + " " + (!string.IsNullOrEmpty(optionStyle) ? "style=\"" + optionStyle + (Model_Layout.IsSystemLayout(LayoutType) ? "height:30px;" : "") + "\"" : "") + ">");
                        // Separators with text start an optgroup, closing any group already open.
                        // A bare "hr" separator is ignored here. The check after the loop closes
                        // the last group still open.
                        bool inGroup = false;
                        bool groupClosed = true;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in options)
                        {
                            if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                            {
                                if (option.Text.Length > 2)
                                {
                                    if (inGroup)
                                    {
                                        groupClosed = true;
                                        sbhtml.Append("</optgroup>");
                                    }
                                    sbhtml.Append("<optgroup label=\"" + option.Text.Substring(2) + "\">");
                                    inGroup = true;
                                    groupClosed = false;
                                }
                            }
                            else
                            {
                                // Selection uses the same comma-wrapped match as the checkboxes,
                                // so a multiple select shows every stored value.
                                sbhtml.Append("<option " + (("," + optionValue + ",").Contains("," + option.Value + ",") ? "selected" : "") + " value=\"" + option.Value + "\" >" + option.Text + "</option>");
                            }
                        }
                        if (inGroup && !groupClosed)
                        {
                            sbhtml.Append("</optgroup>");
                        }
                        sbhtml.Append("</select>");
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            sbhtml.Append("<script type=\"text/javascript\">jQuery(\"#" + fromid + "_" + id2 + "\").data(\"placeholder\", \"请选择...\").chosen();" + (IsLock ? "FirefoxDisabled($(\"#" + fromid + "_" + id2 + "\"));" : "") + "</script>");
                        }
                    }
                    else
                    {
                        //单选
                        sbhtml.Append("<ul class=\"CheckBoxView_" + fromid + "_" + id2 + "\">");
                        int radioIndex = 0;
                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in options)
                        {
                            if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                            {
                                if (radioIndex + 1 != optionCount)
                                {
                                    sbhtml.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (option.Text.Length > 2 ? option.Text.Substring(2) : "") + "<hr/></li>");
                                }
                            }
                            else
                            {
                                // Radios match the stored value exactly rather than as a list, so
                                // only a single-value field selects an option.
                                sbhtml.Append("<li class=\"custom-radio\" style=\"float:left;" + optionStyle + "\"><input type=\"radio\"" + checkStrClass(reg, "radio") + " name=\"" + id2 + "\" id=\"" + fromid + "_" + id2 + "_" + radioIndex.ToString() + "\" " + (optionValue.Equals(option.Value) ? "checked" : "") + " value=\"" + option.Value + "\" /><label for=\"" + fromid + "_" + id2 + "_" + radioIndex.ToString() + "\">" + option.Text + "</label></li>");
                            }
                            radioIndex++;
                        }
                        sbhtml.Append("</ul>");
                        if (Model_Layout.IsSystemLayout(LayoutType))
                        {
                            sbhtml.Append("<script type=\"text/javascript\">$('.CheckBoxView_" + fromid + "_" + id2 + "').customInput();" + (IsLock ? "FirefoxDisabled($('.CheckBoxView_" + fromid + "_" + id2 + "'));" : "") + "</script>");
                        }
                    }
                    // The linked field, form prefix and display mode go to ChangeFun, which
                    // receives the builder by ref, so anything it adds lands right after this
                    // control.
                    ChangeFun(linkField, fromid, modelID, fieldID, fieldName, fieldType, parametersArr[1], ref sbhtml, LayoutType);
                    break;
                case "title":
                    // The title value is passed through fun.FNoSql before use. A hidden _Old input
                    // keeps the loaded title next to the editable one.
                    string titleValue = fun.FNoSql(GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : ""));
                    // The class fromid_ArtiTitle is prefixed into the title input's class. The
                    // keyword branch looks for this class to read the title. Outside the lock,
                    // AltDiv gets half the width as its counter, the same calculation as the
                    // textarea branch.
                    sbhtml.Append("<div style=\"float:left;\"><input name=\"" + id2 + "_Old\" type=\"hidden\" value=\"" + titleValue + "\"/><input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + titleValue + "\" size=\"" + size + "\" maxlength=\"" + width + "\"" + (reg.Length > 0 ? checkStrClass(reg, "text").Replace("class=\"", "class=\"" + fromid + "_ArtiTitle ") : " class=\"" + fromid + "_ArtiTitle\"") + "/>"
                        + (IsLock ? "" : "<script type=\"text/javascript\">AltDiv('#" + id1 + "', -8, '" + (int.Parse(fun.IsZero(width)) / 2) + "(" + width + "字符)个汉字', " + (int.Parse(fun.IsZero(width)) / 2) + ");</script>")
                        + "</div>"
                        + (IsLock || (id != "0" && id != "") || !Model_Layout.IsSysAddModi(LayoutType) ? "" : "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"检查" + description + "是否存在\" onclick=\"if($('#" + id1 + "').val().length>0){AjaxFun('Arti/Lists_IsExist.aspx', 'Type=" + Type + "&ClassID=" + classID + "&ModelID=" + modelID + "&FormName=" + HttpUtility.UrlEncode(fromid) + "&Title='+$('#" + id1 + "').val(), ' ');}\" icon=\"icon-search\"></div>"));
                    break;
                case "keyword":
                case "adduser":
                case "modiuser":
                    string keywordValue = GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 1 ? GetShowTextDefaultValue(parametersArr[1]) : "");
                    // keyword, adduser and modiuser share one text input. Only keyword gets the
                    // hint that several keywords can be separated by spaces or commas.
                    sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + fromid + "_" + id2 + "\" value=\"" + keywordValue + "\"   size=\"" + size + "\" " + (fieldType.Equals("keyword") ? "title=\"多关键词之间用空格或者“,”隔开\"" : "") + " maxlength=\"" + width + "\" " + checkStrClass(reg, "text") + "/>");
                    // Locked fields stop after the plain input, without counter or keyword
                    // helpers.
                    if (IsLock)
                    {
                        break;
                    }
                    sbhtml.Append("<script type=\"text/javascript\">AltDiv('#" + fromid + "_" + id2 + "', -8, '" + (int.Parse(fun.IsZero(width)) / 2) + "(" + width + "字符)个汉字', " + (int.Parse(fun.IsZero(width)) / 2) + ");</script>");
                    // With slot 2 set to "1" in system add/modify layouts, the keyword box fills
                    // itself. When the title input (found by fromid_ArtiTitle) loses focus and the
                    // keyword box is empty, ContentKeyword.aspx is called with the title. A link
                    // does the same on demand.
                    if (Model_Layout.IsSysAddModi(LayoutType) && fieldType.Equals("keyword") && parametersArr.Length > 2 && parametersArr[2].Equals("1"))
                    {
                        sbhtml.Append("<input type=\"hidden\" value=\"" + keywordValue + "\" name=\"" + id2 + "_Old\"><script type=\"text/javascript\">var ObjTitle=$(\"." + fromid + "_ArtiTitle\");if(ObjTitle.length!=0){ObjTitle.bind(\"blur\",function(){var ObjThis=$(\"#" + fromid + "_" + id2 + "\");if(ObjThis.val().length==0){AjaxFun('AdminFun/ContentKeyword.aspx', 'Title='+ObjTitle.val(), '', function(html){ObjThis.val(html);});}})}</script>"
                            + "&nbsp;&nbsp;<a href=\"\" onclick=\"AjaxFun('AdminFun/ContentKeyword.aspx', 'Title='+$('." + fromid + "_ArtiTitle').val(), '正在获取，请稍候...', function(html){$('#" + fromid + "_" + id2 + "').val(html);});return false;\">手动获取关键词</a>");
                    }
                    break;
                case "url":
                    string ss = "";
                    // When isCreateHtml is not 0, the default URL is the file-name format of the
                    // category or special. With 0 the default stays empty.
                    if (!isCreateHtml.Equals(0))
                    {
                        if (Type.Equals("0"))
                        {
                            ss = Category.GetClassFormatFileName(classID);
                        }
                        else
                        {
                            ss = Special.GetSpecialFormatFileName(classID);
                        }
                    }
                    string esp = GetFieldValue(dt1, fieldName, fieldType, ss);
                    if (esp.Length > 0 && DoMainName.Length > 0)
                    {
                        DoMainName = "http://" + DoMainName;
                        esp = Arti.UrlDoMain(esp, DoMainName);
                    }
                    // isCreateHtml 2 shows the URL read-only. Otherwise changes call ChangeUrl on
                    // the form's template select. The loaded value is kept in oldid so it can be
                    // restored later.
                    if (isCreateHtml.Equals(2))
                    {
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + esp + "\" oldid=\"" + esp + "\" readonly=\"readonly\" size=\"" + size + "\" maxlength=\"" + width + "\" " + checkStrClass(reg, "text") + "/>");
                    }
                    else
                    {
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + esp + "\" oldid=\"" + esp + "\"" + (Model_Layout.IsSysAddModi(LayoutType) ? " onchange=\"ChangeUrl('.Velbevio_" + fromid + "_Template','" + (esp.Length > 0 ? "1" : "0") + "',this)\"" : "") + " size=\"" + size + "\" maxlength=\"" + width + "\" " + checkStrClass(reg, "text") + "/>");
                        // The restore and generate links need an unlocked field, a non-empty URL
                        // format and a system add/modify layout. The restore link starts hidden.
                        if (!IsLock && ss.Length > 0 && Model_Layout.IsSysAddModi(LayoutType))
                        {
                            sbhtml.Append("&nbsp;<a href=\"#\" style=\"display:none;\" id=\"" + id1 + "_aLink\" onclick=\"$('#" + id1 + "').val($('#" + id1 + "').attr('oldid'));$(this).hide();return false;\">还原链接地址</a>&nbsp;<a href=\"#\" class=\"otherSaveAUrl " + id2 + "\" onclick=\"GetNewUrl('#" + id1 + "'," + classID + "," + Type + ");return false;\">生成链接地址</a>");
                        }
                    }
                    break;
                case "pic":
                    Web.Model.Admin.System.SiteInfo sinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    string imgValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    string syspic = "";
                    // With more than six parameters and a non-empty slot 3, slots 3 to 6 are
                    // joined with pipes into the crop setting passed to the upload helpers.
                    if (parametersArr.Length > 6 && parametersArr[3].Length > 0)
                    {
                        syspic = parametersArr[3] + "|" + parametersArr[4] + "|" + parametersArr[5] + "|" + parametersArr[6];
                    }
                    // H5 mode hands the whole control to upFileView with the site's size and
                    // extension limits. Slots 3, 5 and 6 are passed separately.
                    if (Web.UI.Admin.System.SiteInfo.isH5())
                    {
                        sbhtml.Append(string.Format("<div id=\"{0}\"></div>", id1+"_h5"));
                        sbhtml.Append(VelbeVio.Window.UpFile.upFileView(id1 + "_h5", id2, id1, imgValue, sinfo.UpFileSize, sinfo.UpFileExt, syspic,Model_Layout.IsAddModi(LayoutType), parametersArr.Length > 3 ? parametersArr[3] : "", parametersArr.Length > 5 ? parametersArr[5] : "", parametersArr.Length > 6 ? parametersArr[6] : "", false, true, "", "pic"));
                    }
                    else
                    {
                        // In layouts that are not add/modify, the picture is a plain text input
                        // plus a link to view it. The link URL depends on the install directory
                        // and picture domain.
                        if (!Model_Layout.IsAddModi(LayoutType))
                        {
                            sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + imgValue + "\" size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text pic") + " />");
                            if (imgValue.Length > 0)
                            {
                                // At the root install directory, a picture domain replaces the
                                // upload path inside the value; otherwise the site URL is
                                // prefixed. Below the root the stored value is used as it is. The
                                // title adds a 200 by 200 preview query, and numeric ids also get
                                // the jTip class.
                                if (Base.Fun.Management.GetDirectory().Equals("/"))
                                {
                                    if (sinfo.PicDomainUrl.Length > 0)
                                    {
                                        sbhtml.Append("&nbsp;&nbsp;<a href=\"" + fun.Replace(imgValue, sinfo.UpFilePath, sinfo.PicDomainUrl) + "\" title=\"" + fun.Replace(imgValue, sinfo.UpFilePath, sinfo.PicDomainUrl) + "?width=200&height=200\"" + (fun.pnumeric(id) ? " class=\"jTip\"" : "") + " target=\"_blank\">查看</a>");
                                    }
                                    else
                                    {
                                        sbhtml.Append("&nbsp;&nbsp;<a href=\"" + sinfo.WebUrl + imgValue + "\" title=\"" + sinfo.WebUrl + imgValue + "?width=200&height=200\"" + (fun.pnumeric(id) ? " class=\"jTip\"" : "") + " target=\"_blank\">查看</a>");
                                    }
                                }
                                else
                                {
                                    sbhtml.Append("&nbsp;&nbsp;<a href=\"" + imgValue + "\" title=\"" + imgValue + "?width=200&height=200\"" + (fun.pnumeric(id) ? " class=\"jTip\"" : "") + " target=\"_blank\">查看</a>");
                                }
                            }
                        }
                        else
                        {
                            // In the SysTem and User layouts the picture is a real file input. Its
                            // keydown handler clears the value on Backspace (8) or Delete (46).
                            if (LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.SysTem) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.User))
                            {
                                sbhtml.Append("<input name=\"" + id2 + "\" type=\"file\" onkeydown=\"var e = getEvent();var code = e.keyCode;if(code==8 || code==46){this.value='';}\" id=\"" + id1 + "\" value=\"" + imgValue + "\" size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text pic") + " />");
                            }
                            else
                            {
                                // Other add/modify layouts get a text input with upload, pick and
                                // crop buttons. The crop setting goes URL-encoded to each button.
                                // Slot 2 set to "1" appends a label about auto-saving remote
                                // pictures.
                                sbhtml.Append("<div style=\"float:left;\"><input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + imgValue + "\" class=\"jTip\" size=\"" + size + "\" maxlength=\"" + width + "\" /></div>"
                                    + "<div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"上传图片\" onclick=\"UploadFile('" + id1 + "','PIC','syscutpic=" + HttpUtility.UrlEncode(syspic) + "');\" icon=\"icon-picture_add\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"选择图片\" onclick=\"DirImgWin($id('" + id1 + "'),0,'&FileExt=" + HttpUtility.UrlEncode(sinfo.UpFileExt) + "&FileSize=" + sinfo.UpFileSize + "','" + HttpUtility.UrlEncode(syspic) + "');\" icon=\"icon-pictures\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" icon=\"icon-picture_edit\" onclick=\"CutPicFun('" + id1 + "','');\" value=\"裁剪图片\" /></div>"
                                    + (parametersArr.Length > 2 && parametersArr[2].Equals("1") ? "【自动保存远程图片】" : ""));
                            }
                        }
                    }
                    break;
                case "video":
                    // SysTem and User layouts get a plain file input before the H5 check is
                    // reached, so H5 mode does not affect them.
                    if (LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.SysTem) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.User))
                    {
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"file\" onkeydown=\"var e = getEvent();var code = e.keyCode;if(code==8 || code==46){this.value='';}\" id=\"" + id1 + "\" size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text file") + " />");
                    }
                    else if (Web.UI.Admin.System.SiteInfo.isH5())
                    {
                        string ImgValue = GetFieldValue(dt1, fieldName, fieldType, "");
                        // The hidden _yold input keeps the previous value only for numeric record
                        // ids. For any other id it is left empty.
                        sbhtml.Append("<input name=\"" + id2 + "_yold\" id=\"" + id1 + "_yold\" value=\"" + (fun.pnumeric(id) ? ImgValue : "") + "\" type=\"hidden\"/><div id=\"" + id1 + "_h5\"></div>");
                        string usfileExt = "File", usfileSize = "0";
                        if (parametersArr.Length > 2)
                        {
                            if (parametersArr[2].Length > 0)
                            {
                                usfileExt = parametersArr[2];
                                if (usfileExt.Equals("Other"))
                                {
                                    if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                    {
                                        usfileExt = parametersArr[3];
                                    }
                                    else
                                    {
                                        usfileExt = "File";
                                    }
                                }
                            }
                            if (parametersArr.Length > 4)
                            {
                                usfileSize = fun.IsZero(parametersArr[4]);
                            }
                        }
                        // The upload check uses the lower-cased kind from before FileExtString
                        // runs. The display width passed on is size times 11, so size "30" gives
                        // "330", with height "30".
                        string syscheck = usfileExt.ToLower();
                        FileUpExt.FileExtString(ref usfileExt, ref usfileSize);
                        sbhtml.Append(VelbeVio.Window.UpFile.upFileView(id1 + "_h5", id2, id1, ImgValue, usfileSize, usfileExt, "", Model_Layout.IsAddModi(LayoutType), "", "" + (int.Parse(size) * 11) + "", "30", false, true, "", syscheck));
                    }
                    else
                    {
                        // Outside add/modify layouts the video is a text input with a view link
                        // when a value exists.
                        if (!Model_Layout.IsAddModi(LayoutType))
                        {
                            string ImgValue = GetFieldValue(dt1, fieldName, fieldType, "");
                            sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + ImgValue + "\"  size=\"" + size + "\" maxlength=\"" + width + "\"" + checkStrClass(reg, "text video") + "/>" + (ImgValue.Length > 0 ? "<a href=\"" + ImgValue + "\">查看</a>" : ""));
                        }
                        else
                        {
                            string usfileExt = "File", usfileSize = "0";
                            if (parametersArr.Length > 2)
                            {
                                if (parametersArr[2].Length > 0)
                                {
                                    usfileExt = parametersArr[2];
                                    if (usfileExt.Equals("Other"))
                                    {
                                        if (parametersArr.Length > 3 && parametersArr[3].Length > 0)
                                        {
                                            usfileExt = parametersArr[3];
                                        }
                                        else
                                        {
                                            usfileExt = "File";
                                        }
                                    }
                                }
                                if (parametersArr.Length > 4)
                                {
                                    usfileSize = fun.IsZero(parametersArr[4]);
                                }
                            }
                            FileUpExt.FileExtString(ref usfileExt, ref usfileSize);
                            string ImgValue = GetFieldValue(dt1, fieldName, fieldType, "");
                            string isPostType = "";
                            string upfilepathe = Base.Fun.Management.RealDirectory();
                            // The onblur conversion hook is attached only when both Is2Flv checks
                            // pass for the real directory and at least eight parameters exist.
                            // Slots 5, 6 and 7 are passed to FlvTextChange when numeric, otherwise
                            // null.
                            if (Web.UI.Admin.System.SiteInfo.Is2Flv(upfilepathe) && Web.UI.Admin.System.SiteInfo.Is2FlvConfig(upfilepathe))
                            {
                                if (parametersArr.Length >= 8)
                                {
                                    string w = parametersArr[5];
                                    string h = parametersArr[6];
                                    string isflv = parametersArr[7];
                                    isPostType = " onblur=\"FlvTextChange('" + fromid + "', '" + fieldName + "', '" + classID + "', '" + modelID + "'," + (fun.pnumeric(w) ? w : "null") + ", " + (fun.pnumeric(h) ? h : "null") + ", " + (fun.pnumeric(isflv) ? isflv : "null") + ")\"";
                                }
                            }
                            sbhtml.Append("<div style=\"float:left;\"><input name=\"" + id2 + "_yold\" id=\"" + id1 + "_yold\" value=\"" + (fun.pnumeric(id) ? ImgValue : "") + "\" type=\"hidden\"/><input name=\"" + id2 + "\"" + isPostType + " type=\"text\" id=\"" + id1 + "\" value=\"" + ImgValue + "\" size=\"" + size + "\" maxlength=\"" + width + "\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"上传文件\" onclick=\"UploadFile('" + id1 + "','File',null,null,null,null,'" + usfileExt + "'," + usfileSize + ");\" icon=\"icon-picture_add\" /></div><div style=\"float:left;padding-left:3px;\"><input type=\"button\" value=\"选择文件\" onclick=\"DirImgWin(function(Url){$('#" + id1 + "').val(Url).focus();},0,'FileExt=" + HttpUtility.UrlEncode(usfileExt) + "&FileSize=" + usfileSize + "');\" icon=\"icon-pictures\" /></div>");
                        }
                    }
                    break;
                case "editor":
                    // Slot 0, via size, picks the toolbar: "2" Default, "3" Whole, anything else
                    // Basic. Only "2" and "3" turn on the content-page navigation block.
                    string FontColorName = "Basic", FontColorStyle = "", FontColorType = "";
                    bool FontIsMaxr = false;
                    if (size.Equals("2"))
                    {
                        FontColorName = "Default";
                        FontIsMaxr = true;
                    }
                    else if (size.Equals("3"))
                    {
                        FontColorName = "Whole";
                        FontIsMaxr = true;
                    }
                    // Slot 1 is the width and slot 2 the height. "0" means 100% width or a 350px
                    // height, otherwise the number is used as pixels, so "600" becomes "600px".
                    FontColorStyle = fun.IsZero(parametersArr.Length > 1 ? parametersArr[1] : "0");
                    FontColorType = fun.IsZero(parametersArr.Length > 2 ? parametersArr[2] : "0");
                    // Slot 8 controls whether the raw textarea is shown, but it is read only with
                    // at least ten parameters. Likewise the default content from slot 7 is used
                    // only with more than eight.
                    string ishtmlshow = fun.IsZero(parametersArr.Length > 9 ? parametersArr[8] : "0");
                    if (FontColorStyle.Equals("0"))
                    {
                        FontColorStyle = "100%";
                    }
                    else
                    {
                        FontColorStyle = FontColorStyle + "px";
                    }
                    if (FontColorType.Equals("0"))
                    {
                        FontColorType = "350px";
                    }
                    else
                    {
                        FontColorType = FontColorType + "px";
                    }
                    string htmlcontentValue = fun.FNoCon(GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 8 ? GetShowTextDefaultValue(parametersArr[7]) : ""));
                    string Contentnavigation = "";
                    string Contentnavigationnum = "0";
                    // When the content contains an encoded contentnavigation block, its inner text
                    // is extracted and the block removed from the editor value. The inner text is
                    // then split into pages, and each page becomes a text input named id2_PageN.
                    // The page count goes into the __Num hidden input.
                    if (htmlcontentValue.Length > 0 && htmlcontentValue.Contains("&lt;Contentnavigation&gt;"))
                    {
                        Contentnavigation = Regxp.RegExpValue(htmlcontentValue, "&lt;contentnavigation&gt;", "", "&lt;/contentnavigation&gt;");
                        htmlcontentValue = fun.Replace(htmlcontentValue, "&lt;contentnavigation&gt;" + Contentnavigation + "&lt;/contentnavigation&gt;", "");
                        string[] pages = CmsHtml.Html.ContentPageList(fun.FNoSql(Contentnavigation));
                        Contentnavigation = "";
                        if (pages != null)
                        {
                            Contentnavigationnum = "" + pages.Length + "";
                            for (int sss = 0; sss < pages.Length; sss++)
                            {
                                Contentnavigation = Contentnavigation + "<li><input id=\"" + id2 + "_Page" + sss.ToString() + "\" value=\"" + fun.NoSql(pages[sss]) + "\" name=\"" + id2 + "_Page" + sss.ToString() + "\" type=\"text\"></li>";
                            }
                        }
                    }
                    // The textarea is hidden unless slot 8 is "1". When hidden, CkeditorView
                    // starts at once. When shown, a double click hides it and starts the editor.
                    // The last argument is true for layouts other than system add/modify.
                    sbhtml.Append("<textarea style=\"display:" + (ishtmlshow.Equals("1") ? "block" : "none") + ";width:" + FontColorStyle + ";height:" + FontColorType + ";\" ondblclick=\"$(this).hide(); CkeditorView('" + id2 + "', { skin: '" + Web.UI.Admin.System.SiteInfo.GetEditorStyle() + "', toolbar: '" + FontColorName + "', height: '" + FontColorType + "',width:'" + FontColorStyle + "' }, '#" + id2 + "__View'," + (!Model_Layout.IsSysAddModi(LayoutType) ? "true" : "false") + ");\" class=\"FieldIDEditorTextArea\" id=\"" + id2 + "\" name=\"" + id2 + "\">" + htmlcontentValue + "</textarea>" +
                        "<input type=\"hidden\" id=\"" + id2 + "___Config\" class=\"___Config\" value=\"1\" />" + (ishtmlshow.Equals("1") ? "" : "<script type=\"text/javascript\"> CkeditorView('" + id2 + "', { skin: '" + Web.UI.Admin.System.SiteInfo.GetEditorStyle() + "', toolbar: '" + FontColorName + "', height: '" + FontColorType + "',width:'" + FontColorStyle + "' }, '#" + id2 + "__View'," + (!Model_Layout.IsSysAddModi(LayoutType) ? "true" : "false") + ");</script>"));
                    // The navigation block is emitted only for the larger toolbars. It starts
                    // hidden when no pages were extracted.
                    if (FontIsMaxr)
                    {
                        sbhtml.Append("<div id=\"" + id2 + "__View\"" + (Contentnavigation.Length > 0 ? "" : " style=\"display:none;\"") + " class=\"ContentPageList\"><input type=\"hidden\" value=\"" + Contentnavigationnum + "\" name=\"" + id2 + "__Num\" id=\"" + id2 + "__Num\"><fieldset><legend>内容分类导航</legend><ol>" + Contentnavigation + "</ol></fieldset></div>");
                    }
                    // Word import is enabled only when IsOpenWord is "1" and the layout is system
                    // add/modify.
                    sbhtml.Append(Editor.AddFunction(IsOpenWord.Equals("1") && Model_Layout.IsSysAddModi(LayoutType), id2));
                    break;
                case "style":
                    string ColorValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    // Colour and weight are pulled out of the stored style text by name. The bold
                    // checkbox posts the literal "font-weight:Bold;" as its value.
                    string Color = Regxp.RegExpValue(ColorValue, "Color");
                    string FontStyle = Regxp.RegExpValue(ColorValue, "font-weight");
                    sbhtml.Append("<div style=\"float:left;\"><input type=\"text\" onPropertyChange=\"changecolor('" + id2 + "_1')\" value=\"" + Color + "\" name=\"" + id2 + "_1\" id=\"" + id2 + "_1\" size=\"5\"" + checkStrClass(reg, "text") + "></div>"
                        + "<div id=\"" + id2 + "_1-view\" style=\"float:left;margin-top:4px;background:" + Color + ";\"><img style=\"cursor:pointer;\" onClick=\"DisplayClrDlg('" + id2 + "_1-view');\" src=\"images/bg.gif\" width=18 height=17></div>"
                        + "<div style=\"float:left;\">&nbsp;&nbsp;&nbsp;&nbsp;<input name=\"" + id2 + "_2\" type=\"checkbox\" id=\"" + id2 + "_2\" " + (FontStyle.Equals("Bold") ? "checked" : "") + " value=\"font-weight:Bold;\"" + checkStrClass(reg, "checkbox") + " /><label for=\"" + id2 + "_2\">加粗</label></div>");
                    break;
                case "number":
                case "hits":
                    // The default comes from slot 3 only with more than three parameters, else
                    // "0". Slot 4 sets the box size, default 5.
                    sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id2 + "\" value=\"" + GetFieldValue(dt1, fieldName, fieldType, parametersArr.Length > 3 ? fun.IsZero(GetShowTextDefaultValue(parametersArr[3])) : "0") + "\"  size=\"" + fun.IsZero(parametersArr.Length > 4 ? parametersArr[4] : "5") + "\" maxlength=\"" + width + "\" " + checkStrClass(reg, "text") + " />");
                    break;
                case "htmlnojoin":
                    // Slot 0 holds comma-separated JSON objects, wrapped in brackets and parsed
                    // into a part list. The stored value is split on the exact separator of two
                    // spaces, a comma and three spaces, giving one saved value per part in order.
                    if (parametersArr[0].Length > 0)
                    {
                        string[] bArr = Regex.Split(GetFieldValue(dt1, fieldName, fieldType, ""), "  ,   ");
                        List<Web.Model.Admin.Model.Model_Field_HtmlJson> html = JsonHelper.ParseFormJson<List<Web.Model.Admin.Model.Model_Field_HtmlJson>>("[" + fun.FNoSql(parametersArr[0]) + "]");
                        // The hidden input posts the number of parts. Each part posts as id2_N
                        // followed by its index.
                        sbhtml.Append("<input type=\"hidden\" value=\"" + html.Count + "\" name=\"" + id2 + "\"/>");
                        int ii = 0;
                        // Maps a part's Other1 key to its index and current value. A later select
                        // whose Other2 names that key filters its options by that value and binds
                        // to that earlier select. A source part must therefore come before the
                        // parts that depend on it.
                        Dictionary<string, string[]> ys = new Dictionary<string, string[]>();
                        foreach (Web.Model.Admin.Model.Model_Field_HtmlJson j in html)
                        {
                            switch (j.Type)
                            {
                                case "0"://下拉框
                                    string con = VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(j.Content), "");
                                    bool isgroup = false;
                                    List<Web.Model.Admin.Content.Model_FieldOption.Option> op = Model_FieldOption.Option.CreateModel(con, ref isgroup);
                                    string yid = "";
                                    //判断是否开启联动操作
                                    if (!string.IsNullOrEmpty(j.Other2) && isgroup)
                                    {
                                        string FieldValue = "";
                                        //判断是否设置了取值
                                        if (ys.ContainsKey(HttpUtility.UrlDecode(j.Other2)))
                                        {
                                            // The recorded value of the source part filters this
                                            // part's options with the same comma-wrapped group
                                            // match as the options type, keeping group "All" as
                                            // well.
                                            yid = ys[HttpUtility.UrlDecode(j.Other2)][0];
                                            FieldValue = ys[HttpUtility.UrlDecode(j.Other2)][1];
                                        }
                                        op = op.FindAll(o1 => ("," + FieldValue + ",").Contains("," + o1.Group + ",") || o1.Group == "All");
                                    }
                                    // The required class comes from the part's Value "1". The
                                    // method-wide reg is merged in only when locked.
                                    sbhtml.Append("<span style=\"padding-right;5px;\"><select" + (j.Value.Equals("1") ? " class=\"validate[required]\"" : "") + (IsLock ? checkStrClass(reg, "select") : "") + " id=\"" + fromid + "_" + id2 + "_N" + ii.ToString() + "\" name=\"" + id2 + "_N" + ii.ToString() + "\"" + (!String.IsNullOrEmpty(j.Width) ? " style=\"width:" + j.Width + "px\"" : "") + ">");
                                    if (op.Count > 0)
                                    {
                                        //设置联动操作下标对应
                                        if (!string.IsNullOrEmpty(j.Other1) && !ys.ContainsKey(HttpUtility.UrlDecode(j.Other1)))
                                        {
                                            // Only the first part using a given Other1 key is
                                            // recorded. Its value is the stored one or, when there
                                            // is none, the first option's value.
                                            ys.Add(HttpUtility.UrlDecode(j.Other1), new string[2] {
                                                ii.ToString(),bArr.Length>ii?bArr[ii].Trim():op[0].Value
                                            });
                                        }
                                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in op)
                                        {
                                            sbhtml.Append("<option " + (((bArr.Length > ii ? bArr[ii].Trim() : "") == o.Value) ? "selected" : "") + " value=\"" + o.Value + "\" >" + o.Text + "</option>");
                                        }
                                    }
                                    sbhtml.Append("</select><span>" + HttpUtility.UrlDecode(j.Title));
                                    // Unlocked dependent selects reload when their source select
                                    // changes. System layouts post to the admin ReadFieldMessage
                                    // page, other layouts to the plugin path. The new value, form
                                    // query string, ids and part index are sent, and the response
                                    // goes into this part's select.
                                    if (!IsLock && !string.IsNullOrEmpty(j.Other2) && !string.IsNullOrEmpty(yid))
                                    {
                                        sbhtml.Append("<script type=\"text/javascript\">$(\"#" + fromid + "_" + id2 + "_N" + yid + "\").bind(\"change\",function(){");
                                        if (Model_Layout.IsSystemLayout(LayoutType))
                                        {
                                            sbhtml.Append("AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(fromid) + "&FieldName=" + j.Other2 + "&FieldValue=\"+this.value+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + modelID + "&FieldID=" + fieldID + "&FieldI=" + ii + "&view=" + (int)LayoutType + "\",\" \",\"#" + fromid + "_" + id2 + "_N" + ii + "\");");
                                        }
                                        else
                                        {
                                            sbhtml.Append("AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(fromid) + "&FieldName=" + j.Other2 + "&FieldValue=\"+this.value+\"&FormQuerystring=" + HttpUtility.UrlEncode(Fetch.FormQueryString()) + "&ModelID=" + modelID + "&FieldID=" + fieldID + "&FieldI=" + ii + "&view=" + (int)LayoutType + "\",\"#" + fromid + "_" + id2 + "_N" + ii + "\");");
                                        }
                                        sbhtml.Append("});</script>");
                                    }
                                    break;
                                case "1"://文本
                                    string isrequest = "";
                                    if (j.Value.Equals("1"))
                                    {
                                        isrequest += " class=\"validate[required";
                                        // Text parts read Size as "min-max", so "2-10" adds
                                        // length[2,10]. A non-empty Format adds the method-wide
                                        // regular rule, not one specific to the part.
                                        if (j.Size.Length > 0 && j.Size.Contains("-"))
                                        {
                                            isrequest += ",length[" + j.Size.Split('-')[0] + "," + j.Size.Split('-')[1] + "]";
                                        }
                                        if (j.Format.Length > 0 && regular.Length > 0)
                                        {
                                            isrequest += ",custom[" + regular + "]";
                                        }
                                        isrequest += "]\"";
                                    }
                                    else
                                    {
                                        // Optional text parts collect the same rules without
                                        // required and wrap them only when at least one exists,
                                        // dropping the leading comma.
                                        if (j.Size.Length > 0 && j.Size.Contains("-"))
                                        {
                                            isrequest += ",length[" + j.Size.Split('-')[0] + "," + j.Size.Split('-')[1] + "]";
                                        }
                                        if (j.Format.Length > 0 && regular.Length > 0)
                                        {
                                            isrequest += ",custom[" + regular + "]";
                                        }
                                        if (isrequest.Length > 0)
                                        {
                                            isrequest = " class=\"validate[" + isrequest.TrimStart(',') + "]\"";
                                        }
                                    }
                                    sbhtml.Append("<span style=\"padding:0 5px;\"><input" + isrequest + (IsLock ? checkStrClass(reg, "text") : "") + " value=\"" + (bArr.Length > ii ? bArr[ii] : "") + "\" type=\"text\" name=\"" + id2 + "_N" + ii + "\" id=\"" + fromid + "_" + id2 + "_N" + ii + "\"" + (!String.IsNullOrEmpty(j.Width) ? " style=\"width:" + j.Width + "px\"" : "") + " /></span>" + HttpUtility.UrlDecode(j.Title));
                                    break;
                                default:
                                    break;
                            }
                            ii++;
                        }
                    }
                    break;
                case "custom":
                    // Needs at least two parameters and a numeric slot 0. The rendering is
                    // delegated to Custom.ModelValue with a flag that is true when slot 1 is "1".
                    // The required flag is set whenever the first longRange part is not "0".
                    if (parametersArr.Length > 1)
                    {
                        if (fun.pnumeric(parametersArr[0]))
                        {
                            string strVal = GetFieldValue(dt1, fieldName, fieldType, "");
                            sbhtml.Append(Web.UI.Admin.System.Custom.ModelValue(modelID, fieldID, parametersArr[0], id2, strVal, LayoutType, reg, parametersArr.Length > 1 ? (parametersArr[1].Equals("1") ? true : false) : false, !maxlength.Equals("0")));
                        }
                    }
                    break;
                case "datetime":
                case "addtime":
                case "updatetime":
                    string strdefval = "";
                    // A non-empty, non-"0" slot 0 defaults new values to the current time, but
                    // only in system or web add/modify layouts.
                    if (!parametersArr[0].Equals("") && !parametersArr[0].Equals("0") && (Model_Layout.IsSysAddModi(LayoutType) || Model_Layout.IsWebAddModi(LayoutType)))
                    {
                        strdefval = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        strdefval = "";
                    }
                    string mval = GetFieldValue(dt1, fieldName, fieldType, strdefval);
                    // Valid dates are reformatted: date only when slot 1 is "1", date and time
                    // otherwise. The picker's startDate still receives the unformatted stored
                    // value.
                    if (fun.IsDate(mval))
                    {
                        if (parametersArr.Length > 1 && parametersArr[1].Equals("1"))
                        {
                            mval = fun.Get_Date(DateTime.Parse(mval), "YY04-MM-DD");
                        }
                        else
                        {
                            mval = fun.Get_Date(DateTime.Parse(mval), "YY04-MM-DD HH:MI:SS");
                        }
                    }
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        // Search layouts get a range: id2 and id2_1. The second picker's minDate
                        // is bound to the first input, so the end cannot precede the start.
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + fromid + "_" + id2 + "_0\" value=\"" + mval + "\" onFocus=\"WdatePicker({skin:'ext',startDate:'" + GetFieldValue(dt1, fieldName, fieldType, strdefval) + "',dateFmt:'" + (parametersArr.Length > 1 ? (parametersArr[1].Equals("1") ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : "yyyy-MM-dd HH:mm:ss") + "',alwaysUseStartDate:true})\" size=\"20\" maxlength=\"" + width + "\" />&nbsp;-&nbsp;<input name=\"" + id2 + "_1\" type=\"text\" id=\"" + fromid + "_" + id2 + "_1\" value=\"" + mval + "\" onFocus=\"WdatePicker({skin:'ext',startDate:'" + GetFieldValue(dt1, fieldName, fieldType, strdefval) + "', minDate: '#F{$dp.$D(\\'" + fromid + "_" + id2 + "_0\\')}',dateFmt:'" + (parametersArr.Length > 1 ? (parametersArr[1].Equals("1") ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : "yyyy-MM-dd HH:mm:ss") + "',alwaysUseStartDate:true})\" size=\"20\" maxlength=\"" + width + "\" />");
                    }
                    else
                    {
                        // Single input. Locked fields get no picker.
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + fromid + "_" + id2 + "\" value=\"" + mval + "\" size=\"20\" maxlength=\"" + width + "\" " + (IsLock ? "" : " onFocus=\"WdatePicker({skin:'ext',startDate:'" + GetFieldValue(dt1, fieldName, fieldType, strdefval) + "',dateFmt:'" + (parametersArr.Length > 1 ? (parametersArr[1].Equals("1") ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : "yyyy-MM-dd HH:mm:ss") + "',alwaysUseStartDate:true})\"") + checkStrClass(reg, "text") + " />");
                    }
                    break;
                case "template":
                    string TemplateValue = GetFieldValue(dt1, fieldName, fieldType, "");
                    // Class and list template defaults. For a new record (id "0") they come from
                    // the category or special. For an existing record they come from a stored
                    // "class|list" value. A stored value without a pipe keeps "0" and an empty
                    // list.
                    string[] ttt = new string[2] { "0", "" };
                    if (id == "0")
                    {
                        if (Type.Equals("0"))
                        {
                            ttt[0] = Category.GetClassContent_Tem(classID.ToString(), "Class");
                            ttt[1] = Category.GetClassContent_Tem(classID.ToString(), "List");
                        }
                        else
                        {
                            ttt[0] = Special.GetSpecialContent_Tem(classID.ToString(), "Class");
                            ttt[1] = Special.GetSpecialContent_Tem(classID.ToString(), "List");
                        }
                    }
                    else
                    {
                        if (TemplateValue.Contains("|"))
                        {
                            ttt = TemplateValue.Split('|');
                        }
                    }
                    // Changing the class template reloads the list template select from
                    // Lists_Option.aspx and hides the restore link.
                    sbhtml.Append("<select name=\"" + id2 + "_1\" onchange=\"LoadChange(this,'Tem/List/Lists_Option.aspx','#" + fromid + "_" + id2 + "_2');$('#Velbevio_" + fromid + "_Template_a').hide();\" id=\"" + fromid + "_" + id2 + "_1\"" + checkStrClass(reg, "select") + "><option value=\"\">请选择</option>");
                    Tem.Class temC = new Tem.Class();
                    sbhtml.Append(temC.ViewOption(ttt[0]));
                    sbhtml.Append("</select>&nbsp;<select name=\"" + id2 + "_2\" id=\"" + fromid + "_" + id2 + "_2\" onchange=\"$('#Velbevio_" + fromid + "_Template_a').hide();\"" + checkStrClass(reg, "Velbevio_" + fromid + "_Template") + "><option value=\"\">请选择</option>");
                    Tem.List temL = new Tem.List();
                    sbhtml.Append(temL.ViewOption("0", ttt[0], ttt[1]));
                    sbhtml.Append("</select>&nbsp;&nbsp;<a href=\"\" onclick=\"ChangeUrlRestore('#" + fromid + "_" + id2 + "_2',this);return false;\" id=\"Velbevio_" + fromid + "_Template_a\" style=\"display:none;\">还原</a>");
                    break;
                case "posid":
                case "isaudit":
                    sbhtml.Append("<ul id=\"" + fromid + "_" + id2 + "_Div\">");
                    // Search layouts offer yes and no as checkboxes so both can be selected. Other
                    // layouts use radios checked from the stored value, defaulting from slot 0.
                    if (Model_Layout.IsSysSearch(LayoutType))
                    {
                        sbhtml.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"checkbox\" id=\"" + fromid + "_" + id2 + "_1\" value=\"1\"/><label for=\"" + fromid + "_" + id2 + "_1\">是</label></li>");
                        sbhtml.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"checkbox\" id=\"" + fromid + "_" + id2 + "_0\" value=\"0\"/><label for=\"" + fromid + "_" + id2 + "_0\">否</label></li>");
                    }
                    else
                    {
                        // The hidden PostOld_ input keeps the original value alongside the radios.
                        string UserRole = GetFieldValue(dt1, fieldName, fieldType, parametersArr[0]);
                        sbhtml.Append("<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"radio\" id=\"" + fromid + "_" + id2 + "_1\" value=\"1\" " + fun.isChecked("1", UserRole) + checkStrClass(reg, "radio") + "/><label for=\"" + fromid + "_" + id2 + "_1\">是</label></li>"
                            + "<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"radio\" id=\"" + fromid + "_" + id2 + "_0\" value=\"0\" " + fun.isChecked("0", UserRole) + checkStrClass(reg, "radio") + "/><label for=\"" + fromid + "_" + id2 + "_0\">否</label>"
                            + "<input name=\"PostOld_" + id2 + "\" type=\"hidden\" value=\"" + fun.IsZero(UserRole) + "\" /></li>");
                    }
                    sbhtml.Append("</ul>");
                    if (Model_Layout.IsSystemLayout(LayoutType))
                    {
                        sbhtml.Append("<script type=\"text/javascript\">$('#" + fromid + "_" + id2 + "_Div').customInput();</script>");
                    }
                    break;
                case "status":
                    sbhtml.Append("<ul id=\"" + fromid + "_" + id2 + "_Div\">");
                    // Outside system add/modify the status is a pair of checkboxes for draft (100)
                    // and normal (0). In system add/modify it is a pair of radios checked from the
                    // stored value or slot 0.
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"checkbox\" id=\"" + id2 + "_100\" value=\"100\"/><label for=\"" + id2 + "_100\">草稿</label></li>");
                        sbhtml.Append("<li class=\"custom-checkbox\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"checkbox\" id=\"" + id2 + "_0\" value=\"0\"/><label for=\"" + id2 + "_0\">正常</label></li>");
                    }
                    else
                    {
                        string UserRole = GetFieldValue(dt1, fieldName, fieldType, parametersArr[0]);
                        sbhtml.Append("<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"radio\" id=\"" + id2 + "_0\" value=\"0\" " + fun.isChecked("0", UserRole) + "/><label for=\"" + id2 + "_0\">正常</label></li>"
                            + "<li class=\"custom-radio\" style=\"float:left;\"><input name=\"" + id2 + "\" type=\"radio\" id=\"" + id2 + "_100\" value=\"100\" " + fun.isChecked("100", UserRole) + " /><label for=\"" + id2 + "_100\">草稿</label></li>");
                    }
                    // Unlike other lists, status applies customInput in every layout.
                    sbhtml.Append("</ul>"
                        + "<script type=\"text/javascript\">$('#" + fromid + "_" + id2 + "_Div').customInput();</script>");
                    break;
                case "fieldcall":
                    string fieldvalue = GetFieldValue(dt1, fieldName, fieldType, "");
                    string fieldcall = parametersArr[0];
                    string fieldpath = "";
                    // Slot 0 must be a numeric plugin id. The field renders nothing when it is not
                    // numeric, or when the file path returned for it does not exist under the
                    // management directory.
                    if (!fun.pnumeric(fieldcall))
                    {
                        break;
                    }
                    Web.BLL.Admin.Plus.Management man = new Web.BLL.Admin.Plus.Management();
                    fieldpath = man.GetFileCall(fieldcall);
                    if (!Base.IO.File.isexist(Base.Fun.Management.RealManagementDirectory() + fieldpath))
                    {
                        break;
                    }
                    sbhtml.Append("<input type=\"hidden\" value=\"" + fieldvalue + "\" name=\"" + id2 + "\" id=\"" + fromid + "_" + id2 + "\"><div id=\"" + fromid + "_" + id2 + "_View\">");
                    global::System.IO.StringWriter clsout = new global::System.IO.StringWriter();
                    // The plugin page runs in-process through Server.Execute, its output captured
                    // and placed inside the view div. The query is joined with "&" when the path
                    // already has "?". It carries the class id, the hidden input's id and the
                    // URL-encoded value.
                    HttpContext.Current.Server.Execute(Base.Fun.Management.GetManagementDirectory() + fieldpath + (fieldpath.Contains("?") ? "&" : "?") + "ClassID=" + classID + "&fieldid=" + fromid + "_" + id2 + "&fieldvalue=" + HttpUtility.UrlEncode(fieldvalue), clsout, false);
                    sbhtml.Append(clsout.ToString());
                    clsout.Dispose();
                    sbhtml.Append("</div>");
                    break;
                case "openmodel":
                    string sSearch = "";
                    if (parametersArr.Length > 0)
                    {
                        sSearch = parametersArr[0];
                    }
                    // Slot 0 is the numeric id of the child model whose records are listed in an
                    // embedded grid. Without it nothing is rendered.
                    if (!fun.pnumeric(sSearch))
                    {
                        break;
                    }
                    // A non-numeric id is replaced with a generated value from GetGuidRandom. That
                    // value is then used as ArtiID in the grid URL and in CategoryAddArti.
                    if (!fun.pnumeric(id))
                    {
                        id = fun.GetGuidRandom(18, "1");
                    }
                    // Decides below whether the grid toolbar gets a Sort button.
                    bool isOrderId = Arti.GetOrderID(classID, Type, fieldID);

                    #region 接口键值

                    string keyWord = GetFieldValue(dt1, fieldName, fieldType, "");
                    string search = Arti.SearchStr(sSearch, Type);
                    string searchAll = Arti.SearchStrAll(sSearch, Type);
                    string js_SortName = "";
                    string js_SortOrder = "";
                    // Saved list settings for the child model are loaded for the current user.
                    // Width is used as the sort order, and a numeric Field is resolved to the sort
                    // column name, falling back to "ID".
                    Web.Model.Admin.Content.Model_View view1 = new Web.Model.Admin.Content.Model_View();
                    view1.Type = Type;
                    view1.ListType = "2";
                    view1.UserID = Web.UI.Admin.Manager.Users.GetUserInfo().UserID;
                    view1.ClassID = sSearch;
                    view1.IsType = "3";
                    Web.UI.Admin.Content.Model_View view = new Model_View();
                    view1 = view.View(view1);
                    js_SortOrder = view1.Width;
                    if (fun.pnumeric(view1.Field))
                    {
                        Web.Model.Admin.Content.Model_Field mf = GetInfo(sSearch, view1.Field);
                        if (mf != null)
                            js_SortName = mf.FieldName;
                    }
                    if (js_SortName.Length == 0)
                    {
                        js_SortName = "ID";
                    }

                    #endregion 接口键值

                    // The hidden text input posts the linked keys wrapped in commas, for example
                    // ",5,9,", or an empty string when there are none.
                    sbhtml.Append("<div style=\"clear:both;\"></div><div id=\"tablegridList" + classID + "_" + Type + "_" + fieldID + "\"><input type=\"hidden\" value=\"#flex" + classID + "_" + Type + "_" + fieldID + "\" class=\"FieldIDModelInput_" + classID + "_" + Type + "_" + fieldID + "\" /><input type=\"text\" style=\"display:none;\" value=\"" + (keyWord.Length > 0 ? "," + keyWord + "," : "") + "\" name=\"" + id2 + "\" id=\"FieldName_" + classID + "_" + Type + "_" + fieldID + "\" /><table id=\"flex" + classID + "_" + Type + "_" + fieldID + "\" style=\"display: none;\" class=\"ContentStyleView\" ></table></div>");
                    sbhtml.Append("<script type=\"text/javascript\">");

                    // Column formatter functions carry both the child model id and this field id
                    // in their names. The column model from ShowPageHeads names them with the
                    // model id only, and is rewritten to match later.
                    sbhtml.Append("function TitleFunList_" + sSearch + "_" + fieldID + "(value,id)");
                    sbhtml.Append("{");
                    Web.Model.Admin.System.SiteInfo site1 = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    string upfilepath = "";
                    string picdomainurl = "";
                    // The picture domain and upload path are passed to the title formatter only
                    // when the second domain is switched on; otherwise both are empty.
                    int issecond = site1.IsOpenSecondDomain;
                    if (issecond.Equals(1))
                    {
                        upfilepath = site1.UpFilePath;
                        picdomainurl = site1.PicDomainUrl;
                    }
                    // Window sizes per action. The dictionary is read with the keys "modi" and
                    // "add".
                    Dictionary<string, Model_Layout_Size> siee = Arti.WinSizeMess(Type, classID, fieldID, Web.UI.Admin.Manager.Users.GetUserRoleIds(Web.UI.Admin.Manager.Users.GetUserInfo().UserID));

                    // Layouts other than system add/modify get view-only formatters. Editable
                    // layouts open the edit window for the record instead.
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("return Arti_TitleFunListView(value, id, " + sSearch + ", " + Type + ",1,'" + picdomainurl + "','" + upfilepath + "'," + siee["modi"].WinWidth + "," + siee["modi"].WinHeight + "," + siee["modi"].WinMove + ");");
                    }
                    else
                    {
                        sbhtml.Append("return Arti_TitleFunList(value,id," + classID + "," + Type + ",1,1," + fieldID + ",'" + picdomainurl + "','" + upfilepath + "'," + siee["modi"].WinWidth + "," + siee["modi"].WinHeight + "," + siee["modi"].WinMove + ");");
                    }
                    sbhtml.Append("}");
                    sbhtml.Append("function OrderFunList_" + sSearch + "_" + fieldID + "(value,id)");
                    sbhtml.Append("{");
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("return value;");
                    }
                    else
                    {
                        sbhtml.Append("return \"<input type=\\\"text\\\" style=\\\"width:50px\\\" name=\\\"OrderID_" + classID + "_" + Type + "_" + fieldID + "\\\" value=\\\"\"+value+\"\\\"><input type=\\\"hidden\\\" name=\\\"OrderID_" + classID + "_" + Type + "_" + fieldID + "\\\" value=\\\"\"+id+\"\\\">\";");
                    }
                    sbhtml.Append("}");
                    sbhtml.Append("function PropertyFun_" + sSearch + "_" + fieldID + "(value,id,row,idx,idName)");
                    sbhtml.Append("{");
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("return ShowTrueOrFalse(value);");
                    }
                    else
                    {
                        sbhtml.Append("return \"<a href=\\\"\\\" onclick=\\\"ArtiOperate('wordtype=\"+idName.name+\"&Type=" + Type + "&id=\"+id+\"&classid=" + classID + "&FieldID=" + fieldID + "',this);return false;\\\" title=\\\"修改属性\\\">\"+ShowTrueOrFalse(value,\"\")+\"</a>\";");
                    }
                    sbhtml.Append("}");
                    sbhtml.Append("function StartFunList_" + sSearch + "_" + fieldID + "(value,id)");
                    sbhtml.Append("{");
                    sbhtml.Append("if(value==\"0\")");
                    sbhtml.Append("{");
                    sbhtml.Append("return \"正常\";");
                    sbhtml.Append("}else if(parseInt(value)>=1000){");
                    sbhtml.Append("return \"<font color='blue'>转Flv中</font>\";");
                    sbhtml.Append("}else{");
                    sbhtml.Append("return \"<font color='red'>草稿</font>\";");
                    sbhtml.Append("}");
                    sbhtml.Append("}");
                    sbhtml.Append("function PropertyAuditFun_" + sSearch + "_" + fieldID + "(value,id,row,idx,idName)");
                    sbhtml.Append("{");
                    sbhtml.Append("return \"<a href=\\\"\\\" onclick=\\\"ArtiOperate('wordtype=\"+idName.name+\"&Type=" + Type + "&id=\"+id+\"&classid=" + classID + "&FieldID=" + fieldID + "',this);return false;\\\" title=\\\"修改属性\\\">\"+ShowTrueOrFalse(value,\"\")+\"</a>\";");
                    sbhtml.Append("}");
                    sbhtml.Append("function FieldFun_" + sSearch + "_" + fieldID + "(value,id)");
                    sbhtml.Append("{");
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("return \"<a href=\\\"\\\" onclick=\\\"GridModiy('\" + id + \"', 'ArtiList/Lists_View.aspx?Modelid=" + sSearch + "&Type=" + Type + "','查看', null, '500', '250');return false;\\\">查看</a>\";");
                    }
                    else
                    {
                        sbhtml.Append("return \"<a href=\\\"\\\" onclick=\\\"CategoryModiArti(" + classID + ", '\"+id+\"', " + Type + ", 1," + fieldID + "," + siee["modi"].WinWidth + "," + siee["modi"].WinHeight + "," + siee["modi"].WinMove + ");return false;\\\">修改</a> | <a href=\\\"\\\" onclick=\\\"GridDel('\"+id+\"','Arti/Del.aspx?'+($('#tablegridList" + classID + "_" + Type + "_" + fieldID + " span.recycle').text()!='回收站'?'action=recycle&':'')+'Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "',null,'" + classID + "_" + Type + "_" + fieldID + "');return false;\\\">删除</a>\";");
                    }
                    sbhtml.Append("}");

                    // The toolbar handler exists only in add/modify layouts. It routes each button
                    // name to delete, permanent delete, restore, add, edit, sort or recycle-bin
                    // toggling, all scoped by class, type and field id.
                    if (Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("function Contenttest_" + classID + "_" + Type + "_" + fieldID + "(com,grid)");
                        sbhtml.Append("{");

                        sbhtml.Append("if (com=='Delete')");
                        sbhtml.Append("{");
                        sbhtml.Append("GridDel($('#flex" + classID + "_" + Type + "_" + fieldID + "'),'Arti/Del.aspx?Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "');");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Delrecycle')");
                        sbhtml.Append("{");
                        sbhtml.Append("GridDel($('#flex" + classID + "_" + Type + "_" + fieldID + "'),'Arti/Del.aspx?action=recycle&Type=" + Type + "&ClassID=" + classID.ToString() + "&FieldID=" + fieldID + "');");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Restore')");
                        sbhtml.Append("{");
                        sbhtml.Append("GridProperty($('#flex" + classID + "_" + Type + "_" + fieldID + "'),'Arti/Restore.aspx?Type=" + Type + "&ClassID=" + classID.ToString() + "&FieldID=" + fieldID + "');");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Add')");
                        sbhtml.Append("{");
                        sbhtml.Append("CategoryAddArti(" + classID + ", " + Type + ", '" + fieldID + "','" + id + "',null," + siee["add"].WinWidth + "," + siee["add"].WinHeight + "," + siee["add"].WinMove + ");");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Modiy')");
                        sbhtml.Append("{");
                        sbhtml.Append("CategoryModiArti(" + classID + ", $('#flex" + classID + "_" + Type + "_" + fieldID + "'), " + Type + ", 1," + fieldID + "," + siee["modi"].WinWidth + "," + siee["modi"].WinHeight + "," + siee["modi"].WinMove + ");");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Sort')");
                        sbhtml.Append("{");
                        sbhtml.Append("AjaxFun('Arti/Order.aspx?Type=" + Type + "&ClassID=" + classID + "&FieldID=" + fieldID + "', ReadInputValue('flex" + classID + "_" + Type + "_" + fieldID + "'), ' ', '');");
                        sbhtml.Append("}");
                        sbhtml.Append("else if (com=='Recycle')");
                        sbhtml.Append("{");
                        // Toggling the recycle bin swaps which toolbar buttons are visible,
                        // changes the button caption and reloads the grid with recycle=1 or
                        // without it.
                        sbhtml.Append(@"var flexGrid=$(grid);
					var RecycleButton=flexGrid.find('span.recycle');
					var text=RecycleButton.html();
					if(text=='回收站')
					{
					flexGrid.find('span.add').parent().parent().hide();
					flexGrid.find('span.modiy').parent().parent().hide();
					flexGrid.find('span.delete').parent().parent().hide();
					flexGrid.find('span.Sort').parent().parent().hide();
					flexGrid.find('span.restore').parent().parent().show();
					flexGrid.find('span.delrecycle').parent().parent().show();
					RecycleButton.html('退出回收站');
                    gridList" + classID + "_" + Type + "_" + fieldID + @".flexReload(null,null,null,'recycle=1');
					}else{
					flexGrid.find('span.add').parent().parent().show();
					flexGrid.find('span.modiy').parent().parent().show();
					flexGrid.find('span.delete').parent().parent().show();
					flexGrid.find('span.Sort').parent().parent().show();
					flexGrid.find('span.restore').parent().parent().hide();
					flexGrid.find('span.delrecycle').parent().parent().hide();
					RecycleButton.html('回收站');
                    gridList" + classID + "_" + Type + "_" + fieldID + @".flexReload(null,null,null,'');
					}");
                        sbhtml.Append("}");

                        sbhtml.Append("}");
                    }

                    sbhtml.Append("var gridList" + classID + "_" + Type + "_" + fieldID + "= $(\"#flex" + classID + "_" + Type + "_" + fieldID + "\").flexigrid");
                    sbhtml.Append("(");
                    sbhtml.Append("{");
                    sbhtml.Append("url: 'Arti/Lists.aspx?Type=" + Type + "&classid=" + classID + "&FieldID=" + fieldID + "&ArtiID=" + id + "',");
                    sbhtml.Append("newp:1,");
                    sbhtml.Append("dataType: 'json',");
                    sbhtml.Append("colModel: [");
                    // Renames every formatter reference from Model_suffix to Model_field_suffix so
                    // it matches the functions emitted above. Two grids on one page then do not
                    // overwrite each other's functions.
                    sbhtml.Append(Arti.ShowPageHeads(classID, Type, fieldID).Replace("TitleFunList_" + sSearch, "TitleFunList_" + sSearch + "_" + fieldID).Replace("OrderFunList_" + sSearch, "OrderFunList_" + sSearch + "_" + fieldID).Replace("PropertyFun_" + sSearch, "PropertyFun_" + sSearch + "_" + fieldID).Replace("PropertyAuditFun_" + sSearch, "PropertyAuditFun_" + sSearch + "_" + fieldID).Replace("FieldFun_" + sSearch, "FieldFun_" + sSearch + "_" + fieldID).Replace("StartFunList_" + sSearch, "StartFunList_" + sSearch + "_" + fieldID));
                    sbhtml.Append("],");

                    if (Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("buttons : [");
                        sbhtml.Append("{'name': 'Add','displayname':'添加', 'bclass': 'add', 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "},");
                        sbhtml.Append("{'name': 'Modiy','displayname':'修改', 'bclass': 'modiy', 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "},");
                        sbhtml.Append("{'name': 'Delete','displayname':'删除', 'bclass': 'delete', 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "},");
                        sbhtml.Append("{'name': 'Restore','displayname':'还原', 'bclass': 'restore',hide:true, 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "},");
                        sbhtml.Append("{'name': 'Delrecycle','displayname':'删除', 'bclass': 'delrecycle',hide:true, 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "}");
                        // Sort appears only when isOrderId is true, and the recycle button only
                        // when the child model has an "isdel" entry.
                        if (isOrderId)
                        {
                            sbhtml.Append(",{'separator': true},");
                            sbhtml.Append("{'name': 'Sort','displayname':'排序', 'bclass': 'Sort', 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "}");
                        }

                        if (GetModelName(sSearch, "isdel", "").Length > 0)
                        {
                            sbhtml.Append(",{'separator': true},");
                            sbhtml.Append("{'name': 'Recycle','displayname':'回收站', 'bclass': 'recycle', 'onpress' : Contenttest_" + classID + "_" + Type + "_" + fieldID + "}");
                        }
                        sbhtml.Append("],");
                    }

                    sbhtml.Append("showcheckbox:true,");
                    sbhtml.Append("sortname: \"" + js_SortName + "\",");
                    sbhtml.Append("sortorder: \"" + js_SortOrder + "\",");
                    sbhtml.Append("usepager: true,");
                    sbhtml.Append("singleSelect: true,");
                    sbhtml.Append("autoSize:true,");
                    sbhtml.Append("useRp: false,");
                    // The page size comes from the site settings, and the per-page selector is
                    // switched off.
                    sbhtml.Append("rp: " + Web.UI.Admin.System.SiteInfo.GetPageSize() + ",");
                    // The search bar HTML gets an advanced search button when an advanced search
                    // form exists. Its padding and SearchArti argument are adjusted, and then it
                    // is converted to a JavaScript string.
                    if (search.Length > 0)
                    {
                        if (searchAll.Length > 0)
                        {
                            search = search.Replace(" icon=\"icon-search\" /></div>", " icon=\"icon-search\" /><div style=\"float:left;padding-left:5px;\"><input type=\"button\" onclick=\"CreateWindow('ArtiList/Lists_Search.aspx?Type=" + Type + "&ModelID=" + sSearch + "', '高级搜索',function(WinO){ArtiSearch('SearchArtiAll_" + sSearch + "_" + Type + "','" + classID + "_" + Type + "_" + fieldID + "');WinO.close();},500,400);\" icon=\"icon-page_find\" value=\"高级搜索\" /></div></div>");
                        }
                        sbhtml.Append("searchitems:\"" + JScript.htmltojavascriptNoD(search.Replace("padding:5px 0px 0px 5px;", "padding:2px 0px 0px 5px;").Replace("('SearchArti','1');", "('SearchArti','" + sSearch + "_" + Type + "');")) + "\",");
                    }
                    // The grid title is the description, then the field name in brackets, then the
                    // tips in full-width parentheses. Double quotes are removed because the title
                    // is written inside a quoted script string.
                    sbhtml.Append("title:\"" + description.Replace("\"", "") + "[" + fieldName + "]" + (Tips.Length > 0 ? "（" + Tips.Replace("\"", "") + "）" : "") + "\",");
                    sbhtml.Append("autoload:true,");
                    sbhtml.Append("showTableToggleBtn: true,");
                    // In a normal window a numeric slot 2 turns on showTableVisible.
                    if (!IsMaxWin)
                    {
                        if (parametersArr.Length > 2 && fun.pnumeric(parametersArr[2]))
                        {
                            sbhtml.Append("showTableVisible:true,");
                        }
                    }
                    sbhtml.Append("showToggleBtn:true,");

                    // Editable layouts persist column widths, column visibility and sort changes
                    // through Operate_Visible.aspx.
                    if (Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("saveOrderWidth:function(value){AjaxFun('Arti/Operate_Visible.aspx','Classid=" + sSearch + "&ModelFieldID=" + fieldID + "&ListType=2&Type=" + Type + "&'+value);},");
                        sbhtml.Append("oncolschecked:function(obj){AjaxFun('Arti/Operate_Visible.aspx', 'action=view&Classid=" + sSearch + "&ListType=2&Type=" + Type + "&ModelFieldID=" + fieldID + "&fieldid='+obj.name+'&value='+obj.checked);},");
                        sbhtml.Append("onChangeSort:function(sortname,sortorder){AjaxFun('Arti/Operate_Visible.aspx','action=orderby&Classid=" + sSearch + "&ListType=2&Type=" + Type + "&ModelFieldID=" + fieldID + "&sortname='+sortname+'&sortorder='+sortorder);},");
                    }
                    // Models of type Like get a fixed 560 width and no later resize. Other models
                    // size the grid from the ArtiContent width minus 130.
                    if (ModelType.Equals(Web.Model.Admin.Content.Model.TypeEnum.Like))
                    {
                        sbhtml.Append("width:560,");
                    }
                    else
                    {
                        sbhtml.Append("width:$('.ArtiContent').width()-130,");
                    }
                    // A numeric slot 1 sets the grid height, otherwise 200. A maximised window
                    // instead resizes the grid to the content height minus 100.
                    sbhtml.Append("height: " + (parametersArr.Length > 1 && fun.pnumeric(parametersArr[1]) ? parametersArr[1] : "200") + "");
                    sbhtml.Append("}");
                    sbhtml.Append(");");
                    if (!ModelType.Equals(Web.Model.Admin.Content.Model.TypeEnum.Like))
                    {
                        sbhtml.Append("gridList" + classID + "_" + Type + "_" + fieldID + ".flexResize($('.ArtiContent').width()-130, " + (IsMaxWin ? "$('.ArtiContent').height()-100" : (parametersArr.Length > 1 && fun.pnumeric(parametersArr[1]) ? parametersArr[1] : "200")) + ");");
                    }
                    sbhtml.Append("</script>");
                    break;
                case "googlemap":
                    // Outside system add/modify the map value is a plain text box. Inside, it is a
                    // hidden input, a label for the kind of stored value, and a button that opens
                    // MapsFunction.
                    string SystemMessgae = GetFieldValue(dt1, fieldName, fieldType, "");
                    if (!Model_Layout.IsSysAddModi(LayoutType))
                    {
                        sbhtml.Append("<input name=\"" + id2 + "\" type=\"text\" id=\"" + id1 + "\" value=\"" + SystemMessgae + "\"  size=\"" + size + "\" maxlength=\"" + width + "\" />");
                    }
                    else
                    {
                        sbhtml.Append("<div style=\"float:left;\"><input name=\"" + id2 + "\" type=\"hidden\" id=\"" + id1 + "\" value=\"" + SystemMessgae + "\" /><div style=\"float:left;padding:4px;\" id=\"" + id1 + "_ViewSpan\">");
                        if (!string.IsNullOrEmpty(SystemMessgae))
                        {
                            // The label is chosen from the value. Digits alone once commas and
                            // dots are removed count as coordinates, so "39.9,116.4" qualifies. A
                            // value containing "iframe" counts as an embedded map, and anything
                            // else as a map picture.
                            if (Regxp.IsNumeric(SystemMessgae.Replace(",","").Replace(".","")))
                            {
                                sbhtml.Append("地图坐标");
                            }
                            else if (SystemMessgae.Contains("iframe"))
                            {
                                sbhtml.Append("框架地图");
                            }
                            else
                            {
                                sbhtml.Append("地图图片");
                            }
                        }
                        sbhtml.Append("</div></div><div style=\"float:left;\"><input type=\"button\" value=\"地图\" onclick=\"MapsFunction($('#" + id1 + "').val(),'#" + id1 + "');\" icon=\"icon-map\" /></div>");
                    }
                    break;
                default:
                    break;
            }
            // Tips follow the control in every type except openmodel, which already places them in
            // the grid title.
            if (Tips.Length > 0 && !fieldType.Equals("openmodel"))
            {
                sbhtml.Append("&nbsp;" + Tips);
            }
            sbhtml.Append("</td>");
            sbhtml.Append("</tr>");
            sbhtml.Append("</table>");
            // The returned fragment is a complete table, with no surrounding form and no label
            // wrapper outside it.
            return sbhtml.ToString();
        }
    }
}

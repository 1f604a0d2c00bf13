/*
 * Handles an admin request to edit one stored pagination style, chosen by a numeric id. With
 * action "save" it reads every posted setting and rebuilds the style's Content as a fixed tag
 * fragment with the sections PinfoPage, PinfoRecord, PIndex, PEnd, Ppagelist, Pform and PageCss.
 * It then stores that Content with the title and, when the CSS text changed, refreshes the stored
 * CSS, replying with a bracketed status and message string. Any other action loads the record and
 * hands its Content to Base.Page.Config.ReadConfig, which fills the same public fields again.
 * PageList then reads the position fields and Pgo from those fields to build a six-cell preview
 * row.
 */
#region Using directives
using System;
using VelbeVio.Window;
using Base;
using Base.Page;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
#endregion
namespace VelbeVio.Admin.Manager.Page
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// action selects between the save path and the load path; id is the record key and must
        /// pass fun.pnumeric before either path runs.
        /// </summary>
        public string action = "";
        public string id = "";
        public string title = "";
        public string content = "";
        /// <summary>
        /// Each section has a display flag and a Wz value, and each of its items has a flag plus a
        /// Name text; Wz is written as the section's orderid attribute and PageList uses it as the
        /// section's cell index.
        /// </summary>
        public string PinfoPage = "";
        public string PinfoPageWz = "";
        public string Pcurrent = "";
        public string Pcurrent_0 = "";
        public string Pcurrent_1 = "";
        public string Pcurrent_0Name = "";
        public string Pcurrent_1Name = "";
        public string Ppage = "";
        public string Ppage_0 = "";
        public string Ppage_1 = "";
        public string Ppage_0Name = "";
        public string Ppage_1Name = "";
        /// <summary>
        /// Record-info section: Precord holds three items and PTotal holds two, each item with its
        /// own flag and label.
        /// </summary>
        public string PinfoRecord = "";
        public string PinfoRecordWz = "";
        public string Precord = "";
        public string Precord_0 = "";
        public string Precord_1 = "";
        public string Precord_2 = "";
        public string Precord_0Name = "";
        public string Precord_1Name = "";
        public string Precord_2Name = "";
        public string PTotal = "";
        public string PTotal_0 = "";
        public string PTotal_1 = "";
        public string PTotal_0Name = "";
        public string PTotal_1Name = "";
        /// <summary>
        /// PIndex and PEnd also carry Type and View values; PIndexEnd and PIndexEndName describe an
        /// extra end element inside PIndex only.
        /// </summary>
        public string PIndex = "";
        public string PIndex_View = "";
        public string PIndexEnd = "";
        public string PIndexEndName = "";
        public string PIndexType = "";
        public string PIndexWz = "";
        public string PIndex_0 = "";
        public string PIndex_1 = "";
        public string PIndex_0Name = "";
        public string PIndex_1Name = "";
        public string PEnd = "";
        public string PEnd_View = "";
        public string PEndType = "";
        public string PEndWz = "";
        public string PEnd_0 = "";
        public string PEnd_1 = "";
        public string PEnd_0Name = "";
        public string PEnd_1Name = "";
        /// <summary>
        /// Page-number list section: AllPage is a flag with no text of its own, and the two Pstate
        /// items hold labels.
        /// </summary>
        public string Ppagelist = "";
        public string PpagelistType = "";
        public string PpagelistWz = "";
        public string AllPage = "";
        public string Pstate_0 = "";
        public string Pstate_0Name = "";
        public string Pstate_1 = "";
        public string Pstate_1Name = "";
        /// <summary>
        /// Jump form section: Pgo is the button text and PgoMess a message with no flag of its own;
        /// Pform_2 is the flag for Pgo, while Pform_0 and Pform_1 pair with the two Name texts.
        /// </summary>
        public string Pform = "";
        public string PformWz = "";
        public string Pgo = "";
        public string PgoMess = "";
        public string pagecss = "";
        public string Pform_0 = "";
        public string Pform_1 = "";
        public string Pform_2 = "";
        public string Pform_0Name = "";
        public string Pform_1Name = "";
        /// <summary>
        /// WebTemPath stays empty unless the site info reports the second domain as open, in which
        /// case it takes ModelDomainUrl.
        /// </summary>
        public string WebTemPath = "";
        public string TemPath = "/TemPlate/";
        protected void Page_Load(object sender, EventArgs e)
        {
            // action and id are both read with getpost; only id is validated.
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            // A non-numeric id gets status '0' and Response.End, so neither the save path nor the
            // load path runs.
            if (!fun.pnumeric(id))
            {
                Response.Write("['0','错误：参数传递错误。']");
                Response.End();
            }
            else
            {
                if (action.Equals("save"))
                {
                    // Titles and CSS go through fun.NoCon, flags and positions through fun.IsZero,
                    // and label texts through fun.NoSql; the results are concatenated into Content
                    // exactly as these calls return them.
                    title = fun.NoCon(Fetch.post("title"));
                    PinfoPage = fun.IsZero(Fetch.post("PinfoPage"));
                    PinfoPageWz = fun.IsZero(Fetch.post("PinfoPageWz"));
                    Ppage = fun.IsZero(Fetch.post("Ppage"));
                    Ppage_0 = fun.IsZero(Fetch.post("Ppage_0"));
                    Ppage_1 = fun.IsZero(Fetch.post("Ppage_1"));
                    Ppage_0Name = fun.NoSql(Fetch.post("Ppage_0Name"));
                    Ppage_1Name = fun.NoSql(Fetch.post("Ppage_1Name"));
                    Pcurrent = fun.IsZero(Fetch.post("Pcurrent"));
                    Pcurrent_0 = fun.IsZero(Fetch.post("Pcurrent_0"));
                    Pcurrent_1 = fun.IsZero(Fetch.post("Pcurrent_1"));
                    Pcurrent_0Name = fun.NoSql(Fetch.post("Pcurrent_0Name"));
                    Pcurrent_1Name = fun.NoSql(Fetch.post("Pcurrent_1Name"));
                    PTotal = fun.IsZero(Fetch.post("PTotal"));
                    PTotal_0 = fun.IsZero(Fetch.post("PTotal_0"));
                    PTotal_1 = fun.IsZero(Fetch.post("PTotal_1"));
                    PTotal_0Name = fun.NoSql(Fetch.post("PTotal_0Name"));
                    PTotal_1Name = fun.NoSql(Fetch.post("PTotal_1Name"));

                    PinfoRecord = fun.IsZero(Fetch.post("PinfoRecord"));
                    PinfoRecordWz = fun.IsZero(Fetch.post("PinfoRecordWz"));
                    Precord = fun.IsZero(Fetch.post("Precord"));
                    Precord_0 = fun.IsZero(Fetch.post("Precord_0"));
                    Precord_1 = fun.IsZero(Fetch.post("Precord_1"));
                    Precord_2 = fun.IsZero(Fetch.post("Precord_2"));
                    Precord_0Name = fun.NoSql(Fetch.post("Precord_0Name"));
                    Precord_1Name = fun.NoSql(Fetch.post("Precord_1Name"));
                    Precord_2Name = fun.NoSql(Fetch.post("Precord_2Name"));


                    // Sections are appended in a fixed text order; the order shown on screen comes
                    // from each orderid (Wz) value, not from where the section sits in this text.
                    content += "<PinfoPage orderid=\"" + PinfoPageWz + "\" display=\"" + PinfoPage + "\">\r\n";
                    content += "    <Pcurrent display=\"" + Pcurrent + "\">\r\n";
                    content += "        <page display=\"" + Pcurrent_0 + "\">" + Pcurrent_0Name + "</page>\r\n";
                    content += "        <page display=\"" + Pcurrent_1 + "\">" + Pcurrent_1Name + "</page>\r\n";
                    content += "    </Pcurrent>\r\n";
                    content += "    <Ppage display=\"" + Ppage + "\">\r\n";
                    content += "        <page display=\"" + Ppage_0 + "\">" + Ppage_0Name + "</page>\r\n";
                    content += "        <page display=\"" + Ppage_1 + "\">" + Ppage_1Name + "</page>\r\n";
                    content += "    </Ppage>\r\n";
                    content += "</PinfoPage>\r\n";
                    content += "\r\n";

                    // Precord is written with three page items and PTotal with two, matching the
                    // three and two fields read above.
                    content += "<PinfoRecord orderid=\"" + PinfoRecordWz + "\" display=\"" + PinfoRecord + "\">\r\n";
                    content += "    <Precord display=\"" + Precord + "\">\r\n";
                    content += "        <page display=\"" + Precord_0 + "\">" + Precord_0Name + "</page>\r\n";
                    content += "        <page display=\"" + Precord_1 + "\">" + Precord_1Name + "</page>\r\n";
                    content += "        <page display=\"" + Precord_2 + "\">" + Precord_2Name + "</page>\r\n";
                    content += "    </Precord>\r\n";
                    content += "    <PTotal display=\"" + PTotal + "\">\r\n";
                    content += "        <page display=\"" + PTotal_0 + "\">" + PTotal_0Name + "</page>\r\n";
                    content += "        <page display=\"" + PTotal_1 + "\">" + PTotal_1Name + "</page>\r\n";
                    content += "    </PTotal>\r\n";
                    content += "</PinfoRecord>\r\n";
                    content += "\r\n";

                    // PIndex is the only section with an end element; the section's Type and view
                    // values are written as attributes next to orderid and display.
                    PIndex = fun.IsZero(Fetch.post("PIndex"));
                    PIndex_View = fun.IsZero(Fetch.post("PIndex_View"));

                    PIndexEnd = fun.IsZero(Fetch.post("PIndexEnd"));
                    PIndexEndName = fun.NoSql(Fetch.post("PIndexEndName"));
                    PIndexType = fun.IsZero(Fetch.post("PIndexType"));
                    PIndexWz = fun.IsZero(Fetch.post("PIndexWz"));

                    PIndex_0 = fun.IsZero(Fetch.post("PIndex_0"));
                    PIndex_1 = fun.IsZero(Fetch.post("PIndex_1"));
                    PIndex_0Name = fun.NoSql(Fetch.post("PIndex_0Name"));
                    PIndex_1Name = fun.NoSql(Fetch.post("PIndex_1Name"));
                    // The end element comes first inside PIndex, followed by the two page items.
                    content += "<PIndex orderid=\"" + PIndexWz + "\" display=\"" + PIndex + "\" Type=\"" + PIndexType + "\" view=\"" + PIndex_View + "\">\r\n";
                    content += "    <end display=\"" + PIndexEnd + "\">" + PIndexEndName + "</end>\r\n";
                    content += "    <page display=\"" + PIndex_0 + "\">" + PIndex_0Name + "</page>\r\n";
                    content += "    <page display=\"" + PIndex_1 + "\">" + PIndex_1Name + "</page>\r\n";
                    content += "</PIndex>\r\n";


                    PEnd = fun.IsZero(Fetch.post("PEnd"));
                    PEnd_View = fun.IsZero(Fetch.post("PEnd_View"));
                    PEndType = fun.IsZero(Fetch.post("PEndType"));
                    PEndWz = fun.IsZero(Fetch.post("PEndWz"));
                    PEnd_0 = fun.IsZero(Fetch.post("PEnd_0"));
                    PEnd_1 = fun.IsZero(Fetch.post("PEnd_1"));
                    PEnd_0Name = fun.NoSql(Fetch.post("PEnd_0Name"));
                    PEnd_1Name = fun.NoSql(Fetch.post("PEnd_1Name"));
                    // PEnd has the same attribute layout as PIndex, with no end element.
                    content += "<PEnd orderid=\"" + PEndWz + "\" display=\"" + PEnd + "\" Type=\"" + PEndType + "\" view=\"" + PEnd_View + "\">\r\n";
                    content += "    <page display=\"" + PEnd_0 + "\">" + PEnd_0Name + "</page>\r\n";
                    content += "    <page display=\"" + PEnd_1 + "\">" + PEnd_1Name + "</page>\r\n";
                    content += "</PEnd>\r\n";


                    Ppagelist = fun.IsZero(Fetch.post("Ppagelist"));
                    PpagelistType = fun.IsZero(Fetch.post("PpagelistType"));
                    PpagelistWz = fun.IsZero(Fetch.post("PpagelistWz"));
                    AllPage = fun.IsZero(Fetch.post("AllPage"));
                    Pstate_0 = fun.IsZero(Fetch.post("Pstate_0"));
                    Pstate_1 = fun.IsZero(Fetch.post("Pstate_1"));
                    Pstate_0Name = fun.NoSql(Fetch.post("Pstate_0Name"));
                    Pstate_1Name = fun.NoSql(Fetch.post("Pstate_1Name"));
                    // AllPage is written as an empty element that carries only its display flag.
                    content += "<Ppagelist orderid=\"" + PpagelistWz + "\" display=\"" + Ppagelist + "\" Type=\"" + PpagelistType + "\">\r\n";
                    content += "    <AllPage display=\"" + AllPage + "\"></AllPage>\r\n";
                    content += "    <page display=\"" + Pstate_0 + "\">" + Pstate_0Name + "</page>\r\n";
                    content += "    <page display=\"" + Pstate_1 + "\">" + Pstate_1Name + "</page>\r\n";
                    content += "</Ppagelist>\r\n";

                    Pform = fun.IsZero(Fetch.post("Pform"));
                    PformWz = fun.IsZero(Fetch.post("PformWz"));
                    Pgo = fun.NoSql(Fetch.post("Pgo"));
                    PgoMess = fun.NoSql(Fetch.post("PgoMess"));
                    Pform_0 = fun.IsZero(Fetch.post("Pform_0"));
                    Pform_1 = fun.IsZero(Fetch.post("Pform_1"));
                    Pform_2 = fun.IsZero(Fetch.post("Pform_2"));
                    Pform_0Name = fun.NoSql(Fetch.post("Pform_0Name"));
                    Pform_1Name = fun.NoSql(Fetch.post("Pform_1Name"));
                    // Pgo appears under the Pform_2 flag, PgoMess goes into mes without a flag,
                    // and the two pmes items take the remaining flags and labels.
                    content += "<Pform orderid=\"" + PformWz + "\" display=\"" + Pform + "\">\r\n";
                    content += "    <pgo display=\"" + Pform_2 + "\">" + Pgo + "</pgo>\r\n";
                    content += "    <mes>" + PgoMess + "</mes>\r\n";
                    content += "    <pmes display=\"" + Pform_0 + "\">" + Pform_0Name + "</pmes>\r\n";
                    content += "    <pmes display=\"" + Pform_1 + "\">" + Pform_1Name + "</pmes>\r\n";
                    content += "</Pform>\r\n";

                    // pagecss is stored between the PageCss tags; oldpagecss is the CSS the form
                    // held when it was loaded and is used only to detect a change.
                    pagecss = fun.NoCon(Fetch.post("pagecss"));
                    string oldpagecss = fun.NoCon(Fetch.post("oldpagecss"));
                    content += "<PageCss>" + pagecss;
                    content += "</PageCss>\r\n";
                    // At this point content always holds the literal section tags, so in practice
                    // this check fails only when the title is empty.
                    if ((title.Length > 0) && (content.Length > 0))
                    {
                        // cp is the UI-layer Page service and cm the model passed to it; Modiy
                        // stores ID, Title and Content and reports success as true.
                        Web.UI.Admin.Manager.Page cp = new Web.UI.Admin.Manager.Page();
                        Web.Model.Admin.Manager.Page cm = new Web.Model.Admin.Manager.Page();
                        cm.ID = id;
                        cm.Title = title;
                        cm.Content = content;
                        if (cp.Modiy(cm) == true)
                        {
                            #region update html
                            // When the posted CSS equals oldpagecss, ModiCssTime and
                            // CreateCss("5", id) are both skipped. Saving changes only to labels
                            // or flags therefore leaves the generated CSS as it was.
                            if (!oldpagecss.Equals(pagecss))
                            {
                                cp.ModiCssTime(cm.ID);
                                //更新缓存                             
                                Web.UI.Admin.Tem.List.CreateCss("5", id);
                            }

                            #endregion
                            // The success reply is status '1' followed by a script that calls
                            // flexReload on #flex1 with the record id.
                            Response.Write("['1','成功：修改分页样式成功。']<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + cm.ID + "');</script>");

                        }
                        else
                        {
                            // A false result from Modiy returns status '0' and ends the response.
                            Response.Write("['0','错误：修改分页样式失败。']");
                            Response.End();
                        }
                    }
                    else
                    {
                        // Reached when the title is empty after NoCon.
                        Response.Write("['0','错误：参数没有填写。']");
                        Response.End();
                    }
                    // The return keeps a save request from falling through into the load code
                    // below.
                    return;
                }
                //修改内容
                Web.UI.Admin.Manager.Page ash = new Web.UI.Admin.Manager.Page();
                // View returns null when no record matches the id; the else branch then replies
                // with status '0'.
                Web.Model.Admin.Manager.Page model = ash.View(id);
                if (model != null)
                {
                    title = model.Title;
                    content = model.Content;
                    // Config.ReadConfig parses the stored Content text, and its properties are
                    // copied back into the public fields.
                    Base.Page.Config mcg = new Base.Page.Config();
                    mcg.ReadConfig(content);
                    PinfoPage = mcg.PinfoPage;
                    // Only the PinfoPage and PinfoRecord positions pass through fun.IsZero here;
                    // the other Wz values are copied as Config returns them, yet PageList parses
                    // all six with int.Parse.
                    PinfoPageWz = fun.IsZero(mcg.PinfoPageWz);
                    Pcurrent = mcg.Pcurrent;
                    Pcurrent_0 = mcg.Pcurrent_0;
                    Pcurrent_1 = mcg.Pcurrent_1;
                    Pcurrent_0Name = mcg.Pcurrent_0Name;
                    Pcurrent_1Name = mcg.Pcurrent_1Name;
                    Ppage = mcg.Ppage;
                    Ppage_0 = mcg.Ppage_0;
                    Ppage_1 = mcg.Ppage_1;
                    Ppage_0Name = mcg.Ppage_0Name;
                    Ppage_1Name = mcg.Ppage_1Name;

                    PinfoRecord = mcg.PinfoRecord;
                    PinfoRecordWz = fun.IsZero(mcg.PinfoRecordWz);
                    Precord = mcg.Precord;
                    Precord_0 = mcg.Precord_0;
                    Precord_1 = mcg.Precord_1;
                    Precord_2 = mcg.Precord_2;
                    Precord_0Name = mcg.Precord_0Name;
                    Precord_1Name = mcg.Precord_1Name;
                    Precord_2Name = mcg.Precord_2Name;
                    PTotal = mcg.PTotal;
                    PTotal_0 = mcg.PTotal_0;
                    PTotal_1 = mcg.PTotal_1;
                    PTotal_0Name = mcg.PTotal_0Name;
                    PTotal_1Name = mcg.PTotal_1Name;

                    PIndex = mcg.PIndex;
                    PIndex_View = mcg.PIndex_View;
                    PIndexEnd = mcg.PIndexEnd;
                    PIndexEndName = mcg.PIndexEndName;
                    PIndexType = mcg.PIndexType;
                    PIndexWz = mcg.PIndexWz;
                    PIndex_0 = mcg.PIndex_0;
                    PIndex_1 = mcg.PIndex_1;
                    PIndex_0Name = mcg.PIndex_0Name;
                    PIndex_1Name = mcg.PIndex_1Name;
                    PEnd = mcg.PEnd;
                    PEnd_View = mcg.PEnd_View;
                    PEndType = mcg.PEndType;
                    PEndWz = mcg.PEndWz;
                    PEnd_0 = mcg.PEnd_0;
                    PEnd_1 = mcg.PEnd_1;
                    PEnd_0Name = mcg.PEnd_0Name;
                    PEnd_1Name = mcg.PEnd_1Name;

                    Ppagelist = mcg.Ppagelist;
                    PpagelistType = mcg.PpagelistType;
                    PpagelistWz = mcg.PpagelistWz;
                    AllPage = mcg.AllPage;
                    Pstate_0 = mcg.Pstate_0;
                    Pstate_1 = mcg.Pstate_1;
                    Pstate_0Name = mcg.Pstate_0Name;
                    Pstate_1Name = mcg.Pstate_1Name;
                    Pform = mcg.Pform;
                    PformWz = mcg.PformWz;
                    Pgo = mcg.Pgo;
                    PgoMess = mcg.PgoMess;
                    Pform_0 = mcg.Pform_0;
                    Pform_1 = mcg.Pform_1;
                    Pform_2 = mcg.Pform_2;
                    Pform_0Name = mcg.Pform_0Name;
                    Pform_1Name = mcg.pform_1Name;
                    pagecss = mcg.PageCss;
                    // Site info is read on every load so that WebTemPath reflects the current
                    // second-domain setting.
                    Web.Model.Admin.System.SiteInfo mod = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    if (mod.IsOpenSecondDomain == 1)
                    {
                        WebTemPath = mod.ModelDomainUrl;
                    }
                }
                else
                {
                    // No record was found for a numeric id.
                    Response.Write("['0','错误：未找到相关分页信息。']");
                    Response.End();
                }
            }
        }
        /// <summary>
        /// Builds the preview row by putting each section's fixed sample cell into slot sb[Wz] and
        /// then joining slots 0 to 5 in order. For example, PIndexWz=0, PinfoPageWz=1,
        /// PpagelistWz=2, PEndWz=3, PformWz=4 and PinfoRecordWz=5 give first/previous, page info,
        /// numbers, next/last, the jump form and record info. Each Wz must parse as an int from 0
        /// to 5. If two sections share a value, the later assignment replaces the earlier cell and
        /// leaves one slot empty.
        /// </summary>
        public string PageList()
        {
            // Slots start as empty strings, so a slot no section claims adds nothing to the row.
            string[] sb = new string[6] { "", "", "", "", "", "" };
            string v = "";
            // The cell contents are fixed sample figures; only their position depends on the saved
            // settings.
            sb[int.Parse(PinfoPageWz)] = "<th id=\"PinfoPage\"><span class=\"PinfoPage\"><span class=\"Pcurrent\">第<b>7</b>页</span><span class=\"Ppage\">共<b>11</b>页</span></span></th>";
            sb[int.Parse(PinfoRecordWz)] = "<th id=\"PinfoRecord\"><span class=\"PinfoRecord\"><span class=\"Precord\">第<b>70</b>到<b>80</b>条记录</span><span class=\"PTotal\">共<b>633</b>记录</span></span></th>";
            // Sample links use onclick return false, so the preview does not navigate, and the
            // PIndexEnd separator is hidden with display:none.
            sb[int.Parse(PIndexWz)] = "<th id=\"PIndex\"><span class=\"PIndex\"><a class=\"Pindex\" href=\"\" onclick=\"return false;\">首页</a><a class=\"Pprev\" href=\"\" onclick=\"return false;\">上一页</a></span><span class=\"PIndexEnd\" style=\"display:none;\">|</span></th>";
            sb[int.Parse(PpagelistWz)] = "<th id=\"Ppagelist\"><span class=\"Ppagelist\"><span class=\"Pstate\">第</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">1</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">2</a></span><span>...</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">5</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">6</a></span><span class=\"Ppage\"><a href=\"#\" onclick=\"return false;\" class=\"Pmodern\" onclick=\"return false;\">7</a><span class=\"AllPage\">/77</span></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">8</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">9</a></span><span>...</span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">76</a></span><span class=\"Ppage\"><a href=\"\" onclick=\"return false;\">77</a></span><span class=\"Pstate\">页</span></span></th>";
            sb[int.Parse(PEndWz)] = "<th id=\"PEnd\"><span class=\"PEnd\"><a class=\"Pnext\" href=\"\" onclick=\"return false;\">下一页</a><a class=\"Pend\" href=\"\" onclick=\"return false;\">尾页</a></span></th>";
            // Pgo is the only field value inserted into the markup, as the submit button text; the
            // text box strips non-digits on keyup and afterpaste with the /\D/g replace.
            sb[int.Parse(PformWz)] = "<th id=\"Pform\"><span class=\"Pform\"><span class=\"Pmes1\">跳转到：</span><input type=\"text\" value=\"7\" name=\"PageV\" class=\"Pbd\" onkeyup=\"this.value=this.value.replace(/\\D/g, '');\" onafterpaste=\"this.value=this.value.replace(/\\D/g, '');\"><span class=\"Pmes2\">页</span><input type=\"submit\" class=\"Pgo\" value=\"" + Pgo + "\" iconok=\"OK\"></span></th>";
            // Joining in index order is what turns the Wz values into the left-to-right column
            // order.
            for (int i = 0; i < sb.Length; i++)
            {
                v += sb[i];
            }
            return v;
        }
    }
}

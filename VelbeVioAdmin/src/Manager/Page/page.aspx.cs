/*
 * Handles three admin requests for pagination styles, each class running only in its own
 * Page_Load. Add, when action is "save", reads a fixed set of posted fields and concatenates them
 * into XML-like fragments in a fixed order. It stores the result with the title through
 * Web.UI.Admin.Manager.Page.Add, writes an alert and a grid reload, then ends the response. On any
 * other action it only resolves WebTemPath from site info. Del checks a comma-separated id list
 * and answers with a status and message pair, and Lists only reads action and a page number that
 * falls back to "1".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using VelbeVio.Window;
using Base.Fun;
using Web.BLL;
using Web.Model;
using Web.UI;

namespace VelbeVio.Admin.Manager.Page
{
		/// <summary>
		/// Save path and form setup for a new pagination style; every value comes from the request,
		/// and no state is kept between requests.
		/// </summary>
		public class Add : Web.UI.Permissions
		{
				/// <summary>
				/// Only the value "save" selects the save branch; anything else, including empty,
				/// falls through to the site info lookup.
				/// </summary>
				public string action = "";
        /// <summary>
        /// Set once here and never changed in this class; it is public, so it can be read from
        /// outside the class.
        /// </summary>
        public string TemPath = "/Template/";
        /// <summary>
        /// Stays empty unless the site info lookup in the non-save branch replaces it.
        /// </summary>
        public string WebTemPath = "";
				protected void Page_Load(object sender, EventArgs e)
				{
						// action is read with Fetch.getpost, while most form fields below use
						// Fetch.post.
						action = Fetch.getpost("action");
						if (action.Equals("save"))//如果提交保存
						{

								// The title goes through fun.NoCon, display and order flags
								// through fun.IsZero, and visible names through fun.NoSql, and
								// this pattern repeats for every group.
								string title = fun.NoCon(Fetch.post("title"));
                //分页信息
                string PinfoPage = "";
                string PinfoPageDisplay = fun.IsZero(Fetch.post("PinfoPage"));
                string PinfoPageWz = fun.IsZero(Fetch.post("PinfoPageWz"));

                string Pcurrent = fun.IsZero(Fetch.post("Pcurrent"));
                string Pcurrent_0 = fun.IsZero(Fetch.post("Pcurrent_0"));
                string Pcurrent_1 = fun.IsZero(Fetch.post("Pcurrent_1"));
                string Pcurrent_0Name = fun.NoSql(Fetch.post("Pcurrent_0Name"));
                string Pcurrent_1Name = fun.NoSql(Fetch.post("Pcurrent_1Name"));

                string Ppage = fun.IsZero(Fetch.post("Ppage"));
                string Ppage_0 = fun.IsZero(Fetch.post("Ppage_0"));
                string Ppage_1 = fun.IsZero(Fetch.post("Ppage_1"));
                string Ppage_0Name = fun.NoSql(Fetch.post("Ppage_0Name"));
                string Ppage_1Name = fun.NoSql(Fetch.post("Ppage_1Name"));


                // The opening tag takes orderid from PinfoPageWz and display from PinfoPage; for
                // example "2" and "1" give <PinfoPage orderid="2" display="1">.
                PinfoPage = "<PinfoPage orderid=\"" + PinfoPageWz + "\" display=\"" + PinfoPageDisplay + "\">\r\n";

                // Each group holds a container with its own display flag and two page children,
                // each child with a display flag and a name.
                PinfoPage += "    <Pcurrent display=\"" + Pcurrent + "\">\r\n";
                PinfoPage += "        <page display=\"" + Pcurrent_0 + "\">" + Pcurrent_0Name + "</page>\r\n";
                PinfoPage += "        <page display=\"" + Pcurrent_1 + "\">" + Pcurrent_1Name + "</page>\r\n";
                PinfoPage += "    </Pcurrent>\r\n";

                PinfoPage += "    <Ppage display=\"" + Ppage + "\">\r\n";
                PinfoPage += "        <page display=\"" + Ppage_0 + "\">" + Ppage_0Name + "</page>\r\n";
                PinfoPage += "        <page display=\"" + Ppage_1 + "\">" + Ppage_1Name + "</page>\r\n";
                PinfoPage += "    </Ppage>\r\n";

                PinfoPage += "</PinfoPage>\r\n\r\n";
                //记录分页
                string PinfoRecord = "";
                string PinfoRecordDisplay = fun.IsZero(Fetch.post("PinfoRecord"));
                string PinfoRecordWz = fun.IsZero(Fetch.post("PinfoRecordWz"));

                string Precord = fun.IsZero(Fetch.post("Precord"));
                string Precord_0 = fun.IsZero(Fetch.post("Precord_0"));
                string Precord_1 = fun.IsZero(Fetch.post("Precord_1"));
                string Precord_2 = fun.IsZero(Fetch.post("Precord_2"));
                string Precord_0Name = fun.NoSql(Fetch.post("Precord_0Name"));
                string Precord_1Name = fun.NoSql(Fetch.post("Precord_1Name"));
                string Precord_2Name = fun.NoSql(Fetch.post("Precord_2Name"));

                string PTotal = fun.IsZero(Fetch.post("PTotal"));
                string PTotal_0 = fun.IsZero(Fetch.post("PTotal_0"));
                string PTotal_1 = fun.IsZero(Fetch.post("PTotal_1"));
                string PTotal_0Name = fun.NoSql(Fetch.post("PTotal_0Name"));
                string PTotal_1Name = fun.NoSql(Fetch.post("PTotal_1Name"));

                // PTotal is written before Precord even though its fields are read after Precord,
                // and Precord has three page children where PTotal has two.
                PinfoRecord = "<PinfoRecord orderid=\"" + PinfoRecordWz + "\" display=\"" + PinfoRecordDisplay + "\">\r\n";

                PinfoRecord += "    <PTotal display=\"" + PTotal + "\">\r\n";
                PinfoRecord += "        <page display=\"" + PTotal_0 + "\">" + PTotal_0Name + "</page>\r\n";
                PinfoRecord += "        <page display=\"" + PTotal_1 + "\">" + PTotal_1Name + "</page>\r\n";
                PinfoRecord += "    </PTotal>\r\n";

                PinfoRecord += "    <Precord display=\"" + Precord + "\">\r\n";
                PinfoRecord += "        <page display=\"" + Precord_0 + "\">" + Precord_0Name + "</page>\r\n";
                PinfoRecord += "        <page display=\"" + Precord_1 + "\">" + Precord_1Name + "</page>\r\n";
                PinfoRecord += "        <page display=\"" + Precord_2 + "\">" + Precord_2Name + "</page>\r\n";
                PinfoRecord += "    </Precord>\r\n";

                PinfoRecord += "</PinfoRecord>\r\n\r\n";

                //上一页下一页
                string PIndex = "";
                // The group's display flag comes from the posted field "PIndex", and its view
                // value is read with Fetch.getpost instead of Fetch.post.
                string PIndex_HfView = fun.IsZero(Fetch.post("PIndex"));
                string PIndex_View = fun.IsZero(Fetch.getpost("PIndex_View"));
                string PIndexEnd_HfView = fun.IsZero(Fetch.post("PIndexEnd"));
                string PIndexEndName = fun.NoSql(Fetch.post("PIndexEndName"));
                string PIndexType = fun.IsZero(Fetch.post("PIndexType"));

                string PIndexWz = fun.IsZero(Fetch.post("PIndexWz"));
                string PIndex_0 = fun.IsZero(Fetch.post("PIndex_0"));
                string PIndex_1 = fun.IsZero(Fetch.post("PIndex_1"));
                string PIndex_0Name = fun.NoSql(Fetch.post("PIndex_0Name"));
                string PIndex_1Name = fun.NoSql(Fetch.post("PIndex_1Name"));

                // PIndex and PEnd add Type and view attributes to orderid and display, and PIndex
                // also gets an end child before its two page entries.
                PIndex = "<PIndex orderid=\"" + PIndexWz + "\" display=\"" + PIndex_HfView + "\" Type=\"" + PIndexType + "\" view=\"" + PIndex_View + "\">\r\n";
                PIndex += "    <end display=\"" + PIndexEnd_HfView + "\">" + PIndexEndName + "</end>\r\n";
                PIndex += "    <page display=\"" + PIndex_0 + "\">" + PIndex_0Name + "</page>\r\n";
                PIndex += "    <page display=\"" + PIndex_1 + "\">" + PIndex_1Name + "</page>\r\n";
                PIndex += "</PIndex>\r\n";

                //上一页下一页
                string PEnd = "";
                string PEnd_HfView = fun.IsZero(Fetch.post("PEnd"));
                // As in PIndex, the view value is read with Fetch.getpost.
                string PEnd_View = fun.IsZero(Fetch.getpost("PEnd_View"));
                string PEndType = fun.IsZero(Fetch.post("PEndType"));
                string PEndWz = fun.IsZero(Fetch.post("PEndWz"));
                string PEnd_0 = fun.IsZero(Fetch.post("PEnd_0"));
                string PEnd_1 = fun.IsZero(Fetch.post("PEnd_1"));
                string PEnd_0Name = fun.NoSql(Fetch.post("PEnd_0Name"));
                string PEnd_1Name = fun.NoSql(Fetch.post("PEnd_1Name"));

                PEnd = "<PEnd orderid=\"" + PEndWz + "\" display=\"" + PEnd_HfView + "\" Type=\"" + PEndType + "\" view=\"" + PEnd_View + "\">\r\n";
                PEnd += "    <page display=\"" + PEnd_0 + "\">" + PEnd_0Name + "</page>\r\n";
                PEnd += "    <page display=\"" + PEnd_1 + "\">" + PEnd_1Name + "</page>\r\n";
                PEnd += "</PEnd>\r\n";
                //页码列表
                string Ppagelist = "";
                string Ppagelist_HfView = fun.IsZero(Fetch.post("Ppagelist"));
                string PpagelistType = fun.IsZero(Fetch.post("PpagelistType"));
                string PpagelistWz = fun.IsZero(Fetch.post("PpagelistWz"));
                string AllPage = fun.IsZero(Fetch.post("AllPage"));
                string Pstate_0 = fun.IsZero(Fetch.post("Pstate_0"));
                string Pstate_1 = fun.IsZero(Fetch.post("Pstate_1"));

                string Pstate_0Name = fun.NoSql(Fetch.post("Pstate_0Name"));
                string Pstate_1Name = fun.NoSql(Fetch.post("Pstate_1Name"));

                // Ppagelist carries Type but no view, and AllPage is an empty element that holds
                // only its display flag.
                Ppagelist = "<Ppagelist orderid=\"" + PpagelistWz + "\" display=\"" + Ppagelist_HfView + "\" Type=\"" + PpagelistType + "\">\r\n";
                Ppagelist += "    <AllPage display=\"" + AllPage + "\"></AllPage>\r\n";
                Ppagelist += "    <page display=\"" + Pstate_0 + "\">" + Pstate_0Name + "</page>\r\n";
                Ppagelist += "    <page display=\"" + Pstate_1 + "\">" + Pstate_1Name + "</page>\r\n";
                Ppagelist += "</Ppagelist>\r\n";
                //转页
                string Pform = "";
                string Pform_HfView = fun.IsZero(Fetch.post("Pform"));
                string PformWz = fun.IsZero(Fetch.post("PformWz"));
                // Pgo and PgoMess are text values, so they go through fun.NoSql, not fun.IsZero.
                string Pgo = fun.NoSql(Fetch.post("Pgo"));
                string PgoMess = fun.NoSql(Fetch.post("PgoMess"));
                string Pform_0 = fun.IsZero(Fetch.post("Pform_0"));
                string Pform_1 = fun.IsZero(Fetch.post("Pform_1"));
                string Pform_2 = fun.IsZero(Fetch.post("Pform_2"));
                string Pform_0Name = fun.NoSql(Fetch.post("Pform_0Name"));
                string Pform_1Name = fun.NoSql(Fetch.post("Pform_1Name"));

                Pform = "<Pform orderid=\"" + PformWz + "\" display=\"" + Pform_HfView + "\">\r\n";
                // The pgo element takes its display flag from Pform_2, the third of the Pform
                // flags.
                Pform += "    <pgo display=\"" + Pform_2 + "\">" + Pgo + "</pgo>\r\n";
                Pform += "    <mes>" + PgoMess + "</mes>\r\n";
                Pform += "    <pmes display=\"" + Pform_0 + "\">" + Pform_0Name + "</pmes>\r\n";
                Pform += "    <pmes display=\"" + Pform_1 + "\">" + Pform_1Name + "</pmes>\r\n";
                Pform += "</Pform>\r\n";

                // pagecss goes through fun.NoCon and is appended to the Pform string inside
                // PageCss, so it always comes last in Content.
                string pagecss = fun.NoCon(Fetch.post("pagecss"));
                Pform += "<PageCss>" + pagecss;
                Pform += "</PageCss>\r\n";
                // The sections are joined in a fixed order: PinfoPage, PinfoRecord, PIndex, PEnd,
                // Ppagelist, then Pform with PageCss. Every fragment contains literal tags, so
                // Content is never empty, and the length check below really turns on the title.
                string Content = PinfoPage + PinfoRecord + PIndex + PEnd + Ppagelist + Pform;
								if (title.Length > 0 && Content.Length > 0)
								{
										// Add takes the model by ref, and Page.ID is read after it
										// succeeds to target the new row in the grid reload.
										Web.Model.Admin.Manager.Page Page = new Web.Model.Admin.Manager.Page();
										Page.Title = title;
										Page.Content = Content;
										//分页样式管理类
										Web.UI.Admin.Manager.Page PageBll = new Web.UI.Admin.Manager.Page();
										if (PageBll.Add(ref Page))
										{
												//提示返回之列表
												WindowsReturn.WindowsReturnAlert(true, "成功：添加分页样式成功。");
												// Writes the grid reload output for "flex1", passing
												// the new ID and SiteInfo.MaxPage.
												Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", Page.ID, Web.UI.Admin.System.SiteInfo.MaxPage, true));
										}
										else
										{
												// On failure only an alert is written, with no grid
												// reload.
												WindowsReturn.WindowsReturnAlert("错误：添加分页样式失败。");
										}
								}
								else
								{
										// Reached when the title is empty after fun.NoCon.
										WindowsReturn.WindowsReturnAlert("错误：参数没有填写。");
								}
								// Ends the response after every save outcome, so the page markup
								// is never rendered for a save request.
								Response.End();
						}
						else
						{
                // Only when IsOpenSecondDomain is exactly 1 does WebTemPath become ModelDomainUrl;
                // any other value leaves it empty.
                Web.Model.Admin.System.SiteInfo SiteRead = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (SiteRead.IsOpenSecondDomain == 1)
                {
                    WebTemPath = SiteRead.ModelDomainUrl;
                }
						}
				}
		}

		/// <summary>
		/// Deletes one or more styles and answers with a short text reply, not a rendered page.
		/// </summary>
		public class Del : Web.UI.Permissions
		{
				protected void Page_Load(object sender, System.EventArgs e)
				{
						string id = Fetch.getpost("id");
						// Commas are removed only for the check, so "3,7,12" is tested as "3712".
						// The unchanged comma string is what reaches Del, and an id with any other
						// character is rejected.
						if (fun.pnumeric(id.Replace(",", "")))
						{
								Web.UI.Admin.Manager.Page Page = new Web.UI.Admin.Manager.Page();
								if (Page.Del(id))
								{
										// Each reply is a two-item array literal: '1' or '0' as
										// the status, then the message.
										Response.Write("['1','分页样式删除成功。']");
										Response.End();
								}
								else
								{
										Response.Write("['0','分页样式删除出错。']");
										Response.End();
								}
						}
						else
						{
								// The same '0' status is used for a bad parameter as for a failed
								// delete; only the message tells them apart.
								Response.Write("['0','错误：参数传递错误。']");
								Response.End();
						}
				}
		}

		/// <summary>
		/// Reads the list request's state into public fields that can be read outside the class; it
		/// renders no rows itself.
		/// </summary>
		public class Lists : Web.UI.Permissions
		{
				public string page = "";
				public string action = "";
				protected void Page_Load(object sender, EventArgs e)
				{
						action = Fetch.getpost("action");
						// page comes only from the posted field. Any value that fails
						// fun.pnumeric, such as an empty string, is replaced by "1".
						page = Fetch.post("page");
						if (!fun.pnumeric(page))
						{
								page = "1";
						}
				}
		}
}

/*
 * Serves the document list of a category (Type "0") or a special (any other Type) in two modes.
 * With action=view it gathers what the page template needs: the model ID, window sizes, workflow
 * ID, default sort, search markup, menus and permission flags. It also builds two script
 * fragments, MoreString and onrowchecked. It then loads the list into ArtiContent for the page to
 * render. Without action=view it takes the sort from the request, writes the list markup straight
 * to the response and ends it. A failing check shows an alert and ends the response.
 */
using Base.Fun;
using VelbeVio.Window;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 文档管理
    /// </summary>
    public class Lists : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Page number as text; it defaults to "1" when not numeric and is passed by ref to
        /// ShowPageLists, which may change it.
        /// </summary>
        protected string page = "";
        protected string SearchStr = "";
        protected string sortname = "";
        protected string sortorder = "";
        protected string SearchStrAll = "";
        protected string classID = "";
        protected string Type = "0";//0：栏目 1：专题
        protected string CategoryMenu = "";
        protected string CategorySameGrade = "";
        /// <summary>
        /// 列表后面有root节点
        /// </summary>
        protected string NoTreeList = "";
        protected string IsPrivileges = "";
        protected string WorkFlowID = "0";
        protected string ArtiID = "";//专题ID或文档ID
        protected string FieldID = "";//文章所属字段名
        protected string recycle = "";
        protected string PageSize = "15";//列表数
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";
        /// <summary>
        /// Keeps 2 unless classID is numeric, in which case the site setting replaces it.
        /// </summary>
        protected int IsCreateHtml = 2;
        /// <summary>
        /// Stays false unless the user is a super admin or the class has IsPrivileges "1".
        /// </summary>
        protected bool OrderID = false;
        protected System.Collections.Generic.Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size> wz = new System.Collections.Generic.Dictionary<string, Web.Model.Admin.Content.Model_Layout_Size>();
        protected string ModelID = "";
        protected string WebPathUrl = "";
        /// <summary>
        /// Comma-separated JavaScript object literals for a menu, built only in view mode; each
        /// entry decides its own leading comma or line separator from what came before.
        /// </summary>
        protected StringBuilder MoreString = new StringBuilder();
        /// <summary>
        /// Holds the text onrowchecked:"…", with HTML links whose quotes are written as \" so the
        /// whole fragment can sit inside a double-quoted JavaScript string.
        /// </summary>
        protected StringBuilder onrowchecked = new StringBuilder();
        protected string FieldModelStr = "";
        /// <summary>
        /// 列表后面有root节点
        /// </summary>
        protected bool IsNoReturnTree = false;
        protected string ArtiContent = "";
        /// <summary>
        /// Filled by ShowPageLists through its ref argument.
        /// </summary>
        protected string TableName = "";

        /// <summary>
        /// The order of steps matters: the model ID must be known before sizes, field model and
        /// sort field are read, and the permission flags must be loaded before the action links are
        /// built.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            NoTreeList = fun.IsZero(Fetch.getpost("NoTreeList"));
            this.classID = Fetch.getpost("classID");
            this.FieldID = Fetch.getpost("FieldID");
            this.ArtiID = Fetch.getpost("ArtiID");
            this.recycle = Fetch.getpost("recycle");
            this.Type = fun.IsZero(Fetch.getpost("Type"));
            // True only for the exact value "1"; any other value, including empty, gives false.
            this.IsNoReturnTree = Fetch.getpost("IsNoReturnTree").Equals("1");
            // A classID that fails fun.pnumeric skips everything and gets the parameter alert at
            // the end.
            if (fun.pnumeric(this.classID))
            {
                Web.Model.Admin.System.SiteInfo modelinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                PageSize = modelinfo.PageSize;
                IsCreateHtml = modelinfo.IsCreateHtml;
                // Upload paths are filled only when IsOpenSecondDomain is 1; otherwise both stay
                // empty.
                if (modelinfo.IsOpenSecondDomain.Equals(1))
                {
                    UploadUrl = modelinfo.UpFilePath;
                    UploadWebUrl = modelinfo.PicDomainUrl;
                }
                // This three-argument call only gates access; the ref overload further down fills
                // the individual permission flags.
                if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true))
                {
                    this.page = Fetch.post("page");
                    if (!fun.pnumeric(this.page))//如果获取不到当前页码，就从第一页开始读取
                    {
                        this.page = "1";
                    }
                    this.action = Fetch.getpost("action");
                    //判断是否有action参数，如果没有表示请求的是整个列表，就只返回数据；否则返回整个DIV，div包括查询、列表
                    if (this.action.Equals("view")) {
                        // When the admin runs at directory "/", preview links use the absolute
                        // WebUrl; otherwise a root-relative path is used.
                        if (Management.GetDirectory().Equals("/"))
                        {
                            WebPathUrl = modelinfo.WebUrl + "TemResolve/ViewContent.aspx";
                        }
                        else
                        {
                            WebPathUrl = "/TemResolve/ViewContent.aspx";
                        }
                        //根据类型、分类ID、字段查询模型是id
                        ModelID = Web.UI.Admin.Arti.GetModelID(Type, classID, FieldID);
                        // A non-numeric model ID skips this block and ends the request with the
                        // alert in the else branch.
                        if (fun.pnumeric(ModelID))
                        {
                            //当模型不存在或被删除
                            if (string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(ModelID)))
                            {
                                // Only the message differs by Type: categories are told to change
                                // model, specials to be rebuilt.
                                if (Type.Equals("0"))
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请更换栏目的模型。");
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请重新建立栏目。");
                                }
                                // Stops the request so nothing is built for a deleted model.
                                Response.End();
                            }
                            wz = Web.UI.Admin.Arti.WinSizeMess(this.Type, this.classID, this.FieldID, base.UserRoles);
                            // The field model and the workflow ID are read only when FieldID is
                            // not numeric; the field model also needs the IsModi flag.
                            if (!fun.pnumeric(FieldID))
                            {
                                if (this.IsModi == true)
                                {
                                    FieldModelStr = Web.UI.Admin.Arti.ReadFieldModel(this.Type, this.classID, this.ModelID);
                                }
                                //获取工作流ID
                                if (Type.Equals("0"))
                                {
                                    this.WorkFlowID = Web.UI.Admin.Category.GetWorkFlowID(this.classID);
                                }
                                else
                                {
                                    this.WorkFlowID = Web.UI.Admin.Special.GetWorkFlowID(this.classID);
                                }
                            }
                            // Fills IsOperate, IsAdd, IsModi, IsDel, IsAudit, IsOrder and IsPush
                            // for this class; the links and menu entries built below depend on
                            // them.
                            Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classID, Type, true, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder,ref IsPush);
                            // Requests this user's saved list view for the class: ListType "2"
                            // when FieldID is numeric, "0" otherwise, with IsType "3".
                            Web.Model.Admin.Content.Model_View viewnodel = new Web.Model.Admin.Content.Model_View();
                            viewnodel.Type = Type;

                            if (fun.pnumeric(FieldID))//如果是专题下面的模型
                            {
                                viewnodel.ListType = "2";
                            }
                            else//栏目下面的模型
                            {
                                viewnodel.ListType = "0";
                            }
                            viewnodel.UserID = base.UserID;
                            viewnodel.ClassID = this.classID;
                            viewnodel.IsType = "3";

                            Web.UI.Admin.Content.Model_View viewbll = new Web.UI.Admin.Content.Model_View();
                            viewnodel = viewbll.View(viewnodel);
                            // If the saved view holds a numeric field ID, that field's name
                            // becomes the sort column; the saved Width value is reused as the sort
                            // order.
                            if (fun.pnumeric(viewnodel.Field))
                            {
                                Web.Model.Admin.Content.Model_Field filedmodel = Web.UI.Admin.Content.Model_Field.GetInfo(this.ModelID, viewnodel.Field);
                                sortname = filedmodel.FieldName;
                            }
                            this.sortorder = viewnodel.Width;

                            //高级搜索查询内容绑定
                            this.SearchStr = Web.UI.Admin.Arti.SearchStrArti(classID, Type);
                            this.SearchStrAll = Web.UI.Admin.Arti.SearchStrArtiAll(classID, Type);

                            if (Type.Equals("0"))
                            {
                                CategoryMenu = Web.UI.Admin.Category.CategoryMenu(classID);//所属栏目
                                CategorySameGrade = Web.UI.Admin.Category.CategorySameGrade(classID);//同一等级分类
                                IsPrivileges = Web.UI.Admin.Category.GetIsPrivileges(classID);
                            }
                            else
                            {
                                CategoryMenu = Web.UI.Admin.Special.SpecialMenu(classID);//所属栏目
                                CategorySameGrade = Web.UI.Admin.Special.SpecialSameGrade(classID);//同一等级分类
                                IsPrivileges = Web.UI.Admin.Special.GetIsPrivileges(classID);
                            }
                            //扩展权限
                            if (SuperAdmin || IsPrivileges.Equals("1"))
                            {
                                // OrderID is looked up only for super admins or classes with
                                // IsPrivileges "1".
                                OrderID = Web.UI.Admin.Arti.GetOrderID(classID, Type, "");
                            }


                            //操作属性
                            if (SuperAdmin || (IsPrivileges.Equals("1") && IsOperate))
                            {
                                MoreString.Append(Web.UI.Admin.Arti.ShowPropertyButton(classID, Type));
                            }
                            #region 操作列
                            // The fragment opens here and is closed after the region with \",;
                            // every link added in between must keep its quotes escaped as \\\" in
                            // C#.
                            onrowchecked.Append("onrowchecked:\"");
                            // Super admins get delete, set-property (only when a property button
                            // was added to MoreString) and change-entry-user links;
                            // change-entry-user is also added to the menu.
                            if (SuperAdmin)
                            {
                                onrowchecked.Append("<a href=\\\"\\\" onclick=\\\"GridDel($('#flex" + classID + "_" + Type + "'),'Arti/Del.aspx?Type=" + Type + "&ClassID=" + classID + "');return false;\\\">删除</a>");
                                if (MoreString.Length > 0)
                                {
                                    onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"GridModiy($('#flex" + classID + "_" + Type + "'), 'Arti/Operate.aspx?Type=" + Type + "&classid=" + classID + "', '属性设置', 'Arti/Operate.aspx?action=save&Type=" + Type + "&classid=" + classID + "', 300, 200, 'ArtiOperate', null, null, null, null, null, null,'1');return false;\\\">设置属性</a>");
                                }
                                onrowchecked.Append(" | <a href=\\\"\\\" onclick=\\\"GridModiy($('#flex" + classID + "_" + Type + "'), 'Arti/Modi_AddUser.aspx?ClassID=" + classID + "&Type=" + Type + "', '修改【录入人】', 'Arti/Modi_AddUser.aspx?ClassID=" + classID + "&Type=" + Type + "&action=save', 300, 300, 'ArtiModi_AddUser',null,null,null,null,null,null,1);return false;\\\">修改录入人</a>");

                                // A comma is written only when MoreString already has an entry, so
                                // the list stays a valid array body.
                                MoreString.Append((MoreString.Length > 0 ? "," : "") + "{ text: '修改录入人', ico: 'images/icon/user_edit.png', cmd: function() { GridModiy($('#flex" + classID + "_" + Type + "'), 'Arti/Modi_AddUser.aspx?ClassID=" + classID + "&Type=" + Type + "', '修改【录入人】', 'Arti/Modi_AddUser.aspx?ClassID=" + classID + "&Type=" + Type + "&action=save', 300, 300, 'ArtiModi_AddUser',null,null,null,null,null,null,1);} }");
                            }
                            if (IsPush == true)
                            {
                                // onrowchecked already holds its opening text at this point, so
                                // the <br/> is always written before the push links.
                                onrowchecked.Append((onrowchecked.Length > 0 ? "<br/>" : "") + "<a href=\\\"\\\" onclick=\\\"TSClass('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "'));return false;\\\">推送.</a>");
                                onrowchecked.Append("| <a href=\\\"\\\" onclick=\\\"TSSpecial('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "'));return false;\\\">推送[A].</a>");
                            }
                            if (IsModi == true)
                            {
                                onrowchecked.Append("| <a href=\\\"\\\" onclick=\\\"MoveClass('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "'));return false;\\\">移动.</a>");
                            }

                            // The push, push-link and move menu entries are added whenever this
                            // block runs; only the row links above check IsPush and IsModi.
                            MoreString.Append((MoreString.Length > 0 ? ",{ line: true }," : "") + "{ text: '推送到...', ico: 'images/icon/page_copy.png', cmd: function() { TSClass('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "')); }}");
                            MoreString.Append(",{ text: '推送链接到...', ico: 'images/icon/page_link.png', cmd: function() { TSSpecial('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "')); }}");
                            MoreString.Append(",{ text: '移动到...', ico: 'images/icon/chart_org_inverted.png', cmd: function() { MoveClass('Arti','" + Type + "'," + classID + ",$('#flex" + classID + "_" + Type + "')); }}");

                            // The recycle entry appears only when IsRecycle is set and the model
                            // has a field found under the name isdel.
                            if (IsRecycle == true && Web.UI.Admin.Content.Model_Field.GetModelName(ModelID,"isdel","").Length > 0)
                            {
                                MoreString.Append(",{ line: true },{ text: '回收站', ico: 'images/icon/bin.png', cmd: function() { AjaxFun('Arti/Recycle.aspx', 'action=view&Type=" + Type + "&ClassID=" + classID + "', ' ', '.Rnr'); }}");
                            }

                            // The 我的文档 toggle reloads the grid with velbevio_ismy=1 when j is
                            // falsy and with no extra filter otherwise.
                            MoreString.Append(",{ line: true },{ text: '我的文档',selected:false, cmd: function(j) {var objGrid=$('#flex" + classID + "_" + Type + "'); if(!j){objGrid.flexReload(null,null,null,'velbevio_ismy=1');}else{objGrid.flexReload(null,null,null,'');}; }}");

                            // Keyword extraction needs IsAdd and a field found under the name
                            // keyword; it adds a menu entry for the whole class and a row link
                            // that first reads the selected ID.
                            if (IsAdd == true && Web.UI.Admin.Content.Model_Field.GetModelName(ModelID, "keyword", "").Length > 0)
                            {
                                MoreString.Append(",{ line: true },{ text: '提取关键词', ico: 'images/icon/text_list_numbers.png', cmd: function(j) { AjaxFun('Arti/Add_KeyWords.aspx', 'Type=" + Type + "&ClassID=" + classID + "', '正在提取关键词，请稍候......'); }}");
                                onrowchecked.Append("| <a href=\\\"\\\" title=\\\"提取关键词\\\" onclick=\\\"var ID = GridReadID($('#flex" + classID + "_" + Type + "'));if (ID) {AjaxFun('Arti/Add_KeyWords.aspx', 'Type=" + Type + "&ClassID=" + classID + "&ID='+ID, '正在提取关键词，请稍候......');};return false;\\\">关键词</a>");
                            }
                            // Closes the string opened at the start of the region and adds the
                            // comma that follows it in the template.
                            onrowchecked.Append("\",");
                            #endregion


                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：获取模型ID错误。");
                            Response.End();
                        }
                    }
                    else//不请求的时候
                    {
                        // Outside view mode the grid posts its own sort column and order.
                        this.sortname = Fetch.getpost("sortname");
                        this.sortorder = Fetch.getpost("sortorder");
                    }
                    // Both modes fall back to ID descending when no sort column is known, for
                    // example when the saved view has no numeric field.
                    if (this.sortname.Length == 0)
                    {
                        this.sortname = "ID";
                        this.sortorder = "desc";
                    }
                    //默认查询
                    ArtiContent = Web.UI.Admin.Arti.ShowPageLists(classID, recycle.Equals("1") ? true : false, Type, FieldID, ArtiID, sortname, sortorder, ref page,ref TableName);
                    // Only the non-view request writes the list itself; the view request leaves
                    // ArtiContent for the page markup.
                    if (!this.action.Equals("view")) {
                        Response.Write(ArtiContent);
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
            }
        }
    }
}

/*
 * Serves the admin pages that edit a list-page template: its record (title, bound list and output
 * file name), its Index.Html, its all.Css, its visual-editor parameters and files under its parent
 * template folder. Each page class does its work in Page_Load: it reads id and action from the
 * request and finds the template's folder through Web.UI.Admin.Tem.List.ReadPath or
 * ReadParentPath. It then either puts the current content into protected fields for the page
 * markup or, when action is "save", writes the posted data back and ends the response. Most saves
 * regenerate the front-end stylesheet through CreateCss, and the HTML saves also rebuild
 * Index.DHtml. Stored HTML uses [$Path$] and [$TemPath$] placeholders, which the visual-editor
 * pages expand to real URLs for display and turn back into placeholders on save.
 */
using System; 
using Web.UI; 
using GridReload=VelbeVio.Window.List.Grid.GridReload;
using Management=Base.Fun.Management;
using fun=Base.Fun.fun; 
using TrueTem=CmsHtml.Html;
using Tem=Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 列表页模板，修改信息
    /// </summary>
    public class Modi : Permissions
    {
        /// <summary>
        /// These fields are filled by the display branch and read by the page markup; the save
        /// branch works on local variables instead (one of them shadowing filename), so on save
        /// these stay at their defaults.
        /// </summary>
        protected string action = "";
        protected string Title = "";
        protected string id = "";
        protected string classid = "";
        protected string listid = "";
        protected string filename = "";
        protected string mdbid = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // When id fails pnumeric the page shows an error and stops; otherwise "save" updates
            // the record and any other action loads it for editing.
            action = Base.Fun.Fetch.getpost("action"); //取得处理类型
            id = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(id))
            {
                if (action.Equals("save")) {
                    string title = fun.NoSql(Base.Fun.Fetch.post("Title"));
                    // ListID passes through fun.IsZero first; when the result passes pnumeric the
                    // template is bound to a list and must have an output file name, otherwise the
                    // file name is cleared so an unbound template stores none.
                    string newid = fun.IsZero(Base.Fun.Fetch.post("ListID"));
                    string filename = Base.Fun.Fetch.post("FileName");
                    if (title.Length > 0) {
                        if (fun.pnumeric(newid)) {
                            if (filename.Length <= 0) {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：生成名称必须填写。");
                                // Response.End stops the page here, so nothing after the alert
                                // runs.
                                Response.End();
                            }
                        } else {
                            filename = "";
                        }
                        Web.UI.Admin.Tem.List nb = new Web.UI.Admin.Tem.List();
                        // The existing record supplies the class id, which the form does not post.
                        Web.Model.Admin.Tem.List ns = nb.View(id);
                        if(ns!=null){
                            string oldid = ns.Classid;
                            ns = new Web.Model.Admin.Tem.List(id,"",title,"","",newid,filename);
                            // AddTrue receives a full model with the current class and path; a
                            // true result is treated as a clash with another record and the edit
                            // is refused with the duplicate message. Only a false result goes on
                            // to Modiy, which receives the old class id separately.
                            if (!nb.AddTrue(new Web.Model.Admin.Tem.List(id,oldid,title,nb.View(id).Path,"",newid,filename))){
                                if (nb.Modiy(ns, oldid)) {
                                    // After a successful update the stylesheet is regenerated for
                                    // the new list id, then the alert and a grid reload script for
                                    // "flex1" are written so the list view refreshes the edited
                                    // row.
                                    Web.UI.Admin.Tem.List.CreateCss("0",newid);
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,"模板修改成功。");
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                                    Response.End();
                                } else {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("模板修改出错。");
                                    Response.End();
                                }
                            } else {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("存在相同项，请检查。");
                                Response.End();
                            }
                        } else {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("未找到要修改的记录。");
                            Response.End();
                        }
                    } else {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("标题必须填写。", "Title");
                        Response.End();
                    }
                } else {
                    Web.UI.Admin.Tem.List n = new Web.UI.Admin.Tem.List();
                    // Display branch: copies the record into the form fields and looks up its
                    // class to expose MdbId; a missing class leaves mdbid empty instead of
                    // failing.
                    Web.Model.Admin.Tem.List si = n.View(id);
                    if(si!=null){
                        Title = si.Title;
                        classid = si.Classid;
                        listid = si.ListID;
                        filename = si.FileName;
                        Web.UI.Admin.Tem.Class cni = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class cso = cni.View(si.Classid);
                        if(cso!=null) mdbid = cso.MdbId;
                    } else {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("模板修改调入出错。");
                        Response.End();
                    }
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("模板修改调入出错。");
                Response.End();
            }
        }
    }



    /// <summary>
    /// 取消模板修改
    /// </summary>
    public class Modi_Cancel : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The page always answers "1", even when id fails pnumeric and nothing is done.
            string Id = Base.Fun.Fetch.getpost("id");
            string action = Base.Fun.Fetch.getpost("action");
            if (fun.pnumeric(Id)) {
                // Unless the caller sent "nocreate", Index.Html is read back from disk and handed
                // to Relationship.Update, so the stored block links match the file as it stands
                // before the stylesheet is rebuilt.
                if (!action.Equals("nocreate")) {
                    Web.UI.Admin.Tem.List t = new Web.UI.Admin.Tem.List();
                    string path=t.ReadPath(Id);
                    if (path.Length>0) {
                        string html = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + path + "/Index.Html"));
                        Web.UI.Admin.Tem.Relationship tem = new Web.UI.Admin.Tem.Relationship();
                        tem.Update(html, Id);
                    }
                }
                // Runs for every valid id, "nocreate" requests included.
                Web.UI.Admin.Tem.List.CreateCss(Id);
            }
            Response.Write("1");
            Response.End();
        }
    }




    /// <summary>
    /// 修改模板css
    /// </summary>
    public class Modi_CreateCss : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The id value can be a comma-separated list such as "3,5,7"; the commas are removed
            // only to test the whole value at once ("357"), and the raw value is split again below
            // for the per-template loop.
            string Id = Base.Fun.Fetch.getpost("id").Replace(",", "");
            if (fun.pnumeric(Id)) {
                // Generating many templates can take long, so the script timeout is raised before
                // the loop.
                Server.ScriptTimeout = 90000;
                string[] Id2 = Base.Fun.Fetch.getpost("id").Split(new Char[] { ',' });
                string iderr="";
                for (int i = 0; i < Id2.Length; i++)
                {
                    if (fun.pnumeric(Id2[i])) {
                    // Each template gets its own Html instance, disposed in finally whether
                    // generation succeeds or throws, so one failure does not stop the rest of the
                    // list.
                    CmsHtml.Html MT = new CmsHtml.Html();
                    try
                    {
                        MT.TemId = Id2[i];
                        MT.IsDemo=1;
                        MT.YQcssCreate="1";
                        // CreateHtml runs before Css, so the stylesheet text comes from the demo
                        // render just produced; an empty stylesheet writes nothing.
                        string html = MT.CreateHtml();
                        string css = MT.Css();
                        if (css.Length > 0) {
                            Web.UI.Admin.Tem.List L = new Web.UI.Admin.Tem.List();
                            string path = L.ReadParentPath(Id2[i]);
                            if (path.Length > 0) {
                            	// The encoding reported for the generated HTML is passed on, so
                            	// the .Css file is written in the parent folder's Style directory,
                            	// named by template id, with that encoding.
                            	string sis = Base.IO.File.SystemCode(html);
                                Web.UI.File.createfile(css, "/Template/" + path + "/Style/" + Id2[i] + ".Css",sis);
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        // Failed ids are collected with trailing commas, e.g. "5,9,"; the final
                        // message drops the last comma and shows "5,9".
                        iderr+=Id2[i]+",";
                        Base.Error.Error.WriteError(x);
                    }
					finally
                    {
                        MT.Dispose();
                        MT = null;
                    }
                    }
                }
                if (iderr.Length>0) {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,"部分生成成功，错误模板ID："+iderr.Substring(0,iderr.Length-1)+"。");
                } else {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,"模板前台样式生成成功。");
                }
				Response.End();
            }
        }
    }




    /// <summary>
    /// 编辑CSS样式
    /// </summary>
    public class Modi_Css : Permissions
    {
        protected string action = "";
        protected string csscontent = "";
        protected string id;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");

            string winview = Base.Fun.Fetch.getpost("winview");
            id = Base.Fun.Fetch.getpost("id");
            if (fun.pnumeric(id)) {
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                string path = l.ReadPath(id);
                if (path.Length > 0) {
                    string RealDirectory = Base.Fun.Management.RealDirectory();
                    if (action.Equals("save")) {
                        csscontent = Base.Fun.Fetch.post("csscontent");
                        // The modification time is recorded with the posted content before the
                        // file is touched.
                        Web.UI.Admin.Tem.List.CssModiTime(id, csscontent);
                        // Blank or whitespace-only content deletes all.Css instead of writing an
                        // empty file; either way CreateCss then rebuilds the generated styles for
                        // this id.
                        if (!string.IsNullOrEmpty(csscontent.Trim()))
                        {
                            Web.UI.File.createfile(csscontent, "Template/" + path + "/Style/all.Css");
                        }
                        else
                        {
                            Web.UI.File.DelFile(RealDirectory + "Template/" + path + "/Style/all.Css");
                        }
                        Web.UI.Admin.Tem.List.CreateCss("0", id);
                        // The log entry names the prefixed Tem_Tem_List table and the template id.
                        Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ListCss=" + id);
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true,"模板Css样式保存成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                        Response.End();
                    } else {
                        // Display branch: loads the current all.Css into csscontent for the
                        // editor.
                        csscontent = Base.IO.File.ReadFile(RealDirectory + "Template/" + path + "/Style/all.Css");
                    }
                } else {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
            }
        }
    }



    /// <summary>
    /// 修改模板文件
    /// </summary>
    public class Modi_File : Permissions
    {
        protected string FileContent = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // FileName may carry the [$Path$] placeholder or be a full URL containing "://";
            // ListID selects the template whose parent folder [$Path$] stands for.
            string filename = Base.Fun.Fetch.getpost("FileName");
            string action = Base.Fun.Fetch.getpost("action");
            string Id = Base.Fun.Fetch.getpost("ListID");
            if (!string.IsNullOrEmpty(filename) && fun.pnumeric(Id))
            {
                string RealDirectory = Management.RealDirectory();
                string path = "";
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                path = l.ReadParentPath(Id);
                if (path.Length > 0) {
                path = "/Template/" + path;
                // For example, parent path "Default" turns "[$Path$]/Js/a.js" into
                // "/Template/Default/Js/a.js", which is then checked against the site root.
                string realname = filename.Replace("[$Path$]", path);
                string fileext = Base.IO.File.FileExt(realname);
                // inRoot is computed once and guards every local file read or write below.
                bool inRoot = IsInDirectory(RealDirectory, realname);
                if (action.Equals("save")) {
                    // Splitting ".txt.js.xml.css.html.htm" on '.' gives an empty first entry, so
                    // the "> 0" test accepts only the six listed extensions and rejects a missing
                    // one; "css" sits at index 4 and passes. A save that fails either check ends
                    // with an empty response and writes nothing.
                    if (inRoot && Array.IndexOf(".txt.js.xml.css.html.htm".Split('.'), fileext.TrimStart('.')) > 0)
                    {
                        FileContent = Base.Fun.Fetch.post("FileContent");
                        Base.IO.File.createfile(FileContent, RealDirectory + realname);
                        Base.Log.Log.Add(2, "文件内容修改");
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "成功：修改文件内容成功。");
                    }
                    Response.End();
                } else if(action.Equals("down")) {
                    // Downloads apply only to remote addresses: images go into the parent folder's
                    // Images directory and js or css into its Js directory. The response is the
                    // placeholder path for the editor to store, e.g. "[$Path$]/Images/a.png";
                    // anything else ends with an empty response.
                    if (filename.Contains("://")) {
						// These extension tests are substring matches against the listed string.
						if(".jpg.bmp.png.jpeg.gif".Contains(fileext)){
                            string tname=Base.IO.File.GetFileName(filename);
                        	Base.Network.Down.Download(filename,RealDirectory+path+"/Images/",tname);
                        	Response.Write("[$Path$]/Images/"+tname);
                        } else if(".js.css".Contains(fileext)){
                            string tname=Base.IO.File.GetFileName(filename);
                        	Base.Network.Down.Download(filename,RealDirectory+path+"/Js/",tname);
                        	Response.Write("[$Path$]/Js/"+tname);
                        }
                    }
                    Response.End();
                } else {
                    // Viewing: local text files are read from disk into a textarea sized by
                    // script. Remote js or css is kept out of this branch and reaches the
                    // read-only branch below, because a remote ".css" also misses the image test.
                    if (Array.IndexOf(".txt.js.xml.css.html.htm".Split('.'), fileext.TrimStart('.')) > 0 && !(filename.Contains("://") && ".js.css".Contains(fileext))) {
                        if (inRoot) {
                            // The file text is HTML-encoded so markup inside it cannot end the
                            // textarea.
                            FileContent = "<textarea name=\"FileContent\" style=\"width:0px;height:0px;\" id=\"FileContent\">" + Server.HtmlEncode(Base.IO.File.ReadFile(RealDirectory + realname)) + "</textarea><script type=\"text/javascript\">var w = (Ww - 36);var h = (Wh - 72);$id('FileContent').style.width = w + 'px';$id('FileContent').style.height = h + 'px';</script>";
                        }
                    } else if(".jpg.bmp.png.jpeg.gif".Contains(fileext)){
                        if (filename.Contains("://")) {
                            // Remote images are shown by URL only; the server fetches nothing.
                            FileContent = "<div style=\"width:500px;height:400px;overflow:auto;\" id=\"FileContent\">" + "<img src=\"" + Server.HtmlEncode(filename) + "\"/>" + "</div>";
                        }
                    } else if(".js.css".Contains(fileext)){
                        if (filename.Contains("://")) {
                            // Remote js or css is fetched through WebContent.Read and shown
                            // encoded in a preformatted block.
                            FileContent = "<div style=\"width:500px;height:400px;overflow:auto;\" id=\"FileContent\">" + "<pre>"+Server.HtmlEncode(Base.Web.WebContent.Read(filename)) + "<pre></div>";
                        }
                    } else {
                        // Any other extension gets an error naming it without the dot and stops.
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, "错误：暂不支持此文件格式[" + fileext.TrimStart(new char[] { '.' }) + "]。", true);
                        Response.End();
                    }
                }
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }

        /// <summary>
        /// Tells whether name, taken relative to root, still lies inside root after normalisation.
        /// With root "D:\site\", "/Template/Default/a.css" gives "D:\site\Template\Default\a.css",
        /// which starts with the base, so the result is true; "/../x.css" resolves to "D:\x.css"
        /// and gives false. Any exception from path handling gives false.
        /// </summary>
        private static bool IsInDirectory(string root, string name)
        {
            try
            {
                string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
                // The trailing separator makes the prefix test match whole folders; without it
                // "D:\site2\x" would pass for base "D:\site".
                if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += System.IO.Path.DirectorySeparatorChar;
                }
                // Leading slashes are trimmed so Path.Combine treats name as relative; a rooted
                // name would otherwise replace baseDir entirely.
                string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, (root + name).Substring(root.Length).TrimStart(new char[] { '/', '\\' })));
                // The prefix comparison ignores case.
                return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }



    /// <summary>
    /// 修改模板Html内容
    /// </summary>
    public class Modiy_Html : Permissions
    {
        protected string action = "";
        protected string htmlcontent = "";
        protected string id;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            id = Base.Fun.Fetch.getpost("id");
            if (fun.pnumeric(id))
            {

                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                string path = l.ReadPath(id);
                if (path.Length > 0) {
                    string RealDirectory = Base.Fun.Management.RealDirectory();
                    // Save order: Relationship.Update syncs block links with the posted HTML,
                    // Index.Html is written, the varvalue labels are split out into VarValue.yq,
                    // then CreateCss and CreateUserDhtml rebuild the derived outputs.
                    if (action.Equals("save")) {
                        htmlcontent = Base.Fun.Fetch.post("htmlcontent");
                        Base.Log.Log.Add(4, "Tem_Tem_List");
                        Web.UI.Admin.Tem.Relationship trl = new Web.UI.Admin.Tem.Relationship();
                        trl.Update(htmlcontent, id);
                        Web.UI.File.createfile(htmlcontent, "Template/" + path + "/Index.Html");
                        //获取变量值字符串
                        string strt = "";
                        CmsHtml.Html ch = new CmsHtml.Html();
                        // Collects the raw text of every varvalue label in the posted HTML without
                        // replacing it; the concatenation goes to VarValue.yq, which the
                        // visual-editor pages read back. With no labels the file is deleted so old
                        // variables do not linger.
                        System.Collections.Generic.List<CmsHtml.HtmlLabel> thl = ch.GetHtmlArrayNoReplace(htmlcontent, "varvalue", 1);
                        foreach (CmsHtml.HtmlLabel item in thl)
                        {
                            strt += item.LabelString;
                        }
                        if (string.IsNullOrEmpty(strt))
                        {
                            Web.UI.File.DelFileNoDir("Template/" + path + "/VarValue.yq");
                        }
                        else
                        {
                            Web.UI.File.createfile(strt, "Template/" + path + "/VarValue.yq");
                        }

                        Web.UI.Admin.Tem.List.CreateCss("0", id);
                        Web.UI.Admin.Tem.List.CreateUserDhtml(id, "Template/" + path + "/Index.DHtml");
                        Web.UI.File.createfile(RealDirectory + "Template/" + path + "/Index.DHtml");
                        Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);

                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "模板HTML保存成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                        Response.End();
                    } else {
                        // Display branch: Index.Html is HTML-encoded before it is placed in the
                        // page.
                        htmlcontent = Server.HtmlEncode(Base.IO.File.ReadFile(RealDirectory + "Template/" + path + "/Index.Html"));
                    }
                } else {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
            }
        }
    }



    /// <summary>
    /// 修改模块的保存信息置入数据，支持可视化
    /// </summary>
    public class Modiy_Module : System.Web.UI.Page
    {
        protected string id = "";
        protected string Html = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // This page derives from Page rather than Permissions, so it checks IsSelfRefer and
            // then CheckPermission itself; a request that fails IsSelfRefer gets an empty page.
            if(fun.IsSelfRefer()){
            Web.UI.Admin.Manager.Users.CheckPermission();
            id = Base.Fun.Fetch.getpost("listid");
            // action comes only from the posted form, while id and winview may also come from the
            // query string.
            string action = Base.Fun.Fetch.post("action");
            string winview = Base.Fun.Fetch.getpost("winview");
            if (fun.pnumeric(id))
            {
                string path = "";
                Web.UI.Admin.Tem.List L = new Web.UI.Admin.Tem.List();
                path = L.ReadPath(id);
                if (path.Length > 0) {
                string RealDirectory = Base.Fun.Management.RealDirectory();
                if (action.Equals("save")) {
                    string varval=Base.IO.File.ReadFile(RealDirectory+"Template/" + path + "/VarValue.yq");
                    string htmlcontent = Base.Fun.Fetch.post("htmlcontent");
                    Web.Model.Admin.System.SiteInfo modp = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    // Absolute template URLs from the visual editor become the [$Path$]
                    // placeholder again. When a model domain is set, its URL plus the parent path
                    // is replaced; otherwise "/Template/<parent>/" is, so
                    // "/Template/Default/Images/a.gif" becomes "[$Path$]/Images/a.gif".
                    if (!string.IsNullOrEmpty(modp.ModelDomainUrl))
                    {
                        htmlcontent = htmlcontent.Replace(modp.ModelDomainUrl + L.ReadParentPath(id) + "/", "[$Path$]/");
                    }
                    else
                    {
                        htmlcontent = htmlcontent.Replace("/Template/" + L.ReadParentPath(id) + "/", "[$Path$]/");
                    }
                    string sitepath=Server.UrlDecode(Base.Fun.Fetch.GetUrl());
					// Placeholders the browser prefixed with the current site URL are stripped
					// back, and the brace form {$Path$} is turned into [$Path$].
					htmlcontent = htmlcontent.Replace(sitepath+"{$Path$}/", "[$Path$]/").Replace(sitepath+"[$Path$]/", "[$Path$]/");
					// The variable labels kept in VarValue.yq are put back in front of the edited
					// HTML, after a line break, so Index.Html keeps them.
					if(!string.IsNullOrEmpty(varval)){
                        htmlcontent=varval+"\r\n"+htmlcontent;
                    }
                    Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);
                    Base.IO.File.createfile(htmlcontent, RealDirectory + "Template/" + path + "/Index.Html");
                    Web.UI.Admin.Tem.List.CreateCss("0", id);
                    Web.UI.Admin.Tem.List.CreateUserDhtml(id, "/Template/" + path + "/Index.DHtml");
                    // winview "no" suppresses the success alert, so script callers can save
                    // quietly.
                    if(!winview.Equals("no")){
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "模板保存成功。");
                    }
                    Response.End();
                }
                else
                {
                    // Display: each block with a TemMessage is listed with a running number, e.g.
                    // "1、区块：Title"; any such message means visual display is refused, and the
                    // parent page's ModuleOpenWinCloseButton is called.
                    Web.BLL.Admin.Tem.Relationship trl = new Web.BLL.Admin.Tem.Relationship();
                    System.Collections.Generic.List<Web.Model.Admin.Tem.Tem> tl=trl.ModelTemList(id);
                    System.Text.StringBuilder strb = new System.Text.StringBuilder();
                    int i = 1;
                    foreach(Web.Model.Admin.Tem.Tem ch in tl)
                    {
                        if(!string.IsNullOrEmpty(ch.TemMessage)){
                            strb.Append("<b>"+i.ToString()+"、区块："+ch.Title+"</b><br/>&nbsp;&nbsp;&nbsp;&nbsp;"+ch.TemMessage+"<br/>");
                            i++;
                        }
                    }
                    if (strb.Length > 0) {
                        Response.Write("<html><body>此模板不能实现可视化显示，原因如下：<br/>" + strb.ToString() + "<script type=\"text/javascript\">parent.ModuleOpenWinCloseButton();</script></body></html>");
                        Response.End();
                    } else {
                        string setup=Base.IO.File.ReadFile(RealDirectory + "Template/" + path + "/Parameter.yq");
                        string varval=Base.IO.File.ReadFile(RealDirectory+"Template/" + path + "/VarValue.yq");
                        CmsHtml.Html t = new CmsHtml.Html();
                        // Reduces VarValue.yq to a comma list of each label's velbevio name
                        // attribute, e.g. "color,width,", which the page script passes to
                        // ViewMemberListFun.
                        if(!string.IsNullOrEmpty(varval)){
                            System.Collections.Generic.List<CmsHtml.HtmlLabel> tl2 = t.GetHtmlArrayNoReplace(varval, "varvalue", 1);
                            varval = "";
                            foreach (CmsHtml.HtmlLabel d in tl2)
                            {
                                Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", d.LabelString);
                                varval+=xh.GetAttributeValue("velbevio", "name")+",";
                                xh.Dispose();
                            }
                        }
                        // Parameter.yq supplies the query string for the demo render; these
                        // settings must be in place before CreateHtml.
                        t.SetQuerystring = setup;
                        t.TemId = id;
                        t.IsDemo = 1;
                        t.IsNoGoUrl = true;
                        Html = t.CreateHtml();
                        // Before </head> go a link to Modi_Module_Css.aspx for this id and an
                        // editor style block, with a tinted container background when the page
                        // contains the sycmspage class. Before </body> goes the Module.js editor
                        // script, plus a hint dialog when no visual parameters are saved.
                        Html = fun.Replace(Html, "</head>", "<link type=\"text/css\" name=\"VelbeVioDemo\" rel=\"stylesheet\" href=\"Modi_Module_Css.aspx?ID=" + id + "\">\r\n" + "<style type=\"text/css\" id=\"TemModuleStyle\">.Container{min-height:25px;min-width:25px;"+(Html.Contains("class=\"sycmspage\"")==true?"background-color:#E8F6FD;":"")+"}</style>\r\n</head>");
                        Html = fun.Replace(Html, "</body>", "<div Id=\"ScriptViewJs\">" + "<div id=\"ViewQueryDiv\" style=\"display:none;width:0px;height:0px;\"></div>" + "<script src=\"../../js/Module.js\" type=\"text/javascript\"></script>" + "<script type=\"text/javascript\">ViewMemberListFun('"+varval+"');$(document).ready(function(){document.oncontextmenu = function() {return false;};document.onselectstart = function() {return false;};ContainersReadFun(" + id + ");});" + (setup.Length == 0 ? "Dialog.alert('您可以先设置“可视化参数”，这样就能达到更好的可视化显示效果。<br/>模板右键-->可视化编辑-->可视化参数。');" : "") + "</script></div>\r\n" + "</body>");
                        t.Dispose();
                        Response.Write(Web.UI.Html.VelbeVioHtml.SetHtml(Html));
                        Response.End();
                    }
                }
                }
            }
            }
        }
    }


    /// <summary>
    /// 模块编辑时CSS样式输出
    /// </summary>
    public class Modi_Module_Css : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The content type is set first, so even an empty response is served as CSS.
            Response.ContentType = "text/css";
            if(fun.IsSelfRefer()){
                Web.UI.Admin.Manager.Users.CheckPermission();
                string id = Base.Fun.Fetch.getpost("id");
                string tid = Base.Fun.Fetch.getpost("TemID");
                string style="";
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List cl = l.View(id);
                string path = l.ReadPath(id);
                string RealDirectory = Base.Fun.Management.RealDirectory();
                if (path.Length > 0)
                {
                    string varval = Base.IO.File.ReadFile(RealDirectory + "Template/" + path + "/VarValue.yq");
                    CmsHtml.Html t = new CmsHtml.Html();
                    if(!string.IsNullOrEmpty(varval)){
                        System.Collections.Generic.List<CmsHtml.HtmlLabel> tl2 = t.GetHtmlArrayNoReplace(varval, "varvalue", 1);
                        varval = "";
                        foreach (CmsHtml.HtmlLabel d in tl2)
                        {
                            Base.Xml.XmlHelper xh = new Base.Xml.XmlHelper("", d.LabelString);
                            varval+=xh.GetAttributeValue("velbevio", "name")+",";
                            xh.Dispose();
                        }
                    }
                    t.SetQuerystring = Base.IO.File.ReadFile(RealDirectory+"Template/"+path+ "/Parameter.yq");
                    // With TemID, e.g. "4,6", one velbevio Template tag per id is rendered under
                    // the parent path instead of the template itself, and the template's all.Css
                    // is put in front. The parent's all.Css is imported unless IsNoClassCss is
                    // "1", from the model domain URL when second domains are on, else from
                    // "/Template/".
                    if (tid.Length > 0)
                    {
                        System.Text.StringBuilder strb = new System.Text.StringBuilder();
                        string[] tid2 = tid.Split(new Char[] { ',' });
                        foreach (string tid3 in tid2)
                        {
                            strb.Append("<velbevio type=\"Template\" id=\"" + tid3 + "\"> </velbevio>\r\n");
                        }
                        t.TemContent = strb.ToString();
                        t.TemContentPath = l.ReadParentPath(id);
                        style=Base.IO.File.ReadFile(RealDirectory +"Template/"+path+ "/Style/all.Css");
                        Web.Model.Admin.System.SiteInfo modp = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        string pathvalue = "/Template/";
                        if (modp.IsOpenSecondDomain.Equals(1))
                        {
                            pathvalue = modp.ModelDomainUrl;
                        }
                        if (!cl.IsNoClassCss.Equals("1"))
                        {
                            if (Base.IO.File.isexist(RealDirectory + "Template/" + t.TemContentPath + "/Style/all.Css"))
                            {
                                style = "@import url(" + pathvalue + t.TemContentPath + "/Style/all.Css);\r\n" + style;
                            }
                        }
                        // Both placeholder forms are expanded so relative URLs in the stylesheet
                        // point at the parent folder.
                        style = style.Replace("{$Path$}", pathvalue + t.TemContentPath).Replace("[$Path$]", pathvalue + t.TemContentPath);
                    }
                    else
                    {
                        // Without TemID the template renders itself and style stays empty, so only
                        // the generated CSS is returned.
                        t.TemId = id;
                    }
                    t.IsWebCreate = false;
                    t.IsDemo = 1;
                    t.YQcssCreate="1";
                    // CreateHtml runs for its side effect: its output is discarded, and only Css()
                    // read afterwards is written.
                    t.CreateHtml();
                    Response.Write(style+t.Css());
                    t = null;
                }
                Response.End();
            }
        }
    }






    /// <summary>
    /// 编辑模板的可视化参数设置
    /// </summary>
    public class Modi_Setup : Permissions
    {
        protected string action = "";
        protected string id = "";
        protected string path = "";
        protected string Title = "";
        protected string classid = "";
        protected string artiid = "";
        protected string otherform = "";
        /// <summary>
        /// 绑定可视化参数设置
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            id = Base.Fun.Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List cl = l.View(id);
                if(cl!=null){
                    path = l.ReadPath(id);
                    if (action.Equals("save"))
                    {
                        classid = Base.Fun.Fetch.post("classid");
                        artiid = Base.Fun.Fetch.post("artiid");
                        otherform = Base.Fun.Fetch.post("otherform");
                        // The parameters are stored as a query string in Parameter.yq, with
                        // classid written as both ClassID and SpecialID and extra fields appended
                        // after trimming leading '&'. For example, classid 5, artiid 12 and
                        // otherform "&x=1" give "ClassID=5&SpecialID=5&ID=12&x=1".
                        Base.IO.File.createfile("ClassID="+classid+"&SpecialID="+classid+"&ID="+artiid+(otherform.Length>0?"&"+otherform.TrimStart(new char[]{'&'}):""), Base.Fun.Management.RealDirectory("Template/" + path + "/Parameter.yq"));
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "设置可视化参数成功。");
                        Response.End();
                    }
                    else
                    {
                        Title=cl.Title;
                        string ll = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("Template/" + path + "/Parameter.yq"));
                        if(!string.IsNullOrEmpty(ll)){
                            classid = fun.GetRequest("classid",ll);
                            artiid = fun.GetRequest("id",ll);
                            // The extra fields are read back as everything after the first '&'
                            // that follows "&ID=". For the example above the split gives "12&x=1"
                            // and otherform becomes "x=1"; when nothing follows the id, otherform
                            // stays empty.
                            string[] newll=System.Text.RegularExpressions.Regex.Split(ll,"&ID=");
                            int lgth=newll[1].IndexOf("&");
                            if(lgth!=-1){
                                otherform=newll[1].Substring(lgth+1);
                            }
                        }
                    }
                } else {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("调入出错。");
                    Response.End();
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("调入出错。");
                Response.End();
            }
        }
    }




    /// <summary>
    /// 模块编辑时，模块可视化参数显示样式
    /// </summary>
    public class Modi_shape : System.Web.UI.Page
    {
        protected string Html = "";
        protected string action = "";
        protected string id;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if(fun.IsSelfRefer()){
                Web.UI.Admin.Manager.Users.CheckPermission();
                id = Base.Fun.Fetch.getpost("id");
                action = Base.Fun.Fetch.getpost("action");
                string winview = Base.Fun.Fetch.getpost("winview");
                if (fun.pnumeric(id))
                {
                    string path = "";
                    Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List cl = l.View(id);
                    path = l.ReadPath(id);
                    string parentpath = l.ReadParentPath(id);
                    if (path.Length > 0) {
                        if (action.Equals("save")) {
                            // Saving requires a POST as judged by fun.ispost; any other method
                            // gets an error.
                            if (fun.ispost()) {
                                Html = Base.Fun.Fetch.post("html");
                                // The template's own folder becomes [$TemPath$] before the parent
                                // folder becomes [$Path$], so text matching the first is already
                                // replaced when the second replacement runs.
                                Html = Html.Replace("/Template/" + path + "/", "[$TemPath$]/");
                                Html = Html.Replace("/Template/"+parentpath+"/","[$Path$]/");
                                string sitepath=Server.UrlDecode(Base.Fun.Fetch.GetUrl());
			Html = Html.Replace(sitepath+"{$Path$}/", "[$Path$]/").Replace(sitepath+"[$Path$]/", "[$Path$]/");
                                Base.Log.Log.Add(4, "Tem_Tem_List");
                                // The HTML is written as posted, with no Relationship.Update or
                                // CSS regeneration.
                                Base.IO.File.createfile(Html, Base.Fun.Management.RealDirectory("Template/" + path + "/Index.Html"));
                                if(!winview.Equals("no")){
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "保存数据成功。");
                                }
                                Response.End();
                            } else {
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误的提交方式。");
                                Response.End();
                            }
                        } else {
                            string RealDirectory = Base.Fun.Management.RealDirectory();
                            Html = Base.IO.File.ReadFile(RealDirectory+"Template/" + path + "/Index.Html");
                            // An empty Index.Html is seeded from Template/Basic.html for display,
                            // and Basic.css is copied over this template's all.Css; the seeded
                            // HTML itself is written only by a later save.
                            if (Html.Length <= 0)
                            {
                                Html = Base.IO.File.ReadFile(RealDirectory+"Template/Basic.html");
                                Base.IO.File.createfile(Base.IO.File.ReadFile(RealDirectory+"Template/Basic.css"), RealDirectory+"Template/" + path + "/Style/all.Css");
                            }
                            string style = Base.IO.File.ReadFile(RealDirectory + "Template/" + path + "/Style/all.Css");
                            Web.Model.Admin.System.SiteInfo modp = new Web.UI.Admin.System.SiteInfo().GetInfo();
                            string pathvalue = "/Template/";
                            if (modp.IsOpenSecondDomain.Equals(1))
                            {
                                pathvalue = modp.ModelDomainUrl;
                            }
                            if (!cl.IsNoClassCss.Equals("1"))
                            {
                                if (Base.IO.File.isexist(RealDirectory + "Template/" + parentpath + "/Style/all.Css"))
                                {
                                    style = "@import url(" + pathvalue + parentpath + "/Style/all.Css);\r\n" + style;
                                }
                            }
                            // The reverse of save: both placeholder forms expand to the parent or
                            // template folder under "/Template/" or the model domain URL, and the
                            // combined styles are inlined into the head.
                            style = style.Replace("{$Path$}", pathvalue + parentpath).Replace("[$Path$]", pathvalue + parentpath);
                            Html = Html.Replace("{$Path$}", pathvalue + parentpath).Replace("[$Path$]", pathvalue + parentpath);
                            Html = Html.Replace("{$TemPath$}", pathvalue + path).Replace("[$TemPath$]", pathvalue + path);
                            Html = fun.Replace(Html, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + style + "</style>\r\n</head>");
                            // shape.js is loaded before the ready handler calls
                            // ContainersCreateFun.
                            Html = fun.Replace(Html, "</body>", "<div Id=\"ScriptViewJs\">" + "<script src=\"../../js/shape.js\" type=\"text/javascript\"></script>" + "<script type=\"text/javascript\">$(document).ready(function(){/*document.oncontextmenu = function() {return false;};document.onselectstart = function() {return false;};*/ContainersCreateFun();});</script></div>\r\n" + "</body>");
                            Response.Write(Web.UI.Html.VelbeVioHtml.SetHtml(Html));
                            Response.End();
                        }
                    }
                }
            }
        }
    }
}

/*
 * Edits the front-end script file: a request whose action is save writes the posted JsContent over
 * /js/FrontJS.js and alerts success, and any other request loads the file's current text into
 * Content for the page to show.
 */
using System;
using Base.Cache;
using Base.IO;
using Base.Fun;
using Base.Log;
using Base.Xml;
using Web.UI;
using Web.UI.Admin.WebIIS;
using Web.Model.Admin.WebIIS;
using VelbeVio.Window;


namespace VelbeVio.Admin.Sys.SiteInfo {

    public class Modi_Js : Permissions {

    protected string Content = "";
    protected string action = "";

    protected void Page_Load(object sender, System.EventArgs e) {

        action = Fetch.getpost("action");

        if (action.Equals("save")) {
            Content = Fetch.post("JsContent");
            Web.UI.File.createfile(Content, "/js/FrontJS.js");
            
            WindowsReturn.WindowsReturnAlert(true, "修改文件成功。");
        }
        else {
            Content = Base.IO.File.ReadFile(Management.RealDirectory() + "js/FrontJS.js");
        }
    }

    }

}

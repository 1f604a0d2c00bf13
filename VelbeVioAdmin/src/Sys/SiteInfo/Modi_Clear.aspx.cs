/*
 * Clears the site's caches: empties the in-memory cache, resets the root FileCache folder and the
 * FileCache folder under each path from the DoMain listing, then ends the response with an
 * array-like success string.
 */
using System;
using System.Collections.Generic;
using Base.Cache;
using Base.IO;
using Base.Fun;
using Base.Log;
using Base.Xml;
using Web.UI;
using Web.UI.Admin.WebIIS;
using Web.Model.Admin.WebIIS;
using VelbeVio.Window;
using Dir = Base.IO.Dir;


namespace VelbeVio.Admin.Sys.SiteInfo {

    public class Modi_Clear : Permissions {

    protected void Page_Load(object sender, System.EventArgs e) {

        Base.Cache.Cache.RemoveAllCache();

        Dir.DelDir(Management.RealDirectory("/FileCache/"));
        // Recreating right after deleting leaves the folder present but empty.
        Dir.CheckDir(Management.RealDirectory("/FileCache/"));

        List<Web.Model.Admin.WebIIS.DoMain> list = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
        foreach (Web.Model.Admin.WebIIS.DoMain info in list) {
            Dir.DelDir(Management.RealDirectory("/" + info.Path + "/FileCache/"));
            Dir.CheckDir(Management.RealDirectory("/" + info.Path + "/FileCache/"));
        }

        Response.Write("['1','缓存清除成功。']");
        Response.End();
    }

    }

}

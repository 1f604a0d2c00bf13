/*
 * Writes the JavaScript that ReadJavascript builds from a plugin path, a name list and a password.
 * Nothing is written unless both the name list and the path are non-empty, and the response then
 * ends.
 */
using System;

using Base.Fun;
using Base.IO;
using Base.Page;

using Web.UI.Admin.Plus;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_Insert : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string Name=Fetch.getpost("namelist");
            string Pass = Fetch.getpost("namepass");
			string Path=Fetch.getpost("Path");
			if(Name.Length>0 && Path.Length>0)
			{
                Response.Write(Web.UI.Admin.Plus.Management.ReadJavascript(Path, Name, Pass));
			}
			Response.End();
		}
    }
}

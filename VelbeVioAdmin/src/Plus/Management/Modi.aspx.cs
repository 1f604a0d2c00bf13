/*
 * Edits a plugin stylesheet at RealDirectory + "Plus/" + Path + "/Css/" + Dir + "/Style.css"; for
 * example, Path Vote and Dir Blue give …Plus/Vote/Css/Blue/Style.css. Only an existing file is
 * touched. Action save overwrites it with the posted FileContent and ends the request; otherwise
 * its text goes into FileContent for the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base;
using Base.Fun;
namespace VelbeVio.Admin.Plus.Management
{
	public partial class Modi : Web.UI.Permissions
	{
		protected string FileContent="";
		protected string Path="";
		protected string Dir="";
		protected void Page_Load(object sender, EventArgs e)
		{
			Path = Fetch.getpost("Path");
			Dir = Fetch.getpost("Dir");
			// Both parts must be non-empty and free of "..", or the request ends with an empty
			// response.
			if (Path.Length > 0 && Dir.Length > 0 && !Path.Contains("..") && !Dir.Contains(".."))
			{
				string RealDirectory = Base.Fun.Management.RealDirectory();
				string File = RealDirectory + "Plus/" + Path + "/Css/" + Dir + "/Style.css";
				if (Base.IO.File.isexist(File))
				{
					string Action = Fetch.getpost("action");
					if (Action.Equals("save"))
					{
						FileContent = Fetch.getpost("FileContent");
						Base.IO.File.createfile(FileContent, File);
						WindowsReturn.WindowsReturnAlert(true, "成功：文件内容修改成功。");
						Response.End();
					}
					FileContent = Base.IO.File.ReadFile(File);
				}
				else
				{
					WindowsReturn.WindowsReturnAlert("错误：文件不存在。");
					Response.End();
				}
			}
			else
			{
				Response.End();
			}
		}
	}
}

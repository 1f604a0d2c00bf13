/*
 * Returns a plugin's Help/JsFile.htm template with its placeholders filled. [CSS] becomes one
 * option for each subfolder of the plugin's Css folder, labelled from that folder's Name.txt when
 * present and with the folder name otherwise. [CSSBUTTON] becomes an edit button that opens
 * Modi.aspx for the selected CssStyle value. Nothing is written if the path is empty or the
 * template is missing.
 */
using System;

using Base.IO;
using Base.Fun;
using Base.Page;

using Web.UI.Admin.Manager;

using System.Text;

namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_Read : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string Path=Fetch.getpost("Path");
				if(Path.Length>0)
				{
					// The template is read under GetDirectory, while the style folders are listed
					// under RealDirectory, so the two roots can differ.
					string CurrPath=Base.Fun.Management.GetDirectory();
					string UpPath=Base.Fun.Management.RealDirectory();
					if(File.isexist(CurrPath+"Plus/"+Path+"/Help/JsFile.htm"))
					{
						string Readfile=File.ReadFile(CurrPath+"Plus/"+Path+"/Help/JsFile.htm");


						StringBuilder str=new StringBuilder();

						if(Readfile.Contains("[CSS]"))
						{
                            System.Collections.Generic.List<string> tDir = Dir.ReadDir(UpPath + "Plus/" + Path + "/Css");
							foreach(string thisDir in tDir) 
							{
                                if (File.isexist(UpPath + "Plus/" + Path + "/Css/" + thisDir + "/Name.txt"))
								{
                                    str.Append("<option value=\"" + thisDir + "\">" + File.ReadFile(UpPath + "Plus/" + Path + "/Css/" + thisDir + "/Name.txt") + "</option>");
								}
								else
								{
									str.Append("<option value=\""+thisDir+"\">"+thisDir+"</option>");
								}
							}
							
							Readfile=Readfile.Replace("[CSS]",str.ToString());
						}
						if(Readfile.Contains("[CSSBUTTON]"))
						{

							Readfile=Readfile.Replace("[CSSBUTTON]","<span style=\"float:right;\"><input type=\"button\" icon=\"icon-edit\" onclick=\"CreateWindow('Plus/Management/Modi.aspx?Path=" + Server.UrlEncode(Path) + "&Dir='+$('select[name=CssStyle]').val(), '修改样式内容', 'Plus/Management/Modi.aspx?action=save', '600', '400', 'FileContentModi');\" value=\"修改\" /></span>");
							
						}


						
						Response.Write(Readfile);
					}
				}
			Response.End();
		}
    }
}

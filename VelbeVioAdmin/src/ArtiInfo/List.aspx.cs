/*
 * Prepares the list page by copying request parameters into protected fields that the markup
 * reads. When FieldType is empty it stops with a parameter-error alert instead.
 */
using System;
using System.Web;
using VelbeVio.Window;

using Base.Fun;

namespace VelbeVio.Admin.ArtiInfo
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string Type = "", ClassID = "", FieldType = "", ClassName = "";
        protected string action = "", ObjName = "", View = "";
        protected string idName = "";
        /// <summary>
        /// The page number starts at "1" and is not read from the request here.
        /// </summary>
        protected string page = "1";

        protected void Page_Load(object sender, EventArgs e)
        {            
            action    = Fetch.getpost("action");
            FieldType = Fetch.getpost("FieldType");          
            Type      = Fetch.getpost("Type");
            ClassID   = Fetch.getpost("ClassID");
            idName    = Fetch.getpost("idName");

            ClassName = Fetch.getpost("ClassName");
                       
            ObjName   = Fetch.getpost("ObjName");
            // Only View goes through fun.IsZero; every other field keeps the raw fetched value.
            View      = fun.IsZero(Fetch.getpost("View"));
           

            if (FieldType.Length == 0)
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                this.Response.End();
            }
        }
    }
}

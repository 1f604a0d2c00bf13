/*
 * Reads the lower-cased Type and the ClassID from the request into fields that the page markup
 * uses.
 */
namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using System;
    using Web.UI;

    public partial class Operate_Create : Permissions
    {
        protected string Type = "";
        protected string ClassID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Type = Fetch.getpost("Type").ToLower();
            ClassID = Fetch.getpost("ClassID");
        }
    }
}

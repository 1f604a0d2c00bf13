/*
 * Page_Load is empty, so the page adds no logic of its own beyond Permissions.
 */
using System;

namespace VelbeVio.Admin.CkFinder
{
    using Web.UI;

    public partial class ckfinder : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}

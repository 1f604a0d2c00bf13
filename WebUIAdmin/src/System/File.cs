namespace Web.UI.Admin.System
{
    /// <summary>
    /// 系统设置中使用的网站文件（同 Web.UI.File）
    /// </summary>
    public class File : Web.UI.File
    {
    }
}

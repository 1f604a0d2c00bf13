namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 用户组(只有别名引用它；用户的分组见Department)
    /// </summary>
    public class UserGroup
    {
    }
}

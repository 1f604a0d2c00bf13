/*
 * Passes a root directory to the data layer's DeleteLike, which removes the user-directory records
 * kept for it.
 */
namespace Web.UI.Admin.System
{
    /// <summary>
    /// 用户建立的目录
    /// </summary>
    public class User_CreateDir
    {
        /// <summary>
        /// 删除某根目录下所有用户目录记录
        /// </summary>
        public static void UserDeleteLikeRootDir(string RootDir)
        {
            new Web.DAL.Admin.System.User_CreateDir().DeleteLike(RootDir);
        }
    }
}

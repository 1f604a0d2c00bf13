/*
 * Static pass-throughs exposing the Base.Fun self-referrer and POST checks to pages.
 */
namespace Web.UI.BasePage
{
    /// <summary>
    /// 请求检查
    /// </summary>
    public class RequestChecks
    {
        public static bool IsSelfRefer()
        {
            return Base.Fun.fun.IsSelfRefer();
        }

        public static bool ispost()
        {
            return Base.Fun.fun.ispost();
        }
    }
}

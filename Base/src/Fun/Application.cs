using System.Collections.Concurrent;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 应用程序级变量（无 HttpContext 时存在进程内）
    /// </summary>
    public class Application
    {
        private static readonly ConcurrentDictionary<string, string> Local = new ConcurrentDictionary<string, string>();

        public static string GetApplication(string name)
        {
            HttpContext c = HttpContext.Current;
            if (c != null && c.Application != null)
            {
                object o = c.Application[name];
                return o == null ? "" : o.ToString();
            }
            string v;
            return Local.TryGetValue(name, out v) ? v : "";
        }

        public static void AddApplication(string name, string value)
        {
            HttpContext c = HttpContext.Current;
            if (c != null && c.Application != null)
            {
                c.Application.Lock();
                c.Application[name] = value;
                c.Application.UnLock();
            }
            else
            {
                Local[name] = value;
            }
        }
    }
}

using System.Reflection;
using System.Threading;
using System.Web.Configuration;

namespace Base.Xml
{
    /// <summary>
    /// Mono unloads the application as soon as web.config changes and so aborts the request that wrote it.
    /// Hold() before the write keeps the application running; Reload() after it makes it read the new file
    /// and lets Mono watch web.config again a few seconds later. Under IIS (no such members) both do nothing.
    /// </summary>
    public static class ConfigWrite
    {
        private const BindingFlags Flags = BindingFlags.Static | BindingFlags.NonPublic;
        private static Timer release;

        public static void Hold()
        {
            if (release != null) release.Dispose();
            Suppress(true);
        }

        public static void Reload()
        {
            foreach (string name in new string[] { "configurations", "sectionCache" })
            {
                FieldInfo f = typeof(WebConfigurationManager).GetField(name, Flags);
                object cache = f == null ? null : f.GetValue(null);
                if (cache != null)
                {
                    cache.GetType().GetMethod("Clear", new System.Type[0]).Invoke(cache, null);
                }
            }
            release = new Timer(s => Suppress(false), null, 3000, Timeout.Infinite);
        }

        private static void Suppress(bool value)
        {
            MethodInfo m = typeof(WebConfigurationManager).GetMethod("SuppressAppReload", Flags);
            if (m != null)
            {
                m.Invoke(null, new object[] { value });
            }
        }
    }
}

using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The database tests run as one collection. Before the first of them, the test assembly's folder is made the
    /// web application's folder, with a Web.config holding the test configuration and the free key: under Mono the
    /// first use of System.Web switches all configuration reading to that file.
    /// </summary>
    [CollectionDefinition("velbevio_test")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    public class SiteFixture
    {
        public SiteFixture()
        {
            string assembly = new Uri(typeof(SiteFixture).Assembly.CodeBase).LocalPath;
            string dir = Path.GetDirectoryName(assembly) + "/";
            string config = File.ReadAllText(assembly + ".config");
            File.WriteAllText(dir + "Web.config", config.Replace("<connectionStrings>", "<appSettings><add key=\"VelbeVio_RunKey\" value=\"Free Version\" /><add key=\"VendorServer\" value=\"http://127.0.0.1:8071/\" /></appSettings><connectionStrings>"));
            AppDomain.CurrentDomain.SetData(".appPath", dir);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".hostingVirtualPath", "/");
            AppDomain.CurrentDomain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        }
    }
}

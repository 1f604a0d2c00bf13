/*
 * Integration tests that run the Base library against the MySQL database of the velbevio_test
 * collection, plus file checks of zipping, text images and the run key. The database tests write
 * SQL with square-bracket names and @ parameters. They assert that Database runs such SQL on
 * MySQL, returns new IDs and row counts, reports errors through ErrMessage, and either keeps or
 * discards transactional work on Dispose. The key test runs Key.ContinuePage in separate
 * application domains, each with its own configuration file.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using Base.Conn;
using Base.DataBase;
using Base.PassKey;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base：MySQL 上的 Database（方括号名与 @参数、事务）、Difference、ZipClass、Key
    /// </summary>
    [Collection("velbevio_test")]
    public class BaseTests
    {
        [Fact]
        public void DatabaseRunsBracketSqlWithParametersOnMySql()
        {
            using (Database db = new Database())
            {
                Assert.Equal(Difference.DataBaseType.MySql, db.GetSQL());
                db.ExeSql("drop table if exists [bt_Users]");
                Assert.True(db.ExeSql("create table [bt_Users] ([ID] int not null auto_increment primary key, [UserName] varchar(50), [Age] int)"), db.ErrMessage);
                // The value mixes a quote, brackets and "@Age" so that any rewriting of names or
                // parameters that touched values would show. The first insert into the fresh table
                // gets ID 1.
                Assert.Equal("1", db.GetNewID("insert into [bt_Users]([UserName],[Age]) values (@UserName,@Age)", db.CreateParameter("@UserName", "O'Neil [x] @Age"), db.CreateParameter("@Age", 30, DbType.Int32)).ToString());
                Assert.Equal("2", db.GetNewID("insert into [bt_Users]([UserName],[Age]) values (@UserName,@Age)", db.CreateParameter("@UserName", "b"), db.CreateParameter("@Age", 40, DbType.Int32)).ToString());
                // Both rows have Age above 0, so 2 rows change, and the ages become 31 and 41.
                Assert.Equal(2, db.GetRowCount("update [bt_Users] set [Age]=[Age]+1 where [Age]>@Age", db.CreateParameter("@Age", 0, DbType.Int32)));
                // The '[x]' sits inside a string literal, so the row is found only if bracket
                // names are rewritten outside literals alone.
                DataTable dt = db.GetData("select [UserName],[Age] from [bt_Users] where [ID]=@ID and [UserName] like '%[x]%'", db.CreateParameter("@ID", 1, DbType.Int32));
                Assert.Equal("O'Neil [x] @Age", dt.Rows[0]["UserName"]);
                Assert.Equal(31, Convert.ToInt32(dt.Rows[0]["Age"]));
                // 读取器在内存中，读的同时可在同一连接上查询
                IDataReader dr = db.GetDr("select [ID] from [bt_Users] order by [ID]");
                int n = 0;
                while (dr.Read())
                    n += Convert.ToInt32(db.GetValue("select [Age] from [bt_Users] where [ID]=@ID", db.CreateParameter("@ID", dr[0])));
                dr.Close();
                // 31 + 41 = 72, so each inner query returned the age of the row the reader was on.
                Assert.Equal(72, n);
                // 出错的语句：ErrMessage 有原因，结果为空
                Assert.Equal(0, db.GetData("select [Nope] from [bt_Users]").Rows.Count);
                Assert.Contains("Nope", db.ErrMessage);
            }
        }

        [Fact]
        public void DatabaseTransactionCommitsOrRollsBack()
        {
            using (Database db = new Database())
                Assert.True(db.ExeSql("drop table if exists [bt_Tx]; create table [bt_Tx] ([ID] int not null auto_increment primary key, [Name] varchar(20)) ENGINE=InnoDB"), db.ErrMessage);
            Database tx = new Database(true);
            Assert.True(tx.ExeSql("insert into [bt_Tx]([Name]) values (@Name)", tx.CreateParameter("@Name", "gone")));
            // The insert into a column that does not exist fails, and the test expects Dispose
            // afterwards to discard the earlier "gone" row too, leaving a count of 0.
            Assert.False(tx.ExeSql("insert into [bt_Tx]([Missing]) values (1)"));
            tx.Dispose();
            using (Database db = new Database())
                Assert.Equal("0", db.GetValue("select count(*) from [bt_Tx]").ToString());
            // Without a failing statement, Dispose is expected to keep the row.
            tx = new Database(true);
            Assert.True(tx.ExeSql("insert into [bt_Tx]([Name]) values (@Name)", tx.CreateParameter("@Name", "kept")));
            tx.Dispose();
            using (Database db = new Database())
                Assert.Equal("kept", db.GetValue("select [Name] from [bt_Tx]").ToString());
        }

        [Fact]
        public void DifferencePicksMySqlSql()
        {
            Assert.Equal(Difference.DataBaseType.MySql, Difference.GetDataBaseType("VelbeVio"));
            // The test expects top 5 to become limit 5 at the end of the statement, and select to
            // become Select.
            Assert.Equal("Select [ID] from [t] limit 5", Difference.SelectTop("VelbeVio", "select top 5 [ID] from [t]"));
            Assert.Equal("", Difference.BigN("VelbeVio"));
            string diff = Difference.Time_GetDatediff("VelbeVio", Difference.Time_DateDiffParameter.dd, "'2024-01-01'", "'2024-01-03'");
            Assert.Equal("TIMESTAMPDIFF(DAY,'2024-01-01','2024-01-03')", diff);
            using (Database db = new Database())
            {
                // The two dates are 2 days apart.
                Assert.Equal("2", db.GetValue("select " + diff).ToString());
                // The number 7 is turned into a string expression and joined after 'a' and 'b'.
                Assert.Equal("ab7", db.GetValue("select " + Difference.SplitJointString("VelbeVio", "'a'", "'b'", Difference.ToString("VelbeVio", "7"))).ToString());
            }
        }

        [Fact]
        public void ZipClassZipsAndUnzipsAFolder()
        {
            // A unique folder under the temp path keeps runs from clashing.
            string root = Path.Combine(Path.GetTempPath(), "bt_zip_" + Guid.NewGuid().ToString("N"));
            string site = Path.Combine(root, "site");
            Directory.CreateDirectory(Path.Combine(site, "sub"));
            File.WriteAllText(Path.Combine(site, "a.txt"), "AAA");
            File.WriteAllText(Path.Combine(site, "sub", "b.txt"), "BBB");
            string zip = Path.Combine(root, "site.zip");
            Assert.True(new Base.IO.ZipClass().Compress(site, zip, true));
            Assert.False(new Base.IO.ZipClass().Compress(site, zip, true)); //已有的压缩文件不覆盖
            Assert.True(new Base.IO.ZipClass().UnZipFile(zip, Path.Combine(root, "out")));
            // The archive is expected to keep the folder name site as its top level.
            Assert.Equal("AAA", File.ReadAllText(Path.Combine(root, "out", "site", "a.txt")));
            Assert.Equal("BBB", File.ReadAllText(Path.Combine(root, "out", "site", "sub", "b.txt")));
            Base.IO.ZipClass missing = new Base.IO.ZipClass();
            // A missing archive gives false and a non-empty ErrMessage.
            Assert.False(missing.UnZipFile(Path.Combine(root, "none.zip"), Path.Combine(root, "out2")));
            Assert.NotEqual("", missing.ErrMessage);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// 文字图片：宽高为0(自动)时没有背景图按文字大小，有背景图按背景图的大小
        /// </summary>
        [Fact]
        public void TextMarkOnBackgroundKeepsTheBackgroundSize()
        {
            string bg = Path.GetTempFileName() + ".png", result = Path.GetTempFileName() + ".png";
            using (System.Drawing.Bitmap map = new System.Drawing.Bitmap(120, 80))
            {
                map.Save(bg, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Width and Height are left at 0, so the result should take the 120x80 size of the
            // background.
            Assert.True(new Base.Fun.TextToMark { BackgroundImage = bg, Text = "A", ResultImage = result, SaveExt = "png" }.Create());
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(result))
            {
                Assert.Equal(new System.Drawing.Size(120, 80), image.Size);
            }
            File.Delete(bg);
            File.Delete(result);
        }

        [Fact]
        public void KeyContinuesOnlyForFreeVersion()
        {
            // Only "Free Version" is expected to let pages continue. An empty key, a serial-shaped
            // key and a long encoded-looking string all stop them.
            Assert.True(ContinuePage("Free Version"));
            Assert.False(ContinuePage(""));
            Assert.False(ContinuePage("ABCD-1234-EFGH-5678"));
            Assert.False(ContinuePage("Q2hlYXAgbWFkZS11cCBrZXkgdGhhdCBpcyBsb25nZXI="));
        }

        //Key 读 appSettings 的 VelbeVio_RunKey：在以只含该设置的配置文件运行的新应用程序域中调用 ContinuePage
        private static bool ContinuePage(string key)
        {
            string config = Path.GetTempFileName();
            // SecurityElement.Escape keeps quotes and angle brackets in the key from breaking the
            // XML.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"VelbeVio_RunKey\" value=\"" + SecurityElement.Escape(key) + "\" /></appSettings></configuration>");
            // ConfigurationManager reads appSettings once per domain, so each key needs a fresh
            // domain. ApplicationBase is the test assembly's folder so the domain can load Base.
            AppDomain domain = AppDomain.CreateDomain("key", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(new Uri(typeof(BaseTests).Assembly.CodeBase).LocalPath), ConfigurationFile = config });
            try
            {
                // DoCallBack cannot return a value, so the result comes back through the domain
                // data slot that RunContinuePage fills.
                domain.DoCallBack(RunContinuePage);
                return (bool)domain.GetData("ContinuePage");
            }
            finally
            {
                // The domain is unloaded and the temp config is deleted even when the call throws.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void RunContinuePage()
        {
            AppDomain.CurrentDomain.SetData("ContinuePage", Key.ContinuePage());
        }
    }
}

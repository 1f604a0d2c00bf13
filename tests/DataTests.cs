/*
 * Builds the whole schema from the install table XML files, loads the install seed values, then
 * inserts and reads back site info, a parent and child category, a special and a role through the
 * business-layer classes. The velbevio_test collection keeps it from running in parallel with the
 * other database test classes.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 安装表定义(Install/SQL/Table)建全部表，载入初始数据(Install/SQL/Value)，再经数据层写读栏目、专题、角色与站点信息
    /// </summary>
    [Collection("velbevio_test")]
    public class DataTests
    {
        [Fact]
        public void InstallSchemaAndSeedThenWriteAndRead()
        {
            string sql = Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web", "Install", "SQL");
            string[] tables = Directory.GetFiles(Path.Combine(sql, "Table"), "*.xml");
            // The count check catches a wrong install path, since an empty folder would let the
            // loop pass with nothing checked.
            Assert.True(tables.Length > 50);
            using (Database db = new Database())
            {
                foreach (string xml in tables)
                {
                    string name = Path.GetFileNameWithoutExtension(xml);
                    // Dropping each table first means XmlToDataBase builds it from its XML
                    // definition. The information_schema query then confirms that the table exists
                    // in the current database.
                    db.ExeSql("DROP TABLE IF EXISTS `" + name + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(xml)), name);
                    Assert.Equal(1, Convert.ToInt32(db.GetValue("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema=DATABASE() AND table_name='" + name + "'")));
                }
                // Seed files are loaded only after every table exists, because their rows go into
                // those tables.
                foreach (string xml in Directory.GetFiles(Path.Combine(sql, "Value"), "*.xml"))
                {
                    Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(xml));
                }
                // The seed must give exactly one WebSiteInfo row, and the site-info reads below
                // rely on it.
                Assert.Equal(1, Convert.ToInt32(db.GetValue("SELECT COUNT(*) FROM WebSiteInfo")));
            }

            // 站点信息：唯一的一行
            System.Data.DataTable site = new Web.BLL.Admin.System.SiteInfo().Read_DataTable("[CacheName],[PageSize]");
            Assert.Equal(1, site.Rows.Count);
            Assert.Equal("WebSite", site.Rows[0]["CacheName"].ToString());
            Assert.Equal("20", site.Rows[0]["PageSize"].ToString());

            // 栏目：上级与下级，读回下级的父路径
            Web.BLL.Admin.Category category = new Web.BLL.Admin.Category();
            Web.Model.Admin.Category parent = new Web.Model.Admin.Category { ClassName = "数据测试", ParentPath = "0" };
            // Insert takes the model by ref, and parent.ClassId is read after the call to build
            // the child. For example, id 12 gives ParentId 12 and ParentPath "0,12".
            category.Insert(ref parent, new List<DbParameter>(), "", "");
            Web.Model.Admin.Category child = new Web.Model.Admin.Category { ClassName = "数据测试子栏目", ParentId = parent.ClassId, Depth = "1", ParentPath = "0," + parent.ClassId };
            category.Insert(ref child, new List<DbParameter>(), "", "");
            Web.Model.Admin.Category read = category.Read(child.ClassId);
            Assert.Equal("数据测试子栏目", read.ClassName);
            Assert.Equal("0," + parent.ClassId, read.ParentPath);
            // ReadAllBasic is checked separately from Read, so both read paths must return the
            // child's parent.
            Assert.Equal(parent.ClassId, category.ReadAllBasic(child.ClassId).ParentId);

            // 专题
            Web.BLL.Admin.Special special = new Web.BLL.Admin.Special();
            // This Insert returns the saved model, and its SpecialId is the key used for both
            // reads below.
            Web.Model.Admin.Special sp = special.Insert(new Web.Model.Admin.Special { SpecialName = "数据测试专题", ParentPath = "0" }, new List<DbParameter>(), "", "", true);
            Assert.True(Base.Fun.fun.pnumeric(sp.SpecialId));
            Assert.Equal("数据测试专题", special.Read(sp.SpecialId).SpecialName);
            Assert.Equal("数据测试专题", special.ReadAllBasic(sp.SpecialId).SpecialName);

            // 角色
            Web.BLL.Admin.Manager.Roles roles = new Web.BLL.Admin.Manager.Roles();
            // Roles.Insert also returns the saved model, and View reads the role back by that Id.
            Web.Model.Admin.Manager.Roles role = roles.Insert(new Web.Model.Admin.Manager.Roles { RoleName = "数据测试角色", RoleDescription = "说明" });
            Assert.True(Base.Fun.fun.pnumeric(role.Id));
            Assert.Equal("说明", roles.View(role.Id).RoleDescription);
        }
    }
}

/*
 * Runs the content jobs through admin page classes in process: categories, specials, category and
 * model documents, and info options. Results are checked with direct SQL. Data is the class
 * fixture shared with other test classes. It creates the admin tables and restores the test data
 * once. RestoreTestData unzips the backup shipped with the installer, restores every table outside
 * the keep list and disposes each model's cached fields. Tests log in as admin through UiTests and
 * post forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// [content]的作业(6 栏目、7 专题、8 栏目内容、9 按模型的内容、10 附加信息选项)：经页面类在进程内运行。
    /// 本类的测试之前(Data)建好管理表与管理员admin(UiTests.CreateTables)，再由安装程序的测试数据还原内容表与数据(Web.UI.Admin.System.DataBase.Restore，与安装程序一样)
    /// </summary>
    [Collection("velbevio_test")]
    public class ContentJobTests : IClassFixture<ContentJobTests.Data>
    {
        /// <summary>
        /// Folder of the test assembly with a trailing slash; the backup is extracted and restored
        /// relative to it.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(ContentJobTests).Assembly.CodeBase).LocalPath) + "/";

        /// <summary>测试数据还原时不动的表：UiTests.CreateTables 建的管理员、角色、菜单与网站设置表</summary>
        internal const string AdminTables = "Manager_Users,Manager_Roles,Manager_FilePermissions,Manager_MenuClass,Manager_MenuFiles,WebSiteInfo";

        /// <summary>内容作业的数据：管理表与管理员，还原的测试数据(ModelsJobTests、CategoryPlanJobTests 也用它)</summary>
        public class Data
        {
            /// <summary>
            /// Order matters: the tables and the admin user come first, then the restore, which
            /// leaves those tables alone.
            /// </summary>
            public Data()
            {
                UiTests.CreateTables();
                RestoreTestData(AdminTables);
            }
        }

        /// <summary>
        /// 安装程序的测试数据：解出备份，还原 keep 以外的表
        /// </summary>
        internal static void RestoreTestData(string keep)
        {
            // The old extracted folder is removed so exactly one backup zip is found after
            // unzipping.
            if (Directory.Exists(AppDir + "DbBack")) Directory.Delete(AppDir + "DbBack", true);
            Assert.True(new Base.IO.ZipClass().UnZipFile(Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web", "Install", "TestData", "VelbeVio_Test.zip"), AppDir));
            string[] backup = Directory.GetFiles(AppDir + "DbBack", "*.zip");
            Assert.Single(backup);
            // Restore gets the database name, two empty strings, the backup path relative to the
            // site root, the site root and the keep list; tables named in keep are not touched.
            Assert.True(Web.UI.Admin.System.DataBase.Restore("VelbeVio", "", "", "/DbBack/" + Path.GetFileName(backup[0]), AppDir, keep));
            // 模型字段的文件缓存按还原的表重写(同安装程序的 RestoreVelbeVio)，不留上次运行加的字段
            using (Database db = new Database())
            {
                foreach (System.Data.DataRow dr in db.GetData("SELECT ModelID FROM Content_Model").Rows)
                {
                    Web.UI.Admin.Content.Model_Field.Dispose(dr[0].ToString());
                }
            }
        }

        /// <summary>
        /// One scalar query on its own connection, returned as text; null or DBNull yields an empty
        /// string.
        /// </summary>
        private static string Value(string sql)
        {
            using (Database db = new Database())
            {
                return Convert.ToString(db.GetValue(sql));
            }
        }

        /// <summary>
        /// Fresh request and admin login; Login returns empty text on success.
        /// </summary>
        private static void AdminLogin()
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
        }

        /// <summary>
        /// 还原数据库后不读旧缓存：还原前读入缓存的模型名单里模型1改了名，还原后读到备份里的名字“新闻”
        /// </summary>
        [Fact]
        public void RestoredModelsAreReadWithoutStaleCache()
        {
            UiTests.NewRequest("/Default.aspx");
            using (Database db = new Database())
            {
                // The rename is written straight to the table and all caches are cleared, so
                // ViewJavaScript caches the stale name.
                db.ExeSql("UPDATE Content_Model SET ModelName='stale' WHERE ModelID=1");
            }
            Base.Cache.Cache.RemoveAllCache();
            Assert.Contains("ModelID_1:'stale'", Web.UI.Admin.Content.Model.ViewJavaScript());
            RestoreTestData(AdminTables);
            // After the restore the backup's name must appear, which shows the restore did not
            // serve the stale cached list.
            Assert.Contains("ModelID_1:'新闻'", Web.UI.Admin.Content.Model.ViewJavaScript());
        }

        /// <summary>
        /// 两个末级栏目合并，源栏目的内容移到目标栏目，源栏目删除，回答合并成功(而不是读已删除的源栏目出错)
        /// </summary>
        [Fact]
        public void CategoryMergeMovesTheContentAndAnswers()
        {
            AdminLogin();
            using (Database db = new Database())
            {
                // A document in category 4 gives the merge something to move.
                db.ExeSql("INSERT INTO VelbeVio_News (Title, ClassID, IsDel, StatusValue, IsAudit) VALUES ('merge source doc', 4, 0, 0, 1)");
            }
            // Merges source 4 into target 3. The reply contains #node-1-3, the source row is gone,
            // and the document's ClassID becomes 3.
            string text = UiTests.Post(new VelbeVio.Admin.Category.Modi_Merge(), "/Category/Modi_Merge.aspx", "action=save&YClassid=4&MClassid=3");
            Assert.StartsWith("['1','栏目合并成功。']", text);
            Assert.Contains("#node-1-3", text);
            Assert.Equal("0", Value("SELECT COUNT(*) FROM Category WHERE ClassID=4"));
            Assert.Equal("3", Value("SELECT ClassID FROM VelbeVio_News WHERE Title='merge source doc'"));
            // Merging a category into itself is refused with a '0' reply.
            Assert.StartsWith("['0'", UiTests.Post(new VelbeVio.Admin.Category.Modi_Merge(), "/Category/Modi_Merge.aspx", "action=save&YClassid=3&MClassid=3"));
        }

        /// <summary>
        /// 带下级的栏目移到它的上级的上级(根)：排序仍是树的先序(移出的栏目排在原上级的其余子栏目之后)，根下栏目的内部排序各不相同、最大内部排序是最后一个
        /// </summary>
        [Fact]
        public void CategoryMoveUnderAnAncestorKeepsTheOrder()
        {
            AdminLogin();
            // Restored first so categories 1 to 4 start in the backup's tree, and again in finally
            // so later tests do not see the moved tree.
            RestoreTestData(AdminTables);
            try
            {
                // Category 1 is moved under 3, then 3 (now holding 1) is moved to the root.
                // OrderID then lists 2,4,3,1, and the root rows' InsideOrderID:InsideMaxOrderID
                // pairs read 0:1 and 1:1.
                Assert.StartsWith("['1','移动栏目成功。']", UiTests.Post(new VelbeVio.Admin.Category.Operate_Move(), "/Category/Operate_Move.aspx", "action=save&ClassId=1&Moveid=3"));
                Assert.StartsWith("['1','移动栏目成功。']", UiTests.Post(new VelbeVio.Admin.Category.Operate_Move(), "/Category/Operate_Move.aspx", "action=save&ClassId=3&Moveid=0"));
                Assert.Equal("2,4,3,1", Value("SELECT GROUP_CONCAT(ClassID ORDER BY OrderID) FROM Category"));
                Assert.Equal("0:1,1:1", Value("SELECT GROUP_CONCAT(CONCAT(InsideOrderID, ':', InsideMaxOrderID) ORDER BY OrderID) FROM Category WHERE ParentID=0"));
            }
            finally
            {
                RestoreTestData(AdminTables);
            }
        }

        /// <summary>
        /// 修改栏目的表单交回它读出的模板组/模板与显示设置，只改名称和内容：模板绑定与地址不变，内容与显示名称照改
        /// </summary>
        [Fact]
        public void CategoryModifyKeepsItsTemplateBindings()
        {
            AdminLogin();
            using (Database db = new Database())
            {
                // Same upload-size setup and SiteInfo cache clear as the schedule test.
                db.ExeSql("UPDATE WebSiteInfo SET UpFileSize='2097152' WHERE UpFileSize IS NULL OR UpFileSize=''");
            }
            typeof(Web.UI.Admin.System.SiteInfo).GetMethod("ClearCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            // Template and URL columns are joined before the save so they can be compared
            // afterwards.
            string before = Value("SELECT CONCAT(Index_Tem, List_Tem, Content_Tem, Content_Url) FROM Category WHERE ClassID=1");
            VelbeVio.Admin.Category.Modi view = new VelbeVio.Admin.Category.Modi();
            // Opening without action=save returns empty output and fills the private fields that
            // field reads.
            Assert.Equal("", UiTests.Post(view, "/Category/Modi.aspx", "ClassId=1&Type=0"));
            Func<string, string> field = n => (string)typeof(VelbeVio.Admin.Category.Modi).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
            // The form renames the category, sets its content and a display name through
            // Category_FieldName_-1, and hands back the loaded template and URL values unchanged.
            string form = "ClassId=1&Type=0&ClassName=job6+renamed&Content0=job6+text&IsNavi=1&Category_FieldName_-1=job6+name"
                + "&Index_Tem_Classid=" + field("index_tem_class") + "&Index_Tem_Listid=" + field("index_tem_list")
                + "&List_Tem_Classid=" + field("list_tem_class") + "&List_Tem_Listid=" + field("list_tem_list")
                + "&Content_Tem_Classid=" + field("content_tem_class") + "&Content_Tem_Listid=" + field("content_tem_list")
                + "&ClassUrl=" + Uri.EscapeDataString(field("classurl")) + "&ListUrl=" + Uri.EscapeDataString(field("listurl")) + "&Content_Url=" + Uri.EscapeDataString(field("content_url"));
            Assert.Contains("栏目修改成功", UiTests.Post(new VelbeVio.Admin.Category.Modi(), "/Category/Modi.aspx", "action=save&" + form));
            Assert.Equal(before, Value("SELECT CONCAT(Index_Tem, List_Tem, Content_Tem, Content_Url) FROM Category WHERE ClassID=1"));
            Assert.Equal("job6 renamed|job6 text", Value("SELECT CONCAT(ClassName, '|', Content) FROM Category WHERE ClassID=1"));
            view = new VelbeVio.Admin.Category.Modi();
            UiTests.Post(view, "/Category/Modi.aspx", "ClassId=1&Type=0");
            // On reopening, the name posted as Category_FieldName_-1 is found in the private field
            // Category_FieldName_1.
            Assert.Equal("job6 name", field("Category_FieldName_1"));
        }

        /// <summary>
        /// 快速添加的文本框交来 CRLF 分行，每行存为一个栏目，名称不带回车，“-”行在上一行之下
        /// </summary>
        [Fact]
        public void CategoryFastAddStoresEachLineWithoutCarriageReturn()
        {
            AdminLogin();
            // The names are sent as CRLF-separated lines; the leading '-' puts job6 A1 under job6
            // A, checked through its ParentID.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Category.Add_Fast(), "/Category/Add_Fast.aspx", "action=save&modelID=1&CategoryName=" + Uri.EscapeDataString("job6 A\r\n-job6 A1\r\njob6 B")));
            Assert.Equal("3", Value("SELECT COUNT(*) FROM Category WHERE ClassName IN ('job6 A','job6 A1','job6 B')"));
            Assert.Equal(Value("SELECT ClassID FROM Category WHERE ClassName='job6 A'"), Value("SELECT ParentID FROM Category WHERE ClassName='job6 A1'"));
        }

        /// <summary>
        /// 专题列表按上级列出下级专题；排序页写入序号并回答
        /// </summary>
        [Fact]
        public void SpecialChildrenListUnderTheirParentAndOrderAnswers()
        {
            AdminLogin();
            using (Database db = new Database())
            {
                // The Special table is emptied and given parent 71 (ChildNum 1) and child 72
                // (ParentPath 0,71, Depth 1).
                db.ExeSql("DELETE FROM Special");
                db.ExeSql("INSERT INTO Special (SpecialID, SpecialName, ParentID, ParentPath, Depth, Type, ModelID, OrderID, ChildNum) VALUES (71, 'Parent 71', 0, '0', 0, 0, 1, 0, 1), (72, 'Child 72', 71, '0,71', 1, 0, 1, 0, 0)");
            }
            // Viewing 71 lists its child but not the parent itself.
            string children = new Web.UI.Admin.Special().View("71", "");
            Assert.Contains("Child 72", children);
            Assert.DoesNotContain("Parent 71", children);
            // The order post sends OrderID=5 and OrderID=72 with Specialid=71; afterwards special
            // 72 has OrderID 5.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Special.Order(), "/Special/Order.aspx", "OrderID=5&OrderID=72&Specialid=71"));
            Assert.Equal("5", Value("SELECT OrderID FROM Special WHERE SpecialID=72"));
        }

        /// <summary>
        /// 添加与修改表单的空标题被拒绝；有标题的内容写入(人气填了小数也写入)，删除进回收站，再还原；
        /// 列表的列(栏目文档与按模型的列表把勾选、宽度、顺序、排序与还原默认交给 Arti/Operate_Visible.aspx)存为本用户的，再打开时照此，还原默认后回到默认
        /// </summary>
        [Fact]
        public void DocumentWithoutTitleIsRefusedAndDeleteGoesToTheRecycleBin()
        {
            AdminLogin();
            // Row count taken first, so the refused post can be shown to add no row.
            string count = Value("SELECT COUNT(*) FROM VelbeVio_News");
            string text = UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=&Content_1=body");
            Assert.Contains("标题必须填写", text);
            Assert.Equal(count, Value("SELECT COUNT(*) FROM VelbeVio_News"));
            // A Hits value of 1.5 still saves.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=job8+doc&Content_1=job8+body&Hits_1=1.5"));
            string id = Value("SELECT ID FROM VelbeVio_News WHERE Title='job8 doc'");
            Assert.Equal("job8 body", Value("SELECT Content FROM VelbeVio_News WHERE ID=" + id));
            // Delete sets IsDel to 1 and Restore sets it back to 0; the row itself stays in the
            // table.
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Del(), "/Arti/Del.aspx", "Type=0&classID=1&id=" + id));
            Assert.Equal("1", Value("SELECT IsDel FROM VelbeVio_News WHERE ID=" + id));
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Restore(), "/Arti/Restore.aspx", "Type=0&classID=1&id=" + id));
            Assert.Equal("0", Value("SELECT IsDel FROM VelbeVio_News WHERE ID=" + id));
            // 修改时的空标题像添加时一样被拒绝，标题不变
            Assert.Contains("标题必须填写", UiTests.Post(new VelbeVio.Admin.Arti.Modi(), "/Arti/Modi.aspx", "action=save&classid=1&Type=0&id=" + id + "&Title_1=&Content_1=job8+body"));
            Assert.Equal("job8 doc", Value("SELECT Title FROM VelbeVio_News WHERE ID=" + id));
            // 修改时的地址规则像添加时一样换成本篇的地址
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Modi(), "/Arti/Modi.aspx", "action=save&classid=1&Type=0&id=" + id + "&Title_1=job8+doc&Content_1=job8+body&Url_1=" + Uri.EscapeDataString("/company/[ID].html")));
            Assert.Equal("/company/" + id + ".html", Value("SELECT Url FROM VelbeVio_News WHERE ID=" + id));

            // Default column heads saved to compare after action=clear.
            string heads = Web.UI.Admin.Arti.ShowPageHeads("1", "0", "");
            // Four column changes: hide field 8, width 437 for field 2, a new column order, and
            // sort by field 13 ascending. The regex below checks the result by column name.
            foreach (string a in new[] { "action=view&fieldid=8&value=false", "action=width&FieldID=2&width=437", "action=order&FieldID=1,7,14,2,8,11,13,9,-1", "action=orderby&sortname=13&sortorder=asc" })
            {
                UiTests.Post(new VelbeVio.Admin.Arti.Operate_Visible(), "/Arti/Operate_Visible.aspx", "Classid=1&ListType=0&Type=0&" + a);
            }
            Assert.Matches("name: 'UpdateTime'.*name: 'Title',width:437,.*name: 'Hits',show:false,", Web.UI.Admin.Arti.ShowPageHeads("1", "0", ""));
            VelbeVio.Admin.Arti.Lists list = new VelbeVio.Admin.Arti.Lists();
            // Opening the list loads the saved sort into private fields, which read back as
            // AddTime asc.
            UiTests.Post(list, "/Arti/Lists.aspx", "action=view&Type=0&classid=1");
            Func<string, object> get = n => typeof(VelbeVio.Admin.Arti.Lists).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list);
            Assert.Equal("AddTime asc", get("sortname") + " " + get("sortorder"));
            // action=clear brings the heads back to exactly the saved defaults.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Operate_Visible(), "/Arti/Operate_Visible.aspx", "Classid=1&ListType=0&Type=0&action=clear"));
            Assert.Equal(heads, Web.UI.Admin.Arti.ShowPageHeads("1", "0", ""));

            // 附件列表字段：拖动后的附件顺序(action=order)写到 OrderID，表单按它列出
            Func<string, string> file = n => System.Text.RegularExpressions.Regex.Match(UiTests.Post(new VelbeVio.Admin.AdminFun.ArtiFile(), "/AdminFun/ArtiFile.aspx", "action=add&FileUrl=/job8/" + n + ".txt&FileName=" + n), "'(\\d+)'\\]$").Groups[1].Value;
            string fa = file("fa"), fb = file("fb");
            // fb is ordered before fa, so View lists fb's link first even though the IDs are
            // passed as fa,fb.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.AdminFun.ArtiFile(), "/AdminFun/ArtiFile.aspx", "action=order&id=" + fb + "," + fa));
            Assert.Matches(">fb</a>.*>fa</a>", Web.UI.Admin.ArtiFun.File.View("Files", fa + "," + fb, true, "1", "", ""));

            // 关联模型字段：表单的两行经字段列表的添加挂在新内容上(表单有 ArtiID/Field)，值按视图的 ,a,b, 提交，存为 a,b，修改几次不变；
            // 子列表只列本篇的行；列表中删除进回收站，回收站中删除彻底删除并从值中去掉
            using (Database db = new Database()) db.ExeSql("DROP TABLE IF EXISTS VelbeVio_Form_JobLink, VelbeVio_Form_JobLink_Special");
            // The link form tables were dropped just before. Here the field cache for the ID the
            // next model will receive (Content_Model's AUTO_INCREMENT) is disposed before the form
            // model is created.
            Web.UI.Admin.Content.Model_Field.Dispose(Value("SELECT AUTO_INCREMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='Content_Model'"));
            // Creates the form model JobLink; its stored table name carries a prefix and is looked
            // up by that full name below.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.Add(), "/System/UniversalFrom/Add.aspx", "action=save&modelName=JobLink&tableName=JobLink&description=link&Mess_OK=ok"));
            string form = Value("SELECT ModelID FROM Content_Model WHERE TableName='VelbeVio_Form_JobLink'");
            // Adds an openmodel field JobLinks to model 1, with obj1 pointing at the new form
            // model and obj2 set to 200.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Add(), "/Content/Model_Field/Add.aspx", "action=save&modelID=1&fieldName=JobLinks&description=links&fieldType=openmodel&obj1=" + form + "&obj2=200"));
            string field = Value("SELECT FieldID FROM Content_Model_Field WHERE ModelID=1 AND FieldName='JobLinks'");
            // row posts one form row with the field ID and a fixed ArtiID, then reads the new
            // row's ID from the Content_Arti_AddField call in the reply.
            Func<string, string> row = t => System.Text.RegularExpressions.Regex.Match(UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&FieldID=" + field + "&ArtiID=123456789012345678&Title_" + form + "=" + t), "Content_Arti_AddField\\('[^']+',(\\d+)").Groups[1].Value;
            // links is ,ra,rb, URL-encoded, e.g. rows 7 and 8 give %2C7%2C8%2C.
            string ra = row("link+a"), rb = row("link+b"), links = "%2C" + ra + "%2C" + rb + "%2C";
            // The document is saved with the same ArtiID, and both rows become attached to it.
            // After two more saves the column still holds ra,rb without the outer commas, and the
            // form table has two rows for this document and field.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&ArtiID=123456789012345678&Title_1=job9+link&JobLinks_1=" + links));
            string doc = Value("SELECT ID FROM VelbeVio_News WHERE Title='job9 link'");
            for (int i = 0; i < 2; i++) Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Modi(), "/Arti/Modi.aspx", "action=save&classid=1&Type=0&id=" + doc + "&Title_1=job9+link&JobLinks_1=" + links));
            Assert.Equal(ra + "," + rb, Value("SELECT JobLinks FROM VelbeVio_News WHERE ID=" + doc));
            Assert.Equal("2", Value("SELECT COUNT(*) FROM VelbeVio_Form_JobLink WHERE ArtiID=" + doc + " AND Field=" + field));
            string sub = "Type=0&classid=1&FieldID=" + field + "&ArtiID=";
            // The sub-list for this document reports total 2, and the one for the earlier document
            // reports 0.
            Assert.Contains("\"total\":2", UiTests.Post(new VelbeVio.Admin.Arti.Lists(), "/Arti/Lists.aspx", sub + doc));
            Assert.Contains("\"total\":0", UiTests.Post(new VelbeVio.Admin.Arti.Lists(), "/Arti/Lists.aspx", sub + id));
            // 按模型列出时的查看：表单用这篇的栏目，子列表照样列出
            Assert.Contains(sub + doc, UiTests.Post(new VelbeVio.Admin.ArtiList.Lists_View(), "/ArtiList/Lists_View.aspx", "modelID=1&Type=0&id=" + doc));
            // Deleting from the list sets the row's IsDel to 1. action=recycle then removes the
            // row, and the reply calls Content_Arti_RemoveField.
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Del(), "/Arti/Del.aspx", "Type=0&classID=1&FieldID=" + field + "&id=" + ra));
            Assert.Equal("1", Value("SELECT IsDel FROM VelbeVio_Form_JobLink WHERE ID=" + ra));
            Assert.Contains("Content_Arti_RemoveField", UiTests.Post(new VelbeVio.Admin.Arti.Del(), "/Arti/Del.aspx", "action=recycle&Type=0&classID=1&FieldID=" + field + "&id=" + ra));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM VelbeVio_Form_JobLink WHERE ID=" + ra));
            // The JobLinks field is deleted from model 1 at the end.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Del(), "/Content/Model_Field/Del.aspx", "ModelID=1&id=" + field));
        }

        /// <summary>
        /// 按模型列出的内容移到另一栏目，回答移动成功(此处没有要刷新的本栏目列表)
        /// </summary>
        [Fact]
        public void ModelListMoveAnswersSuccess()
        {
            AdminLogin();
            using (Database db = new Database())
            {
                // A document in category 1, to be moved through the model list (ClassId=0,
                // ModelId=1) to category 2.
                db.ExeSql("INSERT INTO VelbeVio_News (Title, ClassID, IsDel, StatusValue, IsAudit) VALUES ('job9 doc', 1, 0, 0, 1)");
            }
            string id = Value("SELECT ID FROM VelbeVio_News WHERE Title='job9 doc'");
            string text = UiTests.Post(new VelbeVio.Admin.ArtiList.Modi_Move(), "/ArtiList/Modi_Move.aspx", "action=save&Type=0&ClassId=0&ModelId=1&Move=true&Id=" + id + "&AddClassId=2");
            Assert.StartsWith("['1'", text);
            Assert.Equal("2", Value("SELECT ClassID FROM VelbeVio_News WHERE ID=" + id));
        }

        /// <summary>
        /// 推送链接没有选择专题时回答失败(窗口留着)，栏目内容列表与按模型的列表一样；推送的复制不带原地址
        /// </summary>
        [Fact]
        public void PushLinkWithNothingChosenIsRefused()
        {
            AdminLogin();
            // With no specials chosen, the category list and the model list push pages both refuse
            // with the same message.
            Assert.StartsWith("['0','错误：没有选择任何推送栏目。']", UiTests.Post(new VelbeVio.Admin.Arti.Push_SpeTree(), "/Arti/Push_SpeTree.aspx", "action=save&Type=0&ClassId=1&Id=1"));
            Assert.StartsWith("['0','错误：没有选择任何推送栏目。']", UiTests.Post(new VelbeVio.Admin.ArtiList.Push_SpeTree(), "/ArtiList/Push_SpeTree.aspx", "action=save&Type=0&ClassId=0&ModelId=1&Id=1"));
            // 推送到没有内容页规则的栏目：复制的内容不带原内容的地址
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Category.Add_Fast(), "/Category/Add_Fast.aspx", "action=save&modelID=1&CategoryName=job8push"));
            string to = Value("SELECT ClassID FROM Category WHERE ClassName='job8push'");
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Push_CateTree(), "/Arti/Push_CateTree.aspx", "action=save&Type=0&ClassId=1&ModelId=1&Id=1&AddClassId=" + to));
            // The pushed copy in the new category has an empty Url.
            Assert.Equal("", Value("SELECT Url FROM VelbeVio_News WHERE ClassID=" + to));
        }

        /// <summary>
        /// 字段的两个选项按排序列在内容表单的下拉里
        /// </summary>
        [Fact]
        public void InfoEntriesAreTheFieldOptionsInTheirOrder()
        {
            AdminLogin();
            using (Database db = new Database())
            {
                // Options of field type Job10_1 are cleared so only the two added below exist.
                db.ExeSql("DELETE FROM Sys_Arti_Info WHERE FieldType='Job10_1'");
            }
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.ArtiInfo.Add(), "/ArtiInfo/Add.aspx", "action=save&FieldType=Job10_1&Type=0&ClassID=0&View=0&Title=Xinhua"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.ArtiInfo.Add(), "/ArtiInfo/Add.aspx", "action=save&FieldType=Job10_1&Type=0&ClassID=0&View=0&Title=Reuters"));
            string xinhua = Value("SELECT ID FROM Sys_Arti_Info WHERE FieldType='Job10_1' AND Title='Xinhua'"), reuters = Value("SELECT ID FROM Sys_Arti_Info WHERE FieldType='Job10_1' AND Title='Reuters'");
            // orderid lists the second option before the first; ViewOption then follows that
            // order.
            UiTests.Post(new VelbeVio.Admin.ArtiInfo.Order(), "/ArtiInfo/Order.aspx", "FieldType=Job10_1&view=0&orderid=" + reuters + "," + xinhua);
            string options = Web.UI.Admin.ArtiFun.Info.ViewOption("Job10_1", "Job10_1", "0", "1", "", Web.Model.Admin.ArtiFun.InfoView.InfoViewSelect.Select, "");
            // Expected output is exactly two option tags in that order with nothing else around
            // them.
            Assert.Equal("<option value=\"" + reuters + "\">Reuters</option><option value=\"" + xinhua + "\">Xinhua</option>", options);
        }
    }
}

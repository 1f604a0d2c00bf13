/*
 * Drives the admin pages for content models, universal forms, uploaded files, content keywords,
 * custom options, workflows and file editing inside the test process. Each test builds a page
 * class and posts a form string to it through UiTests.Post, then checks the tables directly with
 * SQL through Value and Exe. The static constructor first removes the rows, columns and tables
 * that earlier runs left behind, because the fixture's restore does not remove them, and then
 * clears the caches. Every test starts with Login, and an answer beginning with ['1' is treated as
 * a successful save. The class belongs to the velbevio_test collection, so xUnit never runs its
 * tests alongside the other database tests.
 */
using System;
using System.IO;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// [models]的作业(11 内容模型、12 通用表单、13 上传文件、14 内容关键字、15 自定义选项、16 工作流与任务消息、33 编辑辅助)：
    /// 经页面类在进程内运行，表单值按各页视图提交的名称。本类的测试之前由 ContentJobTests.Data 建好管理表与管理员 admin、还原安装测试数据
    /// </summary>
    [Collection("velbevio_test")]
    public class ModelsJobTests : IClassFixture<ContentJobTests.Data>
    {
        /// <summary>
        /// Folder of the test assembly, with a trailing slash. Tests write files here and then post
        /// them as site-root paths, such as /job15.txt or /job33.css, and look here for exported
        /// spreadsheets.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(ModelsJobTests).Assembly.CodeBase).LocalPath) + "/";

        /// <summary>
        /// Runs once per process, before the first test of this class. Every run therefore starts
        /// without the JobBrand and JobTime news columns, the JobGuest form model and its tables,
        /// the test keyword, user job16, the three test documents and the JobCopy tables.
        /// </summary>
        static ModelsJobTests()
        {
            // 上次运行留下的(还原不删的)字段、表单、关键字、用户与内容
            foreach (string sql in new[] {
                "DELETE FROM Content_Model_Field WHERE ModelID=1 AND FieldName IN ('JobBrand','JobTime')",
                "ALTER TABLE VelbeVio_News DROP COLUMN IF EXISTS JobBrand, DROP COLUMN IF EXISTS JobTime",
                "ALTER TABLE VelbeVio_News_Special DROP COLUMN IF EXISTS JobBrand, DROP COLUMN IF EXISTS JobTime",
                "DELETE FROM Content_Model_Field WHERE ModelID IN (SELECT ModelID FROM Content_Model WHERE TableName='VelbeVio_Form_JobGuest')",
                "DELETE FROM Content_Model WHERE TableName='VelbeVio_Form_JobGuest'",
                "DROP TABLE IF EXISTS VelbeVio_Form_JobGuest, VelbeVio_Form_JobGuest_Special",
                "DELETE FROM System_ContentKeyword WHERE Title='job14 one'",
                "DELETE FROM Manager_Users WHERE UserName='job16'",
                "DELETE FROM VelbeVio_News WHERE Title IN ('job13 doc','job16 doc','job24 doc')",
                "DROP TABLE IF EXISTS VelbeVio_JobCopy, VelbeVio_JobCopy_Special" })
            {
                // If any statement fails, Exe throws inside the static constructor, and every test
                // in the class then fails with that database message and the SQL text.
                Exe(sql);
            }
            // Clears the application cache so that nothing read from these tables before the
            // deletes is served again.
            Base.Cache.Cache.RemoveAllCache();
            // Drops the cached field list of model 1, whose JobBrand and JobTime rows were just
            // deleted.
            Web.UI.Admin.Content.Model_Field.Dispose("1");
            // 测试库每次还原，新表单会用回上次运行的模型ID：清掉那个ID留下的字段缓存
            Web.UI.Admin.Content.Model_Field.Dispose(Value("SELECT AUTO_INCREMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='Content_Model'"));
        }

        /// <summary>
        /// Runs one scalar query on its own connection and returns the result as a string; a null
        /// result becomes an empty string.
        /// </summary>
        private static string Value(string sql)
        {
            using (Database db = new Database())
            {
                return Convert.ToString(db.GetValue(sql));
            }
        }

        /// <summary>
        /// Runs one statement and fails the caller if ExeSql reports false; the assertion message
        /// carries the database error followed by the SQL.
        /// </summary>
        private static void Exe(string sql)
        {
            using (Database db = new Database())
            {
                Assert.True(db.ExeSql(sql), db.ErrMessage + " : " + sql);
            }
        }

        /// <summary>
        /// Starts a fresh request for /Default.aspx and logs in with the shared password. Login
        /// answers an empty string on success, so any other text fails the test and shows the login
        /// message. The job16 user created in the workflow test is stored with the same password.
        /// </summary>
        private static void Login(string name)
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login(name, "secret"));
        }

        /// <summary>
        /// 文本字段的默认值在MySQL上只加一层引号，添加时间字段的默认值(NOW())给已有内容写入当前时间；字段修改带着原名、原类型
        /// </summary>
        [Fact]
        public void FieldWithDefaultIsAddedAndModified()
        {
            Login("admin");
            // Template for one information_schema attribute of a VelbeVio_News column; {0} is the
            // attribute and {1} the column name.
            string column = "SELECT {0} FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='VelbeVio_News' AND COLUMN_NAME='{1}'";
            // Adds text field JobBrand with default none. The next check expects the stored
            // default to have exactly one pair of quotes, so a default quoted twice fails it.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Add(), "/Content/Model_Field/Add.aspx", "action=save&modelID=1&fieldName=JobBrand&description=brand&fieldType=text&obj1=30&obj2=none&longRange_1=0&longRange_2=40"));
            Assert.Equal("'none'", Value(string.Format(column, "COLUMN_DEFAULT", "JobBrand")));
            // Adds an add-time field. Afterwards no existing news row may have a null JobTime,
            // which shows that the default was also written into rows already in the table.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Add(), "/Content/Model_Field/Add.aspx", "action=save&modelID=1&fieldName=JobTime&description=time&fieldType=addtime&obj1=1"));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM VelbeVio_News WHERE JobTime IS NULL"));

            // The modify page is addressed by field ID, and it also receives the old name and the
            // old type.
            string id = Value("SELECT FieldID FROM Content_Model_Field WHERE ModelID=1 AND FieldName='JobBrand'");
            // Saves the field with parameters 7 to 12 filled in, a wider range and a new
            // description. The column default must come through this modify unchanged.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Modi(), "/Content/Model_Field/Modi.aspx", "action=save&modelID=1&ID=" + id
                + "&fieldName=JobBrand&fieldName_old=JobBrand&fieldType=text&fieldType_Old=text&IsSys=0&obj1=30&obj2=none&obj7=p7&obj8=p8&obj9=p9&obj10=p10&obj11=p11&obj12=p12&longRange_1=0&longRange_2=60&description=brand+name"));
            Assert.Equal("brand name", Value("SELECT Description FROM Content_Model_Field WHERE FieldID=" + id));
            Assert.Equal("'none'", Value(string.Format(column, "COLUMN_DEFAULT", "JobBrand")));
            // 修改存下参数1–12(选项的参数7 为联动字段)
            Assert.EndsWith("|p7|p8|p9|p10|p11|p12|", Value("SELECT Parameters FROM Content_Model_Field WHERE FieldID=" + id));
            // 两位小数、默认值9.9 的数字字段：列默认 9.90，(没有布局的)添加表单填着 9.9
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Add(), "/Content/Model_Field/Add.aspx", "action=save&modelID=1&fieldName=JobPrice&description=price&fieldType=number&obj3=2&obj4=9.9"));
            // With two decimal places, the entered default 9.9 is stored as the column default
            // 9.90.
            Assert.Equal("9.90", Value(string.Format(column, "COLUMN_DEFAULT", "JobPrice")));
            // Deleting model 1's layouts makes GetAddStr build the add form with no layout.
            Exe("DELETE FROM Content_Model_Layout WHERE ModelID=1");
            // The add form must prefill the field with the default as entered, 9.9, not the
            // column's 9.90.
            Assert.Contains("id=\"JobPrice_1\" value=\"9.9\"", Web.UI.Admin.Arti.GetAddStr("1", "0", "0", "0", "", true, Web.Model.Admin.Content.Model_Layout.TypeLayout.SystemAdd, "", "0"));
        }

        /// <summary>
        /// 布局修改时，放在“未使用”里的字段仍在未使用区，不回到表格里
        /// </summary>
        [Fact]
        public void LayoutModifyKeepsUnusedFields()
        {
            Login("admin");
            // A one-row, one-cell table for the first layout page, URL-escaped to be sent as the
            // DiagTable_0 value.
            string cells = Uri.EscapeDataString("[{\"Tr\":[{\"Colspan\":\"1\",\"Content\":\"2|0\"}]}]");
            // Saves a one-page Type 2 layout for model 1 and puts fields 8 and 13 in Recycle, the
            // unused area.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Layout.Add(), "/Content/Model_Layout/Add.aspx", "action=save&ModelID=1&Type=2&Num=1&Title_0=base&DiagTable_0=" + cells + "&Recycle=8,13"));
            // Opens the modify page for model 1's Type 2 layout with the highest ID, which is the
            // one just saved.
            string html = UiTests.Post(new VelbeVio.Admin.Content.Model_Layout.Modi(), "/Content/Model_Layout/Modi.aspx", "layoutid=" + Value("SELECT MAX(ID) FROM Content_Model_Layout WHERE ModelID=1 AND Type=2"));
            // 未使用区在各页表格之前
            string unused = html.Substring(0, html.IndexOf("DiagTable"));
            // Both recycled field IDs must appear in the HTML before the first page table, that
            // is, still in the unused area.
            Assert.Contains("field=\"8\"", unused);
            Assert.Contains("field=\"13\"", unused);
        }

        /// <summary>
        /// 导出的模型导入为新表时带着索引(建在新表上)，布局里共用单元格与未使用区的字段换成新字段，布局的分类(第三个 price 放着添加时间)在布局修改与添加表单里照旧
        /// </summary>
        [Fact]
        public void ImportedModelKeepsIndexAndLayout()
        {
            Login("admin");
            // A two-column sort for model 1. The import below must rebuild it as an index on the
            // new table.
            Web.Model.Admin.Content.Model_Sort sort = new Web.Model.Admin.Content.Model_Sort();
            sort.ModelID = "1";
            sort.Name = "job11";
            sort.Column1 = "13 desc,8 asc";
            sort.Column2 = "2";
            Assert.True(new Web.UI.Admin.Content.Model_Sort().Add(sort));
            // The first page's cell holds two fields. The third page, titled price, holds a single
            // field.
            string cells = Uri.EscapeDataString("[{\"Tr\":[{\"Colspan\":\"1\",\"Content\":\"2|0,15|1\"}]}]");
            string price = Uri.EscapeDataString("[{\"Tr\":[{\"Colspan\":\"1\",\"Content\":\"13|0\"}]}]");
            // Saves a three-page Type 0 layout whose middle page has an empty table (an escaped
            // []), with field 8 in the unused area.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Layout.Add(), "/Content/Model_Layout/Add.aspx", "action=save&ModelID=1&Type=0&Num=3&Title_0=base&DiagTable_0=" + cells + "&Title_1=more&DiagTable_1=%5B%5D&Title_2=price&DiagTable_2=" + price + "&Recycle=8"));
            // Export_Model returns a path to the zip. Only the part from /Template/ onward is
            // kept, because that site-relative form is what the import page takes as ModelFile.
            string zip = Web.UI.Admin.Content.Model_Field.Export_Model("1");
            zip = zip.Substring(zip.IndexOf("/Template/"));
            // 导入的模型同样用回上次运行的模型ID
            Web.UI.Admin.Content.Model_Field.Dispose(Value("SELECT AUTO_INCREMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='Content_Model'"));
            // Imports the zip as a new model with table name JobCopy. The lookups below expect the
            // table to be VelbeVio_JobCopy.
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model.Add_Import(), "/Content/Model/Add_Import.aspx", "action=save&type=0&tableName=JobCopy&ModelFile=" + Uri.EscapeDataString(zip)));
            string model = Value("SELECT ModelID FROM Content_Model WHERE TableName='VelbeVio_JobCopy'");
            // Looks up a field ID of the imported model by field name, so the checks use the new
            // IDs rather than model 1's IDs.
            Func<string, string> field = name => Value("SELECT FieldID FROM Content_Model_Field WHERE ModelID=" + model + " AND FieldName='" + name + "'");
            // The index name is the table name, an underscore and the new sort's ID. The index
            // must list AddTime first and Hits second.
            Assert.Equal("AddTime,Hits", Value("SELECT GROUP_CONCAT(COLUMN_NAME ORDER BY SEQ_IN_INDEX) FROM information_schema.STATISTICS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='VelbeVio_JobCopy' AND INDEX_NAME=CONCAT('VelbeVio_JobCopy_', (SELECT ID FROM Content_Model_Sort WHERE ModelID=" + model + "))"));
            string layout = Value("SELECT Content FROM Content_Model_Layout WHERE Type=0 AND ModelID=" + model);
            // The shared cell must now name the new Title and Content field IDs, still in
            // positions 0 and 1, and the unused area must hold the new Hits field.
            Assert.Contains("\"Content\":\"" + field("Title") + "|0," + field("Content") + "|1\"", layout);
            Assert.Contains("<Recycle>" + field("Hits") + "</Recycle>", layout);
            // The modify page of the imported layout must still show the third page's title,
            // price.
            Assert.Contains(">price</span>", UiTests.Post(new VelbeVio.Admin.Content.Model_Layout.Modi(), "/Content/Model_Layout/Modi.aspx", "layoutid=" + Value("SELECT ID FROM Content_Model_Layout WHERE Type=0 AND ModelID=" + model)));
            // Builds the system add form of the imported model. The part from tabList_B0 onward
            // must contain the new AddTime field's cell.
            string form = Web.UI.Admin.Arti.GetAddStr(model, "0", "0", Web.Model.Admin.Content.Model_Layout.TypeLayout.SystemAdd, "0");
            Assert.Contains("Field_" + model + "_" + field("AddTime") + "\"", form.Substring(form.IndexOf("tabList_B0")));
        }

        /// <summary>
        /// 通用表单的字段经模型字段页加在表单表上，前台代码只有布局放着的字段(最后一个分类空着)，表单数据按所选字段导出
        /// </summary>
        [Fact]
        public void FormFieldIsAddedAndEntriesExport()
        {
            Login("admin");
            // Creates form model JobGuest. The lookups that follow expect its table to be named
            // VelbeVio_Form_JobGuest.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.Add(), "/System/UniversalFrom/Add.aspx", "action=save&modelName=JobGuest&tableName=JobGuest&description=guest&Mess_OK=ok"));
            string model = Value("SELECT ModelID FROM Content_Model WHERE TableName='VelbeVio_Form_JobGuest'");
            // Adds the Message field through the ordinary model field page, which must add the
            // column to the form's table for the insert below to work.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Add(), "/Content/Model_Field/Add.aspx", "action=save&modelID=" + model + "&fieldName=Message&description=message&fieldType=text&obj1=30&obj2=none&longRange_1=0&longRange_2=40"));
            // One entry, used by the export, the search and the delete that follow.
            Exe("INSERT INTO VelbeVio_Form_JobGuest (Title, Message) VALUES ('entry one', 'hello form')");
            // Comma-separated IDs of the Title and Message fields. The same string serves as a
            // single layout cell and as the list of fields to export.
            string fields = Value("SELECT GROUP_CONCAT(FieldID) FROM Content_Model_Field WHERE ModelID=" + model + " AND FieldName IN ('Title','Message')");
            string cells = Uri.EscapeDataString("[{\"Tr\":[{\"Colspan\":\"1\",\"Content\":\"" + fields + "\"}]}]");
            // A two-page Type 3 layout whose second page is empty.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Content.Model_Layout.Add(), "/Content/Model_Layout/Add.aspx", "action=save&ModelID=" + model + "&Type=3&Num=2&Title_0=base&DiagTable_0=" + cells + "&Title_1=more&DiagTable_1=%5B%5D"));
            // The front-end form code must contain exactly two field cells, one for each field the
            // layout places.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Web.UI.Admin.Arti.GetAddStrModel(model, Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd, "0", true, "0"), "NoBorderTable Field_").Count);
            // Exports page 1 of the entries with only the chosen fields. The .xls file read at the
            // end comes from this call.
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists_Export(), "/System/UniversalFrom/FormControl/Lists_Export.aspx", "action=save&modelID=" + model + "&ExportType=0&page=1&FormField=" + fields));
            // 搜索字段按所选次序存(1、2…)：次序在后的 Message 也在快速搜索里，并按它筛选
            string search = Value("SELECT GROUP_CONCAT(CONCAT(FieldID,'|',FieldType,'||1') ORDER BY FieldName DESC) FROM Content_Model_Field WHERE ModelID=" + model + " AND FieldName IN ('Title','Message')");
            // Each entry has the form FieldID|FieldType||1. Ordering by field name descending puts
            // Title first and Message second, so Message is the later one in the saved order.
            Assert.Contains("设置搜索字段成功", UiTests.Post(new VelbeVio.Admin.Content.Model_Field.Modi_Search(), "/Content/Model_Field/Modi_Search.aspx", "action=save&modelID=" + model + "&ObjSelect=" + Uri.EscapeDataString(search)));
            // A quick search on Message for a value no entry holds must return a total of 0, which
            // shows that Message is actually searchable.
            Assert.Contains("\"total\":0", UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists(), "/System/UniversalFrom/FormControl/Lists.aspx", "ModelID=" + model + "&IsAdmin=1&page=1&rp=10&Search_Message=nomatch"));
            // 数据列表只有它自己的搜索按钮（读它的搜索栏）
            string list = UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.FormControl.Lists(), "/System/UniversalFrom/FormControl/Lists.aspx", "ModelID=" + model + "&IsAdmin=1");
            // The data list page must carry exactly one search button.
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(list, "value=\"搜索\"").Count);
            // Message must be offered as an option in the search field dropdown.
            Assert.Contains("<option value=\"Message\">", list);
            // Searches the whole assembly folder for the exported file; indexing [0] throws if the
            // export wrote nothing.
            string file = Directory.GetFiles(AppDir, "Form_" + model + "_0.xls", SearchOption.AllDirectories)[0];
            // The spreadsheet is read as GB2312 text and must contain the entry's message.
            Assert.Contains("hello form", File.ReadAllText(file, System.Text.Encoding.GetEncoding("GB2312")));
            // 表单数据没有回收站：删除即从表中删去，列表不再列出
            Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Sys.UniversalFrom.FormControl.Del(), "/System/UniversalFrom/FormControl/Del.aspx", "modelID=" + model + "&id=" + Value("SELECT ID FROM VelbeVio_Form_JobGuest WHERE Title='entry one'")));
            // No row remains at all, so the delete removed the entry rather than flagging it.
            Assert.Equal("0", Value("SELECT COUNT(*) FROM VelbeVio_Form_JobGuest"));
        }

        /// <summary>
        /// 内容添加时正文里用到的上传文件登记在文件表，其日志列出用它的内容(文件日志页所列)
        /// </summary>
        [Fact]
        public void FileLogListsTheDocumentUsingIt()
        {
            Login("admin");
            // Adds a news document whose body points at an image under /UpLoadFile/. The test
            // never creates that image; it checks only that the reference is registered.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=job13+doc&Content_1=" + Uri.EscapeDataString("<p><img src=\"/UpLoadFile/job13.gif\" /></p>")));
            string arti = Value("SELECT ID FROM VelbeVio_News WHERE Title='job13 doc'");
            // The file row registered for that URL.
            string file = Value("SELECT FileID FROM Arti_Related_File WHERE FileUrl='/UpLoadFile/job13.gif'");
            // The file's log must contain a line that links it to this document in VelbeVio_News.
            Assert.Contains(new Web.BLL.Admin.Arti_Related_File_Log().ReadFieldList(file), l => l.ArtiID == arti && l.TableName == "VelbeVio_News");
        }

        /// <summary>
        /// 开了“没有内容引用的文件自动删除”，彻底删除内容时不再被引用的图片连记录带文件删掉
        /// </summary>
        [Fact]
        public void AutoDeleteRemovesUnreferencedPicture()
        {
            Login("admin");
            // Creates the real file, so that its removal from disk can be checked after the
            // delete.
            Directory.CreateDirectory(AppDir + "UpLoadFile");
            File.WriteAllText(AppDir + "UpLoadFile/job24.png", "png");
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=job24+doc&Content_1=" + Uri.EscapeDataString("<img src=\"/UpLoadFile/job24.png\">")));
            string arti = Value("SELECT ID FROM VelbeVio_News WHERE Title='job24 doc'");
            // The file row exists with Num 1 before the delete.
            Assert.Equal("1", Value("SELECT Num FROM Arti_Related_File WHERE FileUrl='/UpLoadFile/job24.png'"));
            // Turns automatic deletion on. The finally block turns it off again even if the post
            // fails, so later tests run with it off.
            Web.UI.Admin.System.SiteInfo.SetIsAutoDel("1");
            try
            {
                // Deletes the new document through the delete page while automatic deletion is on.
                Assert.Contains("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Del(), "/Arti/Del.aspx", "action=recycle&Type=0&classID=1&id=" + arti));
            }
            finally
            {
                Web.UI.Admin.System.SiteInfo.SetIsAutoDel("0");
            }
            // The file's row must be gone.
            Assert.Equal("0", Value("SELECT COUNT(*) FROM Arti_Related_File WHERE FileUrl='/UpLoadFile/job24.png'"));
            // The file on disk must be gone as well.
            Assert.False(File.Exists(AppDir + "UpLoadFile/job24.png"));
        }

        /// <summary>
        /// 关键字排序页按(ID,排序)对保存
        /// </summary>
        [Fact]
        public void KeywordOrderIsSaved()
        {
            Login("admin");
            // Adds keyword job14 one. The static constructor deletes it again at the start of the
            // next run.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.ContentKeywords.Add(), "/System/ContentKeywords/Add.aspx", "action=save&Title=job14+one&Url=http://example.com/&ReplaceCount=1&Target=1&Type=0"));
            string id = Value("SELECT ID FROM System_ContentKeyword WHERE Title='job14 one'");
            // OrderID carries ID,order pairs; this single pair sets the new keyword's order to 7.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.ContentKeywords.Order(), "/System/ContentKeywords/Order.aspx", "OrderID=" + id + ",7"));
            Assert.Equal("7", Value("SELECT OrderID FROM System_ContentKeyword WHERE ID=" + id));
        }

        /// <summary>
        /// 批量添加的选项按(ID,排序)对保存排序；导出的文件覆盖导入同一组时不重复添加
        /// </summary>
        [Fact]
        public void CustomItemsOrderAndCoverImport()
        {
            Login("admin");
            // An empty title must be refused with the required-field message.
            Assert.Contains("必须填写", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Add(), "/System/Custom/Add.aspx", "action=save&Title=&UserRoleID=0"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Add(), "/System/Custom/Add.aspx", "action=save&Title=job15&UserRoleID=0"));
            // Takes the newest group titled job15.
            string group = Value("SELECT MAX(ID) FROM Sys_Custom WHERE Title='job15'");
            // An item with an empty title must also be refused.
            Assert.Contains("必须填写", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Add(), "/System/Custom/Item/Add.aspx", "action=save&GroupID=" + group + "&ParentID=0&Title="));
            // Batch-adds two items, red and green, from lines separated by CR LF.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Add_all(), "/System/Custom/Item/Add_all.aspx", "action=save&GroupID=" + group + "&ParentID=0&TitleList=red%0D%0Agreen"));
            string red = Value("SELECT ID FROM Sys_Custom_Item WHERE CustomID=" + group + " AND Title='red'");
            // A single ID,order pair sets red's order to 9.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Order(), "/System/Custom/Item/Order.aspx", "OrderID=" + red + ",9"));
            Assert.Equal("9", Value("SELECT OrderID FROM Sys_Custom_Item WHERE ID=" + red));

            // An import with an empty file URL is refused as well.
            Assert.Contains("必须填写", UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Lists_Import(), "/System/Custom/Item/Lists_Import.aspx", "action=save&GroupID=" + group + "&FileUrl="));
            // Writes one tab-separated line that starts with red's own ID and title. Imported with
            // IsCover=1, it must leave the group at two items, so red is not added a second time.
            File.WriteAllText(AppDir + "job15.txt", red + "\tred\t0\t0\r\n");
            UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Lists_Import(), "/System/Custom/Item/Lists_Import.aspx", "action=save&GroupID=" + group + "&FileUrl=/job15.txt&IsCover=1");
            Assert.Equal("2", Value("SELECT COUNT(*) FROM Sys_Custom_Item WHERE CustomID=" + group));
            // 不覆盖导入时顶层的选项留在顶层；删除带子项的选项连同子项删去
            File.WriteAllText(AppDir + "job15b.txt", "1\tA\t0\t0\r\n2\tB\t1\t1\r\n3\tC\t0\t0\r\n");
            // Imports three lines without IsCover. Item C must end up with ParentID 0.
            UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Lists_Import(), "/System/Custom/Item/Lists_Import.aspx", "action=save&GroupID=" + group + "&FileUrl=/job15b.txt");
            Assert.Equal("0", Value("SELECT ParentID FROM Sys_Custom_Item WHERE CustomID=" + group + " AND Title='C'"));
            // Deletes item A. The next check expects neither A nor B to remain, so the import must
            // have made B a child of A.
            UiTests.Post(new VelbeVio.Admin.Sys.Custom.Item.Del(), "/System/Custom/Item/Del.aspx", "id=" + Value("SELECT ID FROM Sys_Custom_Item WHERE CustomID=" + group + " AND Title='A'"));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM Sys_Custom_Item WHERE CustomID=" + group + " AND Title IN ('A','B')"));
        }

        /// <summary>
        /// 工作流的修改表单带出各级审核人；栏目用工作流时，非免审用户添加的内容为未审，第一级审核角色收到任务消息并在其任务列表里；
        /// 栏目权限去掉修改时不能移动该栏目的文档；驳回理由记入工作流日志
        /// </summary>
        [Fact]
        public void WorkflowDocumentNotifiesTheFirstStep()
        {
            Login("admin");
            // Creates role job16 directly in the table; MAX(ID) then gives its ID.
            Exe("INSERT INTO Manager_Roles (RoleName) VALUES ('job16')");
            string role = Value("SELECT MAX(ID) FROM Manager_Roles WHERE RoleName='job16'");
            // User job16 in the new role, with the password secret stored as its MD5 hash, so that
            // Login works for it with the shared password.
            Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users(0, "0", "", "job16", Base.Fun.Md5.MD5("secret"), "", role, 0, 0, DateTime.Now.ToString(), "", DateTime.Now.ToString(), 0);
            Assert.True(new Web.UI.Admin.Manager.Users().Add(ref user));
            // MySQL evaluates 1 | 4 as a bitwise OR, so Pvalue is stored as 5.
            Exe("INSERT INTO Manager_FilePermissions (RoleID, FileID, Pvalue) VALUES (" + role + ", 4, 1 | 4)");
            // Category permission on class 1 for the role, with both values 0.
            Exe("INSERT INTO Manager_CatagroyPermissions (Type, ClassID, RoleID, Pvalue, PArtiValue) VALUES (0, 1, " + role + ", 0, 0)");

            // A two-level workflow: level 1 is the new role and level 2 is user 1.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.WorkFlow.Add(), "/System/WorkFlow/Add.aspx", "action=save&Title=job16&AuditLevel=2&AuditType=1&IsOpen=1&RoleID_0_1=" + role + "&UsersID_0_2=1"));
            string wf = Value("SELECT MAX(ID) FROM Sys_WorkFlow WHERE Title='job16'");
            // Rendering two levels must show the role's checkbox for level 1 as checked.
            Assert.Contains("checked=\"checked\" name=\"RoleID_0_1\" value=\"" + role + "\"", Web.UI.Admin.System.Workflow.ViewRoleUser(wf, 2));
            // Puts category 1 under the workflow and clears the caches so the category is read
            // again. The finally block sets it back to 0 and clears the caches again.
            Exe("UPDATE Category SET WorkFlowID=" + wf + " WHERE ClassId=1");
            Base.Cache.Cache.RemoveAllCache();
            try
            {
                Login("job16");
                // job16 asks for IsAudit 1, but because the category uses a workflow, the document
                // must still be stored as unaudited.
                Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=job16+doc&Content_1=body&IsAudit_1=1"));
                string arti = Value("SELECT ID FROM VelbeVio_News WHERE Title='job16 doc'");
                Assert.Equal("0", Value("SELECT IsAudit FROM VelbeVio_News WHERE ID=" + arti));
                // Exactly one type 1 task message for this document must go to the first-level
                // role.
                Assert.Equal("1", Value("SELECT COUNT(*) FROM Sys_TaskMess WHERE MessType=1 AND ArtiID=" + arti + " AND RoleID=" + role));
                // The role's task list, page 1 at 15 per page, must list the document.
                Assert.Contains("job16 doc", Web.UI.Admin.System.TaskMess.View(Value("SELECT UserID FROM Manager_Users WHERE UserName='job16'"), role, 1, 15));
                // 栏目权限去掉了修改：可修改文档的角色也不能把此栏目的文档移走
                Exe("UPDATE Manager_FilePermissions SET Pvalue=1|4|8 WHERE RoleID=" + role);
                // The category permission is narrowed to PArtiValue 8 for the role.
                Exe("UPDATE Manager_CatagroyPermissions SET PArtiValue=8 WHERE RoleID=" + role);
                // Clears the caches and logs in again so the changed permissions take effect.
                Base.Cache.Cache.RemoveAllCache();
                Login("job16");
                // Moving the document to class 2 must be refused with the no-permission message.
                Assert.Contains("没有此栏目权限", UiTests.Post(new VelbeVio.Admin.Arti.Modi_Move(), "/Arti/Modi_Move.aspx", "action=save&Type=0&ClassId=1&Move=true&Id=" + arti + "&AddClassId=2"));
                // 驳回理由记入工作流日志(栏目文档与按模型列表的审核页)
                Login("admin");
                // Rejects step 1 through the category audit handler, with the reason too short.
                UiTests.Post(new VelbeVio.Admin.Arti.Lists_AuditWorkFlow(), "/Arti/Lists_AuditWorkFlow.ashx", "action=save&Type=0&ClassID=1&ID=" + arti + "&Step=1&ok=no&NoContent=too+short");
                // Rejects step 1 again through the by-model audit page, with the reason no source.
                UiTests.Post(new VelbeVio.Admin.ArtiList.Lists_AuditWorkFlow(), "/ArtiList/Lists_AuditWorkFlow.aspx", "action=save&Type=0&modelID=1&ID=" + arti + "&Step=1&ok=no&NoContent=no+source");
                // Both reasons must be in the workflow log, in ID order.
                Assert.Equal("too short,no source", Value("SELECT GROUP_CONCAT(Content ORDER BY ID) FROM Sys_WorkFlow_Log WHERE ArtiID=" + arti));
            }
            finally
            {
                // Runs even when an assertion fails, so category 1 is never left under the test
                // workflow.
                Exe("UPDATE Category SET WorkFlowID=0 WHERE ClassId=1");
                Base.Cache.Cache.RemoveAllCache();
            }
        }

        /// <summary>
        /// 编辑文件页把多行内容写回文件；网站根目录以外的文件不改
        /// </summary>
        [Fact]
        public void FileEditSavesMultiLineContent()
        {
            Login("admin");
            // Starting content a{}, which the page must overwrite.
            File.WriteAllText(AppDir + "job33.css", "a{}");
            // The new content contains a \n line break, so the page must keep more than one line.
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.AdminFun.File.Modi(), "/AdminFun/File/Modi.aspx", "action=save&FileName=/job33.css&FileContent=" + Uri.EscapeDataString("a{color:red}\nb{margin:0}")));
            // TrimStart strips a byte order mark if the page wrote one, so only the text itself is
            // compared.
            Assert.Equal("a{color:red}\nb{margin:0}", File.ReadAllText(AppDir + "job33.css").TrimStart('\uFEFF'));
            // A path that climbs above the site root with .. must be refused with an answer
            // starting with ['0'.
            Assert.StartsWith("['0'", UiTests.Post(new VelbeVio.Admin.AdminFun.File.Modi(), "/AdminFun/File/Modi.aspx", "action=save&FileName=/../job33.css&FileContent=x"));
        }
    }
}

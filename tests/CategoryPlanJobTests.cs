/*
 * Drives the category add and modify pages in process as the logged-in admin, then checks the
 * database directly. An auto-generation schedule and linked-category settings posted with the form
 * must be stored, read back when the form is reopened, and the schedule removed when a later save
 * leaves it out. The single test uses the restored content data from ContentJobTests.Data. Its
 * steps depend on each other and must run in order: add, then modify with a new schedule, then
 * modify without one.
 */
using System;
using System.IO;
using System.Web;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 栏目表单的“自动生成”分组：自动生成计划（AutoTime，admin.js 的 AutoTaskFun 写入）与关联生成的栏目（AssociateID…，AssociateClassID 加入），
    /// 经添加、修改页的保存存下，再打开表单时由 AutoTask.CategorySpecialAutoTask 与 CategorySpecial_AssociateCreate.WriteView 读出
    /// </summary>
    [Collection("velbevio_test")]
    public class CategoryPlanJobTests : IClassFixture<ContentJobTests.Data>
    {
        /// <summary>
        /// Runs one scalar query on its own connection and returns the result as text, so
        /// assertions compare strings. A null or DBNull result becomes an empty string through
        /// Convert.ToString.
        /// </summary>
        private static string Value(string sql)
        {
            using (Database db = new Database())
            {
                return Convert.ToString(db.GetValue(sql));
            }
        }

        /// <summary>
        /// 新栏目带着计划与关联保存：计划存为栏目任务（Type 2）并排好下次时间，关联存下；修改时换一个计划、关联照交回，再打开表单读到新计划与关联；
        /// 取消计划（不交 AutoTime）后保存，计划删除
        /// </summary>
        [Fact]
        public void CategoryKeepsItsAutoGenerationPlanAndLinkedPages()
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            using (Database db = new Database())
            {
                // Fills in an upload size only where the setting is empty. The private static
                // ClearCache on SiteInfo is then invoked by reflection so the pages read the
                // updated row and not a cached one.
                db.ExeSql("UPDATE WebSiteInfo SET UpFileSize='2097152' WHERE UpFileSize IS NULL OR UpFileSize=''");
            }
            typeof(Web.UI.Admin.System.SiteInfo).GetMethod("ClearCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            // Day schedule markup with a 03:00 time; the RunTime check below expects the next run
            // on the following day at 03:00:00.
            string day = "<velbevio name=\"day\" daycontent=\"1\" minute=\"time\" minutecontent=\"03:00\"></velbevio>";
            // Posts a new root category with model 1, the schedule, and one linked category (ID 1,
            // Conventional value 2); a reply beginning ['1' marks success.
            string add = UiTests.Post(new VelbeVio.Admin.Category.Add_Two(), "/Category/Add_Two.aspx", "action=save&parentid=0&Type=0&Modelid=1&ClassName=plan+job"
                + "&AutoTime=" + Uri.EscapeDataString(day) + "&AssociateID=1&AssociateConventional_1=2");
            Assert.StartsWith("['1'", add);
            // MAX picks the newest category with this name, so older rows with the same name from
            // earlier runs are not matched.
            string id = Value("SELECT MAX(ClassId) FROM Category WHERE ClassName='plan job'");
            // The schedule lands in System_AutoTak as a Type 2 row keyed by ClassID; RunTime is
            // formatted to seconds and compared with tomorrow plus 03:00:00.
            Assert.Equal(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + " 03:00:00", Value("SELECT DATE_FORMAT(RunTime,'%Y-%m-%d %H:%i:%s') FROM System_AutoTak WHERE Type='2' AND ClassID='" + id + "'"));
            // The link row is Type 0 for this category and AssociateID 1, holding the Conventional
            // value 2 that was posted.
            Assert.Equal("2", Value("SELECT Conventional FROM CategorySpecial_AssociateCreate WHERE Type='0' AND ClassID='" + id + "' AND AssociateID='1'"));

            // Opening Modi without action=save loads the category into the page's private template
            // and URL fields; field reads them by reflection so the save form hands back exactly
            // what was loaded.
            VelbeVio.Admin.Category.Modi view = new VelbeVio.Admin.Category.Modi();
            UiTests.Post(view, "/Category/Modi.aspx", "ClassId=" + id + "&Type=0");
            Func<string, string> field = n => (string)typeof(VelbeVio.Admin.Category.Modi).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
            // Week schedule looping every 90 minutes with one item; it replaces the day schedule
            // on save.
            string week = "<velbevio name=\"week\" daycontent=\"135\" minute=\"loop\" minutecontent=\"90\"><item value=\"8-17\">30</item></velbevio>";
            // The form keeps link 1 with value 2 and adds the category itself as a link with two
            // Conventional values, 1 and 3, which are stored joined as 13.
            string form = "action=save&ClassId=" + id + "&Type=0&ClassName=plan+job&IsNavi=1"
                + "&Index_Tem_Classid=" + field("index_tem_class") + "&Index_Tem_Listid=" + field("index_tem_list")
                + "&List_Tem_Classid=" + field("list_tem_class") + "&List_Tem_Listid=" + field("list_tem_list")
                + "&Content_Tem_Classid=" + field("content_tem_class") + "&Content_Tem_Listid=" + field("content_tem_list")
                + "&ClassUrl=" + Uri.EscapeDataString(field("classurl")) + "&ListUrl=" + Uri.EscapeDataString(field("listurl")) + "&Content_Url=" + Uri.EscapeDataString(field("content_url"))
                + "&AssociateID=1&AssociateConventional_1=2&AssociateID=" + id + "&AssociateConventional_" + id + "=1&AssociateConventional_" + id + "=3";
            Assert.Contains("栏目修改成功", UiTests.Post(new VelbeVio.Admin.Category.Modi(), "/Category/Modi.aspx", form + "&AutoTime=" + Uri.EscapeDataString(week)));
            // CategorySpecialAutoTask renders the stored schedule HTML-encoded, so finding the
            // encoded week markup shows the new plan replaced the old one.
            Assert.Contains(HttpUtility.HtmlEncode(week), Web.UI.Admin.System.AutoTask.CategorySpecialAutoTask(0, id));
            string links = Web.UI.Admin.CategorySpecial_AssociateCreate.WriteView(id, "1", "0");
            Assert.Contains("name=\"AssociateID\" value=\"1\"", links);
            Assert.Contains("name=\"AssociateID\" value=\"" + id + "\"", links);
            Assert.Equal("13", Value("SELECT Conventional FROM CategorySpecial_AssociateCreate WHERE Type='0' AND ClassID='" + id + "' AND AssociateID='" + id + "'"));

            // Same form without AutoTime: the Type 2 task row is deleted while both link rows
            // stay.
            Assert.Contains("栏目修改成功", UiTests.Post(new VelbeVio.Admin.Category.Modi(), "/Category/Modi.aspx", form));
            Assert.Equal("0", Value("SELECT COUNT(*) FROM System_AutoTak WHERE Type='2' AND ClassID='" + id + "'"));
            Assert.Equal("2", Value("SELECT COUNT(*) FROM CategorySpecial_AssociateCreate WHERE Type='0' AND ClassID='" + id + "'"));
        }
    }
}

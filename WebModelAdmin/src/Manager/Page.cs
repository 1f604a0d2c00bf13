/*
 * Data holder for one paging style: an ID, a title and its content, all strings that start empty.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>分页样式(Manager_Page表)
    /// </summary>
    public class Page
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
    }
}

/*
 * Data holder for one shortcut-bar entry; ID and UserID are integers starting at zero, and the
 * text members are empty strings.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>快捷栏(Manager_Fast_Bar表)
    /// </summary>
    public class FastBar
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; } = "";
        public string Url { get; set; } = "";
        public string Parameter { get; set; } = "";
    }
}

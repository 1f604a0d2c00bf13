/*
 * Data holder for a repeated-address row that ties a category or special and a template ID to a
 * URL; the four-argument constructor sets all members in property order.
 */
namespace Web.Model.Admin
{
    /// <summary>重复地址(Repeat_Url表)：Type 0栏目 1专题
    /// </summary>
    public class Repeat_Url
    {
        public Repeat_Url() { }
        public Repeat_Url(string Type, string ClassID, string TemID, string Url)
        {
            this.Type = Type; this.ClassID = ClassID; this.TemID = TemID; this.Url = Url;
        }
        public string Type { get; set; } = "";
        public string ClassID { get; set; } = "";
        public string TemID { get; set; } = "";
        public string Url { get; set; } = "";
    }
}

/*
 * Holds one row of a model's sort scheme: an ID, its ModelID, a Name and two column values. Each
 * property starts as an empty string, and the five-argument constructor sets all of them.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>模型排序方案(Content_Model_Sort表)
    /// </summary>
    public class Model_Sort
    {
        public Model_Sort() { }
        public Model_Sort(string ID, string ModelID, string Name, string Column1, string Column2)
        {
            this.ID = ID; this.ModelID = ModelID; this.Name = Name; this.Column1 = Column1; this.Column2 = Column2;
        }
        public string ID { get; set; } = "";
        public string ModelID { get; set; } = "";
        public string Name { get; set; } = "";
        public string Column1 { get; set; } = "";
        public string Column2 { get; set; } = "";
    }
}

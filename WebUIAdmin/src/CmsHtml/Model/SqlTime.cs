namespace CmsHtml.Model
{
    /// <summary>
    /// 一次生成中的一条 SQL（Label 为 SQL）或一个区块（Label 以 &amp; 开头，为转义后的标签）的耗时
    /// </summary>
    public class SqlTime
    {
        public string TemID = "";
        public string Label = "";
        public long Time;
        public int Depth;
    }
}

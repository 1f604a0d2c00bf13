// Stand-in for Base.Office.Word, which converts a Word document to HTML through Word COM
// automation (Windows with Microsoft Word only). That is not available here, so WordToHtml returns
// "" and sets ErrorString, and callers show that message.
namespace Base.Office
{
    public class Word
    {
        public string fileName = "";
        public string UploadFilePath = "";
        public string ErrorString = "";

        public string WordToHtml()
        {
            ErrorString = "本服务器不支持 Word 转换（需要 Windows 和 Microsoft Word）。";
            return "";
        }
    }
}

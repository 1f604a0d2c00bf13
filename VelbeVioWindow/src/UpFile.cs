using System;
using System.Text;
using System.Web;

using Base.Fun;

namespace VelbeVio.Window
{
    /// <summary>
    /// 上传文件信息
    /// </summary>
    public class UpFile
    {
        /// <summary>
        /// 获取附件查看图片 
        /// imgFileDiv("#divView", "inputName","inputId", "filesize", "fileext","syscutpic", "inputvalue", "Edit", "1.Filling/2.Void _bk.jpg", "width", "height", ...)
        /// </summary>
        /// <param name="divView">域名</param>
        /// <param name="inputName">附近输入-name</param>
        /// <param name="inputId">附近输入-id</param>
        /// <param name="inputValue">文件地址</param>
        /// <param name="upFileSize">文件大小限制(0为无限制)</param>
        /// <param name="upFileExt">文件类型限制(仅支持例如".jpg|.gif")</param>
        /// <param name="syscutpic">是否生成缩略图(空缺为不生成)</param>
        /// <param name="isEdit">是否可编辑</param>
        /// <param name="cutType">生成缩略图类型(1.Filling/2.Void)</param>
        /// <param name="width">图片缩略宽</param>
        /// <param name="height">图片缩略高</param>
        /// <param name="isInput">是否显示输入框，不显示需要设置width和height</param>
        /// <param name="isScriptTag">是否添加script标签</param>
        /// <param name="title">图片描述</param>
        /// <param name="upType">图片类型(1.view/2.image/3.flash)</param>
        /// <returns>返回值</returns>
        public static string upFileView(string divView, string inputName, string inputId, string inputValue,string upFileSize,string upFileExt,string syscutpic,
            bool isEdit, string cutType, string width, string height,bool isInput,bool isScriptTag,string title,string upType)
        {
            StringBuilder returnValue = new StringBuilder();
            if (isScriptTag)
                returnValue.Append("<script type=\"text/javascript\">");
            returnValue.Append(string.Format("imgFileDiv(\"#{0}\", \"{1}\", \"{2}\", {3}, \"{4}\",\"{13}\",\"{5}\", {9}, {10},\"{6}\",{7},{11},'{8}','{12}');",
                divView, inputName, inputId, upFileSize, upFileExt, syscutpic, inputValue , isEdit ? "1" : "null", cutType, fun.IsZero(width), fun.IsZero(height), isInput ? "1":"null", title, upType));
            if (isScriptTag)
                returnValue.Append("</script>");
            return returnValue.ToString();
        }
    }
}

using System;

namespace Web.Model
{
    /// <summary>
    /// 创建距离XML 文件类
    /// </summary>
    [Serializable]
    public class AutoTask
    {
        /// <summary>
        /// 创建JS文件类型 HTML.创建HTML文件 JS.创建JS文件 LARLIST.创建指定ID分类的所有文章页面
        /// LARCONTENT.创建指定ID顶级分类的所有文章页面
        /// </summary>
        private string type = "";

        /// <summary>
        /// 创建类型打包文件地址  传载的是XML分类文件：/Admin/services/autotask/HTML/2012/01/02/181050.xml
        /// 关键字类型为HTMLLIST 还可以传是ID(等同LARLIST) 如果是顶级传类型LARCONTENT 在任何操作之前
        /// 分类创建专用于：设定了标签管理模板
        /// </summary>
        private string content = "";

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime addtime;


        /// <summary>
        /// 创建类型
        /// </summary>
        public string Type
        {
            // Type is free text. The codes listed on the field (HTML, JS, LARLIST, LARCONTENT) are
            // not enforced here.
            set { type = value; }
            get { return type; }
        }

        /// <summary>
        /// 创建类型打包文件内容
        /// </summary>
        public string Content
        {
            // Content may hold either a file path or an ID, depending on Type. This class does not
            // tell them apart.
            set { content = value; }
            get { return content; }
        }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime
        {
            // addtime has no initializer, so an unset AddTime reads as DateTime.MinValue.
            set { addtime = value; }
            get { return addtime; }
        }
    }
}

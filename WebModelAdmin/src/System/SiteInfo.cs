/*
 * Holds the site-wide settings record: naming and URL, static HTML output, page metadata, admin
 * access limits, upload rules, watermarking, outgoing mail, second-level domains, versions and
 * several display switches. It is built either empty, which leaves fields at their initializers,
 * or through one long constructor that assigns thirty-nine values in a fixed parameter order. Many
 * switches are strings with a "0" default rather than bools, and some numeric settings such as
 * PageSize and UpFileSize are text. The long constructor sets neither version field nor IsAutoDel,
 * so those keep their defaults either way.
 */
namespace Web.Model.Admin.System
{
    public class SiteInfo
    {
        #region 初始化本类别
        /// <summary>
        /// Fields without initializers stay null (strings) or 0 (ints) after this constructor,
        /// while those with initializers keep them, for example PageSize "15" and EditorStyle "v3".
        /// </summary>
        public SiteInfo()
        { }

        /// <summary>
        /// Arguments are positional and many adjacent ones are strings, so a swapped pair compiles
        /// without error; the mail values come in the order Smtp, From, Name, CnName, Pass, which
        /// differs from the field declaration order below.
        /// </summary>
        public SiteInfo(int id, string webName, string cacheName, string webUrl, int isCreateHtml, string isZipHtml, string htmlExt, string webTitle, string webKeywords, string webDescription, string copyRight, string icpRecordNumber, string webKey, string allowAdminIP, int adminLoginErrorTimes, string badWords, string cutPicPath, string upFilePath, string upFileExt, string upFileSize, int waterMark, int waterMark_WH, string waterMark_Word, string waterMark_Pic, string emailSmtp, string emailFrom, string emailName, string emailCnName, string emailPass, int isOpenSecondDomain, string modelDomainUrl, string picDomainUrl, string jsDomainUrl, string isConsole, string isAutoCreate, string defaultPageType, string isOpenWord, string pagesize, string editorstyle)
        {
            // Each assignment overrides the matching field initializer, so passing null for
            // isZipHtml or pagesize leaves null rather than "0" or "15".
            this.id = id;
            this.webName = webName;
            this.cacheName = cacheName;
            this.webUrl = webUrl;
            this.isCreateHtml = isCreateHtml;
            this.isZipHtml = isZipHtml;
            this.htmlExt = htmlExt;
            this.webTitle = webTitle;
            this.webKeywords = webKeywords;
            this.webDescription = webDescription;
            this.copyRight = copyRight;
            this.icpRecordNumber = icpRecordNumber;
            this.webKey = webKey;
            this.allowAdminIP = allowAdminIP;
            this.adminLoginErrorTimes = adminLoginErrorTimes;
            this.badWords = badWords;
            this.cutPicPath = cutPicPath;
            this.upFilePath = upFilePath;
            this.upFileExt = upFileExt;
            this.upFileSize = upFileSize;
            this.waterMark = waterMark;
            this.waterMark_WH = waterMark_WH;
            this.waterMark_Word = waterMark_Word;
            this.waterMark_Pic = waterMark_Pic;
            this.emailSmtp = emailSmtp;
            this.emailFrom = emailFrom;
            this.emailName = emailName;
            this.emailCnName = emailCnName;
            this.emailPass = emailPass;
            this.isOpenSecondDomain = isOpenSecondDomain;
            this.modelDomainUrl = modelDomainUrl;
            this.picDomainUrl = picDomainUrl;
            this.jsDomainUrl = jsDomainUrl;
            this.isConsole = isConsole;
            this.isAutoCreate = isAutoCreate;
            this.defaultPageType = defaultPageType;
            // The parameter isOpenWord feeds the lower-case field isopenword, and pagesize and
            // editorstyle likewise feed PageSize and EditorStyle.
            this.isopenword = isOpenWord;
            this.pagesize = pagesize;
            this.editorstyle = editorstyle;
        }

        #endregion

        #region 属性定义

        /// <summary>
        /// The "0" default survives only when the parameterless constructor is used.
        /// </summary>
        private string isZipHtml = "0";

        /// <summary>
        /// Both start empty; the long constructor replaces them with its allowAdminIP and badWords
        /// arguments, and nothing here splits or parses them.
        /// </summary>
        private string allowAdminIP = "";
        private string badWords = "";

        /// <summary>
        /// The second-domain switch is an int while most switches below are strings, so check a
        /// member's type before comparing it to 1 or "1".
        /// </summary>
        private int isOpenSecondDomain;
        /// <summary>
        /// The three domain fields have no initializer and are null after the parameterless
        /// constructor.
        /// </summary>
        private string modelDomainUrl;
        private string picDomainUrl;
        private string jsDomainUrl;

        /// <summary>
        /// 是否开启二级域名
        /// </summary>
        public int IsOpenSecondDomain
        {
            get { return isOpenSecondDomain; }
            set { isOpenSecondDomain = value; }
        }

        /// <summary>
        /// 模板素材绑定的二级域名
        /// </summary>
        public string ModelDomainUrl
        {
            get { return modelDomainUrl; }
            set { modelDomainUrl = value; }
        }
        /// <summary>
        /// 图片二级域名
        /// </summary>
        public string PicDomainUrl
        {
            get { return picDomainUrl; }
            set { picDomainUrl = value; }
        }
        /// <summary>
        /// js二级域名
        /// </summary>
        public string JsDomainUrl
        {
            get { return jsDomainUrl; }
            set { jsDomainUrl = value; }
        }


        /// <summary>
        /// ID is an int and reads 0 after the parameterless constructor, unlike the string IDs of
        /// the other records in this namespace.
        /// </summary>
        private int id;
        public int ID
        {
            set { this.id = value; }
            get { return this.id; }
        }

        /// <summary>
        /// WebName, CacheName, WebUrl and the other string settings below without an initializer
        /// start null, not empty, when the parameterless constructor is used, so string methods
        /// called on them need a null check.
        /// </summary>
        private string webName;
        public string WebName
        {
            set { this.webName = value; }
            get { return this.webName; }
        }

        private string cacheName;
        public string CacheName
        {
            set { this.cacheName = value; }
            get { return this.cacheName; }
        }

        private string webUrl;
        public string WebUrl
        {
            set { this.webUrl = value; }
            get { return this.webUrl; }
        }

        /// <summary>
        /// An int switch, while IsZipHtml beside it is a string switch.
        /// </summary>
        private int isCreateHtml;
        public int IsCreateHtml
        {
            set { this.isCreateHtml = value; }
            get { return this.isCreateHtml; }
        }

        /// <summary>
        /// 静态文件是否压缩
        /// </summary>
        public string IsZipHtml
        {
            set { this.isZipHtml = value; }
            get { return this.isZipHtml; }
        }

        private string htmlExt;
        public string HtmlExt
        {
            set { this.htmlExt = value; }
            get { return this.htmlExt; }
        }

        private string webTitle;
        public string WebTitle
        {
            set { this.webTitle = value; }
            get { return this.webTitle; }
        }

        private string webKeywords;
        public string WebKeywords
        {
            set { this.webKeywords = value; }
            get { return this.webKeywords; }
        }

        private string webDescription;
        public string WebDescription
        {
            set { this.webDescription = value; }
            get { return this.webDescription; }
        }

        private string copyRight;
        public string CopyRight
        {
            set { this.copyRight = value; }
            get { return this.copyRight; }
        }

        private string icpRecordNumber;
        public string ICPRecordNumber
        {
            set { this.icpRecordNumber = value; }
            get { return this.icpRecordNumber; }
        }

        private string webKey;
        public string WebKey
        {
            set { this.webKey = value; }
            get { return this.webKey; }
        }

        public string AllowAdminIP
        {
            set { this.allowAdminIP = value; }
            get { return this.allowAdminIP; }
        }

        /// <summary>
        /// A count held as int; nothing here keeps it non-negative.
        /// </summary>
        private int adminLoginErrorTimes;
        public int AdminLoginErrorTimes
        {
            set { this.adminLoginErrorTimes = value; }
            get { return this.adminLoginErrorTimes; }
        }

        public string BadWords
        {
            set { this.badWords = value; }
            get { return this.badWords; }
        }

        private string cutPicPath;
        public string CutPicPath
        {
            set { this.cutPicPath = value; }
            get { return this.cutPicPath; }
        }

        private string upFilePath;
        public string UpFilePath
        {
            set { this.upFilePath = value; }
            get { return this.upFilePath; }
        }

        private string upFileExt;
        public string UpFileExt
        {
            set { this.upFileExt = value; }
            get { return this.upFileExt; }
        }

        /// <summary>
        /// The upload size limit is text; nothing here enforces a unit or format, so readers must
        /// parse it.
        /// </summary>
        private string upFileSize;
        public string UpFileSize
        {
            set { this.upFileSize = value; }
            get { return this.upFileSize; }
        }

        private int waterMark;
        public int WaterMark
        {
            set { this.waterMark = value; }
            get { return this.waterMark; }
        }

        /// <summary>
        /// The setter does not enforce the 0 to 9 span noted on the property, so 10 or -1 are
        /// stored as given.
        /// </summary>
        private int waterMark_WH;
        /// <summary>
        /// 0左上角-9右下角
        /// </summary>
        public int WaterMark_WH
        {
            set { this.waterMark_WH = value; }
            get { return this.waterMark_WH; }
        }

        private string waterMark_Word;
        public string WaterMark_Word
        {
            set { this.waterMark_Word = value; }
            get { return this.waterMark_Word; }
        }

        private string waterMark_Pic;
        public string WaterMark_Pic
        {
            set { this.waterMark_Pic = value; }
            get { return this.waterMark_Pic; }
        }

        private string emailName;
        /// <summary>
        /// 官方Email邮箱帐户
        /// </summary>
        public string EmailName
        {
            get { return emailName; }
            set { emailName = value; }
        }

        private string emailCnName;
        /// <summary>
        /// 官方Email邮箱帐户中文名
        /// </summary>
        public string EmailCnName
        {
            get { return emailCnName; }
            set { emailCnName = value; }
        }


        private string emailSmtp;
        /// <summary>
        /// SMTP服务器
        /// </summary>
        public string EmailSmtp
        {
            get { return emailSmtp; }
            set { emailSmtp = value; }
        }

        private string emailFrom;
        /// <summary>
        /// 发件人Email
        /// </summary>
        public string EmailFrom
        {
            get { return emailFrom; }
            set { emailFrom = value; }
        }

        private string emailPass;
        /// <summary>
        /// SMTP服务器密码.
        /// </summary>
        public string EmailPass
        {
            get { return emailPass; }
            set { emailPass = value; }
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string VerSion
        {
            get { return verSion; }
            set { verSion = value; }
        }

        /// <summary>
        /// 旧版本
        /// </summary>
        public string OldVerSion
        {
            get { return oldVersion; }
            set { oldVersion = value; }
        }

        /// <summary>
        /// Until a setter runs, VerSion and OldVerSion are both empty, so comparing them on a new
        /// object reports them equal.
        /// </summary>
        private string verSion = "";
        private string oldVersion = "";


        /// <summary>
        /// 是否开启偷菜样式
        /// </summary>
        public string IsConsole
        {
            get { return isConsole; }
            set { isConsole = value; }
        }

        /// <summary>
        /// A string switch with a "0" default; the long constructor replaces it with its isConsole
        /// argument.
        /// </summary>
        private string isConsole = "0";


        /// <summary>
        /// 模板栏目如果没有生成文件是否自动生成
        /// </summary>
        public string IsAutoCreate
        {
            get { return isAutoCreate; }
            set { isAutoCreate = value; }
        }

        private string isAutoCreate = "0";

        /// <summary>
        /// 默认跳转页面
        /// </summary>
        public string DefaultPageType
        {
            get { return defaultPageType; }
            set { defaultPageType = value; }
        }

        /// <summary>
        /// Kept as text with a "0" default; no set of allowed page types is defined here.
        /// </summary>
        private string defaultPageType = "0";

        /// <summary>
        /// 启用在线编辑状态
        /// </summary>
        public string IsOpenWord
        {
            get { return isopenword; }
            set { isopenword = value; }
        }

        private string isopenword = "0";

        /// <summary>
        /// 主页分页条数
        /// </summary>
        public string PageSize
        {
            get { return pagesize; }
            set { pagesize = value; }
        }

        /// <summary>
        /// The default "15" is text, so a number needs parsing: int.Parse("15") gives 15, while an
        /// empty string passed through the long constructor makes int.Parse throw.
        /// </summary>
        private string pagesize = "15";

        /// <summary>
        /// 是否启用内容自动删除
        /// </summary>
        public string IsAutoDel
        {
            get { return isautodel; }
            set { isautodel = value; }
        }

        private string isautodel = "0";

        /// <summary>
        /// 编辑器样式
        /// </summary>
        public string EditorStyle
        {
            get { return editorstyle; }
            set { editorstyle = value; }
        }

        /// <summary>
        /// Defaults to "v3", the only default in this record that is neither a number nor empty.
        /// </summary>
        private string editorstyle = "v3";

        #endregion

    }
}

namespace Web.Model
{
    /// <summary>
    /// These are const fields, so their values are copied into the calling assemblies at compile
    /// time. Changing an address means rebuilding every assembly that uses it.
    /// </summary>
    public class Update
    {
        /// <summary>
        /// 官方、模板直播模块更新程序地址
        /// </summary>
        public const string LivePath = "http://live.vendor.example/";

        /// <summary>
        /// 官网程序更新地址
        /// </summary>
        public const string UpdatePath = "http://update.vendor.example/";
        /// <summary>
        /// 官方帮助说明地址
        /// </summary>
        public const string HelpPath = "http://help.vendor.example/";

        /// <summary>
        ///  正式版本CSS模板地址
        /// </summary>
        public const string StyleModulePath = "http://stylemodule.vendor.example/";
        /// <summary>
        /// 在线商店
        /// </summary>
        public const string PlusPath = "http://plus.vendor.example/";

    }
}

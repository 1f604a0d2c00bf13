/*
 * Pairs a numeric file type with a name and a permission flag.
 */
namespace Web.Model
{
    #region 1、[系统FileType类型值]
    /// <summary>系统FileType类型值
    /// 若<功能>改动时请修改此文件<功能>代码
    /// </summary>
    public partial class AdminFileTypeValue
    {
        /// <summary>
        /// FileValue has no initializer, so the parameterless constructor leaves it at 0 and
        /// FilePermissions at false.
        /// </summary>
        public int FileValue;
        public string FileName = "";
        public bool FilePermissions = false;

        public AdminFileTypeValue() { }
        /// <summary>[含参构造函数]
        /// </summary>
        /// <param name="FileValue">类型值</param>
        /// <param name="FileName">类型的含义</param>
        /// <param name="FilePermissions">如果此值为TRUE,这表示,如果有此类型的权限,这可以上传此FileType文件！</param>
        public AdminFileTypeValue(int FileValue, string FileName, bool FilePermissions)
        {
			// The parameters share the field names, so the this. prefix is what makes each
			// assignment reach the field.
			this.FileValue=FileValue;
			this.FileName=FileName;
			this.FilePermissions=FilePermissions;
        }
    }
    #endregion
}

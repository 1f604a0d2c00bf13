/*
 * Describes one table column: its name, type, length, scale, default value and that value's name,
 * plus flags for auto-increment, full-text indexing and nullability. The properties are plain
 * fields with no validation and no link between them.
 */
namespace Base.DataBase.Model
{
	/// <summary>
	/// 数据字段
	/// </summary>
	public class Word
	{
        private string colname = "";
        /// <summary>
        /// 字段名
        /// </summary>
        public string ColName
		{
            set { colname = value; }
            get { return colname; }
		}

        private bool colstat = false;
        /// <summary>
        /// 是否是自增字段
        /// </summary>
        public bool ColStat
		{
			set{ colstat = value; }
			get{ return colstat; }
		}

        private string typename = "";
        /// <summary>
        /// 字段类型
        /// </summary>
        public string TypeName
		{
			set{ typename = value; }
			get{ return typename; }
		}

        /// <summary>
        /// Xscale and Length start at 0 and are never checked for range or against TypeName.
        /// </summary>
        private int xscale = 0;
        /// <summary>
        /// 保留小数位数
        /// </summary>
        public int Xscale
		{
			set{ xscale = value; }
			get{ return xscale; }
		}

        private bool isfulltextindexed = false;
        /// <summary>
        /// 是否生成全文索引
        /// </summary>
        public bool IsFulltextindexed
		{
			set{ isfulltextindexed = value; }
			get{ return isfulltextindexed; }
		}

        private int length = 0;
        /// <summary>
        /// 字段长度
        /// </summary>
        public int Length
		{
			set{ length = value; }
			get{ return length; }
		}

        private string defaultvalue = "";
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
		{
			set{ defaultvalue = value; }
			get{ return defaultvalue; }
		}

        private string defaultkeyname = "";
        /// <summary>
        /// 默认值名称
        /// </summary>
        public string DefaultKeyName
		{
			set{ defaultkeyname = value; }
			get{ return defaultkeyname; }
		}

        /// <summary>
        /// Nullability defaults to true, unlike the other flags, which default to false, so a new
        /// column is nullable until set otherwise.
        /// </summary>
        private bool isnullable = true;
        /// <summary>
        /// 是否可为空
        /// </summary>
        public bool IsNullable
		{
			set{ isnullable = value; }
			get{ return isnullable; }
		}
	}
}

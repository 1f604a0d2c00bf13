/*
 * Reads and saves the single-row site-creation settings through the data-access Setup class, and
 * logs each save.
 */
namespace Web.UI.Admin.WebIIS
{
    /// <summary>
    /// 服务器站点创建配置（单行）
    /// </summary>
    public class Setup
    {
        private Web.DAL.Admin.WebIIS.Setup SetupDAL = new Web.DAL.Admin.WebIIS.Setup();

        public Web.Model.Admin.WebIIS.Setup view()
        {
            return SetupDAL.Read();
        }

        /// <summary>
        /// 保存配置：已有则修改，否则添加
        /// </summary>
        public bool Add(Web.Model.Admin.WebIIS.Setup SetupModel)
        {
            // When Update reports zero rows, the settings are inserted as a new row instead.
            if (SetupDAL.Update(SetupModel) == 0)
            {
                SetupDAL.Insert(SetupModel);
            }
            Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("WebIIS_Setup"));
            return true;
        }
    }
}

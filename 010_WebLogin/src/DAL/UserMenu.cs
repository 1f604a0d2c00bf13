using System.Collections.Generic;
using System.Data;
using Base.Conn;

namespace WebLogin.DAL
{
    /// <summary>
    /// 会员中心菜单
    /// </summary>
    public class UserMenu
    {
        /// <summary>
        /// 读取某一层的菜单
        /// </summary>
        public List<Model.UserMenu> ReadList(string Depth)
        {
            List<Model.UserMenu> list = new List<Model.UserMenu>();
            Database db = new Database();
            DataTable dt = db.GetData("SELECT [ID],[ParentID],[Depth],[Title],[Url],[IsFrame],[UserType] FROM [All_UserMenu] Where [Depth]=@Depth order by [ID]", db.CreateParameter("@Depth", Depth, DbType.Int32));
            db.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new Model.UserMenu
                {
                    id = dr["ID"].ToString(),
                    parentID = dr["ParentID"].ToString(),
                    depth = dr["Depth"].ToString(),
                    title = dr["Title"].ToString(),
                    url = dr["Url"].ToString(),
                    isframe = dr["IsFrame"].ToString(),
                    UserType = dr["UserType"].ToString()
                });
            }
            dt.Dispose();
            return list;
        }
    }
}

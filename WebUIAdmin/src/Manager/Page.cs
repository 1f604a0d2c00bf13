/*
 * Manages page block records: Add, Modiy and Del write through the data layer, mirror the block
 * content into a template file named after the record ID, log the action, then call Create to
 * rebuild a JavaScript array of every block's ID and title for the admin area. These side effects
 * happen only when the data layer reports success. GetOption builds HTML option elements from the
 * same record list.
 */
using System;
namespace Web.UI.Admin.Manager
{
	/// <summary>
	/// 页面块操作
	/// </summary>
	public class Page
	{
		/// <summary>
		/// 页面块数据操作
		/// </summary>
		private Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
        /// <summary>
        /// 添加页面块
        /// </summary>
        /// <param name="PageModel">页面块模型类</param>
        /// <returns>是否添加成功</returns>
        public bool Add(ref Web.Model.Admin.Manager.Page PageModel)
        {
            // PageModel is passed by ref and replaced with the model that Insert returns, so the
            // caller gets back the stored record with its ID.
            bool result = false;
            //写入到数据表中
            PageModel = PageBLL.Insert(PageModel);
            // The directory, content file, log entry and script rebuild happen only when pnumeric
            // accepts the returned ID; otherwise the method returns false.
            if (Base.Fun.fun.pnumeric(PageModel.ID))
            {
                //创建目录
                Base.IO.Dir.CheckDir("/Template/System/Page/");
                //创建文件
                Base.IO.File.createfile(PageModel.Content, "/Template/System/Page/" + PageModel.ID + ".yq");
                // This class logs with code 1 for add, 2 for modify and 3 for delete.
                Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Manager_Page"));
                // The script is rebuilt after each change so the admin list shows current titles.
                Create();
                result = true;
            }
            return result;
        }
        public void ModiCssTime(string id)
        {
            PageBLL.UpdateCssTime(id);
        }
		/// <summary>
		/// 修改页面块
		/// </summary>
		/// <param name="PageModel">页面块模型类</param>
		/// <returns></returns>
		public bool Modiy(Web.Model.Admin.Manager.Page PageModel)
		{
            bool result = false;
            //更新数据表
            int count = PageBLL.Update(PageModel);
            // When no row is updated, nothing else runs and the method returns false.
            if (count > 0)
            {
                result = true;
                // Only the file rewrite depends on the ID check; the log entry and the script
                // rebuild run after any successful update.
                if (Base.Fun.fun.pnumeric(PageModel.ID))
                {
                    Base.IO.File.createfile(PageModel.Content, "/Template/System/Page/" + PageModel.ID + ".yq");
                }
                Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Manager_Page"));
                Create();
            }
			return result;
		}
		/// <summary>
		/// 删除页面块
		/// </summary>
		/// <param name="id">页面块ID</param>
		/// <returns></returns>
		public bool Del(string id)
		{
            bool result = false;
            //删除数据操作
            int count = PageBLL.Delete(id);
            if (count > 0)
            {
                result = true;
                // The template file is removed only for ids that pnumeric accepts, but the log
                // entry and the rebuild still run after any successful delete.
                if (Base.Fun.fun.pnumeric(id))
                {
                    Base.IO.File.DelFile("/Template/System/Page/" + id + ".yq");
                }
                Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Manager_Page"));
                Create();
            }
			return result;
		}
		/// <summary>
		/// 页面块查询
		/// </summary>
		/// <returns>页面块的HTML列表</returns>
        public string View()
        {
            return PageBLL.View(Web.UI.Admin.System.SiteInfo.GetPageSize());
        }
        /// <summary>
        /// 查看页面块详细信息
        /// </summary>
        /// <param name="id">页面块ID</param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Page View(string id)
        {
            return PageBLL.View(id);
        }
        /// <summary>
        /// 生成页面块JS文件
        /// </summary>
        public void Create()
        {
            // With no argument, the output goes under the directory that RealManagementDirectory
            // returns.
            Create(Base.Fun.Management.RealManagementDirectory());
        }
        /// <summary>
        ///生成页面块JS文件
        /// </summary>
        /// <param name="AdminPath">后台目录</param>
        public void Create(string AdminPath)
        {
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
            global::System.Collections.Generic.List<Web.Model.Admin.Manager.Page> ls = PageBLL.ReadList();
            // An empty list still produces TempPage.js, as an empty file, and the file is still
            // registered.
            if (ls.Count > 0)
            {
                sb.Append("PageList = new Array(");
                int dd = 0;
                foreach (Web.Model.Admin.Manager.Page pagemodel in ls)
                {
                    // The comma is skipped only for the last item. With three records, dd 0 and dd
                    // 1 add a comma and dd 2 does not.
                    sb.Append("new Array(\"" + pagemodel.ID + "\", \"" + pagemodel.Title + "\")" + (dd + 1 != ls.Count ? "," : ""));
                    dd++;
                }
                sb.Append(");");
            }
            Base.IO.File.createfile(sb.ToString(), AdminPath + "/Js/TempPage.js");
            Web.UI.Admin.System.TaskMess.Add_Js("Js/TempPage.js");
        }
        /// <summary>
        /// 返回Option的内部DOM
        /// </summary>
        /// <param name="SID">被选择的项目ID</param>
        /// <returns></returns>
        public static string GetOption(string SID)
        {
            // Because the method is static, it creates its own data layer instance instead of
            // using the field.
            Web.BLL.Admin.Manager.Page PageBLL = new Web.BLL.Admin.Manager.Page();
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
            global::System.Collections.Generic.List<Web.Model.Admin.Manager.Page> ls = PageBLL.ReadList();
            if (ls.Count > 0)
            {
                foreach (Web.Model.Admin.Manager.Page pagemodel in ls)
                {
                    // SID must not be null, because Equals is called on it. The option whose ID
                    // equals SID gets the Selected attribute.
                    sb.Append("<option" + (SID.Equals(pagemodel.ID) ? " Selected=\"Selected\"" : "") + " value=\"" + pagemodel.ID + "\">" + pagemodel.Title + "</option>");
                }
            }
            return sb.ToString();
        }
	}
}

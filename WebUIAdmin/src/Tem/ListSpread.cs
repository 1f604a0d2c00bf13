/*
 * Manages the extension styles attached to content lists: it checks for duplicates, inserts,
 * updates and deletes rows through the business layer, and keeps one set of text files per style
 * in step with each row. On a successful insert or update, the CssName and Css text and the style
 * model id are written to files named after the row id, and the change is logged. Deletion first
 * asks Relationship whether the style is still in use, then removes the row, its linked style
 * modules and its files. Bulk deletes by list or style model remove the files before the rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using Base.Log;
using ListSpreadModel = Web.Model.Admin.Tem.ListSpread;
using ListSpreadManage = Web.BLL.Admin.Tem.ListSpread;
using ListSpreadOnStyleModelModel = Web.Model.Admin.Tem.ListSpreadOnStyleModel;

namespace Web.UI.Admin.Tem
{
    public class ListSpread
    {
        /// <summary>
        /// One business-layer instance is shared by all instance methods; the static CssModiTime
        /// creates its own.
        /// </summary>
        private ListSpreadManage LSBLL = new ListSpreadManage();

        //是否存在
        public bool AddTrue(ListSpreadModel LSModel)
        {
            bool BZ = true;
            if (Base.Fun.fun.pnumeric(LSModel.Id))
            {
                BZ = LSBLL.ExistID(LSModel) > 0;
            }
            else
            {
                BZ = LSBLL.Exist(LSModel) > 0;
            }
            return BZ;
        }
        /// <summary>
        /// LSModel is passed by ref so the caller gets back the model returned by Insert, including
        /// its new Id. No file is written or log entry made when that Id fails pnumeric.
        /// </summary>
        public bool Add(ref ListSpreadModel LSModel)
        {
            bool BZ = true;
            LSModel = LSBLL.Insert(LSModel);
            if (!Base.Fun.fun.pnumeric(LSModel.Id))
            {
                BZ = false;
            }
            else
            {
                // The CssName and Css files are written only when the text is non-empty, but the
                // style module file is always written.
                if (LSModel.CssName.Length > 0)
                {
                    File.createfile(LSModel.CssName, "/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                if (LSModel.Css.Length > 0)
                {
                    File.createfile(LSModel.Css, "/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }
                File.createfile(LSModel.StyleModuleId, "/Template/Velbevio_Spread/StyleModule_" + LSModel.Id + ".yq");
                Log.Add(1, Web.BLL.TablePrefix.GetTableName("Tem_Tem_ListSpread"), "ID=" + LSModel.Id);
            }
            return BZ;
        }
        /// <summary>
        /// Marks the CSS modification time only when the stored Css differs from the new text. Call
        /// it before the update is saved; afterwards the stored value already equals Css and
        /// nothing is marked. An unknown SpID does nothing.
        /// </summary>
        public static void CssModiTime(string SpID, string Css)
        {
            ListSpreadManage BLL = new ListSpreadManage();
            ListSpreadModel model = BLL.Read(SpID);
            if (model != null && !model.Css.Equals(Css))
            {
                BLL.SetCssModiTime(SpID);
            }
        }
        public bool Modiy(ListSpreadModel LSModel)
        {
            bool BZ = true;
            if (LSBLL.Update(LSModel) == 0)
            {
                BZ = false;
            }
            else
            {
                // Blank text deletes the file, so a cleared CssName or Css leaves no old file
                // behind.
                if (LSModel.CssName.Length > 0)
                {
                    File.createfile(LSModel.CssName, "/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_Spread/CssName_" + LSModel.Id + ".yq");
                }
                if (LSModel.Css.Length > 0)
                {
                    File.createfile(LSModel.Css, "/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_Spread/Css_" + LSModel.Id + ".yq");
                }

                File.createfile(LSModel.StyleModuleId, "/Template/Velbevio_Spread/StyleModule_" + LSModel.Id + ".yq");
                Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_ListSpread"), "ID=" + LSModel.Id);
            }
            return BZ;
        }
        private void DelFile(string id)
        {
            File.DelFile("/Template/Velbevio_Spread/CssName_" + id + ".yq");
            File.DelFile("/Template/Velbevio_Spread/Css_" + id + ".yq");
            File.DelFile("/Template/Velbevio_Spread/StyleModule_" + id + ".yq");
        }
        /// <summary>
        /// Returns a message string shaped as ['status','text'], where 1 means success and 0 means
        /// failure.
        /// </summary>
        public string Del(String action, string id)
        {
            string mess = "['1','扩展样式删除成功。']";
            // With any action other than "del", Relationship.DelListSpreadView returns a message
            // when the style is still in use; a non-empty message skips the delete and is returned
            // as it is.
            if (!action.Equals("del"))
            {
                ListSpreadModel model = View(id);
                if (model != null)
                {
                    mess = Relationship.DelListSpreadView(id, model.ListId);
                }
            }
            // Deletion runs when action is "del" or when the check returned an empty string. The
            // success message then stands unless Delete reports zero rows.
            if (action.Equals("del") || mess.Length == 0)
            {
                if (LSBLL.Delete(id) == 0)
                {
                    mess = "['0','扩展样式删除调入出错。']";
                }
                else
                {
                    //删除关联样式
                    Relationship.DelStyleModule(id);
                    //删除页面
                    DelFile(id);
                    Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_ListSpread"));
                    mess = "['1','扩展样式删除成功。']";
                }
            }
            return mess;
        }
        /// <summary>
        /// Files are removed before the rows because once DeleteOnStyleModel has run,
        /// ReadStyleModelList has nothing left to return.
        /// </summary>
        public void DelStyleModule(string stylemoduleid)
        {
            List<ListSpreadModel> ls = LSBLL.ReadStyleModelList(stylemoduleid);
            foreach (ListSpreadModel li in ls)
            {
                DelFile(li.Id);
            }
            LSBLL.DeleteOnStyleModel(stylemoduleid);
        }
        /// <summary>
        /// Returns false when DeleteOnList removes no rows, which includes a list that had no
        /// extension styles.
        /// </summary>
        public bool ListDel(string listid)
        {
            bool b = true;
            List<ListSpreadModel> ls = LSBLL.ReadListIDList(listid);
            foreach (ListSpreadModel li in ls)
            {
                DelFile(li.Id);
            }
            if (LSBLL.DeleteOnList(listid) == 0)
            {
                b = false;
            }
            return b;
        }
        public ListSpreadModel View(string id)
        {
            return LSBLL.Read(id);
        }
        /// <summary>
        /// Each item is read as a ListSpreadModel to get its Id and CssName, and an item whose Id
        /// equals ID is marked selected. For example, Id 7 with title A and CssName red gives
        /// &lt;option value="7" selected&gt;[A]red&lt;/option&gt;.
        /// </summary>
        public string ViewOption(string ListID, string ID)
        {
            StringBuilder BF = new StringBuilder();
            List<ListSpreadOnStyleModelModel> ls = LSBLL.ReadList_StyleModelMessList(ListID);
            foreach (ListSpreadOnStyleModelModel li in ls)
            {
                BF.Append("<option value=\"" + ((ListSpreadModel)li).Id + "\" " + (ID.Equals(((ListSpreadModel)li).Id) ? "selected" : "") + ">[" + li.Title + "]" + ((ListSpreadModel)li).CssName + "</option>");
            }
            return BF.ToString();
        }
        public string ViewList(string listid)
        {
            // The third argument is the filter fragment built by Relationship.UseNum from "a.id"
            // and "1".
            return LSBLL.View(Admin.System.SiteInfo.GetPageSize(), listid, Relationship.UseNum("a.id", "1"));
        }
    }
}

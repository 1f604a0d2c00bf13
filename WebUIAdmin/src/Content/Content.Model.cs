/*
 * Keeps per-user field-display settings for content models, classes and specials in step between
 * database rows, held by the business-layer Model_View, and generated .yq files under
 * Template/System/Model. Add and Del rewrite a user's rows of one IsType. ClassDel and UserDel
 * remove rows together with the View/ViewSql files, after first resolving a model id from the list
 * type, type and class id. ModiField visits every user with rows for a field list and passes each
 * of that user's rows to UserCreate, which hands them to Model_Field.Dispose. Instance methods
 * share the ViewBLL field, while static methods build their own business object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Base.IO;
using Base.Web;
using Base.Fun;
using Base.Error;
using Web.Model.Admin.Content;
namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 内容显示
    /// </summary>
    public class Model_View
    {
        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="ViewModel"></param>
        public void Add(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // The comma list is split before the loop overwrites ViewModel.Field, so "3,7" inserts
            // one row with Field "3" and then one with "7", and the caller's object is left
            // holding "7". An empty Field still splits into one empty entry and gives one insert.
            string[] strField = ViewModel.Field.Split(',');
            // Existing rows for this IsType are cleared first, so Add replaces the set instead of
            // appending to it. Del logs and swallows its own errors, so the inserts still run if
            // the delete fails.
            Del(ViewModel);
            for (int i = 0; i < strField.Length; i++)
            {
                ViewModel.Field = strField[i];
                ViewBLL.Insert(ViewModel);
            }
        }
        #endregion

        #region 替换检测
        /// <summary>
        /// 替换检测
        /// </summary>
        /// <param name="ViewModel"></param>
        /// <returns></returns>
        public static bool FieldIDClose(Web.Model.Admin.Content.Model_View ViewModel)
        {
            bool _bool = false;
            Web.BLL.Admin.Content.Model_View ViewBLL = new Web.BLL.Admin.Content.Model_View();
            // Returns true only when the business-layer result passes fun.pnumeric; any other
            // result, including an empty one, gives false.
            if (fun.pnumeric(ViewBLL.FieldIDClose(ViewModel)))
            {
                _bool = true;
            }
            return _bool;
        }
        #endregion

        #region 列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="ViewModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Content.Model_View View(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return ViewBLL.ReadList(ViewModel);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ViewModel"></param>
        public void Del(Web.Model.Admin.Content.Model_View ViewModel)
        {
            try
            {
                // IsType picks which of the four business-layer deletes runs. A value outside "0"
                // to "3" deletes nothing, and a null IsType throws here and is caught below.
                if (ViewModel.IsType.Equals("0")) //替换ID
                {
                    ViewBLL.Delete_1(ViewModel);
                }
                else if (ViewModel.IsType.Equals("1")) //隐藏ID
                {
                    ViewBLL.Delete_2(ViewModel);
                }
                else if (ViewModel.IsType.Equals("2")) //是否发布
                {
                    ViewBLL.Delete_3(ViewModel);
                }
                else if (ViewModel.IsType.Equals("3")) //审核项
                {
                    ViewBLL.Delete_4(ViewModel);
                }
            }
            catch (Exception Error)
            {
                // The error is logged and not rethrown, so callers such as Add cannot tell that
                // the delete failed.
                Base.Error.Error.WriteError(Error);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ListType"></param>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void ClassDel(string ListType, string Type, string ClassID)
        {
            string ModelID = "";
            // With ListType "0", ClassID is a category or special whose model is looked up. Any
            // other ListType treats ClassID as the model id itself. ModelID stays empty if Type is
            // neither "0" nor "1", and that empty value then goes into the file names.
            if (ListType.Equals("0"))
            {
                if (Type.Equals("0"))
                {
                    ModelID = Category.GetModelId(ClassID);
                }
                else if (Type.Equals("1"))
                {
                    ModelID = Special.GetModelId(ClassID);
                }
            }
            else
            {
                ModelID = ClassID;
            }
            Web.BLL.Admin.Content.Model_View ViewBLL = new Web.BLL.Admin.Content.Model_View();
            // Rows are read before the bulk delete at the end, so each user's generated files can
            // still be named.
            List<Web.Model.Admin.Content.Model_View> ModelList = ViewBLL.ReadListUserID(Type, ClassID, ListType);
            foreach (Web.Model.Admin.Content.Model_View ViewModel in ModelList)
            {
                if (ListType.Equals("1"))
                {
                    // For example, ModelID 5, ListType "1", Type "0", UserID 9 and ClassID 12 give
                    // Template/System/Model/Field_5_[1]0_9_12View2.yq. ListType "1" uses the
                    // View2/ViewSql2 suffix, and every other value uses View1/ViewSql1.
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ListType + "]" + Type + "_" + ViewModel.UserID + "_" + ClassID + "View2.yq"));
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ListType + "]" + Type + "_" + ViewModel.UserID + "_" + ClassID + "ViewSql2.yq"));
                }
                else
                {
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ListType + "]" + Type + "_" + ViewModel.UserID + "_" + ClassID + "View1.yq"));
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ListType + "]" + Type + "_" + ViewModel.UserID + "_" + ClassID + "ViewSql1.yq"));
                }
            }
            // There is no catch in this method, so an exception from any earlier step stops it
            // before these rows are removed.
            ViewBLL.Delete(ClassID, Type, ListType);
        }
        /// <summary>
        /// 模型删除自动生成
        /// </summary>
        /// <param name="ViewModel"></param>
        public void UserCreate(Web.Model.Admin.Content.Model_View ViewModel)
        {
            // ListType "3" skips the call entirely. For other values the model id is resolved the
            // same way as in ClassDel.
            if (!ViewModel.ListType.Equals("3"))
            {
                string ModelID = "";
                if (ViewModel.ListType.Equals("0"))
                {
                    if (ViewModel.Type.Equals("0"))
                    {
                        ModelID = Category.GetModelId(ViewModel.ClassID);
                    }
                    else if (ViewModel.Type.Equals("1"))
                    {
                        ModelID = Special.GetModelId(ViewModel.ClassID);
                    }
                }
                else
                {
                    ModelID = ViewModel.ClassID;
                }
                Model_Field.Dispose(ModelID, ViewModel.UserID, ViewModel.ListType, ViewModel.Type, ViewModel.ClassID);
            }
        }
        /// <summary>
        /// 分类删除自动生成
        /// </summary>
        /// <param name="ViewModel"></param>
        public void UserDel(Web.Model.Admin.Content.Model_View ViewModel)
        {
            try
            {
                string ModelID = "";
                if (ViewModel.ListType.Equals("0"))
                {
                    if (ViewModel.Type.Equals("0"))
                    {
                        ModelID = Category.GetModelId(ViewModel.ClassID);
                    }
                    else if (ViewModel.Type.Equals("1"))
                    {
                        ModelID = Special.GetModelId(ViewModel.ClassID);
                    }
                }
                else
                {
                    ModelID = ViewModel.ClassID;
                }
                // The user's rows are removed before the files. The body sits in one try, so an
                // exception from the row delete skips the file deletes and is only logged.
                ViewBLL.Delete_User(ViewModel.ClassID, ViewModel.Type, ViewModel.ListType, ViewModel.UserID);
                if (ViewModel.ListType.Equals("1"))
                {
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "View2.yq"));
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "ViewSql2.yq"));
                }
                else
                {
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "View1.yq"));
                    File.DelFile(Management.RealDirectory(@"Template/System/Model/Field_" + ModelID + "_[" + ViewModel.ListType + "]" + ViewModel.Type + "_" + ViewModel.UserID + "_" + ViewModel.ClassID + "ViewSql1.yq"));
                }
            }
            catch (Exception Error)
            {
                Base.Error.Error.WriteError(Error);
            }
        }
        /// <summary>
        /// 模型组改变执行
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Type"></param>
        public static void ModiField(string Field, string Type)
        {
            // Runs only when the field list passes fun.pnumeric with its commas removed; for
            // example, "4,6" is checked as "46".
            if (fun.pnumeric(Field.Replace(",", "")))
            {
                Web.BLL.Admin.Content.Model_View ViewBLL = new Web.BLL.Admin.Content.Model_View();
                Model_View ViewModel = new Model_View();
                // Users are collected before any delete, so with Type "1" those whose rows for
                // these fields are about to be removed are still visited.
                List<Web.Model.Admin.Content.Model_View> ViewModelList = ViewBLL.ReadListUserID(Field);
                if (ViewModelList != null)
                {
                    DataTable dataTable = new DataTable();
                    if (Type.Equals("1"))
                    {
                        ViewBLL.Delete(Field);
                    }

                    foreach (Web.Model.Admin.Content.Model_View modx in ViewModelList)
                    {
                        List<Web.Model.Admin.Content.Model_View> VModelList = ViewBLL.ReadListOnUserID(modx.UserID);
                        if (VModelList != null)
                        {
                            foreach (Web.Model.Admin.Content.Model_View VModel in VModelList)
                            {
                                // The row's UserID is replaced with the outer row's user before
                                // the row is passed to UserCreate.
                                VModel.UserID = modx.UserID;
                                ViewModel.UserCreate(VModel);
                            }
                        }
                    }
                    dataTable.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// Used by Add, View, Del and UserDel; each Model_View instance creates its own business
        /// object, and the static methods cannot reach it.
        /// </summary>
        private Web.BLL.Admin.Content.Model_View ViewBLL = new Web.BLL.Admin.Content.Model_View();
    }
}

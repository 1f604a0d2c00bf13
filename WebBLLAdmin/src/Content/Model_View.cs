/*
 * Business-layer facade for model view records. Every method passes its arguments to one
 * data-layer object created with the instance and returns its result without change. Deletes come
 * in several forms: by class, type and list type; by field; by user; or as one of four
 * entity-based variants. The data layer decides which rows each one touches. The reads likewise
 * filter by type, class, list type, field or user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_View
    /// </summary>
    public class Model_View
    {
        private Web.DAL.Admin.Content.Model_View Model_ViewDAL = new Web.DAL.Admin.Content.Model_View();

        public int Insert(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.Insert(ViewModel);
        }

        /// <summary>
        /// Takes a view entity and returns a string from the data layer.
        /// </summary>
        public string FieldIDClose(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.FieldIDClose(ViewModel);
        }

        public int Delete(string ClassID, string Type, string ListType)
        {
            return Model_ViewDAL.Delete(ClassID, Type, ListType);
        }

        public int Delete(string Field)
        {
            return Model_ViewDAL.Delete(Field);
        }

        public int Delete_User(string ClassID, string Type, string ListType, string UserID)
        {
            return Model_ViewDAL.Delete_User(ClassID, Type, ListType, UserID);
        }

        /// <summary>
        /// Delete_1 to Delete_4 all take the same entity type, and nothing here tells them apart.
        /// Choose among them by what the data layer does.
        /// </summary>
        public int Delete_1(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.Delete_1(ViewModel);
        }

        public int Delete_2(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.Delete_2(ViewModel);
        }

        public int Delete_3(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.Delete_3(ViewModel);
        }

        public int Delete_4(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.Delete_4(ViewModel);
        }

        /// <summary>
        /// This overload orders its arguments Type, ClassID, ListType, while Delete takes ClassID
        /// first and ReadList takes ListType first. Keep each method's own order.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Type, string ClassID, string ListType)
        {
            return Model_ViewDAL.ReadListUserID(Type, ClassID, ListType);
        }

        public List<Web.Model.Admin.Content.Model_View> ReadListUserID(string Field)
        {
            return Model_ViewDAL.ReadListUserID(Field);
        }

        public List<Web.Model.Admin.Content.Model_View> ReadListOnUserID(string UserID)
        {
            return Model_ViewDAL.ReadListOnUserID(UserID);
        }

        public List<Web.Model.Admin.Content.Model_View> ReadList(string ListType, string Type, string ClassID, string UserId)
        {
            return Model_ViewDAL.ReadList(ListType, Type, ClassID, UserId);
        }

        /// <summary>
        /// This overload takes and returns a single entity, unlike the four-string ReadList, which
        /// returns a list.
        /// </summary>
        public Web.Model.Admin.Content.Model_View ReadList(Web.Model.Admin.Content.Model_View ViewModel)
        {
            return Model_ViewDAL.ReadList(ViewModel);
        }
    }
}

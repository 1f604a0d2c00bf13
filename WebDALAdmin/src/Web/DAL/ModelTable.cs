using System;
using System.Data;
using Base.Fun;
using Base.DataBase;
using Base.Conn;

namespace Web.DAL
{
    /// <summary>
    /// Admin.Config.ModelTable 的摘要说明
    /// </summary>
    public class ModelTable
    {
        /// <summary>
        /// FieldName is used unbracketed and ID as literal text, so a text key would need its own
        /// quotes; only FieldValue is sent as a parameter.
        /// </summary>
        public void Update(string tableName, string FieldName, string FieldValue, string FieldIDName, string ID)
        {
            using (Database dataBase = new Database())
            {
                System.Data.Common.DbParameter[] p ={
				   dataBase.CreateParameter("@FieldValue",FieldValue,DbType.String)};
                dataBase.ExeSql("Update [" + tableName + "] set " + FieldName + "=@FieldValue Where [" + FieldIDName + "]=" + ID, p);
            }
        }
        /// <summary>
        /// Deletes matching rows from TableName and then from TableName plus "_Special", e.g. News
        /// and News_Special. Errors are logged and swallowed, so if the second delete fails the
        /// first one stays done.
        /// </summary>
        public void DelOpenModelField(string TableName, string FieldName, string FieldValue)
        {
            using (Database dataBase = new Database())
            {
                try
                {
                    dataBase.ExeSql("Delete From [" + TableName + "] Where [" + FieldName + "]=" + FieldValue);
                    dataBase.ExeSql("Delete From [" + TableName + "_Special] Where [" + FieldName + "]=" + FieldValue);
                }
                catch (Exception p) { Base.Error.Error.WriteError(p); }
            }
        }
        public string ReadModelMdbFieldValue(string TableName, string FieldName, string WhereFieldName, string WhereFieldValue)
        {
            using (Database dataBase = new Database())
            {
                string rStr = dataBase.GetValue(Base.DataBase.Difference.SelectTop("", "Select Top 1 [" + FieldName + "] From [" + TableName + "] Where [" + WhereFieldName + "]=" + WhereFieldValue)).ToString();
                return rStr;
            }
        }
        public DataTable ReadModelMdbClassDataTable(string TableName, string ViewField, string WhereFieldName, string WhereFieldValue)
        {
            using (Database dataBase = new Database())
            {
                // ViewField is the raw select list, such as "[ID],[Title]", and is placed in the
                // statement unbracketed.
                DataTable rdt = dataBase.GetData("Select " + ViewField + " From [" + TableName + "] Where [" + WhereFieldName + "]=" + WhereFieldValue);
                return rdt;
            }
        }
        public int Read_FieldWhereCount(string IDName, string TableName, string Where)
        {
            using (Database dataBase = new Database())
            {
                // Where is a full condition without the WHERE keyword, e.g. "[ClassID]=3";
                // int.Parse throws when the text coming back from fun.IsZero is not an integer.
                int RecordCount = int.Parse(fun.IsZero(dataBase.GetValue("Select Count([" + IDName + "]) From [" + TableName + "] Where " + Where).ToString()));
                return RecordCount;
            }
        }
        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain, string OldWebDomain)
        {
            using (Database dataBase = new Database())
            {
                System.Data.Common.DbParameter[] p ={
                   dataBase.CreateParameter("@NewWebDomain", "http://" + NewWebDomain, DbType.String),
                   dataBase.CreateParameter("@OldWebDomain", "http://" + OldWebDomain, DbType.String),
                   dataBase.CreateParameter("@OldWebDomainLike", "http://" + OldWebDomain + "%", DbType.String)};
                dataBase.ExeSql("Update [" + MdbName + "] set [" + Url + "]=" + Base.DataBase.Difference.SplitJointString("", "@NewWebDomain", "replace([" + Url + "],@OldWebDomain,'')") + " Where [" + ClassIDName + "]=" + ClassId + " and [" + Url + "]<>'' and [" + Url + "] Like @OldWebDomainLike", p);
            }
        }
        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain)
        {
            using (Database dataBase = new Database())
            {
                System.Data.Common.DbParameter[] p ={
                   dataBase.CreateParameter("@NewWebDomain", "http://" + NewWebDomain, DbType.String)};
                dataBase.ExeSql("Update [" + MdbName + "] set [" + Url + "]=" + Base.DataBase.Difference.SplitJointString("", "@NewWebDomain", "[" + Url + "]") + " Where [" + ClassIDName + "]=" + ClassId + " and [" + Url + "]<>'' and  [" + Url + "] Not Like '%://%'", p);
            }
        }
        public void Update_UrlReplace(string MdbName, string ClassIDName, string ClassId, string Url, string OldWebDomain)
        {
            using (Database dataBase = new Database())
            {
                System.Data.Common.DbParameter[] p ={
                   dataBase.CreateParameter("@OldWebDomain", "http://" + OldWebDomain, DbType.String),
                   dataBase.CreateParameter("@OldWebDomainLike", "http://" + OldWebDomain + "%", DbType.String)};
                dataBase.ExeSql("Update [" + MdbName + "] set [" + Url + "]=replace([" + Url + "],@OldWebDomain,'') Where [" + ClassIDName + "]=" + ClassId + " and [" + Url + "]<>'' and  [" + Url + "] Like @OldWebDomainLike", p);
            }
        }
        public void Update_FieldValue(string MdbName, string FieldName, string FieldValue, string ID)
        {
            using (Database dataBase = new Database())
            {
                // FieldValue enters the SQL as written, so text needs its own quotes; the key
                // column is always [ID].
                dataBase.ExeSql("UPDATE [" + MdbName + "] SET [" + FieldName + "]=" + FieldValue + " WHERE [ID]=" + ID);
            }
        }
    }
}

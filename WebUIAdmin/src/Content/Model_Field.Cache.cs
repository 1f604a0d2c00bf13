/*
 * Rebuilds the cached field definitions of a content model and generates the column layout files
 * that an admin list grid reads, plus helpers that read those definitions back. Dispose clears the
 * model's cache entry and rewrites the field table as an XML schema and data pair. For models of
 * type Model_ID1 or Model_ID4 it then builds three parallel lists: column descriptors (txtList),
 * unaliased column expressions for the text data file (Keys), and SQL select expressions (Values).
 * Per-user Model_View rows can reorder, resize or hide columns before the results are written as
 * .yq files under Template/System/Model/. ShowPageLists returns top-level fields as JSON,
 * Content_Model_FieldView filters the field list by a predicate, and GetFieldNum maps a field type
 * to a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Base.Cache;
using Base.IO;
using Base.Error;
using System.Data;
using Web.BLL;
using Web.Model;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Base.DataBase;
using Web.BLL.Admin.System;
using Base.Fun;
using System.Text;
using System.Text.RegularExpressions;
using Base.Conn;
using SiteInfo = Web.UI.Admin.System.SiteInfo;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 内容模型字段类
    /// </summary>
    public partial class Model_Field
    {
        #region 缓存内容模型文件
        /// <summary>
        /// 收缓存内容模型文件
        /// </summary>
        /// <param name="modelID">模型ID</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="ListType">管理类型：0=管理者扩展字段，2=会员扩展字段,3=会员注册扩展字段</param>
        /// <param name="Type">管理类型:0=栏目管理，1=内容管理，2=专题管理，3=其它管理</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Path">网站物理路径</param>
        public static void Dispose(String modelID, string UserId, string ListType, string Type, string ClassID, string Path)
        {
            // Every exception below is caught and handed to Base.Error.Error.WriteError, so
            // callers get no failure signal, and work done before the exception, such as deleted
            // files, is not undone.
            try
            {
                // When fun.pnumeric rejects modelID, nothing is cleared or written; the id is
                // concatenated straight into the cache key and into every file name below.
                if (fun.pnumeric(modelID))
                {
                    // An empty Path falls back to the site's physical root; the delete and
                    // XML-write paths append "Template/..." directly to it, so it has to end with
                    // a separator.
                    if (string.IsNullOrEmpty(Path)) { Path = Management.RealDirectory(); }//获取网站系统物理地址
                    // Business-layer object that supplies both the field DataTable for the XML
                    // files and the typed field list used for the list layouts.
                    Web.BLL.Admin.Content.Model_Field mYq = new Web.BLL.Admin.Content.Model_Field();

                    #region DataSet存储
                    DataTable dt = new DataTable();
                    Base.Cache.Cache c = new Base.Cache.Cache();
                    // Clears the cache entry keyed "VelbeVio_Model_" plus the id, e.g.
                    // VelbeVio_Model_5 for model 5, and releases the Cache object right away.
                    c.clear("VelbeVio_Model_" + modelID);
                    c.Dispose();

                    //删除内容模型
                    File.DelFileNoDir(Path + "Template/System/Model/Field_" + modelID + "_Schema.yq");
                    // The two file names differ only by the _Schema suffix; model 5 gives
                    // Field_5_Schema.yq and Field_5.yq.
                    File.DelFileNoDir(Path + "Template/System/Model/Field_" + modelID + ".yq");

                    //重新生成与写入缓存模型
                    dt = mYq.GetInfoDataTable(modelID, SiteInfo.CacheTime, Path);
                    // DataTable.WriteXml and WriteXmlSchema refuse to serialize a table with no
                    // name, and the name becomes the row element in both files, so it is set
                    // before writing.
                    dt.TableName = TablePrefix.GetTableName("Content_Model_Field");//添加表名
                    Dir.CheckDir(Path + "Template/System/Model/");
                    // The schema is written next to the data so the rows can be read back with
                    // their column types; the two files form a pair.
                    dt.WriteXmlSchema(Path + "Template/System/Model/Field_" + modelID + "_Schema.yq");
                    dt.WriteXml(Path + "Template/System/Model/Field_" + modelID + ".yq");
                    dt.Dispose();

                    File.createfile(0, Path, "/Template/System/Model/Field_" + modelID + "_Schema.yq");
                    File.createfile(0, Path, "/Template/System/Model/Field_" + modelID + ".yq");
                    #endregion

                    //重新生成与写入列表模型
                    List<Web.Model.Admin.Content.Model_Field> yqModel = mYq.GetAllModel_Field(modelID, Path, SiteInfo.CacheTime);
                    //获取模型类型
                    if (Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID1) || Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID4))
                    {
                        // Keys, Values and txtList are filled in step: up to the audit columns,
                        // each column adds one entry to all three lists, so the descriptor
                        // txtList[i] belongs to Keys[i] and Values[i]. The ordering step below
                        // moves entries by these shared indexes.
                        List<string> Keys = new List<string>() { "[ID]" };//列表模式text数据文件使用的主键
                        // Values qualify the model's own columns with alias a and the other
                        // table's columns with alias b; Keys name the same columns without an
                        // alias.
                        List<string> Values = new List<string>() { "a.[ID]" };//列表模式sql语句参数
                        // Both variables are reused as lookup results for each fixed column below;
                        // Find returns the first listed field of a type, so at most one field per
                        // fixed type becomes a column.
                        Web.Model.Admin.Content.Model_Field yqModel1 = new Web.Model.Admin.Content.Model_Field();
                        Web.Model.Admin.Content.Model_Field yqModel2 = new Web.Model.Admin.Content.Model_Field();
                        List<string> txtList = new List<string>();

                        #region 生成内容列表模式数据文件

                        //编号ID
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "id" && f.IsList == 1; });
                        if (yqModel1 != null)
                        {
                            // The ID column is always emitted, with Field:0 when no listed id
                            // field exists, matching the [ID] entries that Keys and Values start
                            // with. Each descriptor carries a $$||id||$$ marker just before its
                            // width, and later width and hide rules locate columns by that marker.
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '编号', name: 'ID',$$||0||$$width: 50,close:false, sortable: true, align: 'left' },");//txt文件
                        }
                        else { txtList.Add("{Field:0, display: '编号', name: 'ID',$$||0||$$width: 50,close:false, sortable: true, align: 'left' },"); }//txt文件
                        //排序
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "order" && f.IsList == 1; });
                        // Sort column: 60 wide and rendered through a handler named OrderFunList_
                        // plus the model id, e.g. OrderFunList_5.
                        if (yqModel1 != null)
                        {
                            Keys.Add("[" + yqModel1.FieldName + "]");
                            Values.Add("a.[" + yqModel1.FieldName + "]");
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:60,noSize:true, sortable: true, align: 'left',process:OrderFunList_" + modelID + "},");//txt文件
                        }
                        //状态
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "status" && f.IsList == 1; });
                        // Status column: 40 wide, handled by StartFunList_ plus the model id.
                        if (yqModel1 != null)
                        {
                            Keys.Add("[" + yqModel1.FieldName + "]");
                            Values.Add("a.[" + yqModel1.FieldName + "]");
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:40,noSize:true, sortable: true, align: 'left',process:StartFunList_" + modelID + "},");//txt文件
                        }
                        //标题
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "title" && f.IsList == 1; });
                        // The title column adds one descriptor here and exactly one Keys and one
                        // Values entry in whichever branch below applies, which keeps the lists
                        // aligned. When no title field is listed, there is no title column and
                        // nothing is added.
                        if (yqModel1 != null)
                        {
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "',close:false, name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:300,autoSize:true, sortable: false, align: 'left',process:TitleFunList_" + modelID + "},");
                            // A listed pic field gets no column of its own; its value is placed in
                            // front of the title, divided from it by the '|$|||||$|' separator
                            // literal, so one cell carries both.
                            Web.Model.Admin.Content.Model_Field pyqModel2 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "pic" && f.IsList == 1; });//是否含有缩略图字段
                            if (pyqModel2 != null)
                            {
                                // Access builds the expression with iif, IsNull and CSTR; every
                                // other database type builds it through the Difference helpers for
                                // the VelbeVio connection.
                                if (Difference.GetDataBaseType("VelbeVio").Equals(Difference.DataBaseType.Access))
                                {
                                    // Model_ID1 also embeds an ArtiList link whose $$||Type||$$
                                    // and $$||TypeName||$$ placeholders are left unreplaced in the
                                    // stored SQL text.
                                    if (Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID1))
                                    {
                                        Values.Add("iif(IsNull(a.[" + pyqModel2.FieldName + "]), '',a.[" + pyqModel2.FieldName + "])+'|$|||||$|｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'+CSTR(b.$$||TypeName||$$id)+',id);\">'+b.$$||TypeName||$$Name+'</a>｝'+a.[" + yqModel1.FieldName + "]");//sql文件
                                    }
                                    else
                                    {
                                        Values.Add("iif(IsNull(a.[" + pyqModel2.FieldName + "]), '',a.[" + pyqModel2.FieldName + "])+'|$|||||$|'+a.[" + yqModel1.FieldName + "]");//sql文件
                                    }
                                    // Keys carry no alias, so the link built from b columns is
                                    // left out; only thumbnail, separator and title remain.
                                    Keys.Add("iif(IsNull([" + pyqModel2.FieldName + "]), '',[" + pyqModel2.FieldName + "])+'|$|||||$|'+[" + yqModel1.FieldName + "]");//txt文件
                                }
                                else
                                {
                                    if (Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID1))
                                    {
                                        // The case expression turns a null thumbnail into an empty
                                        // string before SplitJointString concatenates the parts in
                                        // the given order.
                                        Values.Add(Difference.SplitJointString("VelbeVio", "(case when " + Difference.Ntext_IsNull("VelbeVio", "a.[" + pyqModel2.FieldName + "]", true) + " then '' else a.[" + pyqModel2.FieldName + "] end)", "'|$|||||$|｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'", Difference.ToString("VelbeVio", "b.$$||TypeName||$$id"), "',id);\">'", "b.$$||TypeName||$$Name", "'</a>｝'", "a.[" + yqModel1.FieldName + "]"));//sql文件
                                    }
                                    else
                                    {
                                        Values.Add(Difference.SplitJointString("VelbeVio", "(case when " + Difference.Ntext_IsNull("VelbeVio", "a.[" + pyqModel2.FieldName + "]", true) + " then '' else a.[" + pyqModel2.FieldName + "] end)", "'|$|||||$|'", "a.[" + yqModel1.FieldName + "]"));//sql文件
                                    }
                                    Keys.Add(Difference.SplitJointString("VelbeVio", "(case when " + Difference.Ntext_IsNull("VelbeVio", "[" + pyqModel2.FieldName + "]", true) + " then '' else [" + pyqModel2.FieldName + "] end)", "'|$|||||$|'", "[" + yqModel1.FieldName + "]"));//txt文件
                                }
                            }
                            else
                            {
                                // Without a thumbnail, Model_ID1 still puts the class link in
                                // front of the title, while other types select the title column
                                // alone.
                                if (Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID1))
                                {
                                    Values.Add(Difference.SplitJointString("VelbeVio", "'｛<a href=\"\" onclick=\"return ArtiList($$||Type||$$,'", Difference.ToString("VelbeVio", "b.$$||TypeName||$$id"), "',id);\">'", "b.$$||TypeName||$$Name", "'</a>｝'", "a.[" + yqModel1.FieldName + "]"));//sql文件
                                }
                                else
                                {
                                    Values.Add("a.[" + yqModel1.FieldName + "]");//sql文件
                                }
                                Keys.Add("[" + yqModel1.FieldName + "]");//txt文件
                            }

                        }
                        #endregion

                        #region 列表模式文本生成与字段处理
                        //过滤列出编号、排序、状态、标题、缩略图、点击量、编辑、更新时间、审核、推荐，剩于
                        List<Web.Model.Admin.Content.Model_Field> yqList = yqModel.FindAll(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType != "id" && f.FieldType != "order" && f.FieldType != "catid" && f.FieldType != "title" && f.FieldType != "pic" && f.FieldType != "hits" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "addtime" && f.FieldType != "updatetime" && f.FieldType != "status" && f.FieldType != "posid" && f.FieldType != "isaudit" && f.FieldType != "posttime" && f.ParentID == 0 && f.IsList == 1; });
                        //按字段类型排序传输键名称
                        if (yqList != null)
                        {
                            // processStr and width are reset for every field; only the datetime
                            // and openmodel branches change them, and every other field gets 100.
                            string processStr = "";
                            string width = "100";
                            foreach (Web.Model.Admin.Content.Model_Field yq in yqList)
                            {
                                processStr = "";
                                width = "100";
                                if (yq.FieldType.Equals("datetime"))
                                {
                                    // Parameters is split on '|'. A second part equal to "1"
                                    // selects date-only display: "x|1" gives yyyy-MM-dd, while
                                    // "x|0" or a value without '|' gives yyyy-MM-dd hh:mm:ss.
                                    string[] strTime = yq.Parameters.Split('|');
                                    if (strTime.Length > 1 && strTime[1].Equals("1"))
                                    {
                                        // Dashes are turned into slashes before new Date(...)
                                        // parses the value. Empty values and "&nbsp;" render as an
                                        // empty cell.
                                        processStr = ",process:function(value){return ((value && value!='&nbsp;' && value.length>0)?new Date(value.split('-').join('/')).Format('yyyy-MM-dd'):''); }";
                                    }
                                    else
                                    {
                                        processStr = ",process:function(value){return ((value && value!='&nbsp;' && value.length>0)?new Date(value.split('-').join('/')).Format('yyyy-MM-dd hh:mm:ss'):''); }";
                                    }
                                    Keys.Add("[" + yq.FieldName + "]");//txt文件
                                    Values.Add("a.[" + yq.FieldName + "]");//sql文件
                                }
                                else if (yq.FieldType.Equals("openmodel"))
                                {
                                    // openmodel columns read no table data: both Key and Value are
                                    // the quoted FieldID, e.g. '12', and openmodelFun_ plus the
                                    // model id handles the cell.
                                    width = "40";
                                    processStr = ",process:openmodelFun_" + modelID + "";
                                    Keys.Add("'" + yq.FieldID + "'");//txt文件
                                    Values.Add("'" + yq.FieldID + "'");//sql文件
                                }
                                else
                                {
                                    Keys.Add("[" + yq.FieldName + "]");//txt文件
                                    Values.Add("a.[" + yq.FieldName + "]");//sql文件
                                }
                                // Field 12 named Price gives a descriptor starting {Field:12,
                                // display: '...',name: 'Price',$$||12||$$width:100, sortable:
                                // false, and the trailing comma of every descriptor is stripped
                                // only from the last one when written.
                                txtList.Add("{Field:" + yq.FieldID + ", display: '" + yq.Description + "',name: '" + yq.FieldName + "',$$||" + yq.FieldID + "||$$" + "width:" + width + ", sortable: false, align: 'left'" + processStr + "},");//txt文件
                            }
                        }
                        //点击数
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "hits" && f.IsList == 1; });
                        // Hits column: 50 wide and sortable.
                        if (yqModel1 != null)
                        {
                            Keys.Add("[" + yqModel1.FieldName + "]");
                            Values.Add("a.[" + yqModel1.FieldName + "]");
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width: 50, sortable: true, align: 'left' },");//txt文件
                        }
                        //编辑者
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "adduser" && f.IsList == 1; });
                        // When both adduser and modiuser are listed, they share one 140-wide
                        // column whose expression joins the two names with '/', e.g. A/B. When
                        // only one of them is listed, it gets an 80-wide column of its own.
                        if (yqModel1 != null)
                        {
                            yqModel2 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "modiuser" && f.IsList == 1; });
                            if (yqModel2 != null)
                            {
                                Keys.Add(Difference.SplitJointString("VelbeVio", "[" + yqModel1.FieldName + "]", "'/'", "[" + yqModel2.FieldName + "]"));
                                Values.Add(Difference.SplitJointString("VelbeVio", "a.[" + yqModel1.FieldName + "]", "'/'", "a.[" + yqModel2.FieldName + "]"));
                                txtList.Add("{Field:" + yqModel1.FieldID + ", close:false, display: '" + yqModel1.Description + "/" + yqModel2.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:140, sortable: false, align: 'left' },");//txt文件
                            }
                            else
                            {
                                Keys.Add("[" + yqModel1.FieldName + "]");
                                Values.Add("a.[" + yqModel1.FieldName + "]");
                                txtList.Add("{Field:" + yqModel1.FieldID + ", close:false, display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:80, sortable: false, align: 'left' },");//txt文件
                            }
                        }
                        else
                        {
                            yqModel2 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "modiuser" && f.IsList == 1; });
                            if (yqModel2 != null)
                            {
                                Keys.Add("[" + yqModel2.FieldName + "]");
                                Values.Add("a.[" + yqModel2.FieldName + "]");
                                txtList.Add("{Field:" + yqModel2.FieldID + ", close:false, display: '" + yqModel2.Description + "', name: '" + yqModel2.FieldName + "',$$||" + yqModel2.FieldID + "||$$" + "width:80, sortable: false, align: 'left' },");//txt文件
                            }
                        }
                        //创建时间
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "addtime" && f.IsList == 1; });
                        // The process function turns '/' into '-' and removes the first "current
                        // year-" text, so a value Y/05/06 10:00, where Y is the current year,
                        // shows as 05-06 10:00, while other years keep the year.
                        if (yqModel1 != null)
                        {
                            Keys.Add("[" + yqModel1.FieldName + "]");
                            Values.Add("a.[" + yqModel1.FieldName + "]");
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:115,noSize:true, sortable: true, align: 'right',process:function(value){var now = new Date();return value.split('/').join('-').replace(now.getFullYear()+'-','');} },");//txt文件
                        }
                        //更新时间
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "updatetime" && f.IsList == 1; });
                        // Same width, sorting and display rule as the creation time column.
                        if (yqModel1 != null)
                        {
                            Keys.Add("[" + yqModel1.FieldName + "]");
                            Values.Add("a.[" + yqModel1.FieldName + "]");
                            txtList.Add("{Field:" + yqModel1.FieldID + ", display: '" + yqModel1.Description + "', name: '" + yqModel1.FieldName + "',$$||" + yqModel1.FieldID + "||$$" + "width:115,noSize:true, sortable: true, align: 'right',process:function(value){var now = new Date();return value.split('/').join('-').replace(now.getFullYear()+'-','');} },");//txt文件
                        }
                        //审核
                        List<Web.Model.Admin.Content.Model_Field> yqList2 = yqModel.FindAll(delegate(Web.Model.Admin.Content.Model_Field f) { return (f.FieldType == "posid" || f.FieldType == "isaudit") && f.IsList == 1; });
                        // posid and isaudit fields each get a centred, sortable column, in list
                        // order. The width follows the description length from Fetch.FontSize: a
                        // result of 8 gives 8 / 4 * 25 = 50.
                        if (yqList2 != null)
                        {
                            foreach (Web.Model.Admin.Content.Model_Field yq in yqList2)
                            {
                                Keys.Add("[" + yq.FieldName + "]");//txt文件
                                if (yq.FieldType.Equals("isaudit"))
                                {
                                    // For isaudit, the SQL joins the status text, a '+' literal
                                    // and b.[WorkFlowID] into one string, while Keys keeps the
                                    // bare column, so the text and SQL files differ for this
                                    // column.
                                    Values.Add(Difference.SplitJointString("", Difference.ToString("", "a.[" + yq.FieldName + "]"), "'+'", Difference.ToString("", "b.[WorkFlowID]")));//sql文件
                                    // IsDisable == 1 switches to the _no handler, e.g.
                                    // PropertyAuditFun_no_5 instead of PropertyAuditFun_5 for
                                    // model 5; the posid branch below follows the same rule with
                                    // PropertyFun.
                                    txtList.Add("{Field:" + yq.FieldID + ", display: '" + yq.Description + "', name: '" + yq.FieldName + "',$$||" + yq.FieldID + "||$$" + "width:" + (Math.Round((double)Fetch.FontSize(yq.Description) / 4.0 * 25.0, 0)).ToString() + ", sortable: true,noSize:true, align: 'center',process:PropertyAuditFun" + (yq.IsDisable == 1 ? "_no" : "") + "_" + modelID + "},");//txt文件
                                }
                                else
                                {
                                    Values.Add("a.[" + yq.FieldName + "]");//sql文件
                                    txtList.Add("{Field:" + yq.FieldID + ", display: '" + yq.Description + "', name: '" + yq.FieldName + "',$$||" + yq.FieldID + "||$$" + "width:" + (Math.Round((double)Fetch.FontSize(yq.Description) / 4.0 * 25.0, 0)).ToString() + ", sortable: true,noSize:true, align: 'center',process:PropertyFun" + (yq.IsDisable == 1 ? "_no" : "") + "_" + modelID + "},");//txt文件
                                }
                            }
                        }
                        //栏目名称
                        yqModel1 = yqModel.Find(delegate(Web.Model.Admin.Content.Model_Field f) { return f.FieldType == "url"; });
                        // This entry adds to Keys and Values but not to txtList, so it sits at the
                        // index of the operations descriptor added next, and ordering by index
                        // keeps the two together.
                        if (yqModel1 != null)
                        {
                            // The Value joins the url, or an empty string when it is null, the
                            // separator literal and the $$||ClassName||$$ column, while the Key
                            // holds the url column alone.
                            if (Difference.GetDataBaseType("VelbeVio").Equals(Difference.DataBaseType.Access)) { Values.Add("iif(" + Difference.Ntext_IsNull("VelbeVio", "a.[" + yqModel1.FieldName + "]", true) + ", '',a.[" + yqModel1.FieldName + "])+'|$|||||$|'+CSTR(a.$$||ClassName||$$)"); Keys.Add("[" + yqModel1.FieldName + "]"); }
                            else
                            {
                                Values.Add(Difference.SplitJointString("VelbeVio", "(case when " + Difference.Ntext_IsNull("VelbeVio", "a.[" + yqModel1.FieldName + "]", true) + " then '' else a.[" + yqModel1.FieldName + "] end)", "'|$|||||$|'", Difference.ToString("VelbeVio", "a.$$||ClassName||$$"))); Keys.Add("[" + yqModel1.FieldName + "]");
                            }
                        }
                        else
                        {
                            // Without a url field, the Value is the separator plus the class name
                            // and the Key is an empty SQL literal, so one entry is still added and
                            // the index pairing with the operations column holds.
                            Values.Add(Difference.SplitJointString("VelbeVio", "'|$|||||$|'", Difference.ToString("VelbeVio", "a.$$||ClassName||$$"))); Keys.Add("''");
                        }
                        //列出管理操作
                        if (Model.GetModelTableType(modelID).Equals(Web.Model.Admin.Content.Model.TypeEnum.Model_ID4))
                        {
                            // Operations column with Field:-1: 85 wide for Model_ID4 and 200 for
                            // Model_ID1. Width and hide rules can address it through the
                            // $$||-1||$$ marker.
                            txtList.Add("{Field:-1, display: '操作管理', name: 'M',$$||-1||$$" + "width:85,toggle:false,noSize:true, sortable: false, align: 'left',process:FieldFun_" + modelID + " },");//txt文件
                        }
                        else
                        {
                            txtList.Add("{Field:-1, display: '操作管理', name: 'M',$$||-1||$$" + "width:200,toggle:false,noSize:true, sortable: false, align: 'left',process:FieldFun_" + modelID + " },");//txt文件
                        }

                        #endregion

                        #region 合并绑定列表，优化模型输出结果
                        // A numeric UserId switches to per-user files built from that user's
                        // Model_View rows for ListType, Type and ClassID. Otherwise three shared
                        // files are written: View for the descriptors, ViewSql1 for Keys and
                        // ViewSql2 for Values.
                        if (fun.pnumeric(UserId))
                        {
                            Web.BLL.Admin.Content.Model_View yqView = new Web.BLL.Admin.Content.Model_View();
                            List<Web.Model.Admin.Content.Model_View> yqViewList = yqView.ReadList(ListType, Type, ClassID, UserId);
                            // A user with no view rows gets no per-user files, and nothing further
                            // is written in this case.
                            if (yqViewList.Count > 0)
                            {
                                //绑定输出的内容
                                List<Web.Model.Admin.Content.Model_View> yqViewList1 = yqViewList.FindAll(delegate(Web.Model.Admin.Content.Model_View v) { return v.IsType == "0"; });
                                string TxtResult = "";
                                string SqlResult = "";
                                if (yqViewList1 != null && yqViewList1.Count > 0)
                                {
                                    //txt文件生成
                                    List<string> strArrayTemp = new List<string>();
                                    List<string> strArrayTemp1 = new List<string>();
                                    List<int> strArrayIndexs = new List<int>();
                                    foreach (Web.Model.Admin.Content.Model_View yq in yqViewList1)
                                    {
                                        for (int i = 0; i < txtList.Count; i++)
                                        {
                                            // The comma after the id stops Field 1 from matching a
                                            // descriptor that starts {Field:12,. A matched slot is
                                            // blanked, so a field named twice in the view rows is
                                            // moved only once; its index is kept so the same Key
                                            // or Value can be moved.
                                            if (txtList[i].ToString().StartsWith("{Field:" + yq.Field + ","))
                                            {
                                                strArrayTemp.Add(txtList[i]);
                                                strArrayIndexs.Add(i);
                                                txtList[i] = "";
                                                break;
                                            }
                                        }
                                    }
                                    // Ordering example: txtList [ID, Title, Hits, Ops] with view
                                    // rows for Hits then ID yields [Hits, ID, Title, Ops]; columns
                                    // not named keep their original relative order.
                                    for (int i = 0; i < txtList.Count; i++)
                                    {
                                        if (txtList[i].ToString().Length > 0)
                                        {
                                            strArrayTemp.Add(txtList[i]);
                                        }
                                    }
                                    TxtResult = string.Join("", strArrayTemp.ToArray()); strArrayTemp = null;

                                    //sql文件生成
                                    if (ListType.Equals("0") || ListType.Equals("2"))
                                    {
                                        // ListType 0 or 2 uses the text-file expressions (Keys),
                                        // and any other value uses the SQL expressions (Values).
                                        // The recorded indexes move the matching entries to the
                                        // front in the same order as the descriptors: indexes [2,
                                        // 0] give Keys[2], Keys[0], then the rest.
                                        for (int i = 0; i < strArrayIndexs.Count; i++)
                                        {
                                            strArrayTemp1.Add(Keys[strArrayIndexs[i]]);
                                            Keys[strArrayIndexs[i]] = "";
                                        }
                                        for (int i = 0; i < Keys.Count; i++)
                                        {
                                            if (Keys[i].ToString().Length > 0)
                                            {
                                                strArrayTemp1.Add(Keys[i]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < strArrayIndexs.Count; i++)
                                        {
                                            strArrayTemp1.Add(Values[strArrayIndexs[i]]);
                                            Values[strArrayIndexs[i]] = "";
                                        }
                                        for (int i = 0; i < Values.Count; i++)
                                        {
                                            if (Values[i].ToString().Length > 0)
                                            {
                                                strArrayTemp1.Add(Values[i]);
                                            }
                                        }
                                    }
                                    // The reordered expressions are joined with commas into one
                                    // select list.
                                    SqlResult = string.Join(",", strArrayTemp1.ToArray()); strArrayTemp1 = null; strArrayIndexs = null;
                                }
                                else
                                {
                                    // Without ordering rows, all three lists are joined in the
                                    // order they were built.
                                    TxtResult = string.Join("", txtList.ToArray());
                                    if (ListType.Equals("0") || ListType.Equals("2"))
                                    {
                                        SqlResult = string.Join(",", Keys.ToArray());
                                    }
                                    else
                                    {
                                        SqlResult = string.Join(",", Values.ToArray());
                                    }

                                }
                                txtList = null; Keys = null; Values = null;

                                //绑定替换
                                List<Web.Model.Admin.Content.Model_View> yqViewList2 = yqViewList.FindAll(delegate(Web.Model.Admin.Content.Model_View v) { return v.IsType == "1"; });
                                foreach (Web.Model.Admin.Content.Model_View yq in yqViewList2)
                                {
                                    //替换width:数值
                                    TxtResult = Regex.Replace(TxtResult, @"\$\$\|\|" + yq.Field + @"\|\|\$\$width:\d*,", "$$$||" + yq.Field + "||$$$width:" + yq.Width + ",");//txt文件
                                    //替换width:number
                                    TxtResult = Regex.Replace(TxtResult, @"\$\$\|\|" + yq.Field + @"\|\|\$\$width:SmallFun\('\$\$\$Rnr\$\$\$',\$\$\$\$,200\),", "$$$||" + yq.Field + "||$$$width:" + yq.Width + ",");//txt文件
                                }
                                //绑定隐藏
                                List<Web.Model.Admin.Content.Model_View> yqViewList3 = yqViewList.FindAll(delegate(Web.Model.Admin.Content.Model_View v) { return v.IsType == "2"; });
                                foreach (Web.Model.Admin.Content.Model_View yq in yqViewList3)
                                {
                                    // Hiding inserts show:false, just before the marker, so the
                                    // column stays in the descriptor list but with show:false set.
                                    TxtResult = TxtResult.Replace("$$||" + yq.Field + "||$$", "show:false,$$||" + yq.Field + "||$$");//txt文件
                                }
                                // TrimEnd drops the comma after the last descriptor or expression.
                                // File names carry ListType in brackets, then Type, UserId and
                                // ClassID, and end in View1/ViewSql1 for ListType 0 or 2 and
                                // View2/ViewSql2 otherwise, e.g. Field_5_[0]1_7_3View1.yq.
                                if (ListType.Equals("0") || ListType.Equals("2"))
                                {
                                    //生成模式
                                    File.createfile(TxtResult.TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "_[" + ListType + "]" + Type + "_" + UserId + "_" + ClassID + "View1.yq");
                                    //Sql查询模式
                                    File.createfile(SqlResult.TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "_[" + ListType + "]" + Type + "_" + UserId + "_" + ClassID + "ViewSql1.yq");
                                }
                                else
                                {
                                    //生成模式
                                    File.createfile(TxtResult.TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "_[" + ListType + "]" + Type + "_" + UserId + "_" + ClassID + "View2.yq");
                                    //Sql查询模式
                                    File.createfile(SqlResult.TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "_[" + ListType + "]" + Type + "_" + UserId + "_" + ClassID + "ViewSql2.yq");
                                }
                            }
                        }
                        else
                        {
                            //生成模式
                            File.createfile(string.Join("", txtList.ToArray()).TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "View.yq");
                            //Sql字段绑定
                            File.createfile(string.Join(",", Keys.ToArray()).TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "ViewSql1.yq");
                            //Sql查询模式
                            File.createfile(string.Join(",", Values.ToArray()).TrimEnd(','), Path, "/Template/System/Model/Field_" + modelID + "ViewSql2.yq");
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
        }
        #endregion

        #region 内容列表内容替换
        /// <summary>
        /// Loads the model's field list through GetModel_Field with an empty path argument and
        /// returns the fields matching t; List.FindAll gives an empty list when none match.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field> Content_Model_FieldView(string ModelID, Predicate<Web.Model.Admin.Content.Model_Field> t)
        {
            return Model_Field.GetModel_Field(ModelID, "").FindAll(t);
        }
        #endregion

        #region 绑定字段XML数据
        /// <summary>
        /// 绑定字段XML数据
        /// </summary>
        /// <param name="modelID"></param>
        /// <returns></returns>
        public String ShowPageLists(string modelID)
        {
            // On success the builder holds the JSON; on any error the error is logged and whatever
            // the builder holds is returned, which is an empty string if the failure came before
            // Append.
            StringBuilder strb = new StringBuilder();
            DataTable Dt = new DataTable();
            try
            {
                Dt = ModelFieldBLL.GetInfoDataTable(modelID, SiteInfo.CacheTime, Management.RealDirectory());
                lock (Dt)
                {
                    // The row filter keeps only fields whose parentid is null or 0, the same
                    // top-level rule the list layout in Dispose applies through ParentID == 0.
                    // ToTable copies just those rows for the JSON.
                    DataView Dv = new DataView(Dt, "parentid IS NULL or parentid=0", "", DataViewRowState.CurrentRows);
                    // Dv.Count is passed together with the copied table, so the count and the rows
                    // come from the same filtered view.
                    strb.Append(Json.DataTable2Json(1, Dv.Count, Dv.ToTable(), null));
                    Dv.Dispose();
                }
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
            finally
            {
                // Runs on both success and failure, so the table from GetInfoDataTable is disposed
                // after every call and is never handed out.
                Dt.Dispose();
            }
            return strb.ToString();
        }
        #endregion

        #region 转化字段数字类型
        /// <summary>
        /// 转化字段数字类型
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <returns></returns>
        public static int GetFieldNum(string fieldType)
        {
            // Lower-casing makes the match case-insensitive; a null fieldType throws here, since
            // this method has no try block.
            int fieldNum = 0; fieldType = fieldType.ToLower();
            // Wrapping the type in '|' forces whole-name matches: "Hits" becomes "|hits|" and maps
            // to 1, while "time" finds no "|time|" and falls through.
            if ("|number|hits|".Contains("|" + fieldType + "|"))
            {
                fieldNum = 1;
            }
            else if ("|datetime|addtime|updatetime|".Contains("|" + fieldType + "|"))
            {
                // datetime, addtime and updatetime all map to 2, so date columns share one
                // category whatever their display format.
                fieldNum = 2;
            }
            else if ("|posid|".Contains("|" + fieldType + "|"))
            {
                // posid maps to 3; every other type, including id, title and isaudit, reaches the
                // final branch and maps to 0.
                fieldNum = 3;
            }
            else
            {
                fieldNum = 0;
            }
            return fieldNum;
        }
        #endregion
    }
}

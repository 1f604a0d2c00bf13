/*
 * Stores, renders and acts on association rules that tie a category or special (Type "0" or "1")
 * to other IDs to be regenerated when its content changes. Save rebuilds the rules from posted
 * fields named AssociateID, AssociateConventional_{id}, AssociateProperty_{id} and Order_{id},
 * which are the field names WriteLi emits, so the editing markup and the save path must change
 * together. CreateClass reads the stored rules for a changed ID and matches them against the
 * operation codes in ManageType. It can also add the ID's parent path, and it returns a JavaScript
 * CreateHtml call listing the IDs to regenerate. A dictionary keyed by ID keeps each ID in that
 * list once.
 */
using Base;
using Base.Fun;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Web.BLL.Admin;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;

namespace Web.UI.Admin
{
    /// <summary>
    /// 栏目专题 - 关联生成 0915 Add
    /// </summary>
    public class CategorySpecial_AssociateCreate
    {
        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type"></param>
        public static void Save(string ClassID, string Type)
        {
            Web.BLL.Admin.CategorySpecial_AssociateCreate Cmd = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            // Existing rules for this Type and ClassID are removed before anything is inserted, so
            // the posted form becomes the whole new set; if the posted list is rejected below, the
            // ID is left with no rules.
            Cmd.Delete(Type, ClassID);//删除关联

            string strID = Fetch.getpost("AssociateID");//取得所有ClassID
            // The comma-joined list is checked as one string with its commas removed, e.g. "12,15"
            // is tested as "1215"; a list that fails fun.pnumeric returns right after the delete.
            if (!fun.pnumeric(strID.Replace(",", "")))
            {
                return;
            }
            string[] strClassIDs = strID.Split(',');
            string Conventional = "";
            string Property = "";
            string Order = "";
            foreach (string AssociateID in strClassIDs)
            {
                // Each piece is checked again on its own, because the joined check cannot reject
                // something like a trailing empty piece.
                if (fun.pnumeric(AssociateID))
                {
                    // Checkbox groups post comma-joined values such as "1,3"; stripping commas
                    // gives "13", which CreateClass later tests with Contains for the codes 1 add,
                    // 2 modify and 3 delete.
                    Conventional = fun.IsZero(Fetch.getpost("AssociateConventional_" + AssociateID).Replace(",", ""));
                    // Property keeps its commas because it is a list of field IDs that is later
                    // matched by wrapping it in commas.
                    Property = Fetch.getpost("AssociateProperty_" + AssociateID);//,不过滤
                    Order = fun.IsZero(Fetch.getpost("Order_" + AssociateID));
                    // A row is stored only when an operation or a property is ticked; an
                    // association with only the Order box ticked is not saved.
                    if (Conventional.Length > 0 || !string.IsNullOrEmpty(Property))
                    {
                        Cmd.Insert(new Web.Model.Admin.CategorySpecial_AssociateCreate(Type, ClassID, AssociateID, Conventional, Order, Property));
                    }
                }
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(string ClassID, string Type)
        {
            Web.BLL.Admin.CategorySpecial_AssociateCreate Cmd = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            // Uses Delete_OnAssociateID with the same arguments, not the Delete call that Save
            // uses.
            Cmd.Delete_OnAssociateID(Type, ClassID);
        }
        #endregion

        #region 促发生成
        /// <summary>
        /// 促发生成 按操作级别判断
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type">0 栏目,1 专题</param>
        /// <param name="ManageType"> 0 无权限,1 管理员,3 添加,4 修改,5 删除,2 推荐/属性</param>
        /// <param name="NewsID">内容ID</param>
        /// <returns></returns>
        public static string CreateClass(string ClassID, string Type, string ManageType, string NewsID)
        {
            // Passes an empty PropertyName, so in the property branch no field is treated as the
            // changed one and every selected field must equal 1.
            return CreateClass(ClassID, Type, ManageType, "", NewsID);
        }

        /// <summary>
        /// 促发生成 按操作级别判断
        /// </summary>
        /// <param name="Type">0 栏目,1 专题</param>
        /// <param name="ManageType"> 0 无权限,1 管理员,3 添加,4 修改,5 删除,2 推荐/属性</param>
        /// <returns></returns>
        public static string CreateClass(ArrayList ClassIDArray, string Type, string ManageType)
        {
            // Handles several IDs with one shared cache, so an ID reached from more than one
            // ClassID is listed once; unlike the single-ID overload it has no property branch and
            // no try/catch.
            StringBuilder strView = new StringBuilder();//要生成的类
            Dictionary<string, string> ClassIDCache = new Dictionary<string, string>();//用于存放已生成的栏目，保证不重复

            Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();//系统配置
            // When HTML generation is off nothing is collected, and the returned script still
            // names CreateHtml, with an empty ID list.
            if (info.IsCreateHtml.Equals(1)) //生成
            {
                foreach (string ClassID in ClassIDArray)
                {
                    //关联
                    if (!ManageType.Equals("0"))
                    {
                        //生成
                        Web.BLL.Admin.CategorySpecial_AssociateCreate Cac = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
                        List<Web.Model.Admin.CategorySpecial_AssociateCreate> CacList = Cac.ReadList(Type, ClassID);//关联

                        if (CacList.Count > 0)
                        {
                            Web.BLL.ModelTable TabCmd = new Web.BLL.ModelTable();
                            foreach (Web.Model.Admin.CategorySpecial_AssociateCreate item in CacList)
                            {
                                // && binds tighter than ||, so this reads: (Property empty and a
                                // ManageType code matches Conventional) or (ManageType contains 2
                                // and Order is "1"). Example: ManageType "4", Conventional "12",
                                // empty Property: 4 needs 2, which is present, so the AssociateID
                                // is queued. Contains is substring matching, so a ManageType like
                                // "34" runs both the add and the modify checks.
                                if (string.IsNullOrEmpty(item.Property) &&
                                    ((ManageType.Contains("3") && item.Conventional.Contains("1")) ||
                                    (ManageType.Contains("4") && item.Conventional.Contains("2")) ||
                                    (ManageType.Contains("5") && item.Conventional.Contains("3"))
                                    )
                                    || (ManageType.Contains("2") && item.Order.Equals("1"))
                                )
                                {
                                    // The cache check keeps an ID that several rules point to from
                                    // being appended twice.
                                    if (!ClassIDCache.ContainsKey(item.AssociateID))
                                    {
                                        ClassIDCache.Add(item.AssociateID, null);
                                        strView.Append(item.AssociateID + ",");
                                    }
                                }
                            }
                        }
                    }

                    //自动生成  栏目/专题 - 选中栏目自动生成
                    if (info.IsAutoCreate.Equals("1"))
                    {
                        // With auto-create on, the ancestor path plus the ID itself are queued,
                        // e.g. a parent path "1,5" with ClassID 9 becomes "1,5,9"; each piece is
                        // kept only if it passes fun.pnumeric and is not cached yet.
                        string ParentID = "";
                        if (Type.Equals("0"))
                        {
                            ParentID = Category.GetParentPath(ClassID);
                        }
                        else
                        {
                            ParentID = Special.GetParentPath(ClassID);
                        }
                        ParentID = ParentID + "," + ClassID;
                        ParentID = ParentID.Trim(',');
                        string[] IDs = ParentID.Split(',');
                        foreach (string ID in IDs)
                        {
                            if (fun.pnumeric(ID) && !ClassIDCache.ContainsKey(ID))
                            {
                                ClassIDCache.Add(ID, null);
                                strView.Append(ID + ",");
                            }
                        }
                    }
                    //栏目/专题 - 显示/移动/添加/修改/删除(自动生成关闭时)
                    else
                    {
                        //显示/移动/添加/修改/删除
                        if (ManageType.Contains("0"))
                        {
                            // With auto-create off, the ID itself is queued only when ManageType
                            // contains "0"; a ManageType of "4" alone queues just the associated
                            // IDs.
                            if (!ClassIDCache.ContainsKey(ClassID))
                            {
                                ClassIDCache.Add(ClassID, null);
                                strView.Append(ClassID + ",");
                            }
                        }
                    }
                }
            }
            //生成栏目
            if (Type.Equals("0"))
            {
                // The trailing comma is trimmed, e.g. IDs 3 and 7 give
                // "CreateHtml('action=class&classid=3,7',1);".
                return "CreateHtml('action=class&classid=" + strView.ToString().TrimEnd(',') + "',1);";
            }
            else //生成专题
            {
                // The special form repeats the same ID list as both specialid and Classid.
                return "CreateHtml('action=special&specialid=" + strView.ToString().TrimEnd(',') + "&Classid=" + strView.ToString().TrimEnd(',') + "',1);";
            }
        }

        /// <summary>
        /// 促发生成 按操作级别判断
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="Type">0 栏目,1 专题</param>
        /// <param name="ManageType">0 无权限,1 管理员,3 添加,4 修改,5 删除,2 推荐/属性</param> 
        /// <param name="NewsID">内容ID</param> 
        /// <returns></returns>
        public static string CreateClass(string ClassID, string Type, string ManageType, string PropertyName, string NewsID)
        {
            //不重复的ClassID
            Dictionary<string, string> ClassIDCache = new Dictionary<string, string>();
            StringBuilder strView = new StringBuilder();//要生成的类
            // Any exception while collecting is logged by WriteError and swallowed, so the caller
            // still gets a script holding the IDs gathered before the failure.
            try
            {
                Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();//系统配置
                if (info.IsCreateHtml.Equals(1)) //生成
                {
                    //关联
                    if (!ManageType.Equals("0"))
                    {
                        //生成
                        Web.BLL.Admin.CategorySpecial_AssociateCreate Cac = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
                        List<Web.Model.Admin.CategorySpecial_AssociateCreate> CacList = Cac.ReadList(Type, ClassID);//关联

                        if (CacList.Count > 0)
                        {
                            Web.BLL.ModelTable TabCmd = new Web.BLL.ModelTable();
                            foreach (Web.Model.Admin.CategorySpecial_AssociateCreate item in CacList)
                            {
                                if (string.IsNullOrEmpty(item.Property) &&
                                    ((ManageType.Contains("3") && item.Conventional.Contains("1")) ||
                                    (ManageType.Contains("4") && item.Conventional.Contains("2")) ||
                                    (ManageType.Contains("5") && item.Conventional.Contains("3"))
                                    )
                                    || (ManageType.Contains("2") && item.Order.Equals("1"))
                                )
                                {
                                    if (!ClassIDCache.ContainsKey(item.AssociateID))
                                    {
                                        ClassIDCache.Add(item.AssociateID, null);
                                        strView.Append(item.AssociateID + ",");
                                    }
                                }

                                //属性变化，判断数据(栏目关联属性，文章与属性无关联不生成，但自身生成时)
                                if (ManageType.Contains("1") && fun.pnumeric(NewsID.Replace(",", "")) && !string.IsNullOrEmpty(item.Property) && !ClassIDCache.ContainsKey(item.AssociateID))
                                {
                                    string modelID = "";
                                    string Model = "";
                                    if (Type.Equals("0"))
                                    {
                                        // The model is looked up from the owner ClassID, not from
                                        // the associated ID, and is the model the NewsID rows are
                                        // read against.
                                        modelID = Category.GetModelId(ClassID);
                                        Model = Category.GetClass_Model(ClassID);
                                    }
                                    else
                                    {
                                        modelID = Special.GetModelId(ClassID);
                                        Model = Special.GetSpecial_Model(ClassID);
                                    }
                                    if (fun.pnumeric(modelID))
                                    {
                                        List<Web.Model.Admin.Content.Model_Field> ModelFieldList = Web.UI.Admin.Content.Model_Field.GetModelPosid(modelID, Model);//模型所有可用字段

                                        //本ID下选中的字段
                                        string where = "";
                                        foreach (Web.Model.Admin.Content.Model_Field ModelField in ModelFieldList)
                                        {
                                            // Both sides are wrapped in commas so field 1 does not
                                            // match inside 12; e.g. Property "3,12" gives
                                            // ",3,12,", which contains ",12," but not ",1,".
                                            if (("," + item.Property + ",").Contains("," + ModelField.FieldID + ",")) //本ID下选中的字段
                                            {
                                                //改变值
                                                if (ModelField.FieldName.Equals(PropertyName.ToLower()))
                                                {
                                                    where += " and ([" + ModelField.FieldName + "]=1 or [" + ModelField.FieldName + "]=0)";
                                                }
                                                else
                                                {
                                                    where += " and [" + ModelField.FieldName + "]=1";
                                                }
                                            }
                                        }
                                        //读取选中时的字段存在数据时生成
                                        if (!string.IsNullOrEmpty(where))
                                        {
                                            // Each fragment begins with " and", so it follows the
                                            // IN clause directly; e.g. NewsID "5,8" with one
                                            // selected field F gives "[col] in (5,8) and [F]=1".
                                            string ColumnName = Web.UI.Admin.Content.Model_Field.GetModelName(modelID, "id", "");
                                            string strWhere = "[" + ColumnName + "] in (" + NewsID + ")";
                                            string modelTableName = Web.UI.Admin.Content.Model.GetModelTableName(modelID);
                                            // The associated ID is queued only when at least one
                                            // listed content row satisfies every condition built
                                            // above.
                                            if (TabCmd.Read_FieldWhereCount(ColumnName, modelTableName, strWhere + where) > 0)
                                            {
                                                ClassIDCache.Add(item.AssociateID, null);
                                                strView.Append(item.AssociateID + ",");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //自动生成  栏目/专题 - 选中栏目自动生成
                    if (info.IsAutoCreate.Equals("1"))
                    {
                        string ParentID = "";
                        if (Type.Equals("0"))
                        {
                            ParentID = Category.GetParentPath(ClassID);
                        }
                        else
                        {
                            ParentID = Special.GetParentPath(ClassID);
                        }
                        ParentID = ParentID + "," + ClassID;
                        ParentID = ParentID.Trim(',');
                        string[] IDs = ParentID.Split(',');
                        foreach (string ID in IDs)
                        {
                            if (fun.pnumeric(ID) && !ClassIDCache.ContainsKey(ID))
                            {
                                ClassIDCache.Add(ID, null);
                                strView.Append(ID + ",");
                            }
                        }
                    }
                    //栏目/专题 - 显示/移动/添加/修改/删除(自动生成关闭时)
                    else
                    {
                        //显示/移动/添加/修改/删除
                        if (ManageType.Contains("0"))
                        {
                            if (!ClassIDCache.ContainsKey(ClassID))
                            {
                                ClassIDCache.Add(ClassID, null);
                                strView.Append(ClassID + ",");
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { Base.Error.Error.WriteError(ex); }
            //生成栏目
            if (Type.Equals("0"))
            {
                return "CreateHtml('action=class&classid=" + strView.ToString().TrimEnd(',') + "',1);";
            }
            else //生成专题
            {
                return "CreateHtml('action=special&specialid=" + strView.ToString().TrimEnd(',') + "&Classid=" + strView.ToString().TrimEnd(',') + "',1);";
            }
        }
        #endregion

        #region 关联关闭界面
        /// <summary>
        /// 关联关闭界面
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="ModelID"></param>
        /// <param name="Type">0 栏目,1 专题</param>
        /// <returns></returns>
        public static string WriteView(string ClassID, string ModelID, string Type)
        {
            StringBuilder strText = new StringBuilder();
            //添加隐藏INPUT提交
            Web.BLL.Admin.CategorySpecial_AssociateCreate Cmd = new Web.BLL.Admin.CategorySpecial_AssociateCreate();
            List<Web.Model.Admin.CategorySpecial_AssociateCreate> ListCmd = new List<Web.Model.Admin.CategorySpecial_AssociateCreate>();
            // When ClassID fails fun.pnumeric, as for an item not yet created, no rules are read
            // and only the empty list shell is rendered.
            if (fun.pnumeric(ClassID))
            {
                ListCmd = Cmd.ReadList(Type, ClassID);
            }
            // The add button opens the category or special list page chosen by Type, passing this
            // ClassID as YClassID along with ModelID.
            strText.Append("<hr/><div style=\"text-align:left;\"><span style=\"float:right;padding:3px 10px 0 0;color:red;\">注：以下为内容改变时的关联生成，可以关联自己。</span><div style=\"float:left;\">栏目ID：<input type=\"text\" size=\"10\" name=\"CategorySpecialAssociateClassID\" id=\"CategorySpecialAssociateClassID\" Change=\"OFF\" /></div><div style=\"float:left;\"><input type=\"button\" value=\"添加关联栏目\" icon=\"icon-chart_organisation\" onclick=\"AssociateClassID('" + (Type.Equals("1") ? "Special/Lists_Category.aspx" : "Category/Lists_Category.aspx") + "','YClassID=" + ClassID + "&ModelID=" + ModelID + "');\"/></div></div>");
            strText.Append("<div style=\"height:95px;overflow-y:auto;overflow-x:hidden;clear:both;text-align:left;\"><ol id=\"CategorySpecialAssociate\">");
            //绑定
            foreach (Web.Model.Admin.CategorySpecial_AssociateCreate item in ListCmd)
            {
                // ModelID is passed empty because WriteLi derives it again from ClassID whenever
                // ClassID passes fun.pnumeric.
                strText.Append(WriteLi(Type, ClassID, "",
                                             item.AssociateID,
                                             item.Conventional,
                                             item.Property, item.Order
                                             ));
            }
            strText.Append("</ol></div>");

            return strText.ToString();
        }

        /// <summary>
        /// 关联界面单个输出
        /// </summary>
        /// <returns></returns>
        public static string WriteLi(string Type,             //操作类型
                                     string ClassID,          //操作ID编号
                                     string ModelID,          //传入时自定义的模型ID,如果ClassID传入则不使用此值
                                     string AssociateID,      //被关联ID
                                     string Conventional,      //常规操作
                                     string Property,         //属性
                                     string Order
                                     )
        {
            // When ClassID passes fun.pnumeric, the owner's model replaces the passed ModelID;
            // otherwise the caller's ModelID is used and Model stays empty.
            string Model = "";
            //取得编辑中使用的模型(2素材库也可用)
            if (fun.pnumeric(ClassID))
            {
                if (Type.Equals("0"))
                {
                    ModelID = Category.GetModelId(ClassID);
                    Model = Category.GetClass_Model(ClassID);
                }
                else
                {
                    ModelID = Special.GetModelId(ClassID);
                    Model = Special.GetSpecial_Model(ClassID);
                }
            }
            //输出结果
            string AssociateTitle = "";
            if (Type.Equals("0"))
            {
                AssociateTitle = Category.GetClassBanner(AssociateID);
            }
            else
            {
                AssociateTitle = Special.GetSpecialBannerNoa(AssociateID);
            }
            // An AssociateID with no banner text yields an empty string, so it is not rendered at
            // all.
            if (!string.IsNullOrEmpty(AssociateTitle))
            {
                StringBuilder strView = new StringBuilder();
                if (fun.pnumeric(ModelID))
                {
                    List<Web.Model.Admin.Content.Model_Field> ModelField = Web.UI.Admin.Content.Model_Field.GetModelPosid(ModelID, Model);
                    if (ModelField.Count > 0)
                    {
                        List<Web.Model.Admin.Content.Model_Name> ModelName = Web.UI.Admin.Content.Model_Name.View(ClassID, Type);
                        // Fields are wrapped in "((" and each is followed by "+". With fields A
                        // and B plus ordering, this gives "((A+B+)-(Order))", and the final "+)"
                        // to ")" replace makes it "((A+B)-(Order))".
                        strView.Append("((");
                        foreach (Web.Model.Admin.Content.Model_Field info in ModelField)
                        {
                            string FieldNameTrue = Web.UI.Admin.Content.Model_Name.ViewName(ModelName, info.FieldID, info.Description);
                            // Every checkbox shares the name AssociateProperty_{AssociateID}, so
                            // the ticked field IDs are posted comma-joined, and Save stores them
                            // that way.
                            strView.Append("<input type=\"checkbox\"" + ((("," + Property + ",").Contains("," + info.FieldID + ",")) ? " checked=\"checked\"" : "") + " name=\"AssociateProperty_" + AssociateID + "\" value=\"" + info.FieldID + "\" />" + FieldNameTrue + "+");
                        }
                        strView.Append(")");
                    }
                    // The ordering box appears only when Arti.GetOrderID is true for this
                    // AssociateID and Type; otherwise "((" becomes "(" to balance the single
                    // closing parenthesis, e.g. "(A+B+)" ends as "(A+B)".
                    if (Arti.GetOrderID(AssociateID, Type, ""))
                    {
                        strView.Append("-(<input type=\"checkbox\"" + ((Order.Equals("1")) ? " checked=\"checked\"" : "") + " name=\"Order_" + AssociateID + "\" value=\"1\" />排序))");
                    }
                    else
                    {
                        strView = strView.Replace("((", "(");
                    }
                }
                // The three operation boxes post 1, 2 and 3 under one name, the codes CreateClass
                // tests. The hidden AssociateID input feeds the list Save walks, and the remove
                // icon drops the li in the browser so its fields are not posted.
                return "<li style=\"height:25px;clear:both;\"><span style=\"float:right;padding-left:10px;\"><img src=\"images/icon/delete.png\" style=\"cursor:pointer;\" onclick=\"$(this).parent().parent().remove();\" alt=\"移除\" /></span><span style=\"float:right;\">(<input type=\"checkbox\"" + ((Conventional.Contains("1")) ? " checked=\"checked\"" : "") + " value=\"1\" name=\"AssociateConventional_" + AssociateID + "\" />添加-<input type=\"checkbox\"" + ((Conventional.Contains("2")) ? " checked=\"checked\"" : "") + " value=\"2\" name=\"AssociateConventional_" + AssociateID + "\" />修改-<input type=\"checkbox\"" + ((Conventional.Contains("3")) ? " checked=\"checked\"" : "") + " value=\"3\" name=\"AssociateConventional_" + AssociateID + "\" />删除)+" + ((strView.Length > 0) ? strView.ToString().Replace("+)", ")") : "") + "</span>" + AssociateTitle + "<input type=\"hidden\" name=\"AssociateID\" value=\"" + AssociateID + "\"/></li>";
            }
            return "";
        }
        #endregion
    }
}

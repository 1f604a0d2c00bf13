/*
 * Stores per-user view settings for content lists: column visibility, width, order, sort, and a
 * reset to defaults. It accepts only self-referred POST requests, then checks list permission by
 * ListType. ListType 0 and 2 need access to Arti/Lists.aspx, and ListType 1 needs
 * ArtiList/Lists.aspx. A Model_View record is filled with type, class, current user, field and
 * list type. Each action sets IsType and related values before the Web.UI.Admin.Content.Model_View
 * helper adds, deletes or rebuilds the user's view. A failed permission or class id check writes
 * nothing.
 */
using System;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Content;
using VelbeVio.Window;
using Base.Fun;
using UserGroup = Web.UI.Admin.Manager.UserGroup;
using Web.Model.Admin.Manager;
using Users = Web.UI.Admin.Manager.Users;
using Roles = Web.UI.Admin.Manager.Roles;
using CatagroyPermissions = Web.UI.Admin.Manager.CatagroyPermissions;
namespace VelbeVio.Admin.Arti
{
    public partial class Operate_Visible : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                Response.End();
                return;
            }

            string listtype = fun.IsZero(Fetch.getpost("ListType"));
            // Both paths pass 1 to CheckPermission. Any other ListType, for example 3, fails both
            // conditions and writes nothing.
            if ((Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1) && (listtype.Equals("0") || listtype.Equals("2"))) || (Users.CheckPermission(Management.GetDirectory() + "ArtiList/Lists.aspx", 1) && listtype.Equals("1")))
            {
                string ClassID = fun.IsZero(Fetch.getpost("classid"));
                string FieldID = Fetch.getpost("FieldID");
                string Type = fun.IsZero(Fetch.getpost("Type"));
                // Lowercased, so action names match regardless of case.
                string action = Fetch.getpost("action").ToLower();
                if (fun.pnumeric(ClassID))
                {
                    Web.Model.Admin.Manager.UserLogin userinfomodle = Users.GetUserInfo();
                    string val = Fetch.getpost("value");
                    Web.UI.Admin.Content.Model_View ArtiView = new Web.UI.Admin.Content.Model_View();
                    Web.Model.Admin.Content.Model_View modelview = new Web.Model.Admin.Content.Model_View();
                    modelview.Type = Type;
                    modelview.ClassID = ClassID;
                    modelview.UserID = userinfomodle.UserID;
                    modelview.Field = FieldID;
                    modelview.ListType = listtype;
                    // The outer switch handles whole-view actions. Field-specific actions go to
                    // the default branch, and only after FieldID is validated.
                    switch (action)
                    {
                        case "clear":
                            // Removes the user's stored view, then reloads the list. ListType 0
                            // with Type 0 calls ArtiViewList, and ListType 0 with any other Type
                            // reloads Arti/Lists.aspx with Type=1. ListType 1 reloads
                            // ArtiList/Lists.aspx, and ListType 2 gets no reload script.
                            ArtiView.UserDel(modelview);
                            WindowsReturn.WindowsReturnAlert(true, "已经还原为默认值。");
                            if (listtype.Equals("0"))
                            {
                                if (Type.Equals("0"))
                                {
                                    Response.Write("<script type=\"text/javascript\">ArtiViewList(" + ClassID + ");</script>");
                                }
                                else
                                {
                                    Response.Write("<script type=\"text/javascript\">AjaxFun('Arti/Lists.aspx','action=view&Type=1&classid=" + ClassID + "', ' ', '.Rnr', '.Rnr');</script>");
                                }
                            }
                            else if (!listtype.Equals("2"))
                            {
                                Response.Write("<script type=\"text/javascript\">AjaxFun('ArtiList/Lists.aspx','action=view&Type=" + Type + "', ' ', '.Rnr', '.Rnr');</script>");
                            }
                            break;
                        case "orderby":
                            string sortname = Fetch.getpost("sortname");
                            string sortorder = Fetch.getpost("sortorder");
                            // A sort is stored as IsType 3, with the sort column id in Field and
                            // the direction in Width. A non-numeric sortname stores nothing.
                            if (fun.pnumeric(sortname))
                            {
                                modelview.Field = sortname;
                                modelview.Width = sortorder;
                                modelview.IsType = "3";
                                ArtiView.Add(modelview);
                            }
                            break;
                        default:
                            // FieldID may be a comma list that contains -1. Removing both before
                            // the numeric check lets, for example, 4,-1,7 pass as 47.
                            if (fun.IsNumeric(FieldID.Replace(",", "").Replace("-1", "")))
                            {
                                switch (action)
                                {
                                    case "view":
                                        modelview.IsType = "2";
                                        // The string false adds a record and any other value
                                        // deletes it, so the stored entry is toggled by this flag.
                                        if (val.Equals("false"))
                                        {
                                            ArtiView.Add(modelview);
                                        }
                                        else
                                        {
                                            ArtiView.Del(modelview);
                                        }
                                        // UserCreate follows every field-level change, but it is
                                        // not called by the clear or orderby actions.
                                        ArtiView.UserCreate(modelview);
                                        break;
                                    case "width":
                                        modelview.IsType = "1";
                                        // The column width is stored in Width with IsType 1.
                                        modelview.Width = fun.IsZero(Fetch.getpost("width"));
                                        ArtiView.Add(modelview);
                                        ArtiView.UserCreate(modelview);
                                        break;
                                    case "order":
                                        // Order records use IsType 0 and carry nothing beyond the
                                        // field id.
                                        modelview.IsType = "0";
                                        ArtiView.Add(modelview);
                                        ArtiView.UserCreate(modelview);
                                        break;
                                }

                            }
                            break;
                    }
                }
            }
        }
    }
}

/*
 * Moves a category under another category or to the top level, for super admins only. A move runs
 * only for action=save with a numeric ClassId. Before moving, the code checks that the target is
 * not the category itself and not its current parent. It also checks that the target can be read,
 * has type "0", and is not inside the moving category. Move returns markup for the redrawn tree.
 * When it is non-empty, the configured category hook runs, a success alert is shown and the markup
 * is written.
 */
using System;

namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using Web.Model.Admin;
    using Web.Model.Admin.Content;
    using Web.UI;

    public partial class Operate_Move : Permissions
    {
        protected string ClassId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (SuperAdmin)
            {
                ClassId = fun.IsZero(Fetch.getpost("ClassId"));
                string action = Fetch.getpost("action");
                // If ClassId is not numeric or the action is not "save", nothing more happens, and
                // the page renders with ClassId for the move form.
                if (fun.pnumeric(ClassId) && action.Equals("save"))
                {
                    string MoveClassId = Fetch.post("Moveid");
                    // The target goes through fun.IsNumeric rather than fun.pnumeric. The checks
                    // below treat "0" as the top level.
                    if (fun.IsNumeric(MoveClassId))
                    {
                        if (MoveClassId.Equals(ClassId))
                        {
                            Window.WindowsReturn.WindowsReturnAlert("不能移动到自己里面。");
                            Response.End();
                        }
                        else
                        {
                            Web.UI.Admin.Category cls = new Web.UI.Admin.Category();
                            Web.Model.Admin.Category cate = new Web.Model.Admin.Category();
                            if (cls.ViewOne(ref cate, ClassId))
                            {
                                // The category's current ParentId equals the target, so the move
                                // would change nothing.
                                if (MoveClassId.Equals(cate.ParentId))
                                {
                                    Window.WindowsReturn.WindowsReturnAlert("栏目已经在目标里面，不需要移动。");
                                    Response.End();
                                }
                                else
                                {
                                    // A target of "0" skips the read. Otherwise this second
                                    // ViewOne overwrites cate with the target, so the Type and
                                    // ParentPath checks below look at the target.
                                    if (MoveClassId.Equals("0") || cls.ViewOne(ref cate, MoveClassId))
                                    {
                                        if (MoveClassId.Equals("0") || cate.Type.Equals("0"))
                                        {
                                            // Wrapping both sides in commas matches whole ids
                                            // only. For example, with ParentPath "1,3,7" and
                                            // ClassId "3", ",1,3,7," contains ",3,", so the move
                                            // is refused, while ClassId "13" would not match.
                                            if (("," + cate.ParentPath + ",").Contains("," + ClassId + ","))
                                            {
                                                Window.WindowsReturn.WindowsReturnAlert("父级大栏目不能移到自己的子栏目内。");
                                                Response.End();
                                            }
                                            // The permission flags are passed so the returned tree
                                            // markup can reflect them. An empty result means the
                                            // move failed.
                                            string Operate = cls.Move(ClassId, MoveClassId, IsAdd, IsModi, IsDel, IsOperate, IsOrder);
                                            if (Operate.Length > 0)
                                            {
                                                string cs_action_url = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                                                if (cs_action_url.Length > 0)
                                                {
                                                    // The optional category hook is told about the move
                                                    // with action=move and the source class id.
                                                    Web.UI.Admin.Content.Model.RunFileName(cs_action_url + "?action=move&Type=0&ClassID=" + ClassId);
                                                }

                                                Window.WindowsReturn.WindowsReturnAlert(true, "移动栏目成功。");
                                                Response.Write(Operate);
                                                Response.End();
                                            }
                                            else
                                            {
                                                Window.WindowsReturn.WindowsReturnAlert("错误：移动失败。");
                                                Response.End();
                                            }
                                        }
                                        else
                                        {
                                            Window.WindowsReturn.WindowsReturnAlert("错误：目标栏目不是内部栏目。");
                                            Response.End();
                                        }
                                    }
                                    else
                                    {
                                        Window.WindowsReturn.WindowsReturnAlert("错误：读取目标栏目出错。");
                                        Response.End();
                                    }
                                }
                            }
                            else
                            {
                                Window.WindowsReturn.WindowsReturnAlert("错误：读取源栏目出错。");
                                Response.End();
                            }
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：参数传递失败。");
                        Response.End();
                    }
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                Response.End();
            }
        }
    }
}

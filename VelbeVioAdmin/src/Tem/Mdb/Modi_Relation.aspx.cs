/*
 * Edits the field relations of one data source. A plain request loads the current relations
 * through Relation.View into WordList for the page. On "save", four parallel comma-separated posts
 * give each row's local field, related source, related field and join flag, and rows are stored
 * between Relation.Add1 and Add2. A successful save calls Mdb.Create(id) and then CreateJS.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi_Relation : Web.UI.Permissions
    {
        protected string action = "";
        protected string WordList = "";
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (action.Equals("save"))
            {
                if (fun.pnumeric(id))
                {
                    string wordid = Fetch.post("WordId");
                    string mdbid = Fetch.post("MdbID");
                    string RelationWordId = Fetch.post("RelationWordId");
                    string RelationIsJoin = Fetch.post("RelationIsJoin");
                    bool flag = true;
                    Relation bll = new Relation();
                    Web.Model.Admin.Tem.Relation model = new Web.Model.Admin.Tem.Relation();
                    model.Mdbid = id;
                    // Add1 runs before any validation, with only Mdbid set on the model.
                    bll.Add1(model);
                    // With all four posts empty, each split yields one empty entry, so the lengths
                    // match, the row is skipped and the save succeeds with no rows added.
                    string[] wordlist = wordid.Split(new char[] { ',' });
                    string[] mdblist = mdbid.Split(new char[] { ',' });
                    string[] relationlist = RelationWordId.Split(new char[] { ',' });
                    string[] joinlist = RelationIsJoin.Split(new char[] { ',' });
                    // The word, source and relation lists must have equal lengths, but the join
                    // list may be longer. For example, WordId "3,5", MdbID "7,7", RelationWordId
                    // "2,4" and RelationIsJoin "1,0,1" pass, while a missing relation entry fails
                    // the whole save.
                    if (wordlist.Length == mdblist.Length && mdblist.Length == relationlist.Length && joinlist.Length >= relationlist.Length)
                    {
                        for (int i = 0; i < wordlist.Length; i++)
                        {
                            // A row with any non-numeric id is skipped silently and does not fail
                            // the save.
                            if (fun.pnumeric(wordlist[i]) && fun.pnumeric(mdblist[i]) && fun.pnumeric(relationlist[i]))
                            {
                                model.Relationid = mdblist[i];
                                model.MdbWordid = wordlist[i];
                                model.RelationWordid = relationlist[i];
                                model.IsJoin = fun.IsZero(joinlist[i]);
                                if (!bll.AddValue(model))
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                    // Add2 runs only on success; after a failure the stored state is whatever Add1
                    // and the earlier AddValue calls left.
                    if (flag) bll.Add2(model);
                    if (flag)
                    {
                        Web.UI.Admin.Tem.Mdb.Create(id);
                        Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                        mdb.CreateJS();
                        WindowsReturn.WindowsReturnAlert(true, "设置关联成功。");
                        Response.End();
                        return;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("设置关联出错。");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("设置修改出错。");
                    Response.End();
                    return;
                }
            }
            else
            {
                if (fun.pnumeric(id))
                {
                    Relation bll =new Relation();
                    WordList = bll.View(id);
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("设置属性调入出错。");
                    Response.End();
                    return;
                }
            }
        }
    }
}

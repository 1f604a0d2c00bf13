/*
 * Edits the field list of one data source. A plain request loads it through Word.List into
 * WordList for the page. On "save" it reads RowsCount numbered rows of field settings and stores
 * each between Word.Add1 and Add2 for this id. It then calls Mdb.Create(id), and calls CreateJS
 * only when at least one row was stored. A non-numeric id or row count ends the response with an
 * error alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modiy_Word : Web.UI.Permissions
    {
        protected string action = "";
        protected string WordList = "";
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    string rowscount = fun.NoSql(Fetch.post("RowsCount"));
                    if (fun.pnumeric(rowscount))
                    {
                        if (int.Parse(rowscount) > 0)
                        {
                            Web.UI.Admin.Tem.Word bll = new Web.UI.Admin.Tem.Word();
                            Web.Model.Admin.Tem.Word model = new Web.Model.Admin.Tem.Word();
                            // One model is reused for all rows: Mdbid is set once, Id is emptied
                            // on each pass, and the other fields are overwritten per row.
                            model.Mdbid = id;
                            bll.Add1(id);
                            bool flag = false;
                            for (int i = 0; i < int.Parse(rowscount); i++)
                            {
                                model.Id = "";
                                model.Title = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                                model.Wordname = fun.NoSql(Fetch.post("Wordname_" + i.ToString()));
                                // Each flag field passes through fun.IsZero. Some post names use
                                // their own prefixes, such as colstat_ for Iscolstat and Property_
                                // for IsProperty.
                                model.Type = fun.IsZero(Fetch.post("Type_" + i.ToString()));
                                model.Show = fun.IsZero(Fetch.post("Show_" + i.ToString()));
                                model.Search = fun.IsZero(Fetch.post("Search_" + i.ToString()));
                                model.Sort = fun.IsZero(Fetch.post("Sort_" + i.ToString()));
                                model.Get = fun.IsZero(Fetch.post("Get_" + i.ToString()));
                                model.Iscolstat = fun.IsZero(Fetch.post("colstat_" + i.ToString()));
                                model.IsProperty = fun.IsZero(Fetch.post("Property_" + i.ToString()));
                                model.IsFullSearch = fun.IsZero(Fetch.post("IsFullSearch_" + i.ToString()));
                                model.IsDefault = fun.IsZero(Fetch.post("IsDefault_" + i.ToString()));
                                // A default value is read only when IsDefault is numeric after
                                // fun.IsZero; otherwise DefaultValue is set to empty.
                                if (fun.pnumeric(model.IsDefault))
                                  model.DefaultValue = fun.IsZero(Fetch.post("DefaultValue_" + i.ToString()));
                                else
                                  model.DefaultValue = "";
                                // flag becomes true when any single row is stored, so one success
                                // among several failures still reports success. Failed rows do not
                                // stop the loop.
                                if (bll.AddValue(model))
                                {
                                    flag = true;
                                }
                            }
                            // Add2 and Mdb.Create run whatever the row results were, while
                            // CreateJS depends on flag.
                            bll.Add2(id);
                            Web.UI.Admin.Tem.Mdb.Create(id);
                            if (flag)
                            {
                                Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                                mdb.CreateJS();
                                WindowsReturn.WindowsReturnAlert(true, "设置属性成功。");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("设置属性出错。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("参数不完整。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("参数不完整。");
                    }
                    Response.End();
                    return;
                }
                else
                {
                    Web.UI.Admin.Tem.Word bll = new Web.UI.Admin.Tem.Word();
                    WordList = bll.List(id);
                }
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

/*
 * Stores, schedules and runs timed site jobs. These are database and file backups (types 0 and 1),
 * regeneration of a category or special (types 2 and 3, mapped from 0 and 1 by adding 2), log and
 * error-file pruning (4 and 5) and acquisition (10). Each task row keeps its schedule as XML;
 * SetNextTime parses it, works out the next run moment and writes it with UpdateRunTime. RunTask
 * takes the rows the business layer reports as due, flags each as running, performs the job,
 * clears the flag and then calls SetNextTime, which only acts on rows whose Run flag is 0, so that
 * order matters. The other methods build the schedule editor HTML, save or delete schedules and
 * format the task list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static Base.Conn.Json;
using System.IO;
using System.Data;
using System.Web;
using Base.Xml;
using Base.Fun;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Base.Conn;
using Base;
using Web.UI.Admin.NoTable;
using Web.Model.Admin;

namespace Web.UI.Admin.System
{
    public class AutoTask
    {
        /// <summary>
        /// Business-layer instance used by the instance methods; the static methods create their
        /// own.
        /// </summary>
        private Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();

        #region 设置下次运行时间
        /// <summary>
        /// 设置下次运行时间
        /// </summary>
        /// <param name="ATModel"></param>
        public void SetNextTime(Web.Model.Admin.System.AutoTask ATModel)
        {
            // Uses the site's real directory as the base path for cleanup; RunTask passes its own
            // WebPath instead.
            SetNextTime(ATModel, Management.RealDirectory());
        }

        /// <summary>
        /// 设置下次运行时间
        /// </summary>
        /// <param name="ATModel"></param>
        public void SetNextTime(Web.Model.Admin.System.AutoTask ATModel, string Path)
        {
            // The stored row is re-read, so the schedule and Run flag come from the database
            // rather than the caller's model, which may carry only Type and ClassID (as in
            // HtmlCreateHtml). A row whose Run is not 0, or whose RunTime holds non-date text, is
            // left untouched.
            Web.Model.Admin.System.AutoTask model = Read(ATModel);
            if (model.Run == "0")
            {
                if (string.IsNullOrEmpty(model.RunTime) || Base.Fun.fun.IsDate(model.RunTime))
                {
                    string nextTime = "";
                    // nextTime stays empty unless a schedule branch sets it. The empty value is
                    // still written by UpdateRunTime at the end, including when AutoTime itself is
                    // empty.
                    DateTime nextRunTime = DateTime.Now;

                    if (!string.IsNullOrEmpty(model.AutoTime))
                    {
                        XmlHelper xml = new XmlHelper("", model.AutoTime);
                        // The del value is URL-decoded and handed to the type-specific DelDay
                        // cleanup, so database and file backup tasks prune old output each time
                        // their next run is scheduled.
                        string del = HttpUtility.UrlDecode(xml.GetValue("del"));
                        switch (model.Type)
                        {
                            case "0":
                                if (!string.IsNullOrEmpty(del))
                                {
                                    DataBase.DelDay(del, Path);
                                }
                                break;
                            case "1":
                                if (!string.IsNullOrEmpty(del))
                                {
                                    WebFile.DelDay(del, Path);
                                }
                                break;
                        }
                        // timecontent is itself URL-encoded XML with a "velbevio" root: name is
                        // week or day, minute is loop or time.
                        string timecontent = HttpUtility.UrlDecode(xml.GetValue("timecontent"));
                        xml.Dispose();
                        if (!string.IsNullOrEmpty(timecontent))
                        {
                            xml = new XmlHelper("", timecontent);
                            // daycontent holds the weekday list in week mode or a day count in day
                            // mode. minutecontent holds an interval in minutes in loop mode or an
                            // HH:mm clock time in time mode.
                            string ctp = HttpUtility.UrlDecode(xml.GetAttributeValue("velbevio", "name"));
                            string ctd = HttpUtility.UrlDecode(xml.GetAttributeValue("velbevio", "daycontent"));
                            string ctmt = HttpUtility.UrlDecode(xml.GetAttributeValue("velbevio", "minute"));
                            string ctmc = HttpUtility.UrlDecode(xml.GetAttributeValue("velbevio", "minutecontent"));

                            switch (ctp)
                            {
                                case "week":
                                    switch (ctmt)
                                    {
                                        case "loop":
                                            // The minutecontent interval is the default step;
                                            // TryParse leaves 0 when it is not a number.
                                            int subMinute = 0;
                                            int.TryParse(ctmc, out subMinute);
                                            int GetLength = xml.GetNodeListLength("velbevio/item");
                                            int NowHour = int.Parse(nextRunTime.ToString("HH"));
                                            // Items are scanned from last to first, so when
                                            // several hour ranges contain the current hour, the
                                            // item nearest the top is assigned last and wins. Each
                                            // item's value is a start-end hour range such as 8-18,
                                            // and its text is the interval in minutes for that
                                            // range.
                                            for (int i = GetLength - 1; i >= 0; i--)
                                            {
                                                string timevalue = HttpUtility.UrlDecode(xml.GetAttributeValue("velbevio/item", i, "value"));
                                                string item = HttpUtility.UrlDecode(xml.GetValue("velbevio/item", i));
                                                if (!string.IsNullOrEmpty(timevalue) && timevalue.Contains("-") && Base.Fun.fun.pnumeric(item))
                                                {
                                                    string[] tvArr = timevalue.Split(new char[] { '-' });
                                                    // Both ends are inclusive, since only whole hours
                                                    // are compared. With range 8-18, the item applies
                                                    // from 8:00 through 18:59.
                                                    if (int.Parse(Base.Fun.fun.IsZero(tvArr[0])) <= NowHour && int.Parse(Base.Fun.fun.IsZero(tvArr[1])) >= NowHour)
                                                    {
                                                        subMinute = int.Parse(item);
                                                        // When the TimeBad check between today's closing
                                                        // hour and now plus the interval holds, the interval
                                                        // is replaced. The new value is the TimeBad count
                                                        // from the current minute to the closing hour at
                                                        // :59:59, plus one.
                                                        if (Base.Time.Time.TimeBad(DateTime.Parse(nextRunTime.ToString("yyyy-MM-dd " + tvArr[1] + ":mm:ss")), nextRunTime.AddMinutes(subMinute)))
                                                        {
                                                            subMinute = Base.Time.Time.TimeBad(nextRunTime.ToString("yyyy-MM-dd HH:mm:00"), nextRunTime.ToString("yyyy-MM-dd") + " " + tvArr[1] + ":59:59") + 1;
                                                        }
                                                    }
                                                }
                                            }
                                            // A zero or negative interval ends the calculation
                                            // with nextTime still empty.
                                            if (subMinute <= 0)
                                            {
                                                break;
                                            }
                                            nextRunTime = nextRunTime.AddMinutes(subMinute);
                                            // daycontent is matched by a plain substring test on
                                            // the weekday number from Week2Int. For example, a
                                            // list such as 1,3,5 accepts any day whose number
                                            // appears in that text.
                                            if (ctd.Contains(Base.Fun.fun.Week2Int(nextRunTime).ToString()))
                                            {
                                                nextTime = nextRunTime.ToString("yyyy-MM-dd HH:mm:ss");
                                                break;
                                            }
                                            //否则继续增加天数
                                            int wNext = 1;
                                            do
                                            {
                                                nextRunTime = nextRunTime.AddDays(1);
                                                wNext++;
                                            } while (!ctd.Contains(Base.Fun.fun.Week2Int(nextRunTime).ToString()) && wNext < 10);
                                            if (wNext < 10)
                                            {
                                                nextTime = nextRunTime.ToString("yyyy-MM-dd") + " 00:00:01";
                                            }
                                            break;
                                        case "time":
                                            // In time mode the candidate is today's HH:mm slot.
                                            // When the TimeBad check of now against that slot
                                            // fails, the candidate moves to tomorrow before the
                                            // weekday test.
                                            if (!Base.Time.Time.TimeBad(nextRunTime, DateTime.Parse(nextRunTime.ToString("yyyy-MM-dd") + " " + ctmc + ":00")))
                                            {
                                                nextRunTime = nextRunTime.AddDays(1);
                                            }
                                            if (ctd.Contains(Base.Fun.fun.Week2Int(nextRunTime).ToString()))
                                            {
                                                nextTime = nextRunTime.ToString("yyyy-MM-dd") + " " + ctmc + ":00";
                                                break;
                                            }
                                            // This is the same bounded weekday search as in loop
                                            // mode, but the day found keeps the configured clock
                                            // time instead of 00:00:01.
                                            int wNow = 1;
                                            do
                                            {
                                                nextRunTime = nextRunTime.AddDays(1);
                                                wNow++;
                                            } while (!ctd.Contains(Base.Fun.fun.Week2Int(nextRunTime).ToString()) && wNow < 10);
                                            if (wNow < 10)
                                            {
                                                nextTime = nextRunTime.ToString("yyyy-MM-dd") + " " + ctmc + ":00";
                                            }
                                            break;
                                    }
                                    break;
                                case "day":
                                    // In day mode daycontent must be an integer, or int.Parse
                                    // throws. With 2 and 09:30, the next run is two days from now
                                    // at 09:30. Only the time sub-mode sets nextTime.
                                    nextRunTime = nextRunTime.AddDays(int.Parse(ctd));
                                    switch (ctmt)
                                    {
                                        case "time":
                                            nextTime = nextRunTime.ToString("yyyy-MM-dd") + " " + ctmc + ":00";
                                            break;
                                    }
                                    break;
                            }

                            xml.Dispose();
                        }
                        xml = null;
                    }
                    ATBLL.UpdateRunTime(model, nextTime);
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="ATModel"></param>
        public void Update(Web.Model.Admin.System.AutoTask ATModel)
        {
            // A non-empty schedule is saved as an upsert: Update runs first, and Insert only when
            // no row changed. The next run time is then computed from the stored row, while an
            // empty schedule removes the task instead.
            if (ATModel.AutoTime.Length > 0)
            {
                if (ATBLL.Update(ATModel) == 0)
                {
                    ATBLL.Insert(ATModel);
                }
                SetNextTime(ATModel);
            }
            else
            {
                // Deletes by ID when the model carries a numeric one. Otherwise it deletes by the
                // type and class pair, which is how category and special tasks are keyed.
                if (Base.Fun.fun.pnumeric(ATModel.ID))
                {
                    ATBLL.Delete(ATModel.ID);
                }
                else
                {
                    ATBLL.Delete(int.Parse(ATModel.Type), ATModel.ClassID);
                }
            }
        }
        #endregion

        #region 读取
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.AutoTask Read(Web.Model.Admin.System.AutoTask ATModel)
        {
            return ATBLL.Read(ATModel);
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Web.Model.Admin.System.AutoTask Read(string ID)
        {
            Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();
            return ATBLL.Read(ID);
        }
        #endregion

        #region 读取下次运行时间
        /// <summary>
        /// 读取下次运行时间
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="str">设置为空时返回原文或原文+时间：【】</param>
        /// <returns></returns>
        public static string ReadRunTime(string Type, string ClassID, string str)
        {
            string TimeBox = str;

            AutoTask autotask = new AutoTask();
            // Looks the task up by type and class id alone. With no row, or no valid RunTime, the
            // caller's text is returned unchanged.
            Web.Model.Admin.System.AutoTask model = autotask.Read(new Web.Model.Admin.System.AutoTask("", Type, ClassID, "", ""));
            if (model != null)
            {
                if (!string.IsNullOrEmpty(model.RunTime) && Base.Fun.fun.IsDate(model.RunTime))
                {
                    DateTime nowTime = DateTime.Now;
                    DateTime myTime = DateTime.Parse(model.RunTime);
                    TimeBox += "【";
                    // Year, month and day are each compared separately and shown only when they
                    // differ from now. A run later today at 14:30 gives str【14点30分】, and one
                    // exactly on the hour gives str【14点】.
                    if (nowTime.Year != myTime.Year)
                    {
                        TimeBox += myTime.Year.ToString() + "年";
                    }
                    if (nowTime.Month != myTime.Month)
                    {
                        TimeBox += myTime.Month.ToString() + "月";
                    }
                    if (nowTime.Day != myTime.Day)
                    {
                        TimeBox += myTime.Day.ToString() + "日";
                    }
                    if (myTime.Minute != 0)
                    {
                        TimeBox += myTime.ToString("HH点mm分");
                    }
                    else
                    {
                        TimeBox += myTime.ToString("HH点");
                    }
                    TimeBox += "】";
                }
            }

            return TimeBox;
        }
        #endregion

        #region 执行全站任务
        /// <summary>
        /// 执行全站任务
        /// </summary>
        /// <param name="WebPath">网站绝对路径</param>
        public static void RunTask(string WebPath)
        {
            Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();
            List<Web.Model.Admin.System.AutoTask> atlist = ATBLL.ReadRun();
            foreach (Web.Model.Admin.System.AutoTask ATModel in atlist)
            {
                // The running flag is set before the work and cleared after it even when the job
                // throws, because the exception is logged rather than propagated. SetNextTime only
                // recomputes rows whose flag is 0, so clearing must happen before it.
                ATBLL.SetRun(ATModel.ID, "1");
                try
                {
                    switch (ATModel.Type)
                    {
                        case "0"://数据库自动备份
                            DataBase.AutoTaskBak(ATModel.Content, WebPath);
                            break;
                        case "1":
                            WebFile.WebBak(ATModel.Content, WebPath);
                            break;
                        case "2":
                            // Generation goes through the console path when the site setting
                            // IsConsole is 1, and directly through CreateArti otherwise.
                            Web.Model.Admin.System.SiteInfo classInfo = new SiteInfo().GetInfo();
                            if (classInfo.IsConsole.Equals("1"))
                            {
                                Arti.CreateConSole("0", "action=class&classid=" + ATModel.ClassID, WebPath);
                            }
                            else
                            {
                                CreateArti.Create("action=class&classid=" + ATModel.ClassID, "", WebPath);
                            }
                            break;
                        case "3":
                            Web.Model.Admin.System.SiteInfo specialInfo = new SiteInfo().GetInfo();
                            if (specialInfo.IsConsole.Equals("1"))
                            {
                                // Special tasks pass ClassID as both classid and specialid.
                                Arti.CreateConSole("0", "action=special&classid=" + ATModel.ClassID + "&specialid=" + ATModel.ClassID, WebPath);
                            }
                            else
                            {
                                CreateArti.Create("action=special&classid=" + ATModel.ClassID + "&specialid=" + ATModel.ClassID, "", WebPath);
                            }
                            break;
                        case "4":
                            if (ATModel.Content.Length > 0)
                            {
                                XmlHelper xml = new XmlHelper("", ATModel.Content);
                                // Unlike in SetNextTime, del is read here without URL-decoding. It
                                // is used as a day count for log deletion only when pnumeric
                                // accepts it.
                                string del = xml.GetValue("del");
                                xml.Dispose();
                                if (Base.Fun.fun.pnumeric(del))
                                {
                                    Base.Log.Log.DelLog(int.Parse(del), WebPath);
                                }
                            }
                            break;
                        case "5":
                            if (ATModel.Content.Length > 0)
                            {
                                XmlHelper xml = new XmlHelper("", ATModel.Content);
                                string del = xml.GetValue("del");
                                xml.Dispose();
                                if (Base.Fun.fun.pnumeric(del))
                                {
                                    // Removes .txt files under Log/Error whose age in days, as
                                    // counted by TimeBad, exceeds del. Any exception while listing
                                    // or deleting is swallowed, so one failure stops the remaining
                                    // deletions and nothing is logged.
                                    DirectoryInfo ErrDir = new DirectoryInfo(WebPath + "Log/Error/");
                                    try
                                    {

                                        FileInfo[] finfo = ErrDir.GetFiles("*.txt");
                                        foreach (FileInfo file in finfo)
                                        {
                                            if (Base.Time.Time.TimeBad(file.CreationTime.ToString(), DateTime.Now.ToString(), "天") > int.Parse(del))
                                            {
                                                file.Delete();
                                            }
                                        }
                                        finfo = null;
                                    }
                                    catch (Exception)
                                    { }
                                    finally
                                    { ErrDir = null; }
                                }
                            }
                            break;
                        case "10":
                            Acquisition.AutoTaskBak(ATModel.Content, ATModel.ClassID, WebPath);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex, WebPath);
                }
                ATBLL.SetRun(ATModel.ID, "0");

                AutoTask nextAT = new AutoTask();
                // A fresh instance is needed because this method is static. The row's Run flag is
                // 0 again here, so a new RunTime is written.
                nextAT.SetNextTime(ATModel, WebPath);
            }
        }
        #endregion

        #region 后台操作生成单个栏目或专题
        /// <summary>
        /// 生成栏目
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void HtmlCreateHtml(int Type, string ClassID)
        {
            Web.Model.Admin.System.AutoTask atmodel = new Web.Model.Admin.System.AutoTask();
            if (!string.IsNullOrEmpty(ClassID))
            {
                string[] cids = ClassID.Split(new char[] { ',' });
                foreach (string ClassItem in cids)
                {
                    if (!string.IsNullOrEmpty(ClassItem))
                    {
                        // Caller types 0 and 1 are stored as task types 2 and 3. ClassID may be a
                        // comma-separated list; empty items are skipped. The same model object is
                        // reused with its fields overwritten, and SetNextTime re-reads the stored
                        // row for each id.
                        atmodel.Type = (Type + 2).ToString();
                        atmodel.ClassID = ClassItem;
                        AutoTask atask = new AutoTask();
                        atask.SetNextTime(atmodel);
                    }
                }
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        public static void DelCategorySpecialAutoTask(int Type, string ClassID)
        {
            Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();
            ATBLL.Delete(Type, ClassID);
        }
        #endregion

        #region 读取定时任务
        /// <summary>
        /// 读取定时任务
        /// </summary>
        /// <param name="Type">0/1/2/3</param>
        /// <param name="ClassID">栏目专题ID</param>
        /// <returns></returns>
        public static string CategorySpecialAutoTask(int Type, string ClassID)
        {
            AutoTask at = new AutoTask();
            string AutoTime = "";
            Web.Model.Admin.System.AutoTask atModel = new Web.Model.Admin.System.AutoTask();
            atModel.Type = (Type + 2).ToString(); ;
            atModel.ClassID = ClassID;
            atModel = at.Read(atModel);
            // Only the timecontent element is given to the editor, URL-decoded and then
            // HTML-encoded into a hidden textarea.
            if (!string.IsNullOrEmpty(atModel.AutoTime))
            {
                XmlHelper xml = new XmlHelper("", atModel.AutoTime);
                AutoTime = HttpUtility.UrlDecode(xml.GetValue("timecontent"));
                xml.Dispose();
            }
            StringBuilder Code = new StringBuilder();
            Code.Append("<textarea style=\"display:none;\" id=\"AutoTime\" name=\"AutoTime\">" + HttpUtility.HtmlEncode(AutoTime) + "</textarea>");
            // When the AutoTimePlay app setting is not numeric, a warning is shown, 1 is passed to
            // AutoTaskFun, and the view box is 90px high instead of 100px.
            if (!Base.Fun.fun.pnumeric(Base.Fun.fun.getapp("AutoTimePlay")))
            {
                Code.Append("<div style=\"color:red;text-align:left;\">注：未打开“网站配置-自动执行”功能。</div>");
            }
            // The cancel button is disabled when no schedule text exists.
            Code.Append("<div><input type=\"button\" value=\"设置自动生成计划\" icon=\"icon-time\" onclick=\"AutoTaskFun($id('AutoTime')," + (Base.Fun.fun.pnumeric(Base.Fun.fun.getapp("AutoTimePlay")) ? Base.Fun.fun.getapp("AutoTimePlay") : "1") + ",600);\" /><input type=\"button\" value=\"取消自动生成计划\" id=\"AutoTime_Button\" icon=\"icon-time_delete\"" + (string.IsNullOrEmpty(AutoTime) ? " disabled=\"disabled\"" : "") + " onclick=\"DelAutoTaskFun('AutoTime');\" /></div>");
            Code.Append("<div id=\"AutoTime_View\" style=\"height:" + (Base.Fun.fun.pnumeric(Base.Fun.fun.getapp("AutoTimePlay")) ? "100" : "90") + "px;overflow-x:none;overflow-y:auto;clear:both;text-align:left;padding:10px;\"></div>");
            Code.Append("<script type=\"text/javascript\">ViewTaskTime($id(\"AutoTime\"));</script>");
            return Code.ToString();
        }
        #endregion

        #region 保存定时任务
        /// <summary>
        /// 保存定时任务
        /// </summary>
        /// <param name="Type">0/1/2/3</param>
        /// <param name="ClassID">栏目专题ID</param>
        public static void SaveCategorySpecialAutoTask(int Type, string ClassID)
        {
            string AutoTime = Fetch.getpost("AutoTime");
            if (!string.IsNullOrEmpty(AutoTime))
            {
                // The posted schedule is URL-encoded inside a timecontent element, the form that
                // SetNextTime and CategorySpecialAutoTask decode. An empty post deletes the task.
                Web.Model.Admin.System.AutoTask atModel = new Web.Model.Admin.System.AutoTask("", (Type + 2).ToString(), ClassID, "", "<timecontent>" + HttpUtility.UrlEncode(AutoTime) + "</timecontent>");
                AutoTask at = new AutoTask();
                at.Update(atModel);
            }
            else
            {
                DelCategorySpecialAutoTask(Type, ClassID);
            }
        }
        #endregion

        #region 复制任务
        /// <summary>
        /// 复制任务
        /// </summary>
        /// <param name="Type">1：栏目，2：专题</param>
        /// <param name="ClassID"></param>
        /// <param name="ToClassID"></param>
        public static void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();
            ATBLL.CopyCategorySpecialAutoTask(Type, ClassID, ToClassID);
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="ClassName"></param>
        /// <returns></returns>
        public static string View(string ClassName)
        {
            Web.BLL.Admin.System.AutoTask ATBLL = new Web.BLL.Admin.System.AutoTask();
            // ShowPageListsColumns is passed as the per-cell formatter for the paged list.
            return ATBLL.View(SiteInfo.GetPageSize(), ClassName, new ColumnsType(ShowPageListsColumns));
        }
        #endregion

        /// <summary>
        /// 显示列
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="ColumnName"></param>
        /// <param name="ColumnValue"></param>
        /// <returns></returns>
        private static string ShowPageListsColumns(int index, DataRow dr, string ColumnName, string ColumnValue, Database db, params object[] obj)
        {
            string ReturnValue = ColumnValue;
            // Only the classid column is rewritten: type 2 rows show the category banner and type
            // 3 rows the special banner. All other cells and types keep their raw value.
            switch (ColumnName.ToLower())
            {
                case "classid":
                    if (dr["Type"].ToString().Equals("2"))
                    {
                        ReturnValue = Category.GetClassBanner(dr["ClassID"].ToString());
                    }
                    else if (dr["Type"].ToString().Equals("3"))
                    {
                        ReturnValue = Special.GetSpecialBannerNoa(dr["ClassID"].ToString());
                    }
                    break;
            }
            return ReturnValue;
        }

    }
}

/*
 * Runs the content-page side of a collection plan: it downloads each pending source URL, applies
 * the plan's content rules, and stores the result for one content row in
 * Template/Acquisition/List/<content id>.xml as <list name="...">CDATA</list> entries. The same
 * file can then be edited by hand and is later exported into a content model table.
 * Acquisition.Crawl stores the URLs and calls RunReadContent, which passes each row to
 * ReadContent. ReadContent makes links absolute through ReadRegexUrlContent, cuts with
 * Acquisition.ReadContent, and follows pagination through ReadPageContent. ContentExport renders
 * the field-mapping form, SaveContentExport stores it as <export> XML on the plan, and
 * ContentExportToArti reads it back to insert rows. The content ID in the XML file name links the
 * download, edit, export and delete methods, and during long runs progress is written as script to
 * the current response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Base;
using Base.Conn;
using Base.Fun;
using Base.Web;
using Base.Xml;
using Web.BLL.Admin.Content;
using Web.BLL.Admin.System;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Model_Field = Web.Model.Admin.Content.Model_Field;
namespace Web.UI.Admin.System
{
    /// <summary>
    /// Instance members only serve the listing view. All other members are static and create their
    /// own BLL or DAL objects.
    /// </summary>
    public class Acquisition_Content
    {
        private Web.BLL.Admin.System.Acquisition_Content ACBLL = new Web.BLL.Admin.System.Acquisition_Content();
        public string View(string AcqID)
        {
            // Builds the listing for one plan, using the site's configured page size.
            return this.ACBLL.View(SiteInfo.GetPageSize(), AcqID);
        }

        /// <summary>
        /// IDs is a comma-separated list of content row IDs. The rows are deleted first. Then each
        /// entry accepted by fun.pnumeric has its downloaded XML file removed, and other entries
        /// are skipped.
        /// </summary>
        public static void Delete(string IDs)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
            bll.Delete(IDs);
            string[] IDsList = IDs.Split(',');
            for (int i = 0; i < IDsList.Length; i++)
            {
                if (fun.pnumeric(IDsList[i]))
                {
                    Base.IO.File.DelFile(Base.Fun.Management.RealDirectory("/Template/Acquisition/List/" + IDsList[i] + ".xml"));
                }
            }
        }
        static string ReadRegexUrl(string Surl, List<string> UrlArray)
        {
            if (!Surl.Contains("://"))
            {
                if (Surl.StartsWith("/"))
                {
                    Surl = UrlArray[UrlArray.Count - 1] + Surl.Substring(1);
                }
                else if (Surl.StartsWith(".") || Surl.StartsWith("~"))
                {
                    string _TS = "";
                    for (int i = UrlArray.Count - 2; i >= 0; i--)
                    {
                        _TS = fun.RepeatString("../", i);
                        if (Surl.StartsWith(_TS) || _TS.Length == 0)
                        {
                            Surl = UrlArray[i] + Surl.Substring(_TS.Length);
                            break;
                        }
                    }
                }
                else
                {
                    Surl = UrlArray[0] + Surl;
                }
            }

            return Surl;
        }

        /// <summary>
        /// Rewrites relative href and src values in Content into absolute URLs based on the page
        /// address Url. Empty content is returned unchanged. A non-empty Content needs Url to
        /// contain "://", because AllUrl[1] is read without a check.
        /// </summary>
        public static string ReadRegexUrlContent(string Content, string Url)
        {
            if (Content.Length > 0)
            {
                List<string> UrlArray = new List<string>();
                string[] AllUrl = Regex.Split(Url, "://");
                Url = AllUrl[1];
                string[] UrlStrArray = Url.Split('/');
                if (UrlStrArray.Length > 1 && UrlStrArray[UrlStrArray.Length - 1].Contains("."))
                {
                    Url = Url.Substring(0, Url.LastIndexOf("/"));
                }
                Url = Url.TrimEnd('/') + "/";
                // Walks up one directory per pass and records each level, ending at the host. See
                // ReadRegexUrl for the resulting order.
                while (Url.Contains("/"))
                {
                    UrlArray.Add(AllUrl[0] + "://" + Url);
                    Url = Url.TrimEnd('/');
                    if (Url.Contains("/"))
                    {
                        Url = Url.Substring(0, Url.LastIndexOf("/")) + "/";
                    }
                }
                // Adds the host root when the loop did not record it. The Contains check keeps the
                // array free of duplicates.
                if (!UrlArray.Contains(AllUrl[0] + "://" + Url + "/")) { UrlArray.Add(AllUrl[0] + "://" + Url + "/"); }


                // Captures an optional opening quote and the URL up to the next quote, whitespace
                // or '>'. One further character must follow, so a URL that ends the text is not
                // matched.
                Regex HRegex = new Regex("(?is)href=(?<urlbj>['\"]?)(?<url>[^'\"\\s>]+)[^>]", RegexOptions.IgnoreCase);
                MatchCollection HMc = HRegex.Matches(Content);
                string UrlPath = "";

                foreach (Match m in HMc)
                {
                    UrlPath = m.Groups["url"].Value;
                    UrlPath = UrlPath.Split('#')[0];
                    UrlPath = Regex.Split(UrlPath, "javascript", RegexOptions.IgnoreCase)[0];
                    if (UrlPath.Length > 0 && !UrlPath.Contains("://"))
                    {
                        // string.Replace rewrites every identical occurrence at once. It matches
                        // on the captured quote character, so the same path written with a
                        // different quote style is rewritten only when its own match is processed.
                        Content = Content.Replace("href=" + m.Groups["urlbj"].Value + UrlPath, "href=" + m.Groups["urlbj"].Value + ReadRegexUrl(UrlPath, UrlArray));
                    }
                }
                // Runs the same pass for src attributes, which covers images and scripts, on the
                // already rewritten text.
                HRegex = new Regex("(?is)src=(?<urlbj>['\"]?)(?<url>[^'\"\\s>]+)[^>]", RegexOptions.IgnoreCase);
                HMc = HRegex.Matches(Content);

                foreach (Match m in HMc)
                {
                    UrlPath = m.Groups["url"].Value;
                    UrlPath = UrlPath.Split('#')[0];
                    UrlPath = Regex.Split(UrlPath, "javascript", RegexOptions.IgnoreCase)[0];
                    if (UrlPath.Length > 0 && !UrlPath.Contains("://"))
                    {
                        Content = Content.Replace("src=" + m.Groups["urlbj"].Value + UrlPath, "src=" + m.Groups["urlbj"].Value + ReadRegexUrl(UrlPath, UrlArray));
                    }
                }
            }
            return Content;
        }

        /// <summary>
        /// 删除内容标记为0
        /// </summary>
        /// <param name="IDs"></param>
        public static void DeleteonContent(string IDs)
        {
            // Resets the download flag of the listed content rows through SetIsDownZero and
            // removes their downloaded XML files. The rows themselves stay in place. Entries not
            // accepted by fun.pnumeric are skipped only for the file deletion.
            Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
            bll.SetIsDownZero(IDs);
            string[] IDsList = IDs.Split(',');
            for (int i = 0; i < IDsList.Length; i++)
            {
                if (fun.pnumeric(IDsList[i]))
                {
                    Base.IO.File.DelFile(Base.Fun.Management.RealDirectory("/Template/Acquisition/List/" + IDsList[i] + ".xml"));
                }
            }
        }


        /// <summary>
        /// AcqID names a whole plan. The content IDs are read before the rows are deleted, because
        /// they are still needed for the file names afterwards.
        /// </summary>
        public static void Del(string AcqID)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
            List<string> IDAry = bll.ReadDown(AcqID);
            bll.DeleteOnAcqID(AcqID);
            foreach (string IDstr in IDAry)
            {
                Base.IO.File.DelFile(Base.Fun.Management.RealDirectory("/Template/Acquisition/List/" + IDstr + ".xml"));
            }
        }

        #region 导出内容
        /// <summary>
        /// Builds the &lt;export&gt; XML from the form that ContentExport renders. It saves the XML
        /// on the plan through SetExport and returns true only when at least one value is mapped to
        /// a field. Otherwise the stored export stays unchanged and false is returned, which also
        /// happens when the plan has no values at all (i = n = 0).
        /// </summary>
        public static bool SaveContentExport(string ClassID, string ModelID, string AcqID)
        {
            bool Result = false;
            StringBuilder Xml = new StringBuilder();

            // The checkbox and radio values pass through fun.IsZero before they go into the
            // attributes. ReadXmlToModelOnExport later reads them back under the same attribute
            // names.
            string LocalPic = fun.IsZero(Fetch.getpost("LocalPic"));
            string ContentIsAudit = fun.IsZero(Fetch.getpost("ContentIsAudit"));
            string LocalPageUrlGo = fun.IsZero(Fetch.getpost("LocalPageUrlGo"));
            string DelXml = fun.IsZero(Fetch.getpost("DelXml"));
            Xml.Append("<export classid=\"" + ClassID + "\" modelid=\"" + ModelID + "\" delxml=\"" + DelXml + "\" pic=\"" + LocalPic + "\" go=\"" + LocalPageUrlGo + "\" isaudit=\"" + ContentIsAudit + "\">");
            string LocalUrl = Fetch.getpost("LocalUrl");
            string LocalPageUrl = fun.IsZero(Fetch.getpost("LocalPageUrl"));
            // The source text entered by the user goes into a CDATA section, so XML markup in it
            // does not break the document.
            Xml.Append("<localurl add=\"" + LocalPageUrl + "\"><![CDATA[" + LocalUrl + "]]></localurl>");
            List<Acquisition_ContentMain> dsm = Acquisition.ReadXmlToModel(AcqID);
            // i numbers every value across all content blocks in the same order that ContentExport
            // uses for its Field_i inputs, and both methods rely on Acquisition.ReadXmlToModel
            // returning that order. n counts the values that are left unmapped.
            int i = 0;
            int n = 0;
            foreach (Acquisition_ContentMain dm in dsm)
            {
                foreach (Acquisition_ContentMain_Value dm1 in dm.Value)
                {
                    string Field = Fetch.getpost("Field_" + i);
                    // A value is exported only when its target field is accepted by fun.pnumeric.
                    // Its optional derived lists are written only inside that value.
                    if (fun.pnumeric(Field))
                    {
                        Xml.Append("<value name=\"" + dm1.Name + "\" field=\"" + Field + "\" iskeywords=\"" + fun.IsZero(Fetch.getpost("Field_" + i + "_KeyWords")) + "\" isexist=\"" + fun.IsZero(Fetch.getpost("Field_" + i + "_IsExist")) + "\" isnotnull=\"" + fun.IsZero(Fetch.getpost("Field_" + i + "_Null")) + "\">");
                        string FieldPic = Fetch.getpost("Field_" + i + "_Pic");
                        if (fun.pnumeric(FieldPic))
                        {
                            // The picture list always takes the first image (num="1") of the
                            // value.
                            Xml.Append("<list type=\"pic\" num=\"1\" field=\"" + FieldPic + "\"/>");
                        }

                        string FieldSummaryNum = Fetch.getpost("Field_" + i + "_SummaryNum");
                        string FieldSummary = Fetch.getpost("Field_" + i + "_Summary");
                        // The summary list needs both a target field and a character count. If
                        // either is missing, it is left out.
                        if (fun.pnumeric(FieldSummary) && fun.pnumeric(FieldSummaryNum))
                        {
                            Xml.Append("<list type=\"string\" num=\"" + FieldSummaryNum + "\" field=\"" + FieldSummary + "\"/>");
                        }


                        string FieldKeyWordNum = Fetch.getpost("Field_" + i + "_KeyWordNum");
                        string FieldKeyWord = Fetch.getpost("Field_" + i + "_KeyWord");
                        if (fun.pnumeric(FieldKeyWord) && fun.pnumeric(FieldKeyWordNum))
                        {
                            Xml.Append("<list type=\"keyword\" num=\"" + FieldKeyWordNum + "\" field=\"" + FieldKeyWord + "\"/>");
                        }
                        Xml.Append("</value>");
                    }
                    else
                    {
                        n++;
                    }
                    i++;
                }
            }
            Xml.Append("</export>");
            if (n != i)
            {
                Result = true;
                Web.BLL.Admin.System.Acquisition bll = new BLL.Admin.System.Acquisition();
                bll.SetExport(AcqID, Xml.ToString());
            }
            return Result;
        }

        static void ContentExportToArtiOnField(Model_Field mf, string Value, Database db, ref StringBuilder SqlFieldValue, ref List<global::System.Data.Common.DbParameter> dbpList)
        {
            Model_FieldTypeAndValue mftav = Web.UI.Admin.Content.Model_Field.GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), mf.FieldType, mf.Parameters, mf.LongRange);
            ReadFormTypeValue rftv = new ReadFormTypeValue();
            rftv.FormType = mftav.Type;
            if (string.IsNullOrEmpty(Value))
            {
                rftv.FormValue = mftav.FieldDefaultValue.Trim('\'');
            }
            else
            {
                rftv.FormValue = Value;
            }
            SqlFieldValue.Append("@" + mf.FieldName + ",");
            Arti.Model_FieldTypeAndValueToSql(db, ref dbpList, rftv, mf.FieldName);
        }
        #endregion
        #region 导出到数据库
        public static void ContentExportToArti(string AcqID, bool IsResponse)
        {
            // Uses the site's root directory as the base for the item XML files and for uploads.
            ContentExportToArti(AcqID, IsResponse, Base.Fun.Management.RealDirectory());
        }
        /// <summary>
        /// Inserts every not-yet-exported content row of the plan into the content model table
        /// named by the stored export settings. The method does nothing when no such rows exist,
        /// when ClassID or ModelID is not accepted by fun.pnumeric, or when the model has no table
        /// name. Each row ends in one of three states: inserted and marked exported, marked with a
        /// failure code, or left as it was.
        /// </summary>
        public static void ContentExportToArti(string AcqID, bool IsResponse, string Path)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
            List<Web.Model.Admin.System.Acquisition_Content> dbt = bll.ReadNoExport(AcqID);
            if (dbt.Count > 0)
            {
                Acquisition_ContentExport AcquisitionContentExport = Acquisition.ReadXmlToModelOnExport(AcqID);
                List<Acquisition_ContentExport_Value> AContentExportValue = AcquisitionContentExport.Value;
                if (fun.pnumeric(AcquisitionContentExport.ClassID) && fun.pnumeric(AcquisitionContentExport.ModelID))
                {
                    string emodelname = Web.UI.Admin.Content.Model.GetModelTableName(AcquisitionContentExport.ModelID);
                    if (!string.IsNullOrEmpty(emodelname))
                    {
                        // The counter advances for every row, including rows whose file is
                        // missing, so the shown percentage follows row positions. With 4 rows the
                        // third shows (3*100/4) = 75%.
                        int iIsResponse = 0;
                        int iIsResponseCount = dbt.Count;
                        Database db = new Database();
                        foreach (Web.Model.Admin.System.Acquisition_Content dm in dbt)
                        {
                            // A row with no file or an empty file is skipped and its status is
                            // left untouched.
                            string Text = Base.IO.File.ReadFile(Path + "Template/Acquisition/List/" + dm.ID + ".xml");
                            if (Text.Length > 0)
                            {
                                XmlHelper vs = new XmlHelper("", Text);
                                if (IsResponse)
                                {
                                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">window.parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>导出内容：</div><div style='float:left;width:200px;'>第" + (iIsResponse + 1).ToString() + "个，总" + iIsResponseCount.ToString() + "个。</div>\";window.parent.document.getElementById(\"UpdateVelbevio_View\").innerHTML=\"" + ((iIsResponse + 1) * 100 / iIsResponseCount).ToString() + "%\";</script>");
                                    HttpContext.Current.Response.Flush();
                                }
                                // Reloads the model's fields for each row. System fields and
                                // enabled fields are taken, and the id field is left out because
                                // the database assigns it.
                                List<Model_Field> mfList = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(AcquisitionContentExport.ModelID, delegate(Model_Field f) { return (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id"; });
                                StringBuilder SqlField = new StringBuilder();
                                StringBuilder SqlFieldValueOnCatid = new StringBuilder();
                                List<string> SqlFieldValue2PicList = new List<string>();
                                SqlField.Append("insert into [" + emodelname + "](");
                                SqlFieldValueOnCatid.Append("values(");
                                List<global::System.Data.Common.DbParameter> dbpList = new List<global::System.Data.Common.DbParameter>();
                                // Sets the row outcome. 1 means insert, 3 means a duplicate was
                                // found, and 4 means a required value was empty. Any code other
                                // than 1 is stored as the row's export status.
                                int sqlstr = 1;
                                Web.Model.Admin.System.SiteInfo sif = new SiteInfo().GetInfo();

                                string ClassUrl = "";
                                // Template values are looked up only when the item is not a direct
                                // jump to the source page.
                                if (!AcquisitionContentExport.LocalPageUrlGo.Equals("1"))
                                {
                                    ClassUrl = Category.GetClassContent_Tem(AcquisitionContentExport.ClassID, "Class") + "|" + Category.GetClassContent_Tem(AcquisitionContentExport.ClassID, "List");
                                }
                                string UrlRep = "";
                                string FieldRep = "";
                                foreach (Model_Field mf in mfList)
                                {
                                    SqlField.Append("[" + mf.FieldName + "],");
                                    // The class field receives the export class ID as a literal.
                                    // The system field and artiid fields that follow receive 0,
                                    // and no parameter is added for any of them.
                                    if (mf.FieldType.Equals("catid") && mf.IsSys.Equals(1))
                                    {
                                        SqlFieldValueOnCatid.Append(AcquisitionContentExport.ClassID + ",");
                                        continue;
                                    }
                                    if (mf.FieldType.Equals("field") && mf.IsSys.Equals(1))
                                    {
                                        SqlFieldValueOnCatid.Append("0,");
                                        continue;
                                    }
                                    if (mf.FieldType.Equals("artiid") && mf.IsSys.Equals(1))
                                    {
                                        SqlFieldValueOnCatid.Append("0,");
                                        continue;
                                    }
                                    // Template fields receive the class template and the list
                                    // template joined by "|".
                                    if (mf.FieldType.Equals("template"))
                                    {
                                        //栏目模板
                                        ContentExportToArtiOnField(mf, ClassUrl, db, ref SqlFieldValueOnCatid, ref dbpList);
                                        continue;
                                    }
                                    // URL fields store the source URL when direct jump is on.
                                    // Otherwise they store the class's file-name format, which is
                                    // also kept in UrlRep and FieldRep for
                                    // ContentUrl.ContentUrlFormat after the insert.
                                    if (mf.FieldType.Equals("url"))
                                    {
                                        FieldRep = mf.FieldName;
                                        UrlRep = Category.GetClassFormatFileName(AcquisitionContentExport.ClassID);
                                        ContentExportToArtiOnField(mf, AcquisitionContentExport.LocalPageUrlGo.Equals("1") ? dm.SourceUrl : UrlRep, db, ref SqlFieldValueOnCatid, ref dbpList);
                                        continue;
                                    }
                                    if (mf.FieldType.Equals("isaudit"))
                                    {
                                        // Any audit setting other than "0" stores 1. The setting
                                        // "2" additionally triggers page generation after the
                                        // insert.
                                        SqlFieldValueOnCatid.Append((AcquisitionContentExport.IsAudit.Equals("0") ? "0" : "1") + ",");
                                        continue;
                                    }
                                    string Value = "";
                                    // Finds the first export value mapped to this field, either as
                                    // its direct target or as the target of one of its derived
                                    // lists.
                                    Acquisition_ContentExport_Value AcquisitionContentExportValue = AContentExportValue.Find(delegate(Acquisition_ContentExport_Value v) { return v.Field == mf.FieldID || v.List.Find(delegate(Acquisition_ContentExport_Value_List vl) { return vl.Field == mf.FieldID; }) != null; });
                                    if (AcquisitionContentExportValue != null)
                                    {
                                        // Reads the downloaded text stored under that value's name
                                        // in the item file.
                                        Value = vs.GetValue("list[@name='" + AcquisitionContentExportValue.Name + "']");
                                        List<string> PicList = new List<string>();
                                        if (!string.IsNullOrEmpty(Value))
                                        {
                                            // Duplicate check: a row in the same class with an
                                            // equal field value marks the item as 3 and leaves the
                                            // field loop. No insert happens for that item.
                                            if (AcquisitionContentExportValue.IsExist.Equals("1"))
                                            {
                                                if (fun.pnumeric(db.GetValue("Select top 1 [ID] From [" + emodelname + "] Where [ClassID]=" + AcquisitionContentExport.ClassID + " and [" + mf.FieldName + "]=@" + mf.FieldName, new global::System.Data.Common.DbParameter[] { db.CreateParameter("@" + mf.FieldName, Value, global::System.Data.DbType.String) }).ToString()))
                                                {
                                                    sqlstr = 3;
                                                    break;
                                                }
                                            }
                                            // Image URLs are collected before any download, so a
                                            // derived picture list can use them even when
                                            // localizing is off.
                                            PicList = Regxp.ReadRegexImgSrcArray(Value);
                                            if (AcquisitionContentExport.Pic.Equals("1"))
                                            {
                                                // Each absolute image URL is downloaded into the
                                                // upload folder. The returned disk path is turned
                                                // back into a site path, and the picture domain is
                                                // put in front when the second domain is enabled.
                                                string PLUpPath = (Path + sif.UpFilePath).Replace("\\/","/");
                                                for (int p = 0; p < PicList.Count; p++)
                                                {
                                                    if (PicList[p].Contains("://"))
                                                    {
                                                        string FileOldOn = picfun.GetSrc.GetNetSrcUrl(PicList[p], 0, 0, "", PLUpPath);
                                                        if (FileOldOn.Length > 0)
                                                        {
                                                            FileOldOn = FileOldOn.Replace(PLUpPath, sif.UpFilePath);
                                                            if (sif.IsOpenSecondDomain.Equals(1) && sif.PicDomainUrl.Length>0)
                                                            {
                                                                FileOldOn = sif.PicDomainUrl.TrimEnd(new char[]{'/'}) + FileOldOn;
                                                            }
                                                            // The value text and the image list both receive the
                                                            // new address. The localized files are also
                                                            // collected for Arti_Pic.UpdatePic after the insert.
                                                            Value = Value.Replace(PicList[p], FileOldOn);
                                                            PicList[p] = FileOldOn;
                                                            SqlFieldValue2PicList.Add(FileOldOn);
                                                        }
                                                    }
                                                }
                                                // Writes the rewritten value back into the item XML
                                                // in memory. Later fields that read the same name
                                                // then see the local image addresses.
                                                vs.SetValue("list[@name='" + AcquisitionContentExportValue.Name + "']", Value);
                                            }
                                        }
                                        else if (AcquisitionContentExportValue.IsNotNull.Equals("1"))
                                        {
                                            // An empty value whose export rule requires content
                                            // marks the item as 4 and leaves the field loop.
                                            sqlstr = 4;
                                            break;
                                        }
                                        // dsim is set when this field is the target of a derived
                                        // list. Its type replaces the value: "pic" takes the
                                        // Num-th image (1-based), "string" takes up to Num
                                        // characters of the text without HTML, and "keyword" takes
                                        // Num keywords. Num 0, or a picture index beyond the image
                                        // count, gives an empty value.
                                        Acquisition_ContentExport_Value_List dsim = AcquisitionContentExportValue.List.Find(delegate(Acquisition_ContentExport_Value_List vl) { return vl.Field == mf.FieldID; });
                                        if (dsim != null)
                                        {
                                            if (dsim.Type.Equals("pic"))
                                            {
                                                if (PicList != null && PicList.Count > 0)
                                                {
                                                    int PicNum = int.Parse(fun.IsZero(dsim.Num));
                                                    if (PicNum > 0 && PicNum <= PicList.Count)
                                                    {
                                                        Value = PicList[PicNum - 1];
                                                    }
                                                    else
                                                    {
                                                        Value = "";
                                                    }
                                                }
                                                else
                                                {
                                                    Value = "";
                                                }
                                            }
                                            else if (dsim.Type.Equals("string"))
                                            {
                                                int content = int.Parse(fun.IsZero(dsim.Num));
                                                if (content > 0)
                                                {
                                                    Value = HttpUtility.HtmlDecode(Base.Fun.Fetch.Intercept_Char(fun.StripHtml(Value).Trim(), content, 2));
                                                }
                                                else
                                                {
                                                    Value = "";
                                                }
                                            }
                                            else if (dsim.Type.Equals("keyword"))
                                            {
                                                int content = int.Parse(fun.IsZero(dsim.Num));
                                                if (content > 0)
                                                {
                                                    Value = ContentKeyword.GetKeyWord(fun.StripHtml(Value).Trim(), content);
                                                }
                                                else
                                                {
                                                    Value = "";
                                                }
                                            }
                                        }
                                        // For the value named 内容, and only when appending the
                                        // source is enabled, a paragraph is added after the text.
                                        // With no source text it shows the source URL itself.
                                        // Otherwise it uses the source text as the label of a link
                                        // to the source URL.
                                        if (HttpUtility.UrlDecode(AcquisitionContentExportValue.Name).Equals("内容") && AcquisitionContentExport.LocalPageUrl.Equals("1"))
                                        {
                                            if (AcquisitionContentExport.LocalUrl.Length == 0)
                                            {
                                                Value += "<p>原文地址：<a href=\"" + dm.SourceUrl + "\" target=\"_blank\">" + dm.SourceUrl + "</a></p>";
                                            }
                                            else
                                            {
                                                Value += "<p><a href=\"" + dm.SourceUrl + "\">" + AcquisitionContentExport.LocalUrl + "</a></p>";
                                            }
                                        }
                                        if(AcquisitionContentExportValue.IsKeyWords.Equals("1"))   //替换关键词
                                        {
                                            Value = Acquisition_KeyWord.ReplaceKeyWords(Value);
                                        }
                                    }
                                    // Every field that reaches this line gets a parameter. A field
                                    // without a mapping therefore receives its default value.
                                    ContentExportToArtiOnField(mf, Value, db, ref SqlFieldValueOnCatid, ref dbpList);
                                }
                                // Only items still at 1 that have at least one parameter are
                                // inserted. An item with no parameters stays unexported.
                                if (sqlstr == 1)
                                {
                                    if (dbpList.Count > 0)
                                    {
                                        // The trailing commas are trimmed from both the column
                                        // list and the values list before the statement is
                                        // assembled. GetNewID_List returns the new row's ID.
                                        string ArtiID = db.GetNewID_List(SqlField.ToString().TrimEnd(',') + ")" + SqlFieldValueOnCatid.ToString().TrimEnd(',') + ")", dbpList).ToString();
                                        if (fun.pnumeric(ArtiID))
                                        {
                                            if (SqlFieldValue2PicList.Count > 0)
                                            {
                                                Arti_Pic.UpdatePic(emodelname, AcquisitionContentExport.ClassID, ArtiID, SqlFieldValue2PicList, 0);
                                            }  
                                            if(UrlRep.Length>0)
                                            {
                                                ContentUrl.ContentUrlFormat(db, "0", UrlRep, FieldRep, AcquisitionContentExport.ClassID, AcquisitionContentExport.ModelID, emodelname, ArtiID);
                                            }   
                                            // With audit setting 2 and no direct jump, the item's
                                            // page is generated. It goes through
                                            // Arti.CreateConSole when the site's IsConsole is "1"
                                            // and through CreateArti.Create otherwise.
                                            if (AcquisitionContentExport.IsAudit.Equals("2") && !AcquisitionContentExport.LocalPageUrlGo.Equals("1"))
                                            {
                                                if (sif.IsConsole.Equals("1"))
                                                {
                                                    Arti.CreateConSole("0", "action=contentone&classid=" + AcquisitionContentExport.ClassID + "&specialid=" + AcquisitionContentExport.ClassID + "&id=" + ArtiID, Path);
                                                }
                                                else
                                                {
                                                    CreateArti.Create("action=contentone&classid=" + AcquisitionContentExport.ClassID + "&specialid=" + AcquisitionContentExport.ClassID + "&id=" + ArtiID, "", Path);
                                                }
                                            }

                                            // After a successful insert the row is marked
                                            // exported. When DelXml is "1", the item file is
                                            // removed and the row's IsDown is set to "2".
                                            bll.SetIsExport(dm.ID);
                                            if (AcquisitionContentExport.DelXml == "1")
                                            {
                                                Base.IO.File.DelFile(Path + "Template/Acquisition/List/" + dm.ID + ".xml");
                                                bll.SetIsDown(dm.ID, "2");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A failed item stores its code (3 or 4) as the export status
                                    // and gets the same DelXml cleanup. It is therefore not picked
                                    // up again as unexported.
                                    bll.SetIsExport(dm.ID, sqlstr.ToString());
                                    if (AcquisitionContentExport.DelXml == "1")
                                    {
                                        bll.SetIsDown(dm.ID, "2");
                                        Base.IO.File.DelFile(Path + "Template/Acquisition/List/" + dm.ID + ".xml");
                                    }
                                }
                                vs.Dispose();
                            }
                            iIsResponse++;
                        }
                        // A single Database instance serves all rows and is disposed only after
                        // the loop.
                        db.Dispose();
                    }
                }
            }
        }
        #endregion
        #region 导出
        /// <summary>
        /// Renders the export form for plan id and content model modelid, prefilled from the stored
        /// export settings. It has one row per rule value, and the inputs are named Field_i with
        /// suffixes, which SaveContentExport reads back by the same indices.
        /// </summary>
        public static string ContentExport(string id,string modelid)
        {
            Acquisition_ContentExport AcquisitionContentExport = Acquisition.ReadXmlToModelOnExport(id);
            StringBuilder sb = new StringBuilder();

            List<Acquisition_ContentMain> dsm = Acquisition.ReadXmlToModel(id);
            sb.Append("<div style=\"height:400px;overflow:hidden;overflow-y:auto;\"><table class=\"table StyleView\" width=\"100%\">");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">目标栏目：</th>");
            sb.Append("<td align=\"left\"><select name=\"classid\" style=\"width:200px;\"><option value=\"\">请选择栏目</option>" + Category.ViewOptionOnModelID(AcquisitionContentExport.ClassID, modelid) + "</select></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">图片：</th>");
            sb.Append("<td align=\"left\"><input type=\"checkbox\"" + (AcquisitionContentExport.Pic.Equals("1") ? " checked=\"checked\"" : "") + " name=\"LocalPic\" id=\"LocalPic\" value=\"1\" /><label for=\"LocalPic\">图片读取到本地</label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">追加来源：</th>");
            sb.Append("<td align=\"left\"><input type=\"text\" name=\"LocalUrl\" id=\"LocalUrl\" value=\""+AcquisitionContentExport.LocalUrl+"\" />&nbsp;如：“本文来自：某某网”。<input type=\"checkbox\"" + (AcquisitionContentExport.LocalPageUrl.Equals("1") ? " checked=\"checked\"" : "") + " name=\"LocalPageUrl\" id=\"LocalPageUrl\" value=\"1\" />&nbsp;<label for=\"LocalPageUrl\">链接到原文地址。</label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">直接跳转：</th>");
            sb.Append("<td align=\"left\"><input type=\"checkbox\"" + (AcquisitionContentExport.LocalPageUrlGo.Equals("1") ? " checked=\"checked\"" : "") + " name=\"LocalPageUrlGo\" id=\"LocalPageUrlGo\" value=\"1\" />&nbsp;<label for=\"LocalPageUrlGo\">直接跳转到原文地址。</label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">审核状态：</th>");
            sb.Append("<td align=\"left\"><input type=\"radio\" name=\"ContentIsAudit\"" + (!fun.pnumeric(AcquisitionContentExport.IsAudit) ? " checked=\"checked\"" : "") + " value=\"0\" id=\"ContentIsAudit_0\" /><label for=\"ContentIsAudit_0\">未审</label><input type=\"radio\"" + (AcquisitionContentExport.IsAudit.Equals("1") ? " checked=\"checked\"" : "") + " name=\"ContentIsAudit\" value=\"1\" id=\"ContentIsAudit\" /><label for=\"ContentIsAudit\">通过</label><input type=\"radio\"" + (AcquisitionContentExport.IsAudit.Equals("2") ? " checked=\"checked\"" : "") + " name=\"ContentIsAudit\" value=\"2\" id=\"ContentIsAudit_2\" /><label for=\"ContentIsAudit_2\">通过并生成最终页</label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th width=\"80\" align=\"right\">导出成功后：</th>");
            sb.Append("<td align=\"left\"><input type=\"checkbox\"" + (AcquisitionContentExport.DelXml.Equals("1") ? " checked=\"checked\"" : "") + " name=\"DelXml\" id=\"DelXml\" value=\"1\" /><label for=\"DelXml\">删除原数据文档。</label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<th colspan=\"2\" align=\"center\">字段对应</th>");
            sb.Append("</tr>");
            int i = 0;
            List<Model_Field> mfList = new List<Model_Field>();
            // The id, catid, adduser, modiuser and updatetime field types are left out of the
            // choices. ContentExportToArti fills the class field itself.
            mfList = Web.UI.Admin.Content.Model_Field.Content_Model_FieldView(modelid, delegate(Model_Field f) { return (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id" && f.FieldType != "catid" && f.FieldType != "adduser" && f.FieldType != "modiuser" && f.FieldType != "updatetime"; });
            StringBuilder mfoption = new StringBuilder();
            foreach (Model_Field mf in mfList)
            {
                // mfoption is built once and copied into every select. Preselection works by
                // string replacement on ` value="<field>"`. Because the closing quote is included,
                // field 1 does not also select field 12. An empty stored field matches the empty
                // 请选择 option.
                mfoption.Append("<option value=\"" + mf.FieldID + "\">" + mf.Description + "[" + mf.FieldName + "]</option>");
            }
            mfList = null;
            foreach (Acquisition_ContentMain dm in dsm)
            {
                foreach (Acquisition_ContentMain_Value dm1 in dm.Value)
                {
                    // Rule values and export values are paired by their URL-decoded names. A value
                    // without a saved export gets a new empty model, so its row shows no
                    // selection.
                    Acquisition_ContentExport_Value dm2 = AcquisitionContentExport.Value.Find(delegate(Acquisition_ContentExport_Value v) { return HttpUtility.UrlDecode(v.Name) == HttpUtility.UrlDecode(dm1.Name); });
                    if (dm2 == null)
                    {
                        dm2 = new Acquisition_ContentExport_Value();
                    }

                    // The existing derived lists are looked up by type (pic, string, keyword). A
                    // new model is used when a type is missing, so that its Field and Num fill the
                    // form.
                    Acquisition_ContentExport_Value_List dm3 = dm2.List.Find(delegate(Acquisition_ContentExport_Value_List vl) { return vl.Type == "pic"; });
                    if (dm3 == null)
                    {
                        dm3 = new Acquisition_ContentExport_Value_List();
                    }
                    Acquisition_ContentExport_Value_List dm4 = dm2.List.Find(delegate(Acquisition_ContentExport_Value_List vl) { return vl.Type == "string"; });
                    if (dm4 == null)
                    {
                        dm4 = new Acquisition_ContentExport_Value_List();
                    }

                    Acquisition_ContentExport_Value_List dm5 = dm2.List.Find(delegate(Acquisition_ContentExport_Value_List vl) { return vl.Type == "keyword"; });
                    if (dm5 == null)
                    {
                        dm5 = new Acquisition_ContentExport_Value_List();
                    }


                    sb.Append("<tr>");
                    sb.Append("<th width=\"80\" align=\"right\">" + HttpUtility.UrlDecode(dm1.Name) + "：</th>");
                    sb.Append("<td align=\"left\">导出到：<select name=\"Field_" + i + "\" style=\"width:150px;\"><option value=\"\">请选择</option>" + mfoption.ToString().Replace(" value=\"" + dm2.Field + "\"", " value=\"" + dm2.Field + "\" selected=\"selected\"") + "</select>&nbsp;中，<input type=\"checkbox\""+(dm2.IsNotNull.Equals("1")?" checked=\"checked\"":"")+" value=\"1\" name=\"Field_" + i + "_Null\"/>&nbsp;不为空，<input type=\"checkbox\""+(dm2.IsExist.Equals("1")?" checked=\"checked\"":"")+" value=\"1\" name=\"Field_" + i + "_IsExist\"/>&nbsp;检查重复，<input type=\"checkbox\""+(dm2.IsKeyWords.Equals("1")?" checked=\"checked\"":"")+" value=\"1\" name=\"Field_" + i + "_KeyWords\"/>&nbsp;关键词替换。<hr/><ol>");
                    sb.Append("<li>提取第一张图片到&nbsp;<select name=\"Field_" + i + "_Pic\" style=\"width:200px;\"><option value=\"\">请选择</option>" + mfoption.ToString().Replace(" value=\"" + dm3.Field + "\"", " value=\"" + dm3.Field + "\" selected=\"selected\"") + "</select>&nbsp;中。</li>");
                    sb.Append("<li>提取&nbsp;<input type=\"text\" size=\"3\" value=\"" + dm4.Num + "\" name=\"Field_" + i + "_SummaryNum\" />&nbsp;个字符到&nbsp;<select name=\"Field_" + i + "_Summary\" style=\"width:200px;\"><option value=\"\">请选择</option>" + mfoption.ToString().Replace(" value=\"" + dm4.Field + "\"", " value=\"" + dm4.Field + "\" selected=\"selected\"") + "</select>&nbsp;中。</li>");
                    sb.Append("<li>提取&nbsp;<input type=\"text\" size=\"3\" value=\"" + dm5.Num + "\" name=\"Field_" + i + "_KeyWordNum\" />&nbsp;个分词字符到&nbsp;<select name=\"Field_" + i + "_KeyWord\" style=\"width:200px;\"><option value=\"\">请选择</option>" + mfoption.ToString().Replace(" value=\"" + dm5.Field + "\"", " value=\"" + dm5.Field + "\" selected=\"selected\"") + "</select>&nbsp;中。</li>");
                    sb.Append("<ol>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    i++;
                }
            }
            sb.Append("</table></div>");
            return sb.ToString();
        }
        #endregion
        #region 获取内容
        /// <summary>
        /// Starts pagination for one content block with an empty list of visited URLs.
        /// </summary>
        static void ReadPageContent(string HtmlContent, string SourceUrl, Web.Model.Admin.System.Acquisition AModel,Acquisition_ContentMain acm, ref string Content)
        {
            ReadPageContent(HtmlContent, SourceUrl, AModel, acm, ref Content, new List<string>());
        }
        /// <summary>
        /// Appends the content of further pages of an article to Content. The contentpage options
        /// first cut HtmlContent (IsPage true) down to the paging area. Each fetched page is then
        /// cut with the block's own options and appended, followed by a page-break div when
        /// createpage is "1". Two modes are supported: a next-link chain and numbered pages. The
        /// plan XML is parsed again on every call.
        /// </summary>
        private static void ReadPageContent(string HtmlContent, string SourceUrl, Web.Model.Admin.System.Acquisition AModel, Acquisition_ContentMain acm, ref string Content, List<string> Visited)
        {
            // Visited records each page before it is followed. A chain that links back to an
            // earlier page, compared without case, therefore stops.
            Visited.Add(SourceUrl);
            XmlHelper xmlhp = new XmlHelper("", AModel.Content);
            int ContentOptionLength = xmlhp.GetNodeListLength("contentpage/option");
            if (ContentOptionLength > 0)
            {
                for (int i = ContentOptionLength - 1; i >= 0; i--)
                {
                    HtmlContent = Acquisition.ReadContent(HtmlContent, fun.IsZero(xmlhp.GetAttributeValue("contentpage/option", i, "num")), xmlhp.GetAttributeValue("contentpage/option", i, "all"), xmlhp.GetAttributeValue("contentpage/option", i, "tagname"), xmlhp.GetValue("contentpage/option", i),true);
                }
                if (HtmlContent.Length > 0)
                {
                    Dictionary<string, string> dco = Regxp.ReadRegexLink(HtmlContent);
                    // Chain mode: page="1" and exactly one link in the paging area. That link is
                    // fetched, its cut content is appended, and the method recurses on the fetched
                    // page's uncut HTML to find the next link.
                    if (xmlhp.GetAttributeValue("contentpage", "page").Equals("1") && dco.Count == 1)
                    {
                        string u = "";
                        foreach (string k in dco.Keys)
                        {
                            u = k.Split('#')[0];
                        }
                        if (String.Compare(u, SourceUrl, true) != 0 && !Visited.Contains(u, StringComparer.OrdinalIgnoreCase))
                        {
                            string DoMainCode = AModel.DoMainCode;    //编码
                            HtmlContent = ReadRegexUrlContent(WebContent.Read(u, AModel.LinkUrl,ref DoMainCode),u);
                            HtmlContent = Base.Fun.fun.StripHtmlClearScript(HtmlContent);  //处理过的内容

                            // Keeps the fetched page before the block options cut it, because the
                            // paging area of the next step has to be found in the full page.
                            string TempHtmlContent = HtmlContent;  //保存一份截断好的内容
                            //截断规则
                            for (int n = acm.Option.Count - 1; n >= 0; n--)
                            {
                                HtmlContent = Acquisition.ReadContent(HtmlContent, fun.IsZero(acm.Option[n].Num), acm.Option[n].All, acm.Option[n].TagName, acm.Option[n].NodeValue,false);
                            }
                            if (HtmlContent.Length > 0)
                            {
                                Content += HtmlContent;
                                if (xmlhp.GetAttributeValue("contentpage", "createpage").Equals("1"))
                                {
                                    Content += "<div style=\"page-break-after: always;\"><span style=\"display: none;\">&nbsp;</span></div>";
                                }
                            }
                            ReadPageContent(TempHtmlContent, u, AModel, acm, ref Content, Visited);
                        }
                    }
                    else
                    {
                        // Numbered mode: ReadPageMessage derives a URL pattern and a maximum page
                        // number from the paging links. When fewer than 2 pages are found, PageUrl
                        // comes back empty and nothing is fetched.
                        string PageCode = "";
                        string PageUrl = "";
                        int PageDigit = 0;
                        Acquisition.ReadPageMessage(dco, SourceUrl, ref PageCode, ref PageUrl, ref PageDigit);
                        if (PageUrl.Length > 0)
                        {
                            string x = "";
                            // Fetching starts at page 2, because the page being read counts as
                            // page 1. With links c_2.html and c_3.html, PageCode is 3 and both
                            // pages are fetched.
                            for (int pt = 2; pt <= int.Parse(PageCode); pt++)
                            {
                                x = pt.ToString();
                                // Pads the number with zeros to the detected width. With PageDigit
                                // 2, page 3 becomes "03".
                                if (x.Length < PageDigit)
                                {
                                    x = x.PadLeft(PageDigit, '0');
                                }
                                string DoMainCode = AModel.DoMainCode;    //编码
                                HtmlContent = ReadRegexUrlContent(WebContent.Read(PageUrl.Replace("[分页]", x), AModel.LinkUrl, ref DoMainCode), PageUrl.Replace("[分页]", x));
                                HtmlContent = Base.Fun.fun.StripHtmlClearScript(HtmlContent);  //处理过的内容
                                //截断规则
                                for (int n = acm.Option.Count - 1; n >= 0; n--)
                                {
                                    HtmlContent = Acquisition.ReadContent(HtmlContent, fun.IsZero(acm.Option[n].Num), acm.Option[n].All, acm.Option[n].TagName, acm.Option[n].NodeValue,false);
                                }
                                if (HtmlContent.Length > 0)
                                {
                                    Content += HtmlContent;
                                    if (xmlhp.GetAttributeValue("contentpage", "createpage").Equals("1"))
                                    {
                                        Content += "<div style=\"page-break-after: always;\"><span style=\"display: none;\">&nbsp;</span></div>";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ModelArray is expected to be a string array of content ID and source URL. Other must
        /// contain Path, XmlModel (the parsed rules) and AModel (the plan). The method returns true
        /// once the page has been fetched and processed, even if no file is written. It returns
        /// false when the array or plan is missing or when the plan's encoding or the source URL is
        /// empty.
        /// </summary>
        public static bool ReadContent(object ModelArray, Dictionary<string, object> Other)
        {
            bool Result = false;
            string[] ModelStrArray = ModelArray as string[];
            if (ModelStrArray != null)
            {
                string cid = ModelStrArray[0];
                string SourceUrl = ModelStrArray[1];
                Web.Model.Admin.System.Acquisition AModel = Other["AModel"] as Web.Model.Admin.System.Acquisition;
                string Path = Other["Path"].ToString();  //RealPath
                if (AModel != null)
                {
                    StringBuilder XmlStr = new StringBuilder();
                    string HtmlContent = "";
                    string Content = "";
                    string ReplaceContent = "";
                    if (!string.IsNullOrEmpty(AModel.DoMainCode) && !string.IsNullOrEmpty(SourceUrl))
                    {
                        string DoMainCode = AModel.DoMainCode;    //编码
                        HtmlContent = ReadRegexUrlContent(WebContent.Read(SourceUrl, AModel.LinkUrl, ref DoMainCode), SourceUrl);
                        // Scripts are removed after the links are made absolute and before any
                        // rule cutting.
                        HtmlContent = Base.Fun.fun.StripHtmlClearScript(HtmlContent);  //处理过的内容
                        List<Acquisition_ContentMain> dsm = Other["XmlModel"] as List<Acquisition_ContentMain>;
                        foreach (Acquisition_ContentMain acm in dsm)
                        {
                            // Each content block cuts independently from the whole page, so blocks
                            // do not narrow each other.
                            Content = HtmlContent;
                            //截断规则
                            for (int n = acm.Option.Count - 1; n >= 0; n--)
                            {
                                Content = Acquisition.ReadContent(Content, fun.IsZero(acm.Option[n].Num), acm.Option[n].All, acm.Option[n].TagName, acm.Option[n].NodeValue,false);
                            }
                            foreach (Acquisition_ContentMain_Value amv in acm.Value)
                            {
                                // page="1" appends the pagination pages onto this block's Content.
                                // The appended text stays there for the following values of the
                                // same block.
                                if (amv.Page.Equals("1"))   //获取分页
                                {
                                    ReadPageContent(HtmlContent, SourceUrl, AModel, acm, ref Content);
                                }
                                ReplaceContent = Content;

                                if (ReplaceContent.Length > 0)
                                {
                                    // delall "1" strips all HTML. Otherwise the comma-separated
                                    // tag list is turned into a "|" list for HtmlClear, whose mode
                                    // comes from htmltype, which was already passed through
                                    // fun.IsZero.
                                    if (amv.DelAll.Equals("1"))  //清空HTML
                                    {
                                        ReplaceContent = Base.Fun.fun.StripHtml(ReplaceContent);
                                    }
                                    else
                                    {
                                        ReplaceContent = Base.EditorCode.EditorCode.HtmlClear(ReplaceContent, amv.HtmlCode.Replace(",", "|").Trim('|'), int.Parse(amv.HtmlType));
                                    }
                                    //分离
                                    foreach (Acquisition_ContentMain_Value_Split split in amv.Split)
                                    {
                                        // A split position of 0 or less is treated as 1, the first
                                        // piece.
                                        if (split.Num <= 0) { split.Num = 1; }
                                        if (!string.IsNullOrEmpty(split.SplitValue))
                                        {
                                            if (split.Exist.Equals("1") && !ReplaceContent.Contains(HttpUtility.UrlDecode(split.SplitValue)))  //存在性检查
                                            {
                                                ReplaceContent = "";
                                            }
                                            // Once the text is empty, any remaining split rules
                                            // are skipped.
                                            if (string.IsNullOrEmpty(ReplaceContent))
                                            {
                                                break;
                                            }
                                            // The URL-decoded separator is passed through
                                            // Regxp.PlaceRegexString and split on as a regex. The
                                            // Num-th piece (1-based) is kept when it exists, and
                                            // otherwise the text is left unchanged. For
                                            // "head--body--foot" with separator "--", num 2 gives
                                            // "body", and num 5 leaves the whole text.
                                            string[] ContentSplitArray = Regex.Split(ReplaceContent, Regxp.PlaceRegexString(HttpUtility.UrlDecode(split.SplitValue)));
                                            if (split.Num <= ContentSplitArray.Length)
                                            {
                                                ReplaceContent = ContentSplitArray[split.Num - 1];
                                            }
                                        }
                                    }
                                    //获取图片
                                    if (amv.ImgSrc.Open)
                                    {
                                        // Image mode replaces the value with the URLs of its IMG
                                        // tags, joined by the configured separator.
                                        string[] ImgSrcArray = Base.EditorCode.EditorCode.GetImgUrl(ReplaceContent, "IMG");
                                        ReplaceContent = string.Join(amv.ImgSrc.Join, ImgSrcArray);
                                    }

                                    if (!string.IsNullOrEmpty(ReplaceContent))
                                    {
                                        ReplaceContent = Base.EditorCode.EditorCode.htmlWhole(ReplaceContent);
                                        //替换
                                        if (amv.Replace.Length > 0)
                                        {
                                            // Replace rules are given one per line. "old=new"
                                            // replaces old with new, and a rule without "="
                                            // removes its text. Only the first two parts of a
                                            // split are used, so "a=b=c" replaces a with b.
                                            string[] ReplaceArray = amv.Replace.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (string r in ReplaceArray)
                                            {
                                                if (r.Contains("="))
                                                {
                                                    string[] rs = r.Split('=');
                                                    ReplaceContent = fun.Replace(ReplaceContent, rs[0], rs[1]);
                                                }
                                                else
                                                {
                                                    ReplaceContent = fun.Replace(ReplaceContent, r, "");
                                                }
                                            }
                                        }
                                        // The processed text is stored trimmed under the value's
                                        // name. An empty cut or an empty processed result stores
                                        // the value's default text instead.
                                        XmlStr.Append("<list name=\"" + amv.Name + "\"><![CDATA[" + ReplaceContent.Trim() + "]]></list>");
                                    }
                                    else
                                    {
                                        XmlStr.Append("<list name=\"" + amv.Name + "\"><![CDATA[" + amv.Default + "]]></list>");
                                    }
                                }
                                else
                                {
                                    XmlStr.Append("<list name=\"" + amv.Name + "\"><![CDATA[" + amv.Default + "]]></list>");
                                }
                            }
                        }
                        // The file is written only when at least one entry was produced. The row's
                        // IsDown flag is set only when the file exists after writing.
                        Base.IO.Dir.CheckDir(Path + "/Template/Acquisition/List/");
                        if (XmlStr.ToString().Length > 0)
                        {
                            Base.IO.File.createfile(XmlStr.ToString(), Path + "/Template/Acquisition/List/" + cid + ".xml");
                            if (Base.IO.File.isexist(Path + "/Template/Acquisition/List/" + cid + ".xml"))///成功之后修改状态
                            {
                                Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
                                bll.SetIsDown(cid.ToString());
                            }
                        }
                        Result = true;
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// Downloads every row returned by ReadNoDown for the plan. The plan model and its parsed
        /// rules are loaded once and shared with each ReadContent call through Other. Per-row
        /// results are ignored, and progress is written to the response when IsResponse is set.
        /// </summary>
        public static void RunReadContent(string AcqID, string Path, bool IsResponse)
        {
            Web.BLL.Admin.System.Acquisition_Content bll = new BLL.Admin.System.Acquisition_Content();
            List<object> aList = bll.ReadNoDown(AcqID);
            if (aList.Count > 0)
            {
                Web.BLL.Admin.System.Acquisition bllAcquisition = new BLL.Admin.System.Acquisition();
                Web.Model.Admin.System.Acquisition AModel = bllAcquisition.ReadOne(AcqID);
                Dictionary<string, object> Other = new Dictionary<string, object>();
                Other.Add("Path", Path);
                Other.Add("XmlModel", Acquisition.ReadXmlToModel(AcqID));
                Other.Add("AModel", AModel);

                if (IsResponse)
                {
                    HttpContext.Current.Response.Write("<script type=\"text/javascript\">window.parent.document.getElementById(\"Createspaceused1\").innerHTML=\"正在获取内容页信息...\";</script>");
                    HttpContext.Current.Response.Flush();
                }
                int Length = aList.Count;
                for (int i = 0; i < Length; i++)
                {
                    if (IsResponse)
                    {
                        // The percentage uses integer division. Row 1 of 3 shows 33%.
                        HttpContext.Current.Response.Write("<script type=\"text/javascript\">window.parent.document.getElementById(\"Createspaceused1\").innerHTML=\"<div style='float:left;'>获取文件：</div><div style='float:left;width:200px;'>第" + (i + 1).ToString() + "个，总" + Length.ToString() + "个。</div>\";window.parent.document.getElementById(\"UpdateVelbevio_View\").innerHTML=\"" + ((i + 1) * 100 / Length).ToString() + "%\";</script>");
                        HttpContext.Current.Response.Flush();
                    }
                    ReadContent(aList[i], Other);
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Edits one downloaded item file. An id not accepted by fun.pnumeric returns an empty
        /// string, and a missing or empty file also yields empty output.
        /// </summary>
        public static string ModiContent(string action, string id)
        {
            StringBuilder sb = new StringBuilder();
            if (!fun.pnumeric(id))
            {
                return sb.ToString();
            }
            string Text = Base.IO.File.ReadFile(Base.Fun.Management.RealDirectory("/Template/Acquisition/List/" + id + ".xml"));
            if (!string.IsNullOrEmpty(Text))
            {
                XmlHelper vs = new XmlHelper("", Text);
                int vsLength = vs.GetNodeListLength("list");
                // The "save" action rebuilds the file from the posted text_i fields in node order
                // and keeps each list's encoded name. It then shows an alert and returns an empty
                // string. The text_i indices must follow the same order as the form rendered
                // below.
                if (action.Equals("save"))
                {
                    for (int i = 0; i < vsLength; i++)
                    {
                        sb.Append("<list name=\"" + vs.GetAttributeValue("list", i, "name") + "\"><![CDATA[" + Base.Fun.Fetch.getpost("text_" + i) + "]]></list>");
                    }
                    Base.IO.File.createfile(sb.ToString(), Base.Fun.Management.RealDirectory("/Template/Acquisition/List/" + id + ".xml"));
                    sb = null;
                    sb = new StringBuilder();
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "内容修改成功。");
                }
                else
                {
                    // Other actions render one textarea per list entry, labelled with its
                    // URL-decoded name. Values pass through fun.NoSql before output.
                    sb.Append("<div style=\"height:500px;overflow:hidden;overflow-y:auto;\" id=\"Acquisition_Content\"><table class=\"table StyleView\" width=\"100%\">");
                    for (int i = 0; i < vsLength; i++)
                    {
                        sb.Append("<tr>");
                        sb.Append("<th width=\"80\" align=\"right\">" + HttpUtility.UrlDecode(vs.GetAttributeValue("list", i, "name")) + "：</th>");
                        sb.Append("<td align=\"left\"><textarea style=\"width:580px;height:200px;\" name=\"text_" + i + "\">" + fun.NoSql(vs.GetValue("list", i)) + "</textarea></td>");
                        sb.Append("</tr>");
                    }

                    sb.Append("</table></div>");
                }
            }

            return sb.ToString();
        }
    }
}

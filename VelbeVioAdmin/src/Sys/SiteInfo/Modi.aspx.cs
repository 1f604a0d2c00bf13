/*
 * Loads and saves the site-wide settings form. Without action=save, the page reads the stored site
 * record through SiteInfo.GetInfo, several appSettings keys, CkEditor's config.js and two side
 * config files in bin into the protected fields. With action=save, it reads the posted fields,
 * normalizes and validates them, and writes the record through SiteInfo.Modi. Only after Modi
 * succeeds does it carry related values into config.js, web.config, CmsHtmlCmd.exe.config and
 * Web.Media2Flv.exe.config. Validation failures write a bracketed array string and end the
 * response before anything is stored.
 */
using System;
using System.Data;
using Web.UI;
using Base.Fun;
using Base.IO;
using Base.Error;
using Base.Xml;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using VelbeVio;
using System.Collections.Generic;
using System.Web;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.SiteInfo
{
    /// <summary>
    /// Page class. Its protected fields carry one value per form setting in both directions: the
    /// load branch fills them from storage, and the save branch fills them from the post before
    /// writing. Fields with initializers keep those defaults whenever the branch that runs does not
    /// assign them. For example, FlvNum stays "1" when the media config lacks that key.
    /// </summary>
    public class Modi : Permissions
    {
        protected string webName;
        protected string webUrl;
        protected string htmlExt;
        protected string webTitle;
        protected string webKeywords;
        protected string webDescription;
        protected string _copyRight;
        protected string icpRecordNumber;
        protected string allowAdminIP;
        protected string adminLoginErrorTimes;
        protected string badWords;
        protected string cutPicPath;
        protected string upFilePath;
        protected string upFileCreatePath;
        protected string upFileCreateFileName;
        protected string upFileExt;
        protected string upFileSize;
        protected string waterMark;
        protected string waterMark_WH;
        protected string waterMark_Word;
        protected string waterMark_Pic;
        protected string waterMark_Pic_1;
        protected string IsOpenWord;
        protected string Watermark_Quality;
        protected string Watermark_websiteurl;
        protected string emailSmtp;
        protected string emailFrom;
        protected string emailName;
        protected string emailCnName;
        protected string emailPass;
        protected string isOpenSecondDomain;
        protected string modelDomainUrl;
        protected string picDomainUrl;
        protected string jsDomainUrl;
        /// <summary>
        /// Set only on the load branch, and only when the ReWriter plugin is installed with a
        /// version above 1.
        /// </summary>
        protected bool CreateSiteBo = false;
        protected bool GlobalIsExist = false;
        /// <summary>
        /// Set true only on the load branch, and only when Is2Flv finds the video conversion
        /// support under the site directory.
        /// </summary>
        protected bool IsMediaToFlv = false;
        /// <summary>
        /// Any value other than "save", including empty, takes the load branch.
        /// </summary>
        protected string action = "";
        /// <summary>
        /// Kept as strings even when numeric, because the save branch compares them with
        /// appSettings text through Equals before rewriting web.config.
        /// </summary>
        protected string cacheName = "";
        protected string IsZipHtml = "0";
        protected string isCreateHtml = "0";
        protected string GifOpen = "0";
        protected string IsConsole = "0";
        protected string IsAutoCreate = "0";
        protected string DefaultPageType = "0";
        protected string DhtmlCacheTime = "0";
        protected string EditorStyle = "";
        protected string PageSize = "";
        protected string editorfont = "";
        protected string ImgProtectHadler = "0";
        protected string AutoTimePlay = "0";
        protected string AutoTimePlayUrl = "";
        protected string CreateSiteMapStr = "";
        protected string AppErrorLog = "0";
        protected string MediaToFlv = "0";
        protected string FlvNum = "1";
        protected string widthSize = "";
        protected string heightSize = "";
        protected string FlvTime = "";
        protected string CatchFlvImgSize = "";
        protected string LogoUrl = "";
        protected string DeleSourceFile = "0";
        protected string VelbeVioRunCount = "";
        /// <summary>
        /// Falls back to "input" on load when the appSettings key is empty. The save branch treats
        /// only "flash" specially.
        /// </summary>
        protected string UploadFileType = "input";
        protected string DhtmlNoFileUrl = "";
        protected string DhtmlErrorFileUrl = "";
        protected string CkeditorPicSize = "0";
        protected string CkeditorFileSize = "0";
        protected string CkeditorFlashSize = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Decides the branch. Only the exact, case-sensitive text "save" stores anything.
            action = Fetch.getpost("action");
            // Both physical paths are joined directly with relative names such as
            // "CkEditor/config.js" and "web.config", so they are expected to end with a separator.
            string RealManagementDirectory = Management.RealManagementDirectory();
            string RealDirectory = Management.RealDirectory();
            if (action.Equals("save"))
            {
                // Most text fields pass through fun.NoCon. Watermark_websiteurl, UploadFileType
                // and a few later reads take the raw posted value instead.
                webName = fun.NoCon(Fetch.getpost("webName"));
                cacheName = fun.NoCon(Fetch.getpost("cacheName"));
                webUrl = fun.NoCon(Fetch.getpost("webUrl"));
                // The IsZero results here feed int.Parse in the SiteInfo constructor, so any value
                // it returns that is not an integer throws there, before anything is stored.
                isCreateHtml = fun.IsZero(Fetch.getpost("isCreateHtml"));
                IsZipHtml = fun.IsZero(Fetch.getpost("IsZipHtml"));
                htmlExt = fun.NoCon(Fetch.getpost("htmlExt"));
                webTitle = fun.NoCon(Fetch.getpost("webTitle"));
                webKeywords = fun.NoCon(Fetch.getpost("webKeywords"));
                webDescription = fun.NoCon(Fetch.getpost("webDescription"));
                // The only field URL-decoded before NoCon, so the form is expected to send it
                // encoded.
                _copyRight = fun.NoCon(Server.UrlDecode(Fetch.getpost("copyRight")));
                icpRecordNumber = fun.NoCon(Fetch.getpost("icpRecordNumber"));
                allowAdminIP = fun.NoCon(Fetch.getpost("allowAdminIP"));
                adminLoginErrorTimes = fun.IsZero(fun.NoCon(Fetch.getpost("adminLoginErrorTimes")));
                badWords = fun.NoCon(Fetch.getpost("badWords"));
                cutPicPath = fun.NoCon(Fetch.getpost("cutPicPath"));
                upFilePath = fun.NoCon(Fetch.getpost("upFilePath"));
                upFileCreatePath = fun.NoCon(Fetch.getpost("upFileCreatePath"));
                upFileCreateFileName = fun.NoCon(Fetch.getpost("upFileCreateFileName"));
                // Lower-cased before being stored and before being passed to the watermark upload
                // as the allowed extension list.
                upFileExt = fun.NoCon(Fetch.getpost("upFileExt")).ToLower();
                upFileSize = fun.NoCon(Fetch.getpost("upFileSize"));
                waterMark = fun.IsZero(Fetch.getpost("waterMark"));
                waterMark_WH = fun.IsZero(Fetch.getpost("waterMark_WH"));
                waterMark_Word = fun.NoCon(Fetch.getpost("waterMark_Word"));
                emailSmtp = fun.NoCon(Fetch.getpost("emailSmtp"));
                emailFrom = fun.NoCon(Fetch.getpost("emailFrom"));
                emailName = fun.NoCon(Fetch.getpost("emailName"));
                emailCnName = fun.NoCon(Fetch.getpost("emailCnName"));
                emailPass = fun.NoCon(Fetch.getpost("emailPass"));
                isOpenSecondDomain = fun.IsZero(Fetch.getpost("isOpenSecondDomain"));
                modelDomainUrl = fun.NoCon(Fetch.getpost("modelDomainUrl"));
                picDomainUrl = fun.NoCon(Fetch.getpost("picDomainUrl"));
                jsDomainUrl = fun.NoCon(Fetch.getpost("jsDomainUrl"));
                IsConsole = fun.IsZero(Fetch.getpost("IsConsole"));
                IsAutoCreate = fun.IsZero(Fetch.getpost("IsAutoCreate"));
                DefaultPageType = fun.IsZero(Fetch.getpost("DefaultPageType"));
                DhtmlCacheTime = fun.IsZero(Fetch.getpost("DhtmlCacheTime"));
                IsOpenWord = fun.IsZero(Fetch.getpost("IsOpenWord"));
                Watermark_Quality = fun.IsZero(Fetch.getpost("Watermark_Quality"));
                Watermark_websiteurl = Fetch.getpost("Watermark_websiteurl");
                PageSize = fun.IsZero(Fetch.getpost("PageSize"));
                AppErrorLog = fun.IsZero(Fetch.getpost("AppErrorLog"));
                EditorStyle = fun.NoCon(Fetch.getpost("EditorStyle"));
                GifOpen = fun.IsZero(Fetch.getpost("GifOpen"));
                UploadFileType = Fetch.getpost("UploadFileType");
                CkeditorPicSize = fun.IsZero(Fetch.getpost("CkeditorPicSize"));
                CkeditorFileSize = fun.IsZero(Fetch.getpost("CkeditorFileSize"));
                CkeditorFlashSize = fun.IsZero(Fetch.getpost("CkeditorFlashSize"));
                
                // Normalizes the upload root to a single form with leading and trailing slashes.
                // For example, "files\\img" becomes "files/img" and then "/files/img/". An empty
                // value is left empty. The result is stored in the record and compared with
                // FCKeditor:UserFilesPath later.
                if (upFilePath.Length > 0)
                {
                    upFilePath = upFilePath.Replace("\\", "/").Replace("//", "/");
                    if (!upFilePath.StartsWith("/"))
                    {
                        upFilePath = "/" + upFilePath;
                    }
                    if (!upFilePath.EndsWith("/"))
                    {
                        upFilePath += "/";
                    }
                }
                // With second-domain mode on, all three access URLs are required. With it off,
                // they are blanked, so no stale URLs are stored or written into config.js.
                if (isOpenSecondDomain.Equals("1"))
                {
                    if (jsDomainUrl.Length == 0 || modelDomainUrl.Length == 0 || picDomainUrl.Length == 0)
                    {
                        // Ending the response here stops the request before SiteInfo.Modi runs, so
                        // nothing is saved.
                        Response.Write("['0','请填写【模板访问地址】【上传图片访问地址】【JS访问地址】地址。','','0']");
                        Response.End();
                    }
                }
                else
                {
                    jsDomainUrl = "";
                    modelDomainUrl = "";
                    picDomainUrl = "";
                }
                // When GetDirectory returns "/", the save is refused unless second-domain mode is
                // on with all three URLs filled in. The same "/" test decides, further down,
                // whether picDomainUrl becomes FCKeditor:UserFilesWebPath.
                string DirectoryName = Management.GetDirectory();
                if (DirectoryName.Equals("/"))
                {
                    if (isOpenSecondDomain.Equals("1"))
                    {
                        if (jsDomainUrl.Length == 0 || modelDomainUrl.Length == 0 || picDomainUrl.Length == 0)
                        {
                            Response.Write("['0','后台单独域名了，请设置【访问管理】中访问地址。','','0']");
                            Response.End();
                        }
                    }
                    else
                    {
                        Response.Write("['0','后台单独域名了，请开启单独域名设置并设置【访问管理】中访问地址。','','0']");
                        Response.End();
                    }
                }
                // Builds waterMark_Pic as "image|position". When isH5 is true, the image comes
                // from a file upload under the normalized upFilePath, with the same extension and
                // size limits. Otherwise it is the posted text of the waterMark_Pic_1 field.
                if (Web.UI.Admin.System.SiteInfo.isH5())
                {
                    string waterMark_Pic_URL = "", waterMark_Pic_Path = "";
                    // A non-empty waterMark_Pic_URL after the call is treated as an error text and
                    // sent back, ending the request before the save.
                    waterMark_Pic_Path = Web.UI.Admin.UpFile.upFile("waterMark_Pic_1", upFilePath, upFileExt, int.Parse(fun.IsZero(upFileSize)), false, "", "", "", ref waterMark_Pic_URL);
                    if (waterMark_Pic_URL.Length > 0)
                    {
                        Response.Write("['0','【图片水印】" + waterMark_Pic_URL + "','','0']"); Response.End();
                    }
                    if (waterMark_Pic_Path.Length > 0)
                    {
                        // The "{app}" prefix marks uploaded paths. The load branch strips it again
                        // before showing the value in the form.
                        waterMark_Pic_Path = "{app}" + waterMark_Pic_Path;
                    }
                    // Worked example: an upload saved at "/files/wm.png" with position "9" gives
                    // "{app}/files/wm.png|9". No upload gives "|9". Both branches always contain
                    // "|", which the load branch relies on when it splits.
                    waterMark_Pic = fun.NoCon(waterMark_Pic_Path) + "|" + fun.NoCon(Fetch.getpost("waterMark_Pic"));

                }
                else
                {
                    waterMark_Pic = fun.NoCon(Fetch.getpost("waterMark_Pic_1")) + "|" + fun.NoCon(Fetch.getpost("waterMark_Pic"));
                }

                Web.UI.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo();
                // The record's first argument is 0, and the run key comes from appSettings rather
                // than the form. The int.Parse calls throw on non-integer flags, so a malformed
                // post fails here instead of being stored.
                Web.Model.Admin.System.SiteInfo modisite = new Web.Model.Admin.System.SiteInfo(0
                     , webName
                     , cacheName
                     , webUrl
                     , int.Parse(isCreateHtml)
                     , IsZipHtml
                     , htmlExt
                     , webTitle
                     , webKeywords
                     , webDescription
                     , _copyRight
                     , icpRecordNumber
                     , fun.getapp("VelbeVio_RunKey")
                     , allowAdminIP
                     , int.Parse(adminLoginErrorTimes)
                     , badWords
                     , cutPicPath
                     , upFilePath
                     , upFileExt
                     , upFileSize
                     , int.Parse(waterMark)
                     , int.Parse(waterMark_WH)
                     , waterMark_Word
                     , waterMark_Pic
                     , emailSmtp
                     , emailFrom
                     , emailName
                     , emailCnName
                     , emailPass
                     , int.Parse(isOpenSecondDomain)
                     , modelDomainUrl
                     , picDomainUrl
                     , jsDomainUrl
                     , IsConsole
                     , IsAutoCreate
                     , DefaultPageType
                     , IsOpenWord
                     , PageSize
                     , EditorStyle
                );
                // Every file change below depends on this result. A failed Modi leaves config.js,
                // web.config and the side config files untouched.
                bool IsModi = siteinfo.Modi(modisite);
                // Collects non-fatal warnings, such as a failed IIS rewrite setup. They are
                // appended to the success message instead of failing the save.
                string oerrstr = "";
                if (IsModi)
                {

                    //修改编辑器的文件
                    string configjsPath = RealManagementDirectory + "CkEditor/config.js";
                    // The current values are pulled out from between their markers so that the
                    // exact "config.font_names = '…';" and "config.flv_path = '…';" lines can be
                    // rebuilt for a literal Replace. If the file's spacing differs from these
                    // markers, the Replace matches nothing.
                    string configjs = Base.IO.File.ReadFile(configjsPath);
                    string OldEditorFont = Regxp.RegExpValue(configjs, "config.font_names = '", "", "';");
                    string OldFlvPath = Regxp.RegExpValue(configjs, "config.flv_path = '", "", "';");
                    editorfont = Fetch.getpost("editorfont");
                    bool configjsmodi = false;
                    // Trims stray leading and trailing semicolons, then escapes the list so that
                    // it stays valid inside the single-quoted JavaScript literal. An empty list
                    // keeps the old font setting.
                    editorfont = editorfont.Trim(';');
                    editorfont = HttpUtility.JavaScriptStringEncode(editorfont);
                    if (editorfont.Length > 0 && !editorfont.Equals(OldEditorFont))
                    {
                        configjs = configjs.Replace("config.font_names = '" + OldEditorFont + "';", "config.font_names = '" + editorfont + "';");
                        configjsmodi = true;
                    }
                    // flv_path is rewritten on every successful save: to jsDomainUrl plus
                    // "flvplay/" in second-domain mode, otherwise to "/js/flvplay/". Because both
                    // branches set configjsmodi, config.js is always written back. jsDomainUrl
                    // needs a trailing slash for the joined path to be right.
                    if (isOpenSecondDomain.Equals("1") && jsDomainUrl.Length > 0)
                    {
                        configjs = configjs.Replace("config.flv_path = '" + OldFlvPath + "';", "config.flv_path = '" + HttpUtility.JavaScriptStringEncode(jsDomainUrl) + "flvplay/';");
                        configjsmodi = true;
                    }
                    else
                    {
                        configjs = configjs.Replace("config.flv_path = '" + OldFlvPath + "';", "config.flv_path = '/js/flvplay/';");
                        configjsmodi = true;
                    }
                    if (configjsmodi)
                    {
                        Base.IO.File.createfile(configjs, configjsPath);
                    }
                    //开启伪静态
                    if (isCreateHtml.Equals("2") && Base.IIS.getiisinfo.GetIISVersion() < 7)
                    {
                        Web.UI.Admin.WebIIS.Setup doma = new Web.UI.Admin.WebIIS.Setup();
                        Web.Model.Admin.WebIIS.Setup DMM = doma.view();
                        if (DMM.IsCreate.Equals("1"))
                        {
                            Base.IIS.imp _BaseImp = new Base.IIS.imp(DMM.UserName, DMM.UserPassWord, DMM.DoMain);
                            // endIMP runs after the attempt whether or not beginIMP succeeded.
                            if (_BaseImp.beginIMP())
                            {
                                string httpdomain = fun.Replace(Server.UrlDecode(Fetch.CurrentUrl_Http), "http://", "");
                                int domaini = httpdomain.IndexOf("/");
                                if (domaini != -1)
                                {
                                    httpdomain = httpdomain.Substring(0, domaini);
                                }
                                // A failure is logged and reported as a warning. The save itself
                                // is still reported as successful.
                                try
                                {
                                    Base.IIS.getiisinfo.SetWebSiteDhtml(httpdomain, "localhost");
                                }
                                catch (Exception e1)
                                {
                                    Base.Error.Error.WriteError(e1);
                                    oerrstr += "<br/>自动开启伪静态失败。";
                                }
                            }
                            _BaseImp.endIMP();
                        }
                    }
                    //修改web.Config文件
                    Config xml1 = new Config(RealDirectory + "web.config");
                    bool iswebconfigmodi = false;
                    #region 修改FCK编辑器
                    if (!fun.getapp("AppErrorLog").Equals(AppErrorLog))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("AppErrorLog", AppErrorLog);
                    }
                    // Change detection here uses the hidden Old_UploadFileType post field rather
                    // than appSettings. "flash" removes the BigFileUploadModuleHandle module entry
                    // from both the classic httpModules and the integrated modules sections. Any
                    // other value adds or updates those entries with the handler type.
                    string OldUploadFileType = Fetch.getpost("Old_UploadFileType");
                    if (!UploadFileType.Equals(OldUploadFileType))
                    {
                        Dictionary<string, string> _keyValue = new Dictionary<string, string>();
                        iswebconfigmodi = true;
                        xml1.modifyElement("UploadFileType", UploadFileType);
                        if (UploadFileType.Equals("flash"))
                        {
                            _keyValue.Add("name", "BigFileUploadModuleHandle");
                            xml1.removeElement("//configuration//system.web//httpModules", "add", _keyValue);
                            xml1.removeElement("//configuration//system.webServer//modules", "add", _keyValue);
                        }
                        else
                        {
                            _keyValue.Add("type", "HelpSoft.BigFileUploadModuleHandle,BigFileUploadHandle");
                            xml1.modifyElement("//configuration//system.web//httpModules", "add", "name", "BigFileUploadModuleHandle", _keyValue);
                            xml1.modifyElement("//configuration//system.webServer//modules", "add", "name", "BigFileUploadModuleHandle", _keyValue);
                        }
                    }

                    // Compares the normalized upFilePath, so a path posted in a different but
                    // equivalent form still counts as unchanged.
                    if (!fun.getapp("FCKeditor:UserFilesPath").Equals(upFilePath))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("FCKeditor:UserFilesPath", upFilePath);
                    }
                    if (!fun.getapp("FCKeditor:FolderPattern").Equals(upFileCreatePath))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("FCKeditor:FolderPattern", upFileCreatePath);
                    }
                    if (!fun.getapp("FCKeditor:FilePattern").Equals(upFileCreateFileName))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("FCKeditor:FilePattern", upFileCreateFileName);
                    }
                    // waterMark and waterMark_WH have already passed through IsZero, so the values
                    // compared and written are the same ones given to the record.
                    if (!fun.getapp("Watermark").Equals(waterMark))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("Watermark", waterMark);
                    }
                    if (!fun.getapp("Watermark_WH").Equals(waterMark_WH))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("Watermark_WH", waterMark_WH);
                    }
                    if (!fun.getapp("DhtmlCacheTime").Equals(DhtmlCacheTime))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("DhtmlCacheTime", DhtmlCacheTime);
                    }
                    if (!fun.getapp("GifOpen").Equals(GifOpen))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("GifOpen", GifOpen);
                    }
                    //修改 水印质量0-100
                    if (!fun.getapp("Watermark_Quality").Equals(Watermark_Quality))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("Watermark_Quality", Watermark_Quality);
                    }
                    //标记 水印文字连接
                    if (!fun.getapp("Watermark_websiteurl").Equals(Watermark_websiteurl))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("Watermark_websiteurl", Watermark_websiteurl);
                    }
                    DhtmlNoFileUrl = Fetch.getpost("DhtmlNoFileUrl");
                    if (!fun.getapp("DhtmlNoFileUrl").Equals(DhtmlNoFileUrl))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("DhtmlNoFileUrl", DhtmlNoFileUrl);
                    }
                    DhtmlErrorFileUrl = Fetch.getpost("DhtmlErrorFileUrl");
                    if (!fun.getapp("DhtmlErrorFileUrl").Equals(DhtmlErrorFileUrl))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("DhtmlErrorFileUrl", DhtmlErrorFileUrl);
                    }
                    //CkeditorPicSize
                    if (!fun.getapp("CkeditorPicSize").Equals(CkeditorPicSize))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("CkeditorPicSize", CkeditorPicSize);
                    }
                    if (!fun.getapp("CkeditorFileSize").Equals(CkeditorFileSize))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("CkeditorFileSize", CkeditorFileSize);
                    }
                    if (!fun.getapp("CkeditorFlashSize").Equals(CkeditorFlashSize))
                    {
                        iswebconfigmodi = true;
                        xml1.modifyElement("CkeditorFlashSize", CkeditorFlashSize);
                    }
                    #region 生成水印文字 Watermark_Cont|Watermark_Font|Watermark_FontSize|Watermark_FontColor
                    // The watermark text setting travels as one "content|font|size|color" string
                    // but lives as four appSettings keys. The old value is rebuilt the same way so
                    // that the two can be compared as strings.
                    string old_Watermark_Word = fun.getapp("Watermark_Cont")
                                               + "|" + fun.getapp("Watermark_Font")
                                               + "|" + fun.getapp("Watermark_FontSize")
                                               + "|" + fun.getapp("Watermark_FontColor");
                    if (!old_Watermark_Word.Equals(waterMark_Word))
                    {
                        iswebconfigmodi = true;
                        // Only the parts that are present are written. For example, "Text|Arial"
                        // updates Watermark_Cont and Watermark_Font and leaves the old size and
                        // color keys as they were.
                        string[] _waterMark_Word = waterMark_Word.Split('|');
                        if (_waterMark_Word.Length > 0)
                        {
                            xml1.modifyElement("Watermark_Cont", _waterMark_Word[0]);
                        }
                        if (_waterMark_Word.Length > 1)
                        {
                            xml1.modifyElement("Watermark_Font", _waterMark_Word[1]);
                        }
                        if (_waterMark_Word.Length > 2)
                        {
                            xml1.modifyElement("Watermark_FontSize", _waterMark_Word[2]);
                        }
                        if (_waterMark_Word.Length > 3)
                        {
                            xml1.modifyElement("Watermark_FontColor", _waterMark_Word[3]);
                        }
                    }
                    #endregion
                    #region 生成水印图片 Watermark_Pic|Watermark_Position
                    // Same scheme for the image: "Watermark_Pic|Watermark_Position". The "{app}"
                    // marker from an upload is stored as part of the path.
                    string old_Watermark_Pic = fun.getapp("Watermark_Pic") + "|" + fun.getapp("Watermark_Position");
                    if (!old_Watermark_Pic.Equals(waterMark_Pic))
                    {
                        iswebconfigmodi = true;
                        string[] _waterMark_Pic = waterMark_Pic.Split('|');
                        if (_waterMark_Pic.Length > 0)
                        {
                            xml1.modifyElement("Watermark_Pic", _waterMark_Pic[0]);
                        }
                        if (_waterMark_Pic.Length > 1)
                        {
                            xml1.modifyElement("Watermark_Position", _waterMark_Pic[1]);
                        }
                    }
                    #endregion
                    #region 图片保护HandlerForImg
                    // Read with Fetch.post rather than getpost. Change detection uses the hidden
                    // OldImgProtectHadler field, not the current web.config.
                    ImgProtectHadler = Fetch.post("ImgProtectHadler");
                    string OldImgProtectHadler = Fetch.post("OldImgProtectHadler");
                    if (!OldImgProtectHadler.Equals(ImgProtectHadler))
                    {
                        iswebconfigmodi = true;
                        Dictionary<string, string> _keyValue = new Dictionary<string, string>();
                        // On enable, the one dictionary is reused. The classic httpHandlers entry
                        // gets verb and path, and the integrated handlers entry then gets those
                        // plus name and preCondition, all keyed by the handler type.
                        if (ImgProtectHadler.Equals("1"))
                        { 
                            //验证地址 "HttpHandler.ImgProtectHadler"与web.config中相同。
                            _keyValue.Add("verb", "*");
                            _keyValue.Add("path", "*.jpg,*.jpeg,*.gif,*.png,*.bmp");
                            xml1.modifyElement("//configuration//system.web//httpHandlers", "add", "type", "HttpHandler.ImgProtectHadler", _keyValue);

                            _keyValue.Add("name", "ImgProtectHadler");
                            _keyValue.Add("preCondition", "integratedMode");
                            xml1.modifyElement("//configuration//system.webServer//handlers", "add", "type", "HttpHandler.ImgProtectHadler", _keyValue);
                        }
                        else
                        {
                            // On disable, entries are matched and removed by type alone in both
                            // the classic and integrated handler sections.
                            _keyValue.Add("type", "HttpHandler.ImgProtectHadler");
                            xml1.removeElement("//configuration//system.web//httpHandlers", "add", _keyValue);
                            xml1.removeElement("//configuration//system.webServer//handlers", "add", _keyValue);
                        }
                    }
                    //修改域名
                    if (DirectoryName.Equals("/"))
                    {
                        // With the directory "/", uploaded files are addressed through
                        // picDomainUrl. Otherwise, any existing FCKeditor:UserFilesWebPath key is
                        // removed, so upload URLs fall back to the site path.
                        if (!fun.getapp("FCKeditor:UserFilesWebPath").Equals(picDomainUrl))
                        {
                            iswebconfigmodi = true;
                            xml1.modifyElement("FCKeditor:UserFilesWebPath", picDomainUrl);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(fun.getapp("FCKeditor:UserFilesWebPath")))
                        {
                            iswebconfigmodi = true;
                            xml1.removeElement("FCKeditor:UserFilesWebPath");
                        }
                    }
                    #endregion
                    #region 修改每天几点执行
                    // The hour and the URL are written only while AutoTimePlay is numeric.
                    AutoTimePlay = Fetch.getpost("AutoTimePlay");
                    string httpdomainstr = Management.GetDirectory();
                    // A numeric hour enables the daily run. Global.asax is created at the site
                    // root if missing, inheriting VelbeVio.Global.
                    if (fun.pnumeric(AutoTimePlay))
                    {
                        if (!Base.IO.File.isexist(RealDirectory + "Global.asax"))
                        {
                            Web.UI.File.createfile("<%@ Application Language=\"C#\" Inherits=\"VelbeVio.Global\" %>", "/Global.asax");
                        }
                        if (!AutoTimePlay.Equals(fun.getapp("AutoTimePlay")))
                        {
                            iswebconfigmodi = true;
                            xml1.modifyElement("AutoTimePlay", AutoTimePlay);
                        }
                        // With the directory "/", the Global.asax just created at the site root is
                        // moved into the management directory by copying and then deleting the
                        // root copy.
                        if (httpdomainstr.Equals("/"))
                        {
                            Base.IO.File.CopyFile(RealDirectory + "Global.asax", RealManagementDirectory + "Global.asax");
                            Base.IO.File.DelFile(RealDirectory + "Global.asax");
                        }
                        //网址
                        AutoTimePlayUrl = Fetch.getpost("AutoTimePlayUrl");
                        if (!AutoTimePlayUrl.Equals(fun.getapp("AutoTimePlayUrl")))
                        {
                            iswebconfigmodi = true;
                            xml1.modifyElement("AutoTimePlayUrl", AutoTimePlayUrl);
                        }
                    }
                    else
                    {
                        // A non-numeric hour clears both keys, but only when AutoTimePlay is
                        // currently set. An already empty setting causes no web.config write.
                        if (!string.IsNullOrEmpty(fun.getapp("AutoTimePlay")))
                        {
                            iswebconfigmodi = true;
                            xml1.removeElement("AutoTimePlay");
                            xml1.removeElement("AutoTimePlayUrl");
                        }
                    }
                    #endregion
                    //保存所有设置
                    if (iswebconfigmodi)
                    {
                        // The single web.config save for all the blocks above. Nothing here is
                        // written when every compared value matched.
                        xml1.saveConfigDoc();
                        Web.UI.File.createfile("/Web.Config");
                    }
                    xml1 = null;
                    #endregion
                    #region 修改执行文件的值
                    VelbeVioRunCount = Fetch.getpost("VelbeVioRunCount");
                    // The run count lives in the CmsHtmlCmd.exe.config file under bin. It is
                    // compared with the hidden OldVelbeVioRunCount field and written only when
                    // changed.
                    if (!VelbeVioRunCount.Equals(Fetch.getpost("OldVelbeVioRunCount")))
                    {
                        // A separate Config instance edits this file, so it is saved independently
                        // of web.config.
                        string runfilepath = RealDirectory + "bin/CmsHtmlCmd.exe.config";
                        Config xml2 = new Config(runfilepath);
                        xml2.modifyElement("RunCount", VelbeVioRunCount);
                        xml2.saveConfigDoc();
                        xml2 = null;
                    }
                    #endregion
                    // Runs only after the run-count file has been handled, and only when
                    // web.config was actually saved.
                    if (iswebconfigmodi)
                    {
                        Web.UI.Admin.WebIIS.DoMain.CopyWebConfig();
                    }
                    #region 转化视频
                    // The media settings are touched only when Is2Flv finds the conversion
                    // support. With MediaToFlv "1", every setting is rewritten from the post. Any
                    // other value deletes the config file, which turns conversion off.
                    if (Web.UI.Admin.System.SiteInfo.Is2Flv(RealDirectory))
                    {
                        MediaToFlv = Fetch.getpost("MediaToFlv");
                        if (MediaToFlv.Equals("1"))
                        {
                            if (!Web.UI.Admin.System.SiteInfo.Is2FlvConfig(RealDirectory))
                            {
                                // When missing, the config is created with an empty appSettings
                                // section and a connection string copied from the site's "Velbevio"
                                // connection, so the modifyElement calls below have a file to
                                // edit.
                                Base.IO.File.createfile("<?xml version=\"1.0\"?>\r\n<configuration>\r\n\t<appSettings>\r\n\t</appSettings>\r\n  <connectionStrings>\r\n    <add name=\"VelbeVio\" connectionString=\"" + fun.GetConnectionstrings("Velbevio") + "\" providerName=\"" + fun.GetProviderName("Velbevio") + "\" />\r\n  </connectionStrings>\r\n</configuration>", RealDirectory + "Bin/Web.Media2Flv.exe.config");
                            }
                            Config xml3 = new Config(RealDirectory + "Bin/Web.Media2Flv.exe.config");
                            xml3.modifyElement("MediaToFlv", MediaToFlv);
                            // FlvNum and the two size fields go through IsZero. FlvTime,
                            // CatchFlvImgSize, LogoUrl and DeleSourceFile are written as posted.
                            xml3.modifyElement("FlvNum", fun.IsZero(Fetch.getpost("FlvNum")));
                            xml3.modifyElement("widthSize", fun.IsZero(Fetch.getpost("widthSize")));
                            xml3.modifyElement("heightSize", fun.IsZero(Fetch.getpost("heightSize")));
                            xml3.modifyElement("FlvTime", Fetch.getpost("FlvTime"));
                            xml3.modifyElement("CatchFlvImgSize", Fetch.getpost("CatchFlvImgSize"));
                            xml3.modifyElement("LogoUrl", Fetch.getpost("LogoUrl"));
                            xml3.modifyElement("DeleSourceFile", Fetch.getpost("DeleSourceFile"));
                            xml3.saveConfigDoc();
                        }
                        else
                        {
                            Base.IO.File.DelFileNoDir(RealDirectory + "Bin/Web.Media2Flv.exe.config");
                        }
                    }
                    #endregion
                    // The script is written ahead of the Ami.Message output. It shows the
                    // HouTaiRunDiv block only when both isCreateHtml and IsConsole are "1", and
                    // hides it otherwise.
                    if (isCreateHtml.Equals("1") && IsConsole.Equals("1"))
                    {
                        Response.Write("<script type=\"text/javascript\">$('#HouTaiRunDiv').show();</script>");
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\">$('#HouTaiRunDiv').hide();</script>");
                    }
                    // Reports success together with any warnings gathered in oerrstr, each
                    // prefixed with a line break.
                    Ami.Message(1, "修改成功！" + oerrstr);
                }
                else
                {
                    Ami.Message(0, "修改失败！");
                }
            }
            else //save end
            {
                // A null record leaves every field at its initializer, or null where there is
                // none, so the form shows defaults.
                Web.Model.Admin.System.SiteInfo modisite = new Web.UI.Admin.System.SiteInfo().GetInfo();
                if (modisite != null)
                {

                    webName = modisite.WebName;
                    webUrl = modisite.WebUrl;
                    cacheName = modisite.CacheName;
                    // Numeric record members are turned into strings so that the same string
                    // fields serve both the form and the save comparisons.
                    isCreateHtml = fun.IsZero(modisite.IsCreateHtml.ToString());
                    IsZipHtml = fun.IsZero(modisite.IsZipHtml.ToString());
                    htmlExt = modisite.HtmlExt;
                    webTitle = modisite.WebTitle;
                    webKeywords = modisite.WebKeywords;
                    webDescription = modisite.WebDescription;
                    _copyRight = modisite.CopyRight;
                    icpRecordNumber = modisite.ICPRecordNumber;
                    allowAdminIP = modisite.AllowAdminIP;
                    adminLoginErrorTimes = fun.IsZero(modisite.AdminLoginErrorTimes.ToString());
                    badWords = modisite.BadWords;
                    cutPicPath = modisite.CutPicPath;
                    upFilePath = modisite.UpFilePath;
                    upFileExt = modisite.UpFileExt;
                    upFileSize = modisite.UpFileSize;
                    waterMark = fun.IsZero(modisite.WaterMark.ToString());
                    waterMark_WH = fun.IsZero(modisite.WaterMark_WH.ToString());
                    waterMark_Word = modisite.WaterMark_Word;
                    // The stored value is always "image|position" because the save branch writes
                    // both parts. Index 1 is the position, and index 0 is the image path with the
                    // "{app}" marker removed for display.
                    waterMark_Pic = modisite.WaterMark_Pic.Split('|')[1];
                    waterMark_Pic_1 = modisite.WaterMark_Pic.Split('|')[0].Replace("{app}", "");
                    emailSmtp = modisite.EmailSmtp;
                    emailFrom = modisite.EmailFrom;
                    emailName = modisite.EmailName;
                    emailCnName = modisite.EmailCnName;
                    emailPass = modisite.EmailPass;
                    // Unlike the other flags, this one is not passed through IsZero, so it shows
                    // the record's number as is.
                    isOpenSecondDomain = modisite.IsOpenSecondDomain.ToString();
                    modelDomainUrl = modisite.ModelDomainUrl;
                    picDomainUrl = modisite.PicDomainUrl;
                    jsDomainUrl = modisite.JsDomainUrl;
                    IsConsole = modisite.IsConsole;
                    IsAutoCreate = modisite.IsAutoCreate;
                    DefaultPageType = modisite.DefaultPageType;
                    // These four come from appSettings rather than the record, because the save
                    // branch writes them only to web.config.
                    DhtmlCacheTime = fun.getapp("DhtmlCacheTime");
                    Watermark_Quality = fun.getapp("Watermark_Quality");
                    Watermark_websiteurl = fun.getapp("Watermark_websiteurl");
                    GifOpen = fun.getapp("GifOpen");
                    IsOpenWord = modisite.IsOpenWord;
                    PageSize = modisite.PageSize;

                    // On load, EditorStyle becomes HTML: one radio button per CkEditor skin
                    // directory, with the stored style pre-checked. It starts empty, so the markup
                    // accumulates across directories.
                    List<string> dirnames = Base.IO.Dir.ReadDir(RealManagementDirectory + "CkEditor/skins/");
                    foreach (string dirname in dirnames)
                    {
                        EditorStyle += "<input type=\"radio\" name=\"EditorStyle\" value=\"" + dirname + "\"" + (modisite.EditorStyle.Equals(dirname) ? " checked=\"checked\"" : "") + " />" + dirname;
                    }
                    // Defaults: PageSize becomes "15" when it is not numeric. Watermark_Quality
                    // becomes "99" when it is not numeric or lies outside 50 to 100. For example,
                    // "40" becomes "99" while "75" is kept.
                    if (!fun.pnumeric(PageSize))
                    {
                        PageSize = "15";
                    }
                    if (!fun.IsNumeric(Watermark_Quality))
                    {
                        Watermark_Quality = "99";
                    }
                    else if (int.Parse(Watermark_Quality) < 50 || int.Parse(Watermark_Quality) > 100)
                    {
                        Watermark_Quality = "99";
                    }

                    // Shows the stored hour through IsZero. The URL defaults to the address the
                    // admin is using when none is stored.
                    AutoTimePlay = fun.IsZero(fun.getapp("AutoTimePlay"));
                    string httpdomainstr = Management.GetDirectory();
                    AutoTimePlayUrl = fun.getapp("AutoTimePlayUrl");
                    if (AutoTimePlayUrl.Length == 0)
                    {
                        AutoTimePlayUrl = Server.UrlDecode(Fetch.CurrentUrl_Http);
                        string[] urls = AutoTimePlayUrl.Split('/');
                        if (httpdomainstr.Equals("/"))
                        {
                            AutoTimePlayUrl = "http://" + urls[2] + "/";
                        }
                        else
                        {
                            AutoTimePlayUrl = "http://" + urls[2] + "/" + urls[3] + "/";
                        }
                    }
                    // The protection flag is read from web.config itself. It becomes "1" when the
                    // ImgProtectHadler handler entry is found, and otherwise keeps its "0"
                    // default.
                    Config _Config = new Config(RealDirectory + "web.config");
                    if (_Config.GetValue("//configuration//system.web//httpHandlers", "add", "type", "HttpHandler.ImgProtectHadler", "path"))
                    {
                        ImgProtectHadler = "1";
                    }
                    _Config = null;
                    // Each true GetValue is followed by reading Message, which holds the value
                    // found. A missing or non-numeric RunCount is shown as "5".
                    _Config = new Config(RealDirectory + "bin/CmsHtmlCmd.exe.config");
                    if (_Config.GetValue("RunCount"))
                    {
                        VelbeVioRunCount = _Config.Message;
                    }
                    if (!fun.pnumeric(VelbeVioRunCount))
                    {
                        VelbeVioRunCount = "5";
                    }
                    _Config = null;
                    //检查 伪静态管理是否安装
                    CreateSiteBo = false;
                    Web.BLL.Admin.Plus.Management _ManBll = new Web.BLL.Admin.Plus.Management();
                    Web.Model.Admin.Plus.Management _ManModel = new Web.Model.Admin.Plus.Management();
                    _ManModel.PlusID = "ReWriter";
                    CreateSiteMapStr = "&nbsp;<font color=red>需要安装插件\"伪静态管理\"</font>";
                    if (_ManBll.isexist(ref _ManModel))
                    {
                        _ManModel = _ManBll.View(_ManModel.ID);
                        if (double.Parse(_ManModel.Version) > 1)
                        {
                            CreateSiteBo = true;
                        }
                        else
                        {
                            CreateSiteMapStr = "&nbsp;<font color=red>请升级插件\"伪静态管理\"。</font>";
                        }
                    }
                    //检查是否可以自动开启伪静态
                    if (CreateSiteBo && Base.IIS.getiisinfo.GetIISVersion() < 7)
                    {
                        CreateSiteMapStr = "&nbsp;<font color=red>[请配置\"域名管理\"中的\"配置权限\"功能。]</font>";
                        Web.UI.Admin.WebIIS.Setup doma = new Web.UI.Admin.WebIIS.Setup();
                        Web.Model.Admin.WebIIS.Setup DMM = doma.view();
                        if (DMM.IsCreate.Equals("1"))
                        {
                            Base.IIS.imp _BaseImp = new Base.IIS.imp(DMM.UserName, DMM.UserPassWord, DMM.DoMain);
                            if (_BaseImp.beginIMP())
                            {
                                CreateSiteMapStr = "&nbsp;<font color=red>[系统可以自动建立伪静态支持]</font>";
                                _BaseImp.endIMP();
                            }
                        }
                    }
                    //取得编辑器里的文字设置
                    editorfont = Base.IO.File.ReadFile(RealManagementDirectory + "CkEditor/config.js");
                    editorfont = Regxp.RegExpValue(editorfont, "config.font_names = '", "", "';");

                    // Loading also has a side effect: for a numeric DefaultPageType, such as "2",
                    // Template/System/Page/2.yq is copied to bin/DefaultPage.xml. From there it is
                    // copied into each domain's path returned by DoMain.ViewDataTable.
                    if (fun.pnumeric(DefaultPageType))
                    {
                        Base.IO.File.CopyFile(RealDirectory + "Template/System/Page/" + DefaultPageType + ".yq", RealDirectory + "bin/DefaultPage.xml");
                        List<Web.Model.Admin.WebIIS.DoMain> DomainList = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                        foreach (Web.Model.Admin.WebIIS.DoMain _Model in DomainList)
                        {
                            Base.IO.File.CopyFile(RealDirectory + "bin/DefaultPage.xml", RealDirectory + _Model.Path.TrimEnd('/') + "/");
                        }
                    }
                    #region 读取FCKEditor 其他配置
                    // These upload, error-page and editor size settings exist only in web.config,
                    // so they are read from appSettings rather than the record.
                    AppErrorLog = fun.getapp("AppErrorLog");
                    upFileCreatePath = fun.getapp("FCKeditor:FolderPattern");
                    upFileCreateFileName = fun.getapp("FCKeditor:FilePattern");
                    UploadFileType = fun.getapp("UploadFileType");
                    DhtmlNoFileUrl = fun.getapp("DhtmlNoFileUrl");
                    DhtmlErrorFileUrl = fun.getapp("DhtmlErrorFileUrl");
                    CkeditorPicSize = fun.getapp("CkeditorPicSize");
                    CkeditorFileSize = fun.getapp("CkeditorFileSize");
                    CkeditorFlashSize = fun.getapp("CkeditorFlashSize");
                    if (UploadFileType.Length == 0)
                    {
                        UploadFileType = "input";
                    }
                    #endregion
                    #region 视频转化
                    // Each media value is read only when GetValue finds it. Missing keys leave the
                    // field initializers, such as FlvNum "1" and DeleSourceFile "0", in the form.
                    if (Web.UI.Admin.System.SiteInfo.Is2Flv(RealDirectory))
                    {
                        IsMediaToFlv = true;
                        if (Web.UI.Admin.System.SiteInfo.Is2FlvConfig(RealDirectory))
                        {
                            Config xml3 = new Config(RealDirectory + "Bin/Web.Media2Flv.exe.config");
                            if (xml3.GetValue("MediaToFlv"))
                            {
                                MediaToFlv = fun.IsZero(xml3.Message);//读取
                            }
                            if (xml3.GetValue("FlvNum"))
                            {
                                FlvNum = fun.IsZero(xml3.Message);//设置最大的并行使用，开启数目
                            }
                            if (xml3.GetValue("DeleSourceFile"))
                            {
                                DeleSourceFile = fun.IsZero(xml3.Message);
                            }

                            if (xml3.GetValue("widthSize"))
                            {
                                widthSize = fun.IsZero(xml3.Message);//读取
                            }
                            if (xml3.GetValue("heightSize"))
                            {
                                heightSize = fun.IsZero(xml3.Message);
                            }
                            if (xml3.GetValue("FlvTime"))
                            {
                                FlvTime = xml3.Message;
                            }
                            if (xml3.GetValue("CatchFlvImgSize"))
                            {
                                CatchFlvImgSize = xml3.Message;
                            }
                            if (xml3.GetValue("LogoUrl"))
                            {
                                LogoUrl = xml3.Message;
                            }
                            xml3 = null;
                        }
                    }
                    #endregion
                }
            }
        }
    }
}

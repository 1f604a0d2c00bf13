<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.SiteInfo.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="System/SiteInfo/Modi.aspx?action=save">
<p><input type="submit" value="保存" /> <input type="button" value="编辑前台JS" onclick="CreateWindow('System/SiteInfo/Modi_Js.aspx','前台JS','System/SiteInfo/Modi_Js.aspx?action=save',700,400)" /> <input type="button" value="清除缓存" onclick="AjaxFun('System/SiteInfo/Modi_Clear.aspx','','正在清除缓存...')" /> <input type="button" value="桌面快捷方式" onclick="DownFile('System/SiteInfo/Link.aspx')" /></p>
<p><label>AppErrorLog <input type="text" name="AppErrorLog" value="<%: AppErrorLog %>" /></label></p>
<p><label>AutoTimePlay <input type="text" name="AutoTimePlay" value="<%: AutoTimePlay %>" /></label></p>
<p><label>AutoTimePlayUrl <input type="text" name="AutoTimePlayUrl" value="<%: AutoTimePlayUrl %>" /></label></p>
<p><label>CatchFlvImgSize <input type="text" name="CatchFlvImgSize" value="<%: CatchFlvImgSize %>" /></label></p>
<p><label>CkeditorFileSize <input type="text" name="CkeditorFileSize" value="<%: CkeditorFileSize %>" /></label></p>
<p><label>CkeditorFlashSize <input type="text" name="CkeditorFlashSize" value="<%: CkeditorFlashSize %>" /></label></p>
<p><label>CkeditorPicSize <input type="text" name="CkeditorPicSize" value="<%: CkeditorPicSize %>" /></label></p>
<p><label>DefaultPageType <input type="text" name="DefaultPageType" value="<%: DefaultPageType %>" /></label></p>
<p><label>DeleSourceFile <input type="text" name="DeleSourceFile" value="<%: DeleSourceFile %>" /></label></p>
<p><label>DhtmlCacheTime <input type="text" name="DhtmlCacheTime" value="<%: DhtmlCacheTime %>" /></label></p>
<p><label>DhtmlErrorFileUrl <input type="text" name="DhtmlErrorFileUrl" value="<%: DhtmlErrorFileUrl %>" /></label></p>
<p><label>DhtmlNoFileUrl <input type="text" name="DhtmlNoFileUrl" value="<%: DhtmlNoFileUrl %>" /></label></p>
<p>EditorStyle <% if (EditorStyle.Length > 0) { %><%= EditorStyle %><% } else { %><input type="text" name="EditorStyle" value="<%: new Web.UI.Admin.System.SiteInfo().GetInfo().EditorStyle %>" /><% } %></p>
<p><label>FlvNum <input type="text" name="FlvNum" value="<%: FlvNum %>" /></label></p>
<p><label>FlvTime <input type="text" name="FlvTime" value="<%: FlvTime %>" /></label></p>
<p><label>GifOpen <input type="text" name="GifOpen" value="<%: GifOpen %>" /></label></p>
<p><label>ImgProtectHadler <input type="text" name="ImgProtectHadler" value="<%: ImgProtectHadler %>" /></label></p>
<p><label>IsAutoCreate <input type="text" name="IsAutoCreate" value="<%: IsAutoCreate %>" /></label></p>
<p><label>IsConsole <input type="text" name="IsConsole" value="<%: IsConsole %>" /></label></p>
<p><label>IsOpenWord <input type="text" name="IsOpenWord" value="<%: IsOpenWord %>" /></label></p>
<p><label>IsZipHtml <input type="text" name="IsZipHtml" value="<%: IsZipHtml %>" /></label></p>
<p><label>LogoUrl <input type="text" name="LogoUrl" value="<%: LogoUrl %>" /></label></p>
<p><label>MediaToFlv <input type="text" name="MediaToFlv" value="<%: MediaToFlv %>" /></label></p>
<input type="hidden" name="OldImgProtectHadler" value="<%: ImgProtectHadler %>" />
<input type="hidden" name="OldVelbeVioRunCount" value="<%: VelbeVioRunCount %>" />
<input type="hidden" name="Old_UploadFileType" value="<%: UploadFileType %>" />
<p><label>PageSize <input type="text" name="PageSize" value="<%: PageSize %>" /></label></p>
<p><label>UploadFileType <input type="text" name="UploadFileType" value="<%: UploadFileType %>" /></label></p>
<p><label>VelbeVioRunCount <input type="text" name="VelbeVioRunCount" value="<%: VelbeVioRunCount %>" /></label></p>
<p><label>Watermark_Quality <input type="text" name="Watermark_Quality" value="<%: Watermark_Quality %>" /></label></p>
<p><label>Watermark_websiteurl <input type="text" name="Watermark_websiteurl" value="<%: Watermark_websiteurl %>" /></label></p>
<p><label>adminLoginErrorTimes <input type="text" name="adminLoginErrorTimes" value="<%: adminLoginErrorTimes %>" /></label></p>
<p><label>allowAdminIP <input type="text" name="allowAdminIP" value="<%: allowAdminIP %>" /></label></p>
<p><label>badWords <textarea name="badWords" rows="3" cols="60"><%: badWords %></textarea></label></p>
<p><label>cacheName <input type="text" name="cacheName" value="<%: cacheName %>" /></label></p>
<p><label>copyRight <textarea name="copyRight" rows="3" cols="60"><%: _copyRight %></textarea></label></p>
<p><label>cutPicPath <input type="text" name="cutPicPath" value="<%: cutPicPath %>" /></label></p>
<p><label>editorfont <input type="text" name="editorfont" value="<%: editorfont %>" /></label></p>
<p><label>emailCnName <input type="text" name="emailCnName" value="<%: emailCnName %>" /></label></p>
<p><label>emailFrom <input type="text" name="emailFrom" value="<%: emailFrom %>" /></label></p>
<p><label>emailName <input type="text" name="emailName" value="<%: emailName %>" /></label></p>
<p><label>emailPass <input type="text" name="emailPass" value="<%: emailPass %>" /></label></p>
<p><label>emailSmtp <input type="text" name="emailSmtp" value="<%: emailSmtp %>" /></label></p>
<p><label>heightSize <input type="text" name="heightSize" value="<%: heightSize %>" /></label></p>
<p><label>htmlExt <input type="text" name="htmlExt" value="<%: htmlExt %>" /></label></p>
<p><label>icpRecordNumber <input type="text" name="icpRecordNumber" value="<%: icpRecordNumber %>" /></label></p>
<p><label>isCreateHtml <input type="text" name="isCreateHtml" value="<%: isCreateHtml %>" /></label></p>
<p><label>isOpenSecondDomain <input type="text" name="isOpenSecondDomain" value="<%: isOpenSecondDomain %>" /></label></p>
<p><label>jsDomainUrl <input type="text" name="jsDomainUrl" value="<%: jsDomainUrl %>" /></label></p>
<p><label>modelDomainUrl <input type="text" name="modelDomainUrl" value="<%: modelDomainUrl %>" /></label></p>
<p><label>picDomainUrl <input type="text" name="picDomainUrl" value="<%: picDomainUrl %>" /></label></p>
<p><label>upFileCreateFileName <input type="text" name="upFileCreateFileName" value="<%: upFileCreateFileName %>" /></label></p>
<p><label>upFileCreatePath <input type="text" name="upFileCreatePath" value="<%: upFileCreatePath %>" /></label></p>
<p><label>upFileExt <input type="text" name="upFileExt" value="<%: upFileExt %>" /></label></p>
<p><label>upFilePath <input type="text" name="upFilePath" value="<%: upFilePath %>" /></label></p>
<p><label>upFileSize <input type="text" name="upFileSize" value="<%: upFileSize %>" /></label></p>
<p><label>waterMark <input type="text" name="waterMark" value="<%: waterMark %>" /></label></p>
<p><label>waterMark_Pic <input type="text" name="waterMark_Pic" value="<%: waterMark_Pic %>" /></label></p>
<p><label>waterMark_Pic_1 <input type="text" name="waterMark_Pic_1" value="<%: waterMark_Pic_1 %>" /></label></p>
<p><label>waterMark_WH <input type="text" name="waterMark_WH" value="<%: waterMark_WH %>" /></label></p>
<p><label>waterMark_Word <input type="text" name="waterMark_Word" value="<%: waterMark_Word %>" /></label></p>
<p><label>webDescription <textarea name="webDescription" rows="3" cols="60"><%: webDescription %></textarea></label></p>
<p><label>webKeywords <input type="text" name="webKeywords" value="<%: webKeywords %>" /></label></p>
<p><label>webName <input type="text" name="webName" value="<%: webName %>" /></label></p>
<p><label>webTitle <input type="text" name="webTitle" value="<%: webTitle %>" /></label></p>
<p><label>webUrl <input type="text" name="webUrl" value="<%: webUrl %>" /></label></p>
<p><label>widthSize <input type="text" name="widthSize" value="<%: widthSize %>" /></label></p>
<div id="v_CreateSiteBo"><%= CreateSiteBo %></div>
<div id="v_GlobalIsExist"><%= GlobalIsExist %></div>
<div id="v_IsMediaToFlv"><%= IsMediaToFlv %></div>
<div id="v_CreateSiteMapStr"><%= CreateSiteMapStr %></div>
<p><input type="submit" value="保存" /></p>
</form>
</body></html>

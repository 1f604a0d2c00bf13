<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Add_MainSite" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>添加主站点</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>绑定域名 <input type="text" name="domainname" value="" /></label></p>
<p><label>网站目录 <input type="text" name="Path" value="/" /></label></p>
<fieldset><legend>FTP 同步（不填则不同步）</legend>
<p><label>FTP 地址 <input type="text" name="FtpIP" value="" /></label> <label>端口 <input type="text" name="FtpPort" size="5" value="21" /></label></p>
<p><label>用户名 <input type="text" name="FtpUName" value="" /></label> <label>密码 <input type="password" name="FtpUPass" value="" /></label></p>
<p><label>FTP 目录 <input type="text" name="FtpPath" value="" /></label> 模式：<label><input type="radio" name="FtpPassive" value="0" checked="checked" /> 被动</label> <label><input type="radio" name="FtpPassive" value="1" /> 主动</label></p>
<p><label><input type="checkbox" name="DelSourceFile" value="1" /> 上传后删除本地文件</label></p>
</fieldset>
</form>
</body></html>

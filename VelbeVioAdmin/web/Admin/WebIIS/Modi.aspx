<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.WebIIS.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改站点</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<p><label>网站名称 <input type="text" name="webname" value="<%: WebName %>" /></label></p>
<p><label>绑定域名 <input type="text" name="domainname" value="<%: DoMainName %>" /></label></p>
<fieldset><legend>FTP 同步（不填则不同步）</legend>
<p><label>FTP 地址 <input type="text" name="FtpIP" value="<%: FtpIP %>" /></label> <label>端口 <input type="text" name="FtpPort" size="5" value="<%: FtpPort %>" /></label></p>
<p><label>用户名 <input type="text" name="FtpUName" value="<%: FtpUName %>" /></label> <label>密码 <input type="password" name="FtpUPass" value="<%: FtpUPass %>" /></label></p>
<p><label>FTP 目录 <input type="text" name="FtpPath" value="<%: FtpPath %>" /></label> 模式：<label><input type="radio" name="FtpPassive" value="0"<%= FtpPassive != "1" ? " checked=\"checked\"" : "" %> /> 被动</label> <label><input type="radio" name="FtpPassive" value="1"<%= FtpPassive == "1" ? " checked=\"checked\"" : "" %> /> 主动</label></p>
<p><label><input type="checkbox" name="DelSourceFile" value="1"<%= DelSourceFile == "1" ? " checked=\"checked\"" : "" %> /> 上传后删除本地文件</label></p>
</fieldset>
</form>
</body></html>

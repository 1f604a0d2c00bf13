<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Setup" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>会员设置</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="UserSetup" method="post" action="">
<table class="table StyleView" width="100%">
<tr><th align="right">开放注册</th><td><label><input type="checkbox" name="IsReg" value="1"<%= Model.IsReg.Equals("1") ? " checked=\"checked\"" : "" %> /> 开放</label></td></tr>
<tr><th align="right">停止注册提示</th><td><textarea name="StopReg" rows="2" cols="70"><%: Model.StopReg %></textarea></td></tr>
<tr><th align="right">注册提示信息</th><td><textarea name="RegMessage" rows="3" cols="70"><%: Model.RegMessage %></textarea></td></tr>
<tr><th align="right">邮件激活</th><td><label><input type="checkbox" name="IsEmail" value="1"<%= Model.IsEmail.Equals("1") ? " checked=\"checked\"" : "" %> /> 注册后须经邮件激活</label></td></tr>
<tr><th align="right">激活链接有效</th><td><input type="text" name="EmailTime" value="<%: Model.EmailTime %>" size="5" /> 小时</td></tr>
<tr><th align="right">激活邮件内容</th><td><textarea name="EmailContent" rows="5" cols="70"><%: Model.EmailContent %></textarea><br />[#UserName#] 用户名，[#Time#] 有效期，[#LinkUrl#] 激活地址</td></tr>
<tr><th align="right">找回密码邮件内容</th><td><textarea name="PassContent" rows="5" cols="70"><%: Model.PassContent %></textarea><br />[#UserName#] 用户名，[#LinkUrl#] 重设密码地址</td></tr>
<tr><th align="right">同一IP注册间隔</th><td><input type="text" name="IpTime" value="<%: Model.IpTime %>" size="5" /> 分钟（0 不限）</td></tr>
<tr><th align="right">登录验证码</th><td><label><input type="checkbox" name="IsOpenLoginCode" value="1"<%= Model.IsOpenLoginCode.Equals("1") ? " checked=\"checked\"" : "" %> /> 开启</label></td></tr>
<tr><th align="right">会员类型</th><td><label><input type="checkbox" name="IsUserType" value="1"<%= Model.IsUserType.Equals("1") ? " checked=\"checked\"" : "" %> /> 登录须有会员类型</label></td></tr>
</table>
<p><input type="button" value="保存" onclick="AjaxFun('User/Setup.aspx?action=save', '#UserSetup', ' ');" /></p>
</form>
</body></html>

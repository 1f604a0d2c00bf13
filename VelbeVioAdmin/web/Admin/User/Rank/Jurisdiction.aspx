<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Rank.Jurisdiction" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>等级权限</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="RankJurisdiction" method="post" action="">
<p><b><%: Rank.rankName %></b></p>
<%= WebLogin.UI.RankJurisdiction.View(Rank.id) %>
<p><input type="button" value="保存" onclick="AjaxFun('User/Rank/Jurisdiction.aspx?action=save&id=<%: Rank.id %>', '#RankJurisdiction', ' ');" /></p>
</form>
</body></html>

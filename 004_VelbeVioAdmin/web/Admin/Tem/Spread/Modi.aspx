<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Spread.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CssContent <input type="text" name="CssContent" value="<%: CssContent %>" /></label></p>
<p><label>CssName <input type="text" name="CssName" value="<%: CssName %>" /></label></p>
<p><label>MoId <input type="text" name="MoId" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_Yhtml"><%= Yhtml %></div>
<div id="v_bid"><%= bid %></div>
<div id="v_listid"><%= listid %></div>
<div id="v_styleid"><%= styleid %></div>
<div id="v_mdbid"><%= mdbid %></div>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi_Relation" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Relation</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>MdbID <input type="text" name="MdbID" value="" /></label></p>
<p><label>RelationIsJoin <input type="text" name="RelationIsJoin" value="" /></label></p>
<p><label>RelationWordId <input type="text" name="RelationWordId" value="" /></label></p>
<p><label>WordId <input type="text" name="WordId" value="" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<div id="v_WordList"><%= WordList %></div>
</form>
</body></html>

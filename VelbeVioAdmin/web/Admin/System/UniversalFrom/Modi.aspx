<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.UniversalFrom.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>CheckCode <input type="text" name="CheckCode" value="<%: CheckCode %>" /></label></p>
<p><label>Code_Error <input type="text" name="Code_Error" value="<%: Code_Error %>" /></label></p>
<p><label>Code_ReLoad <input type="text" name="Code_ReLoad" value="<%: Code_ReLoad %>" /></label></p>
<p><label>Code_Title <input type="text" name="Code_Title" value="<%: Code_Title %>" /></label></p>

<p><label>Ip_Error <input type="text" name="Ip_Error" value="<%: Ip_Error %>" /></label></p>
<p><label>Mess <input type="text" name="Mess" value="<%: Mess %>" /></label></p>
<p><label>Mess_Can <input type="text" name="Mess_Can" value="<%: Mess_Can %>" /></label></p>
<p><label>Mess_OK <input type="text" name="Mess_OK" value="<%: Mess_OK %>" /></label></p>
<p><label>Mess_OKIng <input type="text" name="Mess_OKIng" value="<%: Mess_OKIng %>" /></label></p>
<p><label>OkUrl <input type="text" name="OkUrl" value="<%: OkUrl %>" /></label></p>
<p><label>description <input type="text" name="description" value="<%: description %>" /></label></p>
<p><label>email <input type="text" name="email" value="<%: email %>" /></label></p>
<p><label>filename <input type="text" name="filename" value="<%: filename %>" /></label></p>
<p><label>ip <input type="text" name="ip" value="<%: ip %>" /></label></p>
<p><label>memuid <input type="text" name="memuid" value="" /></label></p>
<p><label>modelName <input type="text" name="modelName" value="<%: modelName %>" /></label></p>
<div id="v_modelID"><%= modelID %></div>
<div id="v_tableName"><%= tableName %></div>
</form>
</body></html>

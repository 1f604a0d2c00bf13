<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Content.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>导出设置</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>导出到模型 <select name="modelid" onchange="AcquisitionExportFields(this,<%= Base.Fun.Fetch.getpost("id") %>)"><option value="">请选择模型</option><%= Web.UI.Admin.Content.Model.GetModelOptions(modelid) %></select></label></p>
<div id="AcquisitionExportFields"></div>
</form>
<script type="text/javascript">AcquisitionExportFields($("select[name=modelid]")[0],<%= Base.Fun.Fetch.getpost("id") %>);</script>
</body></html>

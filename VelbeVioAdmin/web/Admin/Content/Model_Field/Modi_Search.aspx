<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Modi_Search" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>搜索字段</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>选中的字段可在内容列表中搜索（按住 Ctrl 多选）：</p>
<select name="ObjSelect" multiple="multiple" size="14" style="width:100%"><optgroup label="搜索字段" id="SearchOn"><%= str %></optgroup><optgroup label="其它字段"><%= strn %></optgroup></select>
</form>
<script type="text/javascript">$('#SearchOn option').prop('selected', true);</script>
</body></html>

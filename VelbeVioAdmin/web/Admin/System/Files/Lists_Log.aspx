<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Files.Lists_Log" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>引用日志</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<table class="treeTable" width="100%">
<tr><th>内容</th><th>栏目/专题</th><th>内容表</th><th>ID</th></tr>
<% var logs = new Web.BLL.Admin.Arti_Related_File_Log().ReadFieldList(id);
   foreach (var l in logs) {
     string type = l.TableName.EndsWith("_Special") ? "1" : "0";
     string modelID = Web.UI.Admin.Content.Model.GetModelTableModelOnTableName(type == "1" ? l.TableName.Substring(0, l.TableName.Length - 8) : l.TableName).ModelID;
     string title = string.IsNullOrEmpty(modelID) ? l.TableName + " " + l.ArtiID : Web.UI.Admin.Arti.ArtiCreateUrl(modelID, l.TableName, type, l.ArtiID).Title; %>
<tr><td><a href="/TemResolve/ViewContent.aspx?ID=<%: l.ArtiID %>&amp;ClassID=<%: l.ClassID %>&amp;Type=<%: type %>&amp;ModelID=<%: modelID %>" target="_blank"><%: title.Length > 0 ? title : "(已删除)" %></a></td>
<td><%: type == "1" ? Web.UI.Admin.Special.GetSpecialBannerNoa(l.ClassID) : Web.UI.Admin.Category.GetClassBanner(l.ClassID) %></td><td><%: l.TableName %></td><td><%: l.ArtiID %></td></tr>
<% } if (logs.Count == 0) { %><tr><td colspan="4">没有内容引用此文件。</td></tr><% } %>
</table>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Modi" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Text.RegularExpressions" %>
<% Func<string, string> part = p => string.Concat(Regex.Matches(AcqModel.Content ?? "", p).Cast<Match>().Select(m => m.Value)); %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>Title <input type="text" name="Title" value="<%: AcqModel.Title %>" /></label></p>
<p><label>Url <input type="text" name="Url" value="<%: AcqModel.Url %>" /></label></p>
<p><label>DoMainCode <input type="text" name="DoMainCode" value="<%: AcqModel.DoMainCode %>" /></label></p>
<p><label>IsDirectLink <input type="text" name="IsDirectLink" value="<%: AcqModel.IsDirectLink %>" /></label></p>
<p><label>LinkUrl <input type="text" name="LinkUrl" value="<%: AcqModel.LinkUrl %>" /></label></p>
<p><label>OrderBy <input type="text" name="OrderBy" value="<%: AcqModel.OrderBy %>" /></label></p>
<p><label>Acquisition_List <textarea name="Acquisition_List" rows="5" cols="40"><%: part(@"<list[\s>][\s\S]*?</list>") %></textarea></label></p>
<p><label>Acquisition_Page <textarea name="Acquisition_Page" rows="5" cols="40"><%: part(@"<page\b[^>]*?(/>|>[\s\S]*?</page>)") %></textarea></label></p>
<p><label>Acquisition_Content <textarea name="Acquisition_Content" rows="5" cols="40"><%: part(@"<content[\s>][\s\S]*?</content>") %></textarea></label></p>
<p><label>Acquisition_ContentPage <textarea name="Acquisition_ContentPage" rows="5" cols="40"><%: part(@"<contentpage[\s>][\s\S]*?</contentpage>") %></textarea></label></p>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.WebFile.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>自动备份网站文件</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>自动备份的目录和文件：</p>
<ul style="list-style:none;padding:0;overflow:hidden"><%= DirList %></ul>
<p style="clear:both">执行时间：每 <input type="text" id="AutoTime_day" size="3" value="1" onchange="AutoTimeDay('AutoTime')" /> 天的 <input type="text" id="AutoTime_time" size="6" value="03:00" onchange="AutoTimeDay('AutoTime')" />（时:分）</p>
<p><label>计划（XML） <textarea id="AutoTime" name="AutoTime" rows="2" cols="70"><%: timecontent %></textarea></label></p>
<p><label>保留天数 <input type="text" name="delday" size="4" value="<%: del %>" /></label></p>
</form>
<script type="text/javascript">AutoTimeDay('AutoTime', true);</script>
</body></html>

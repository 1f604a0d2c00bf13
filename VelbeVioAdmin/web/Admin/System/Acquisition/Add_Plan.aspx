<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Sys.Acquisition.Add_Plan" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>采集计划</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p>执行时间：每 <input type="text" id="AutoTime_day" size="3" value="1" onchange="AutoTimeDay('AutoTime')" /> 天的 <input type="text" id="AutoTime_time" size="6" value="03:00" onchange="AutoTimeDay('AutoTime')" />（时:分）</p>
<p><label>计划（XML） <textarea id="AutoTime" name="AutoTime" rows="2" cols="70"><%: timecontent %></textarea></label></p>
<p>采集后：<label><input type="checkbox" name="export" value="1"<%= Export == "1" ? " checked=\"checked\"" : "" %> /> 按导出设置导出到内容</label></p>
<p><label>内容采集方式 <input type="text" name="pageType" value="<%: pageType %>" /></label></p>
</form>
<script type="text/javascript">AutoTimeDay('AutoTime', true);</script>
</body></html>

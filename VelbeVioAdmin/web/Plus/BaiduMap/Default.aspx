<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.BaiduMap.Default" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title><%: saddr %></title></head>
<body>
<div id="BaiduMap" style="width:<%: width %>px;height:<%: height %>px;" data-ll="<%: ll %>" data-zoom="<%: zoom %>"><%: saddr %></div>
</body></html>

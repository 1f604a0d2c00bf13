<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.UserMess" %>
<span><%= userName %>（<%= groupName %>）</span> <%= createCate %> <a href="#" id="HouTaiRunDiv" onclick="CreateWindow('AdminFun/HouTaiRun.aspx','后台任务');return false;"<%= DisplayRun %>>后台任务</a>

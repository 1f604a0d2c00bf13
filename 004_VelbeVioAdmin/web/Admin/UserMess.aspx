<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.UserMess" %>
<div id="v_userName"><%= userName %></div>
<div id="v_groupName"><%= groupName %></div>
<div id="v_createCate"><%= createCate %></div>
<div id="v_DisplayRun"><%= DisplayRun %></div>

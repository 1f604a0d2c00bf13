<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Lists_Tree" %>
<div id="v_ClassId"><%= ClassId %></div>
<div id="v_AllClassid"><%= AllClassid %></div>
<div id="v_ModeiId"><%= ModeiId %></div>

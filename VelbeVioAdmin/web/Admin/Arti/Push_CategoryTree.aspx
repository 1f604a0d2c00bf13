<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Push_CategoryTree" %>
<div id="v_ClassId"><%= ClassId %></div>
<div id="v_AllClassid"><%= AllClassid %></div>
<div id="v_ModelId"><%= ModelId %></div>

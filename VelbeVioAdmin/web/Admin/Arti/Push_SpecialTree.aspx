<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Arti.Push_SpecialTree" %>
<div id="v_SpecialId"><%= SpecialId %></div>
<div id="v_Classid"><%= Classid %></div>
<div id="v_ModelId"><%= ModelId %></div>
<div id="v_Type"><%= Type %></div>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Banner" %>
<%= str %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Add_Scheme" %>

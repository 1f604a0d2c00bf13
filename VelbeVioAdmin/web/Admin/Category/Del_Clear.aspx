<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Del_Clear" %>

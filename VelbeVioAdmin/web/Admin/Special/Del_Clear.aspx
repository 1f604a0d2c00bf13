<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Del_Clear" %>

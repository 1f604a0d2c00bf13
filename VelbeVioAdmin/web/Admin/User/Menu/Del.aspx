<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Menu.Del" %>

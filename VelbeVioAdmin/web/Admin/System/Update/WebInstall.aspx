<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.Install.UpdatePage.WebInstall" %>

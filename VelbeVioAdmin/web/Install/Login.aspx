<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Login" %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.UserAdmin.Three.Operate" %>

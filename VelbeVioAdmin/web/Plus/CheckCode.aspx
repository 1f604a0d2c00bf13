<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.CheckCode" %>

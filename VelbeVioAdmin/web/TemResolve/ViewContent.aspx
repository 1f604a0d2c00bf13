<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.TemResolve.ViewContent" %>

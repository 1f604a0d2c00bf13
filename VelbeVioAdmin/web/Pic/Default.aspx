<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Pic.Default" %>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.DefaultReWriter.DefaultReWriter" %>

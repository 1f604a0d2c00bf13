<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Plus.ContentKeywords.Default" %>

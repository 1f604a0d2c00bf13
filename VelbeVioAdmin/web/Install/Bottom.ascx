<%@ Control Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Install.Bottom" %>
<hr /><p>VelbeVio CMS 安装向导</p>

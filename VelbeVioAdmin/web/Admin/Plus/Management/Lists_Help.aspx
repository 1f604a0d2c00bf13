<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Plus.Management.Lists_Help" %>
<pre style="white-space:pre-wrap"><%: content %></pre>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Three.QQ" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>QQ登录</title></head>
<body>
<% if (Tried) { %><p>QQ登录失败。<a href="../login.aspx">返回登录</a></p><% } else { %>
<script type="text/javascript">if (location.hash.length > 1) location.replace('QQ.aspx?' + location.hash.substring(1)); else document.write('<p>QQ登录失败。<a href="../login.aspx">返回登录</a></p>');</script>
<% } %>
</body></html>

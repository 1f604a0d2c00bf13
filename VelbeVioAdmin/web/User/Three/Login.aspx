<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Three.Login" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>第三方登录</title></head>
<body><p>该登录方式未开启。<a href="../login.aspx">返回登录</a></p></body></html>

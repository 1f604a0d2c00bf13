<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Three.Sina" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>新浪微博登录</title></head>
<body><p>新浪微博登录失败。<a href="../login.aspx">返回登录</a></p></body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.User.Default" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>会员中心</title></head>
<body>
<p><b><%: LoginModel.UserName %></b>（<%: LoginModel.UserRank.rankName %>） <a href="login.aspx?action=out">退出</a></p>
<ul id="oneMenu"><%= OneMenu %></ul>
<div id="twoMenu"><%= TwoMenu %></div>
<iframe name="mainframe" style="width:100%;height:400px;border:0"></iframe>
<script type="text/javascript">
function ShowMenu(id) { var g = document.querySelectorAll('.menu-group'); for (var i = 0; i < g.length; i++) g[i].style.display = (g[i].id == 'menugroup_' + id || (!id && i == 0)) ? '' : 'none'; }
document.getElementById('oneMenu').onclick = function (e) { var id = e.target.getAttribute('data_id'); if (id) { e.preventDefault(); ShowMenu(id); } };
ShowMenu('');
</script>
</body></html>

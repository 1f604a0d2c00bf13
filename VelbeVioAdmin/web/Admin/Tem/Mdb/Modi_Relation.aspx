<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Mdb.Modi_Relation" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi_Relation</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<input type="hidden" name="id" value="<%: id %>" />
<div id="RelationList"><%= WordList %></div>
<fieldset><legend>添加关联</legend>
<label>字段 <select id="RelWord"></select></label>
<label>关联库 <select id="RelMdb" onchange="$('#RelWord2').load('Tem/Mdb/Modi_LoadWord.aspx',{id:this.value})"><option value="">请选择</option><%= new Web.UI.Admin.Tem.Mdb().ViewOptionOnSqlLink(id) %></select></label>
<label>关联字段 <select id="RelWord2"></select></label>
<label>方式 <select id="RelJoin"><option value="0">Left</option><option value="1">Inner</option></select></label>
<input type="button" value="加入" onclick="var w=$('#RelWord option:selected'),m=$('#RelMdb option:selected'),r=$('#RelWord2 option:selected'),j=$('#RelJoin option:selected');if(!w.val()||!m.val()||!r.val())return;$('#RelationList').append($('<div/>').append($('<input type=button value=删除 />').on('click',function(){$(this).parent().remove();}),' 字段：'+w.text()+' 关联库：'+m.text()+' 关联字段：'+r.text()+' 关联方式：'+j.text(),$('<input type=hidden name=WordId />').val(w.val().split('|||')[0]),$('<input type=hidden name=MdbID />').val(m.val()),$('<input type=hidden name=RelationWordId />').val(r.val().split('|||')[0]),$('<input type=hidden name=RelationIsJoin />').val(j.val())));" />
</fieldset>
<script type="text/javascript">$('#RelWord').load('Tem/Mdb/Modi_LoadWord.aspx',{id:'<%= id %>'});</script>
</form>
</body></html>

<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Tem.Class.Operate_Import" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Operate_Import</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>模板包（zip） <input type="text" name="TemFile" id="TemFile" size="40" value="<%: TemFile %>" /></label> <input type="button" value="上传" onclick="UploadFile('TemFile','zip')" /></p>
<p><label>导入到目录（Template/下） <input type="text" name="DirName" value="<%: DirName %>" /></label></p>
<p><input type="button" value="检查模板包" onclick="AjaxFun('Tem/Class/Operate_Import.aspx','action=two&amp;'+ReadInputValue('form1'),' ',function(t){$('#ImportCheck').html($('<div/>').html(t).find('#ImportCheck').html());})" /> 检查后按“保存”导入。</p>
<div id="ImportCheck"><%= ReturnStr %></div>
</form>
</body></html>

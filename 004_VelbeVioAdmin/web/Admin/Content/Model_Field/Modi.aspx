<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Content.Model_Field.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>ID <input type="text" name="ID" value="" /></label></p>
<p><label>IsSys <input type="text" name="IsSys" value="<%: IsSys %>" /></label></p>
<p><label>description <input type="text" name="description" value="<%: description %>" /></label></p>
<p><label>fieldName <input type="text" name="fieldName" value="<%: fieldName %>" /></label></p>
<p><label>fieldName_old <input type="text" name="fieldName_old" value="<%: fieldName_old %>" /></label></p>
<p><label>fieldType <input type="text" name="fieldType" value="<%: fieldType %>" /></label></p>
<p><label>fieldType_Old <input type="text" name="fieldType_Old" value="" /></label></p>
<p><label>longRange_1 <input type="text" name="longRange_1" value="" /></label></p>
<p><label>longRange_2 <input type="text" name="longRange_2" value="" /></label></p>
<input type="hidden" name="modelID" value="<%: modelID %>" />
<p><label>parameters <input type="text" name="parameters" value="<%: parameters %>" /></label></p>
<p><label>regular <input type="text" name="regular" value="<%: regular %>" /></label></p>
<p><label>regularTips <input type="text" name="regularTips" value="<%: regularTips %>" /></label></p>
<p><label>tips <input type="text" name="tips" value="<%: tips %>" /></label></p>
<div id="v_LikeSearch1"><%= LikeSearch1 %></div>
<div id="v_LikeSearch2"><%= LikeSearch2 %></div>
<div id="v_ModelName"><%= ModelName %></div>
<div id="v_FieldCall"><%= FieldCall %></div>
<div id="v_PicFormat"><%= PicFormat %></div>
<div id="v_VidelFieldList"><%= VidelFieldList %></div>
<div id="v_novalue"><%= novalue %></div>
<div id="v_fieldID"><%= fieldID %></div>
<div id="v_longRange"><%= longRange %></div>
<div id="v_regularuser"><%= regularuser %></div>
<div id="v_isBaseInfo"><%= isBaseInfo %></div>
<div id="v_isSearchCondition"><%= isSearchCondition %></div>
<div id="v_IsAuto"><%= IsAuto %></div>
<div id="v_CustomList"><%= CustomList %></div>
</form>
</body></html>

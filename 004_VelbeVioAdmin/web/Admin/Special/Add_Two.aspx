<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Add_Two" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add_Two</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="" enctype="multipart/form-data">
<p><label>ClassCompetence <input type="text" name="ClassCompetence" value="" /></label></p>
<p><label>ClassName <input type="text" name="ClassName" value="" /></label></p>
<p><label>ClassPic <input type="file" name="ClassPic" /></label></p>
<p><label>ClassUrl <input type="text" name="ClassUrl" value="" /></label></p>
<p><label>Content <textarea name="Content<%: Type %>" rows="6" cols="60"></textarea></label></p>
<p><label>Content_Tem_Classid <input type="text" name="Content_Tem_Classid" value="<%: Content_Tem_Classid %>" /></label></p>
<p><label>Content_Tem_Listid <input type="text" name="Content_Tem_Listid" value="<%: Content_Tem_Listid %>" /></label></p>
<p><label>Content_Url <input type="text" name="Content_Url" value="<%: Content_Url %>" /></label></p>
<p><label>FieldID <input type="text" name="FieldID" value="" /></label></p>
<p><label>ImgListInput <input type="text" name="ImgListInput" value="" /></label></p>
<p><label>Index_Tem_Classid <input type="text" name="Index_Tem_Classid" value="" /></label></p>
<p><label>Index_Tem_Listid <input type="text" name="Index_Tem_Listid" value="" /></label></p>
<p><label>IsNavi <input type="text" name="IsNavi" value="" /></label></p>
<p><label>IsPrivileges <input type="text" name="IsPrivileges" value="<%: IsPrivileges %>" /></label></p>
<p><label>ListUrl <input type="text" name="ListUrl" value="" /></label></p>
<p><label>List_Tem_Classid <input type="text" name="List_Tem_Classid" value="" /></label></p>
<p><label>List_Tem_Listid <input type="text" name="List_Tem_Listid" value="" /></label></p>
<input type="hidden" name="Modelid" value="<%: Modelid %>" />
<p><label>PageDescription <input type="text" name="PageDescription" value="<%: PageDescription %>" /></label></p>
<p><label>PageKeyWord <input type="text" name="PageKeyWord" value="<%: PageKeyWord %>" /></label></p>
<p><label>PageTitle <input type="text" name="PageTitle" value="" /></label></p>
<p><label>PicUrl <input type="file" name="PicUrl" /></label></p>
<p><label>Property_Bold <input type="text" name="Property_Bold" value="" /></label></p>
<p><label>Property_Color <input type="text" name="Property_Color" value="" /></label></p>
<p><label>SchemeClassID <input type="text" name="SchemeClassID" value="<%: SchemeClassID %>" /></label></p>
<p><label>SpecialId <input type="text" name="SpecialId" value="" /></label></p>
<p><label>Summary <textarea name="Summary<%: Type %>" rows="3" cols="60"></textarea></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>WinHeight <input type="text" name="WinHeight" value="" /></label></p>
<p><label>WinMove <input type="text" name="WinMove" value="" /></label></p>
<p><label>WinWidth <input type="text" name="WinWidth" value="" /></label></p>
<p><label>WorkFlowID <input type="text" name="WorkFlowID" value="<%: WorkFlowID %>" /></label></p>
<p><label>child <input type="text" name="child" value="" /></label></p>
<p><label>domainid <input type="text" name="domainid" value="<%: domainid %>" /></label></p>
<input type="hidden" name="parentid" value="<%: ParentId %>" />
<div id="v_Class_Model"><%= Class_Model %></div>
<div id="v_domainstring"><%= domainstring %></div>
<div id="v_IsCreateString"><%= IsCreateString %></div>
<div id="v_IsCreateHtml"><%= IsCreateHtml %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_IsOpenWord"><%= IsOpenWord %></div>
<div id="v_CreateFileExt"><%= CreateFileExt %></div>
<div id="v_IsOpreate"><%= IsOpreate %></div>
<div id="v_is1"><%= is1 %></div>
<div id="v_is2"><%= is2 %></div>
<div id="v_is3"><%= is3 %></div>
<div id="v_is4"><%= is4 %></div>
<div id="v_is5"><%= is5 %></div>
<div id="v_is6"><%= is6 %></div>
<div id="v_is7"><%= is7 %></div>
<div id="v_is8"><%= is8 %></div>
<div id="v_Category_Field_1"><%= Category_Field_1 %></div>
<div id="v_Category_Field_2"><%= Category_Field_2 %></div>
<div id="v_Category_Field_3"><%= Category_Field_3 %></div>
<div id="v_Category_Field_4"><%= Category_Field_4 %></div>
<div id="v_Category_Field_5"><%= Category_Field_5 %></div>
<div id="v_Category_Field_6"><%= Category_Field_6 %></div>
<div id="v_Category_Field_7"><%= Category_Field_7 %></div>
<div id="v_Category_FieldName_1"><%= Category_FieldName_1 %></div>
<div id="v_Category_FieldName_2"><%= Category_FieldName_2 %></div>
<div id="v_Category_FieldName_3"><%= Category_FieldName_3 %></div>
<div id="v_Category_FieldName_4"><%= Category_FieldName_4 %></div>
<div id="v_Category_FieldName_5"><%= Category_FieldName_5 %></div>
<div id="v_Category_FieldName_6"><%= Category_FieldName_6 %></div>
<div id="v_Category_FieldName_7"><%= Category_FieldName_7 %></div>
<div id="v_Category_Field_11"><%= Category_Field_11 %></div>
<div id="v_Category_Field_12"><%= Category_Field_12 %></div>
<div id="v_Category_FieldName_11"><%= Category_FieldName_11 %></div>
<div id="v_Category_FieldName_12"><%= Category_FieldName_12 %></div>
<div id="v_Category_Field_21"><%= Category_Field_21 %></div>
<div id="v_Category_Field_22"><%= Category_Field_22 %></div>
<div id="v_Category_Field_23"><%= Category_Field_23 %></div>
<div id="v_Category_FieldName_21"><%= Category_FieldName_21 %></div>
<div id="v_Category_FieldName_22"><%= Category_FieldName_22 %></div>
<div id="v_Category_FieldName_23"><%= Category_FieldName_23 %></div>
<div id="v_Category_Field_31"><%= Category_Field_31 %></div>
<div id="v_Category_Field_32"><%= Category_Field_32 %></div>
<div id="v_Category_Field_33"><%= Category_Field_33 %></div>
<div id="v_Category_Field_34"><%= Category_Field_34 %></div>
<div id="v_Category_Field_35"><%= Category_Field_35 %></div>
<div id="v_Category_Field_36"><%= Category_Field_36 %></div>
<div id="v_Category_Field_37"><%= Category_Field_37 %></div>
<div id="v_Category_FieldName_31"><%= Category_FieldName_31 %></div>
<div id="v_Category_FieldName_32"><%= Category_FieldName_32 %></div>
<div id="v_Category_FieldName_33"><%= Category_FieldName_33 %></div>
<div id="v_Category_FieldName_34"><%= Category_FieldName_34 %></div>
<div id="v_Category_FieldName_35"><%= Category_FieldName_35 %></div>
<div id="v_Category_FieldName_36"><%= Category_FieldName_36 %></div>
<div id="v_Category_FieldName_37"><%= Category_FieldName_37 %></div>
</form>
</body></html>

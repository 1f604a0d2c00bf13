<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Category.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="" enctype="multipart/form-data">
<p><label>ClassCompetence <input type="text" name="ClassCompetence" value="" /></label></p>
<input type="hidden" name="ClassId" value="<%: ClassId %>" />
<p><label>ClassName <input type="text" name="ClassName" value="<%: classname %>" /></label></p>
<p><label>ClassPic <input type="file" name="ClassPic" /></label></p>
<p><label>ClassUrl <input type="text" name="ClassUrl" value="<%: classurl %>" /></label></p>
<p><label>Content <textarea name="Content<%: Type %>" rows="6" cols="60"><%: content %></textarea></label></p>
<p><label>Content_Tem_Classid <input type="text" name="Content_Tem_Classid" value="" /></label></p>
<p><label>Content_Tem_Listid <input type="text" name="Content_Tem_Listid" value="" /></label></p>
<p><label>Content_Url <input type="text" name="Content_Url" value="<%: content_url %>" /></label></p>
<p><label>FieldID <input type="text" name="FieldID" value="" /></label></p>
<p><label>ImgListInput <input type="text" name="ImgListInput" value="" /></label></p>
<p><label>Index_Tem_Classid <input type="text" name="Index_Tem_Classid" value="" /></label></p>
<p><label>Index_Tem_Listid <input type="text" name="Index_Tem_Listid" value="" /></label></p>
<p><label>IsNavi <input type="text" name="IsNavi" value="<%: isnavi %>" /></label></p>
<p><label>IsPrivileges <input type="text" name="IsPrivileges" value="<%: IsPrivileges %>" /></label></p>
<p><label>ListUrl <input type="text" name="ListUrl" value="<%: listurl %>" /></label></p>
<p><label>List_Tem_Classid <input type="text" name="List_Tem_Classid" value="" /></label></p>
<p><label>List_Tem_Listid <input type="text" name="List_Tem_Listid" value="" /></label></p>
<p><label>ModiChildModel <input type="text" name="ModiChildModel" value="" /></label></p>
<p><label>ModiContentModel <input type="text" name="ModiContentModel" value="" /></label></p>
<p><label>PageDescription <input type="text" name="PageDescription" value="<%: pagedescription %>" /></label></p>
<p><label>PageKeyWord <input type="text" name="PageKeyWord" value="<%: pagekeyword %>" /></label></p>
<p><label>PageTitle <input type="text" name="PageTitle" value="<%: pagetitle %>" /></label></p>
<p><label>PicUrl <input type="file" name="PicUrl" /></label></p>
<p><label>Property_Bold <input type="text" name="Property_Bold" value="<%: property_bold %>" /></label></p>
<p><label>Property_Color <input type="text" name="Property_Color" value="<%: property_color %>" /></label></p>
<p><label>Summary <textarea name="Summary<%: Type %>" rows="3" cols="60"><%: summary %></textarea></label></p>
<input type="hidden" name="Type" value="<%: Type %>" />
<p><label>WinHeight <input type="text" name="WinHeight" value="<%: WinHeight %>" /></label></p>
<p><label>WinMove <input type="text" name="WinMove" value="<%: WinMove %>" /></label></p>
<p><label>WinWidth <input type="text" name="WinWidth" value="<%: WinWidth %>" /></label></p>
<p><label>WorkFlowID <input type="text" name="WorkFlowID" value="<%: WorkFlowID %>" /></label></p>
<p><label>domainid <input type="text" name="domainid" value="<%: domainid %>" /></label></p>
<div id="v_Modelid"><%= Modelid %></div>
<div id="v_ParentID"><%= ParentID %></div>
<div id="v_property"><%= property %></div>
<div id="v_index_tem"><%= index_tem %></div>
<div id="v_list_tem"><%= list_tem %></div>
<div id="v_content_tem"><%= content_tem %></div>
<div id="v_class_model"><%= class_model %></div>
<div id="v_index_tem_class"><%= index_tem_class %></div>
<div id="v_index_tem_list"><%= index_tem_list %></div>
<div id="v_list_tem_class"><%= list_tem_class %></div>
<div id="v_list_tem_list"><%= list_tem_list %></div>
<div id="v_content_tem_class"><%= content_tem_class %></div>
<div id="v_content_tem_list"><%= content_tem_list %></div>
<div id="v_domainstring"><%= domainstring %></div>
<div id="v_childnum"><%= childnum %></div>
<div id="v_IsCreateHtml"><%= IsCreateHtml %></div>
<div id="v_IsCreateString"><%= IsCreateString %></div>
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
<div id="v_UploadUrl"><%= UploadUrl %></div>
<div id="v_UploadWebUrl"><%= UploadWebUrl %></div>
<div id="v_IsOpenWord"><%= IsOpenWord %></div>
<div id="v_CreateFileExt"><%= CreateFileExt %></div>
</form>
</body></html>

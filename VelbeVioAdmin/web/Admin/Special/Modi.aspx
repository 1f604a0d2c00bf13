<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Special.Modi" %>
<script runat="server">
// 栏目显示设置中的名称，未设置时用默认名称；隐藏的字段/分组只是不显示，值照样提交
string N(string title, string name) { return title.Length > 0 ? title : name; }
string Hide(bool show) { return show ? "" : " style=\"display:none\""; }
</script>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>修改专题</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="Special/Modi.aspx?action=save&amp;SpecialId=<%: SpecialId %>">
<input type="hidden" name="SpecialId" value="<%: SpecialId %>" />
<input type="hidden" name="Type" value="<%: Type %>" />
<input type="hidden" name="ImgListInput" id="ImgListInput" value="" />
<fieldset<%= Hide(is1) %>><legend>基本设置</legend>
<p<%= Hide(Category_Field_1 != "1") %>><label><%: N(Category_FieldName_1, "栏目名称") %> <input type="text" name="ClassName" id="ClassName" value="<%= classname %>" size="40" /></label></p>
<p<%= Hide(Category_Field_4 != "1") %>><%: N(Category_FieldName_4, "栏目属性") %> <label>颜色 <input type="text" name="Property_Color" value="<%: property_color %>" size="10" /></label>
 <label>加粗 <select name="Property_Bold"><option value="">否</option><option value="bold"<%= property_bold == "bold" ? " selected=\"selected\"" : "" %>>是</option></select></label></p>
<p<%= Hide(Category_Field_5 != "1") %>><label><%: N(Category_FieldName_5, "导航显示") %> <select name="IsNavi"><option value="1"<%= isnavi == "1" ? " selected=\"selected\"" : "" %>>是</option><option value="0"<%= isnavi == "1" ? "" : " selected=\"selected\"" %>>否</option></select></label></p>
<% if (Type == "2") { %><p<%= Hide(Category_Field_6 != "1") %>><label><%: N(Category_FieldName_6, "栏目地址") %> <input type="text" name="ClassUrl" id="ClassUrl" value="<%: classurl %>" size="50" /></label></p><% } %>
<p<%= Hide(Category_Field_7 != "1") %>><label><%: N(Category_FieldName_7, "绑定站点") %> <select<%= domainstring %><%= domainstring.Length == 0 ? " disabled=\"disabled\"" : "" %>><option value="0">主站（或上级专题的站点）</option><%= Web.UI.Admin.WebIIS.DoMain.ViewOption(domainid, "1", SpecialId) %></select></label></p>
<div<%= Hide(Category_Field_2 != "1") %>><%: N(Category_FieldName_2, "栏目配图") %> <%= Web.UI.Admin.Category.inputPicUp("PicUrl", "PicUrl", picurl, N(Category_FieldName_2, "栏目配图")) %></div>
<div<%= Hide(Category_Field_3 != "1") %>><%: N(Category_FieldName_3, "栏目图片") %> <%= Web.UI.Admin.Category.inputPicUp("ClassPic", "ClassPic", classpic, N(Category_FieldName_3, "栏目图片")) %></div>
</fieldset>
<fieldset<%= Hide(is2) %>><legend>栏目内容</legend>
<p<%= Hide(Category_Field_11 != "1") %>><label><%: N(Category_FieldName_11, "栏目内容") %><br /><textarea name="Content<%: Type %>" id="Content<%: Type %>" rows="8" cols="80"><%: content %></textarea></label></p>
<p<%= Hide(Category_Field_12 != "1") %>><label><%: N(Category_FieldName_12, "栏目简介") %><br /><textarea name="Summary<%: Type %>" id="Summary<%: Type %>" rows="3" cols="80"><%: summary %></textarea></label></p>
</fieldset>
<fieldset<%= Hide(is3) %>><legend>网页优化</legend>
<p<%= Hide(Category_Field_21 != "1") %>><label><%: N(Category_FieldName_21, "浏览器标题") %> <input type="text" name="PageTitle" value="<%= pagetitle %>" size="60" /></label></p>
<p<%= Hide(Category_Field_22 != "1") %>><label><%: N(Category_FieldName_22, "关键词") %> <input type="text" name="PageKeyWord" value="<%= pagekeyword %>" size="60" /></label></p>
<p<%= Hide(Category_Field_23 != "1") %>><label><%: N(Category_FieldName_23, "页面描述") %><br /><textarea name="PageDescription" rows="3" cols="80"><%= pagedescription %></textarea></label></p>
</fieldset>
<% if (Type != "2") { %>
<fieldset<%= Hide(is4) %>><legend>模板设置</legend>
<p<%= Hide(Category_Field_31 != "1") %>><%: N(Category_FieldName_31, "栏目页模板") %>
 <select name="Index_Tem_Classid" id="Index_Tem_Classid" onchange="LoadChange(this,'Tem/List/Lists_Option.aspx','#Index_Tem_Listid')"><option value="">请选择模板组</option><%= clist.ViewOption(index_tem_class) %></select>
 <select name="Index_Tem_Listid" id="Index_Tem_Listid"><option value="">请选择模板</option><%= list.ViewOption("0", index_tem_class, index_tem_list) %></select></p>
<p<%= Hide(Category_Field_32 != "1") %>><label><%: N(Category_FieldName_32, "栏目页地址") %> <input type="text" name="ClassUrl" id="ClassUrl" value="<%: classurl %>" size="50"<%= IsCreateString %> /></label><% if (IsCreateString.Length > 0) { %><input type="hidden" name="ClassUrl" value="<%: classurl %>" /><% } %> <%: CreateFileExt.Length > 0 ? "（生成 ." + CreateFileExt + " 文件）" : "" %></p>
<p<%= Hide(Category_Field_33 != "1") %>><%: N(Category_FieldName_33, "列表页模板") %>
 <select name="List_Tem_Classid" id="List_Tem_Classid" onchange="LoadChange(this,'Tem/List/Lists_Option.aspx','#List_Tem_Listid')"><option value="">请选择模板组</option><%= clist.ViewOption(list_tem_class) %></select>
 <select name="List_Tem_Listid" id="List_Tem_Listid"><option value="">请选择模板</option><%= list.ViewOption("0", list_tem_class, list_tem_list) %></select></p>
<p<%= Hide(Category_Field_34 != "1") %>><label><%: N(Category_FieldName_34, "列表页地址") %> <input type="text" name="ListUrl" id="ListUrl" value="<%: listurl %>" size="50"<%= IsCreateString %> /></label><% if (IsCreateString.Length > 0) { %><input type="hidden" name="ListUrl" value="<%: listurl %>" /><% } %></p>
<p<%= Hide(Category_Field_35 != "1") %>><%: N(Category_FieldName_35, "内容页模板") %>
 <select name="Content_Tem_Classid" id="Content_Tem_Classid" onchange="LoadChange(this,'Tem/List/Lists_Option.aspx','#Content_Tem_Listid')"><option value="">请选择模板组</option><%= clist.ViewOption(content_tem_class) %></select>
 <select name="Content_Tem_Listid" id="Content_Tem_Listid"><option value="">请选择模板</option><%= list.ViewOption("0", content_tem_class, content_tem_list) %></select></p>
<p<%= Hide(Category_Field_36 != "1") %>><%: N(Category_FieldName_36, "内容页模板应用到") %> <label><input type="checkbox" name="ModiChildModel" value="1" /> 子专题<%: childnum != "0" ? "（" + childnum + " 个）" : "" %></label> <label><input type="checkbox" name="ModiContentModel" value="1" /> 已有内容</label></p>
<p<%= Hide(Category_Field_37 != "1") %>><label><%: N(Category_FieldName_37, "内容页规则") %> <input type="text" name="Content_Url" id="Content_Url" value="<%: content_url %>" size="50"<%= IsCreateString %> /></label><% if (IsCreateString.Length > 0) { %><input type="hidden" name="Content_Url" value="<%: content_url %>" /><% } %></p>
</fieldset>
<fieldset<%= Hide(is5) %>><legend>模型参数</legend>
<p>内容窗口 <label>宽 <input type="text" name="WinWidth" value="<%: WinWidth %>" size="5" /></label> <label>高 <input type="text" name="WinHeight" value="<%: WinHeight %>" size="5" /></label> <label><input type="checkbox" name="WinMove" value="1"<%= WinMove == "1" ? " checked=\"checked\"" : "" %> /> 可移动</label></p>
<%= Web.UI.Admin.Content.Model_Field.GetCheckBox(Modelid, class_model, SpecialId, "1") %>
</fieldset>
<% } %>
<fieldset<%= Hide(is6) %>><legend>权限设置</legend>
<p><label>内容对有栏目权限的管理员公开 <select name="IsPrivileges"><option value="1"<%= IsPrivileges == "1" ? " selected=\"selected\"" : "" %>>是</option><option value="0"<%= IsPrivileges == "1" ? "" : " selected=\"selected\"" %>>否</option></select></label></p>
<p><label>工作流程 <select name="WorkFlowID"><option value="0">不使用</option><%= Web.UI.Admin.System.Workflow.ReadOptionList(WorkFlowID) %></select></label></p>
<%= Web.UI.Admin.Manager.CatagroyPermissions.ViewList(SpecialId, "1") %>
<p><label><input type="checkbox" name="ClassCompetence" value="1" /> 子专题使用同样的权限</label></p>
</fieldset>
<fieldset<%= Hide(is7) %>><legend>扩展属性</legend>
<table><%= Web.UI.Admin.Content.Model_Field.CategorySpecialView(ParentID, SpecialId, "1", IsOperate) %></table>
</fieldset>
<fieldset<%= Hide(is8) %>><legend>自动生成</legend>
<%= Web.UI.Admin.System.AutoTask.CategorySpecialAutoTask(1, SpecialId) %>
<%= Web.UI.Admin.CategorySpecial_AssociateCreate.WriteView(SpecialId, Modelid, "1") %>
</fieldset>
<% if (SuperAdmin) { %>
<fieldset><legend>专题显示设置</legend>
<p>隐藏分组：<label><input type="checkbox" name="View_2" value="1"<%= is2 ? "" : " checked=\"checked\"" %> />栏目内容</label> <label><input type="checkbox" name="View_3" value="1"<%= is3 ? "" : " checked=\"checked\"" %> />网页优化</label> <label><input type="checkbox" name="View_4" value="1"<%= is4 ? "" : " checked=\"checked\"" %> />模板设置</label> <label><input type="checkbox" name="View_5" value="1"<%= is5 ? "" : " checked=\"checked\"" %> />模型参数</label> <label><input type="checkbox" name="View_6" value="1"<%= is6 ? "" : " checked=\"checked\"" %> />权限设置</label> <label><input type="checkbox" name="View_7" value="1"<%= is7 ? "" : " checked=\"checked\"" %> />扩展属性</label> <label><input type="checkbox" name="View_8" value="1"<%= is8 ? "" : " checked=\"checked\"" %> />自动生成</label></p>
<table>
<tr><th>字段</th><th>显示名称</th><th>隐藏</th></tr>
<% foreach (string[] f in new string[][] { new[] { "1", "栏目名称", Category_Field_1, Category_FieldName_1 }, new[] { "2", "栏目配图", Category_Field_2, Category_FieldName_2 }, new[] { "3", "栏目图片", Category_Field_3, Category_FieldName_3 }, new[] { "4", "栏目属性", Category_Field_4, Category_FieldName_4 }, new[] { "5", "导航显示", Category_Field_5, Category_FieldName_5 }, new[] { "6", "栏目地址", Category_Field_6, Category_FieldName_6 }, new[] { "7", "绑定站点", Category_Field_7, Category_FieldName_7 }, new[] { "11", "栏目内容", Category_Field_11, Category_FieldName_11 }, new[] { "12", "栏目简介", Category_Field_12, Category_FieldName_12 }, new[] { "21", "浏览器标题", Category_Field_21, Category_FieldName_21 }, new[] { "22", "关键词", Category_Field_22, Category_FieldName_22 }, new[] { "23", "页面描述", Category_Field_23, Category_FieldName_23 }, new[] { "31", "栏目页模板", Category_Field_31, Category_FieldName_31 }, new[] { "32", "栏目页地址", Category_Field_32, Category_FieldName_32 }, new[] { "33", "列表页模板", Category_Field_33, Category_FieldName_33 }, new[] { "34", "列表页地址", Category_Field_34, Category_FieldName_34 }, new[] { "35", "内容页模板", Category_Field_35, Category_FieldName_35 }, new[] { "36", "内容页模板应用到", Category_Field_36, Category_FieldName_36 }, new[] { "37", "内容页规则", Category_Field_37, Category_FieldName_37 } }) { %>
<tr><td><%: f[1] %></td><td><input type="text" name="Category_FieldName_-<%: f[0] %>" value="<%: f[3] %>" /></td><td><% if (f[0] != "1") { %><input type="checkbox" name="Category_Field_-<%: f[0] %>" value="1"<%= f[2] == "1" ? " checked=\"checked\"" : "" %> /><% } %></td></tr>
<% } %>
</table>
<table><%= Web.UI.Admin.Content.Model_Field.WebSiteField(SpecialId, "1") %></table>
<%= Web.UI.Admin.CategorySpecial_ViewScheme.ReadData("1", SpecialId, ParentID) %>
</fieldset>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
</body></html>

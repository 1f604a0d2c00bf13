<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Page.Modi" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Modi</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AllPage <input type="text" name="AllPage" value="<%: AllPage %>" /></label></p>
<p><label>PEnd <input type="text" name="PEnd" value="<%: PEnd %>" /></label></p>
<p><label>PEndType <input type="text" name="PEndType" value="<%: PEndType %>" /></label></p>
<p><label>PEndWz <input type="text" name="PEndWz" value="<%: PEndWz %>" /></label></p>
<p><label>PEnd_0 <input type="text" name="PEnd_0" value="<%: PEnd_0 %>" /></label></p>
<p><label>PEnd_0Name <input type="text" name="PEnd_0Name" value="<%: PEnd_0Name %>" /></label></p>
<p><label>PEnd_1 <input type="text" name="PEnd_1" value="<%: PEnd_1 %>" /></label></p>
<p><label>PEnd_1Name <input type="text" name="PEnd_1Name" value="<%: PEnd_1Name %>" /></label></p>
<p><label>PEnd_View <input type="text" name="PEnd_View" value="<%: PEnd_View %>" /></label></p>
<p><label>PIndex <input type="text" name="PIndex" value="<%: PIndex %>" /></label></p>
<p><label>PIndexEnd <input type="text" name="PIndexEnd" value="<%: PIndexEnd %>" /></label></p>
<p><label>PIndexEndName <input type="text" name="PIndexEndName" value="<%: PIndexEndName %>" /></label></p>
<p><label>PIndexType <input type="text" name="PIndexType" value="<%: PIndexType %>" /></label></p>
<p><label>PIndexWz <input type="text" name="PIndexWz" value="<%: PIndexWz %>" /></label></p>
<p><label>PIndex_0 <input type="text" name="PIndex_0" value="<%: PIndex_0 %>" /></label></p>
<p><label>PIndex_0Name <input type="text" name="PIndex_0Name" value="<%: PIndex_0Name %>" /></label></p>
<p><label>PIndex_1 <input type="text" name="PIndex_1" value="<%: PIndex_1 %>" /></label></p>
<p><label>PIndex_1Name <input type="text" name="PIndex_1Name" value="<%: PIndex_1Name %>" /></label></p>
<p><label>PIndex_View <input type="text" name="PIndex_View" value="<%: PIndex_View %>" /></label></p>
<p><label>PTotal <input type="text" name="PTotal" value="<%: PTotal %>" /></label></p>
<p><label>PTotal_0 <input type="text" name="PTotal_0" value="<%: PTotal_0 %>" /></label></p>
<p><label>PTotal_0Name <input type="text" name="PTotal_0Name" value="<%: PTotal_0Name %>" /></label></p>
<p><label>PTotal_1 <input type="text" name="PTotal_1" value="<%: PTotal_1 %>" /></label></p>
<p><label>PTotal_1Name <input type="text" name="PTotal_1Name" value="<%: PTotal_1Name %>" /></label></p>
<p><label>Pcurrent <input type="text" name="Pcurrent" value="<%: Pcurrent %>" /></label></p>
<p><label>Pcurrent_0 <input type="text" name="Pcurrent_0" value="<%: Pcurrent_0 %>" /></label></p>
<p><label>Pcurrent_0Name <input type="text" name="Pcurrent_0Name" value="<%: Pcurrent_0Name %>" /></label></p>
<p><label>Pcurrent_1 <input type="text" name="Pcurrent_1" value="<%: Pcurrent_1 %>" /></label></p>
<p><label>Pcurrent_1Name <input type="text" name="Pcurrent_1Name" value="<%: Pcurrent_1Name %>" /></label></p>
<p><label>Pform <input type="text" name="Pform" value="<%: Pform %>" /></label></p>
<p><label>PformWz <input type="text" name="PformWz" value="<%: PformWz %>" /></label></p>
<p><label>Pform_0 <input type="text" name="Pform_0" value="<%: Pform_0 %>" /></label></p>
<p><label>Pform_0Name <input type="text" name="Pform_0Name" value="<%: Pform_0Name %>" /></label></p>
<p><label>Pform_1 <input type="text" name="Pform_1" value="<%: Pform_1 %>" /></label></p>
<p><label>Pform_1Name <input type="text" name="Pform_1Name" value="<%: Pform_1Name %>" /></label></p>
<p><label>Pform_2 <input type="text" name="Pform_2" value="<%: Pform_2 %>" /></label></p>
<p><label>Pgo <input type="text" name="Pgo" value="<%: Pgo %>" /></label></p>
<p><label>PgoMess <input type="text" name="PgoMess" value="<%: PgoMess %>" /></label></p>
<p><label>PinfoPage <input type="text" name="PinfoPage" value="<%: PinfoPage %>" /></label></p>
<p><label>PinfoPageWz <input type="text" name="PinfoPageWz" value="<%: PinfoPageWz %>" /></label></p>
<p><label>PinfoRecord <input type="text" name="PinfoRecord" value="<%: PinfoRecord %>" /></label></p>
<p><label>PinfoRecordWz <input type="text" name="PinfoRecordWz" value="<%: PinfoRecordWz %>" /></label></p>
<p><label>Ppage <input type="text" name="Ppage" value="<%: Ppage %>" /></label></p>
<p><label>Ppage_0 <input type="text" name="Ppage_0" value="<%: Ppage_0 %>" /></label></p>
<p><label>Ppage_0Name <input type="text" name="Ppage_0Name" value="<%: Ppage_0Name %>" /></label></p>
<p><label>Ppage_1 <input type="text" name="Ppage_1" value="<%: Ppage_1 %>" /></label></p>
<p><label>Ppage_1Name <input type="text" name="Ppage_1Name" value="<%: Ppage_1Name %>" /></label></p>
<p><label>Ppagelist <input type="text" name="Ppagelist" value="<%: Ppagelist %>" /></label></p>
<p><label>PpagelistType <input type="text" name="PpagelistType" value="<%: PpagelistType %>" /></label></p>
<p><label>PpagelistWz <input type="text" name="PpagelistWz" value="<%: PpagelistWz %>" /></label></p>
<p><label>Precord <input type="text" name="Precord" value="<%: Precord %>" /></label></p>
<p><label>Precord_0 <input type="text" name="Precord_0" value="<%: Precord_0 %>" /></label></p>
<p><label>Precord_0Name <input type="text" name="Precord_0Name" value="<%: Precord_0Name %>" /></label></p>
<p><label>Precord_1 <input type="text" name="Precord_1" value="<%: Precord_1 %>" /></label></p>
<p><label>Precord_1Name <input type="text" name="Precord_1Name" value="<%: Precord_1Name %>" /></label></p>
<p><label>Precord_2 <input type="text" name="Precord_2" value="<%: Precord_2 %>" /></label></p>
<p><label>Precord_2Name <input type="text" name="Precord_2Name" value="<%: Precord_2Name %>" /></label></p>
<p><label>Pstate_0 <input type="text" name="Pstate_0" value="<%: Pstate_0 %>" /></label></p>
<p><label>Pstate_0Name <input type="text" name="Pstate_0Name" value="<%: Pstate_0Name %>" /></label></p>
<p><label>Pstate_1 <input type="text" name="Pstate_1" value="<%: Pstate_1 %>" /></label></p>
<p><label>Pstate_1Name <input type="text" name="Pstate_1Name" value="<%: Pstate_1Name %>" /></label></p>
<input type="hidden" name="id" value="<%: id %>" />
<p><label>oldpagecss <input type="text" name="oldpagecss" value="" /></label></p>
<p><label>pagecss <input type="text" name="pagecss" value="<%: pagecss %>" /></label></p>
<p><label>title <input type="text" name="title" value="<%: title %>" /></label></p>
<div id="v_content"><%= content %></div>
<div id="v_WebTemPath"><%= WebTemPath %></div>
<div id="v_TemPath"><%= TemPath %></div>
</form>
</body></html>

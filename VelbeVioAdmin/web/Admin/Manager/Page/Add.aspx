<%@ Page Language="C#" AutoEventWireup="true" Inherits="VelbeVio.Admin.Manager.Page.Add" %>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><title>Add</title><script src="/Admin/js/jquery.min.js"></script><script src="/Admin/js/admin.js"></script></head>
<body>
<form id="form1" method="post" action="">
<p><label>AllPage <input type="text" name="AllPage" value="" /></label></p>
<p><label>PEnd <input type="text" name="PEnd" value="" /></label></p>
<p><label>PEndType <input type="text" name="PEndType" value="" /></label></p>
<p><label>PEndWz <input type="text" name="PEndWz" value="" /></label></p>
<p><label>PEnd_0 <input type="text" name="PEnd_0" value="" /></label></p>
<p><label>PEnd_0Name <input type="text" name="PEnd_0Name" value="" /></label></p>
<p><label>PEnd_1 <input type="text" name="PEnd_1" value="" /></label></p>
<p><label>PEnd_1Name <input type="text" name="PEnd_1Name" value="" /></label></p>
<p><label>PEnd_View <input type="text" name="PEnd_View" value="" /></label></p>
<p><label>PIndex <input type="text" name="PIndex" value="" /></label></p>
<p><label>PIndexEnd <input type="text" name="PIndexEnd" value="" /></label></p>
<p><label>PIndexEndName <input type="text" name="PIndexEndName" value="" /></label></p>
<p><label>PIndexType <input type="text" name="PIndexType" value="" /></label></p>
<p><label>PIndexWz <input type="text" name="PIndexWz" value="" /></label></p>
<p><label>PIndex_0 <input type="text" name="PIndex_0" value="" /></label></p>
<p><label>PIndex_0Name <input type="text" name="PIndex_0Name" value="" /></label></p>
<p><label>PIndex_1 <input type="text" name="PIndex_1" value="" /></label></p>
<p><label>PIndex_1Name <input type="text" name="PIndex_1Name" value="" /></label></p>
<p><label>PIndex_View <input type="text" name="PIndex_View" value="" /></label></p>
<p><label>PTotal <input type="text" name="PTotal" value="" /></label></p>
<p><label>PTotal_0 <input type="text" name="PTotal_0" value="" /></label></p>
<p><label>PTotal_0Name <input type="text" name="PTotal_0Name" value="" /></label></p>
<p><label>PTotal_1 <input type="text" name="PTotal_1" value="" /></label></p>
<p><label>PTotal_1Name <input type="text" name="PTotal_1Name" value="" /></label></p>
<p><label>Pcurrent <input type="text" name="Pcurrent" value="" /></label></p>
<p><label>Pcurrent_0 <input type="text" name="Pcurrent_0" value="" /></label></p>
<p><label>Pcurrent_0Name <input type="text" name="Pcurrent_0Name" value="" /></label></p>
<p><label>Pcurrent_1 <input type="text" name="Pcurrent_1" value="" /></label></p>
<p><label>Pcurrent_1Name <input type="text" name="Pcurrent_1Name" value="" /></label></p>
<p><label>Pform <input type="text" name="Pform" value="" /></label></p>
<p><label>PformWz <input type="text" name="PformWz" value="" /></label></p>
<p><label>Pform_0 <input type="text" name="Pform_0" value="" /></label></p>
<p><label>Pform_0Name <input type="text" name="Pform_0Name" value="" /></label></p>
<p><label>Pform_1 <input type="text" name="Pform_1" value="" /></label></p>
<p><label>Pform_1Name <input type="text" name="Pform_1Name" value="" /></label></p>
<p><label>Pform_2 <input type="text" name="Pform_2" value="" /></label></p>
<p><label>Pgo <input type="text" name="Pgo" value="" /></label></p>
<p><label>PgoMess <input type="text" name="PgoMess" value="" /></label></p>
<p><label>PinfoPage <input type="text" name="PinfoPage" value="" /></label></p>
<p><label>PinfoPageWz <input type="text" name="PinfoPageWz" value="" /></label></p>
<p><label>PinfoRecord <input type="text" name="PinfoRecord" value="" /></label></p>
<p><label>PinfoRecordWz <input type="text" name="PinfoRecordWz" value="" /></label></p>
<p><label>Ppage <input type="text" name="Ppage" value="" /></label></p>
<p><label>Ppage_0 <input type="text" name="Ppage_0" value="" /></label></p>
<p><label>Ppage_0Name <input type="text" name="Ppage_0Name" value="" /></label></p>
<p><label>Ppage_1 <input type="text" name="Ppage_1" value="" /></label></p>
<p><label>Ppage_1Name <input type="text" name="Ppage_1Name" value="" /></label></p>
<p><label>Ppagelist <input type="text" name="Ppagelist" value="" /></label></p>
<p><label>PpagelistType <input type="text" name="PpagelistType" value="" /></label></p>
<p><label>PpagelistWz <input type="text" name="PpagelistWz" value="" /></label></p>
<p><label>Precord <input type="text" name="Precord" value="" /></label></p>
<p><label>Precord_0 <input type="text" name="Precord_0" value="" /></label></p>
<p><label>Precord_0Name <input type="text" name="Precord_0Name" value="" /></label></p>
<p><label>Precord_1 <input type="text" name="Precord_1" value="" /></label></p>
<p><label>Precord_1Name <input type="text" name="Precord_1Name" value="" /></label></p>
<p><label>Precord_2 <input type="text" name="Precord_2" value="" /></label></p>
<p><label>Precord_2Name <input type="text" name="Precord_2Name" value="" /></label></p>
<p><label>Pstate_0 <input type="text" name="Pstate_0" value="" /></label></p>
<p><label>Pstate_0Name <input type="text" name="Pstate_0Name" value="" /></label></p>
<p><label>Pstate_1 <input type="text" name="Pstate_1" value="" /></label></p>
<p><label>Pstate_1Name <input type="text" name="Pstate_1Name" value="" /></label></p>
<p><label>pagecss <input type="text" name="pagecss" value="" /></label></p>
<p><label>title <input type="text" name="title" value="" /></label></p>
<div id="v_TemPath"><%= TemPath %></div>
<div id="v_WebTemPath"><%= WebTemPath %></div>
</form>
</body></html>

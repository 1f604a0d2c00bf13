#!/bin/bash
# Requests every page of the site (the per-page table of the jobs inventory) with GET and prints the
# ones that answer with a server error (HTTP 500, or an error page: YSOD, compilation or parser error).
# A refusal such as ['-1'] (not logged in) or an empty answer is fine. Install/Login.aspx is left out:
# a GET there finishes the installation (writes Install/lock.config and web.config).
# Usage: tests/site_check.sh [base URL, default http://127.0.0.1:8080]; exits 1 when a page fails.
BASE=${1:-http://127.0.0.1:8080}; BASE=${BASE%/}
fail=0; n=0
while read -r dir pages; do
  for p in $pages; do
    u="$BASE/${dir%:}/$p.aspx"; n=$((n+1))
    code=$(curl -s -o /tmp/site_check.$$ -w '%{http_code}' --max-time 120 "$u")
    if [ "$code" = 500 ] || grep -qE "Server Error in|Compilation Error|Parser Error|Exception Details" /tmp/site_check.$$; then
      fail=$((fail+1)); echo "FAIL $code $u: $(sed 's/<[^>]*>//g' /tmp/site_check.$$ | grep -oE '[A-Za-z.]+Exception|CS[0-9]{4}:.*|Parser Error.*' | head -1)"
    fi
  done
done <<'URLS'
Admin/AdminFun/File: Modi
Admin/AdminFun: CreateHtml FromSubmitLanguage GetUploadProgressInfo HouTaiRun Lists_Comm ReadFieldMessage ReadFileUrl Read_Mdb WordToHtml UpFile intelligent
Admin/Arti: Add Add_KeyWords Add_One Audit_Property Del Lists Lists_AuditWorkFlow Lists_FileList Lists_GetUrl Lists_IsExist Lists_Search Modi Modi_AddUser Modi_Move Operate Operate_Property Operate_Visible Order Push_CateTree Push_CategoryTree Push_SpeTree Push_SpecialTree Recycle Restore
Admin/ArtiInfo: Add Del Lists Lists_View Modi Operate Order
Admin/ArtiList: Add_KeyWords Del Lists Lists_AuditWorkFlow Lists_Search Lists_View Modi_Move Operate_Property Push_CateTree Push_SpeTree Recycle Restore
Admin: Banner UserMess ValidateCode
Admin/Category: Add Add_Fast Add_FastScheme Add_Scheme Add_Two Del Del_Clear Lists Lists_Advanced Lists_Category Lists_Tree Modi Modi_Merge Modi_Type Operate Operate_Create Operate_Move Order
Admin/CkFinder: ckfinder
Admin/Content/Model: Add Add_Import Del Lists Lists_Export Modi Modi_System
Admin/Content/Model_Field: Add Add_Where Del Lists Lists_User Modi Modi_Search Operate Operate_FullText
Admin/Content/Model_Layout: Add Del Lists Modi
Admin/Content/Model_Sort: Add Del
Admin/Manager/Page: Add Del Lists Modi
Admin/Manager/Roles: Del Lists Operate
Admin/Manager/Users: Add Lists Lists_Excel Lists_Per Modi Operate
Admin/Plus/Management: Add Del Lists Lists_Down Lists_Help Lists_Insert Lists_InsertReady Lists_Read Lists_Upgrade Modi
Admin/Special: Add Add_Scheme Add_Two Del Del_Clear Lists Lists_Category Lists_Tree Modi Modi_Merge Modi_Move Operate Order
Admin/System/Acquisition: Add Add_Import Add_Plan Del Lists Lists_Crawl Lists_DownFile Lists_Export Lists_View Modi
Admin/System/Acquisition/Content: Add Add_Export Del Lists Modi
Admin/System/Acquisition/KeyWords: Add Add_WWW Del Lists Modi
Admin/System/ContentKeywords: Add Del Lists Modi Operate Order
Admin/System/Custom: Add Del Lists Modi Operate
Admin/System/Custom/Item: Add Add_all Del Lists Lists_Export Lists_Import Modi Order
Admin/System/DataBase: Add Add_DataBase Del Del_DataBase Lists Lists_Log Modi Modi_AutoTask Modi_DataBase Modi_Restore Operate
Admin/System/Files: Del Lists Lists_Log Lists_Size Modi
Admin/System/SiteInfo: Link Lists Modi Modi_Clear Modi_Js
Admin/System/Task: Lists
Admin/System/UniversalFrom: Add Del Lists Modi
Admin/System/UniversalFrom/Field: Add_Where Operate_FullText
Admin/System/UniversalFrom/FormControl: Add Del IsAudit Lists Lists_Export Lists_Search Lists_View Modi Operate
Admin/System/UniversalFrom/Layout: Lists_Field Lists_Search Lists_WebView
Admin/System/Update: Update Version WebInstall
Admin/System/WebFile: Add Del Lists Modi Modi_Reduction Operate
Admin/System/WorkFlow: Add Del Lists Modi Operate
Admin/Tem/Class: Add Add_Css Del Del_Css Lists Lists_Css Modi Modi_Css Operate Operate_Css Operate_Down Operate_Export Operate_Import
Admin/Tem/Label: Lists_Load Lists_View
Admin/Tem/List: Add Add_Other Del Lists Lists_Css Lists_Option Lists_SpreadCss Lists_View Modi Modi_Cancel Modi_CreateCss Modi_Css Modi_File Modi_Module_Css Modi_Setup Modi_Spread Modi_SpreadCss Modi_SqlTime Modi_shape Modiy_Html Modiy_Module Operate Operate_Export
Admin/Tem/Mdb: Add Add_System Del Lists Modi Modi_LoadWord Modi_Relation Modi_Word Modiy_Word Operate
Admin/Tem/Spread: Add Del List_View Lists Lists_Name Lists_Option Lists_Tem Modi
Admin/Tem/StyleModule: Add Add_Down Add_Lists Del Lists Lists_Help Lists_Label Lists_Log Lists_Name Lists_Option Lists_SysFile Lists_View Lists_ViewOption Modi
Admin/Tem/Tem: Add Del Lists Lists_Code Lists_Log Lists_Nav Lists_Option Lists_System Lists_Tem Lists_View Modi
Admin/WebIIS: Add Add_MainSite Add_Setup Del Lists Modi Modi_MainSite Operate Operate_Detection
Admin/WebIIS/FtpLog: Add Add_All Del Lists Lists_View
Install: Default Setup1 Setup2 Setup3 Setup_End Setup_Restore
Pic: Default
Plus/BaiduMap: Default
Plus: CheckCode
Plus/ContentKeywords: Default
Plus/DefaultReWriter: DefaultReWriter
Plus/FieldMessage: ReadFieldMessage
TemResolve: Default ViewContent
User: Default forget login register
User/Three: Login QQ Sina
Admin/User/Menu: Add Del Lists Modi
Admin/User/Rank: Jurisdiction
Admin/User: Setup
Admin/User/Three: Lists Modi Operate
Admin: Default Left Login
URLS
rm -f /tmp/site_check.$$
echo "$n pages, $fail failed"
[ $fail = 0 ]

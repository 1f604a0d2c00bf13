/*
 * 后台编辑器（CKEditor 4，npm ckeditor4，start.sh 装到 /Admin/CkEditor/）的设置。
 * 网站设置页（System/SiteInfo/Modi.aspx）读写下面 font_names、flv_path 两行，保持 config.xxx = '…'; 的写法。
 */
CKEDITOR.editorConfig = function (config) {
	config.language = 'zh-cn';
	config.font_names = '宋体/SimSun;黑体/SimHei;楷体/KaiTi;微软雅黑/Microsoft YaHei;Arial/Arial, Helvetica, sans-serif;Times New Roman/Times New Roman, Times, serif;Verdana/Verdana, Geneva, sans-serif';
	config.flv_path = '/js/flvplay/';
	config.format_tags = 'p;h1;h2;h3;pre';
};

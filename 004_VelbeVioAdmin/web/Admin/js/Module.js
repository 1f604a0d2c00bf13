/*
 * 模板页面（SQL 时间、可视化编辑）里加载的脚本：页面本身不带 jQuery，只用原生 DOM。
 * ListTimeSqlView(listid, formHtml, sqlHtml)：页面右下角的面板，列出各区块的 SQL 与时间；
 * 有表单项时可改值后重新计算（POST 回 Modi_SqlTime.aspx?listid=）。
 */
function ListTimeSqlView(listid, formHtml, sqlHtml) {
    var d = document, box = d.createElement('div'), bar = d.createElement('div'), body = d.createElement('div');
    box.id = 'ListTimeSqlView';
    box.style.cssText = 'position:fixed;right:8px;bottom:8px;width:520px;max-height:70%;overflow:auto;background:#fff;border:1px solid #888;box-shadow:0 2px 10px #666;font:12px sans-serif;color:#000;text-align:left;z-index:99999';
    bar.style.cssText = 'background:#e6edf5;padding:5px 8px;font-weight:bold;cursor:pointer';
    bar.innerHTML = 'SQL 时间（点此收起/展开）';
    body.style.padding = '6px 8px';
    body.innerHTML = (formHtml ? '<form method="post" action="Modi_SqlTime.aspx?listid=' + listid + '">' + formHtml + '<input type="submit" value="重新计算" /></form>' : '') + sqlHtml;
    bar.onclick = function () { body.style.display = body.style.display === 'none' ? '' : 'none'; };
    box.appendChild(bar);
    box.appendChild(body);
    d.body.appendChild(box);
    var st = d.createElement('style');
    st.appendChild(d.createTextNode('#ListTimeSqlView .red{color:#c00}#ListTimeSqlView .blue{color:#036}#ListTimeSqlView ol{margin:4px 0;padding-left:18px}'));
    d.body.appendChild(st);
}

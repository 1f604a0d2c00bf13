/*
 * 模板页面（SQL 时间、可视化编辑、布局编辑）里加载的脚本：页面本身不带 jQuery。
 * ListTimeSqlView(listid, formHtml, sqlHtml)：页面右下角的面板，列出各区块的 SQL 与时间；
 * 有表单项时可改值后重新计算（POST 回 Modi_SqlTime.aspx?listid=）。
 * 可视化与布局编辑页（有 #ScriptViewJs）先载入 jQuery 与 admin.js（提示框、窗口、回执），再调用：
 * ViewMemberListFun('变量名,…')：列出模板的变量（VarValue.yq）；
 * ContainersReadFun(模板ID)：标出容器（.Container）与其中的区块，区块可修改、添加、插入、移动、移出，“保存模板”写回模板。
 */
(function () {
    var s = document.currentScript, dir = s ? s.src.replace(/[^\/]*$/, '') : '/Admin/js/';
    window.VelbeVioAdminRoot = dir.replace(/js\/$/, '');
    if (!document.getElementById('ScriptViewJs')) return;
    if (!window.jQuery) document.write('<script src="' + dir + 'jquery.min.js"><\/script>');
    if (!window.AdminShell) document.write('<script src="' + dir + 'admin.js"><\/script>');
})();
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

// ViewMemberListFun('a,b,')：模板的变量名，显示在右下角（#ViewQueryDiv）；保存模板时据此去掉原文中的变量定义（服务器从 VarValue.yq 补回）
function ViewMemberListFun(varval) {
    var d = document.getElementById('ViewQueryDiv'), names = [];
    String(varval || '').replace(/[^,]+/g, function (n) { names.push(n); });
    window.VelbeVioVarNames = names;
    if (!d || !names.length) return;
    d.appendChild(document.createTextNode('模板变量：' + names.join('，')));
    d.style.cssText = 'position:fixed;right:8px;bottom:40px;z-index:800;background:#ffd;border:1px solid #cc8;padding:4px 8px;font:12px sans-serif;color:#000';
}

// 原文 text 中名为 tag 的元素（同名标签按层配对），开始标签合 test 的：[{s 开始, is 内容起, ie 内容止, e 结束}]，按位置排
function VelbeVioRanges(text, tag, test) {
    var re = new RegExp('<(/?)' + tag + '\\b[^>]*?(/?)>', 'gi'), m, o, stack = [], out = [];
    while ((m = re.exec(text))) {
        if (m[1]) { o = stack.pop(); if (o && o.on) { o.ie = m.index; o.e = re.lastIndex; out.push(o); } }
        else if (!m[2]) stack.push({ s: m.index, is: re.lastIndex, on: test.test(m[0]) });
        else if (test.test(m[0])) out.push({ s: m.index, is: re.lastIndex, ie: re.lastIndex, e: re.lastIndex });
    }
    return out.sort(function (a, b) { return a.s - b.s; });
}
// 引擎在可视化时给最外层标签的输出加的注释 <!--velbevio:标签-->…<!--/velbevio--> 换回标签
function VelbeVioLabels(html) {
    return html.replace(/<!--velbevio:([^>]*?)-->[\s\S]*?<!--\/velbevio-->/g, function (m, l) { return decodeURIComponent(l); });
}

function ContainersReadFun(listid) {
    var $ = jQuery, ROOT = window.VelbeVioAdminRoot, cur = null, tpl = '<velbevio type="template"></velbevio>', bar;
    $('<style/>').text('.Container{outline:1px dashed #39f;outline-offset:-1px}.Container.vv-on{outline:2px solid #39f}.VelbeVioBlock{cursor:move}' +
        '.VelbeVioBlock:hover{outline:1px dashed #f80}.VelbeVioBlock.vv-on{outline:2px solid #f60}' +
        '#VelbeVioBar{position:fixed;left:0;right:0;bottom:0;z-index:800;background:#f4f6fa;border-top:1px solid #99a;padding:4px 8px;font:12px sans-serif;color:#000;text-align:left}' +
        '#VelbeVioBar input{margin-right:4px}#VelbeVioBar span{margin-left:8px;color:#555}').appendTo('head');
    document.onselectstart = function (e) { return $(e.target).closest('.adm-box').length > 0; };
    $(document).on('click', 'a', function (e) { if (!$(this).closest('.adm-box,#VelbeVioBar').length) e.preventDefault(); });
    function esc(s) { return $('<div/>').text(s).html(); }
    function labelOf(b) { return $(b).data('label'); }
    function idOf(label) { return (/\bid\s*=\s*["']?(\d+)/i.exec(label) || [])[1]; }
    // 区块：注释（标签）与其输出包成一个 .VelbeVioBlock
    function block(label, nodes) {
        return $('<div class="VelbeVioBlock" draggable="true"/>').data('label', label).append(nodes);
    }
    function blockFrom(r, label) {
        var nodes = $.parseHTML(r.Html || '', document, true) || [], c = $.grep(nodes, function (n) { return n.nodeType === 8 && n.data.indexOf('velbevio:') === 0; })[0];
        if (c) label = decodeURIComponent(c.data.slice(9));
        else nodes = [document.createComment('velbevio:' + encodeURIComponent(label))].concat(nodes, [document.createComment('/velbevio')]);
        if (r.Style) $('<style/>').text(r.Style).appendTo('head');
        return block(label, nodes);
    }
    $('.Container').each(function () {
        var n = this.firstChild, next, label, group;
        for (; n; n = next) {
            next = n.nextSibling;
            if (n.nodeType !== 8 || n.data.indexOf('velbevio:') !== 0) continue;
            label = decodeURIComponent(n.data.slice(9));
            if (!/^<velbevio\b[^>]*\btype\s*=\s*["']?template\b/i.test(label)) continue;
            group = [n];
            while (next && !(next.nodeType === 8 && next.data === '/velbevio')) { group.push(next); next = next.nextSibling; }
            if (next) { group.push(next); next = next.nextSibling; }
            block(label, []).insertBefore(n).append(group);
        }
    });
    function select(el) {
        $('.vv-on').removeClass('vv-on');
        cur = el ? $(el).addClass('vv-on') : null;
        bar.find('span').text(!cur ? '点选容器或区块' : cur.is('.VelbeVioBlock') ? '区块 ' + (idOf(labelOf(cur)) || '') : '容器');
    }
    function container() { return cur ? (cur.is('.Container') ? cur : cur.closest('.Container')) : $(); }
    // 区块表单（字段同 Tem/Tem/Modi.aspx 回填的 vmT0…vmT3），save(表单值) 交回
    function form(title, id, save) {
        var o = CreateWindow(null, title, function (w) { save(w.body.find(':input').serialize(), w); }, 760, 0, null, null, null, null, null, null, null, null,
            '<p>区块名称 <input type="text" id="vmT0" name="title" size="40" /> 类型 <select id="vmT0_1" name="isjs"><option value="0">静态</option><option value="1">JS</option><option value="2">动态</option></select></p>' +
            '<p>HTML（可含 velbevio 标签）<br /><textarea id="vmT1" name="Content" rows="14" style="width:98%" onfocus="TextClick(this)"></textarea></p>' +
            '<p>CSS<br /><textarea id="vmT3" name="Css" rows="6" style="width:98%" onfocus="TextClickCss(this)"></textarea></p>');
        if (id) AjaxFun('Tem/Tem/Modi.aspx', 'id=' + id + '&objid=vm', ' ', function () { $('#vmT0_1').val($('#vmT0_1').attr('value') || '0'); });
        return o;
    }
    // 区块保存/插入的回执：{Style,Html} 或 ['0',消息]
    function post(url, data, ok) {
        $.ajax({ type: 'POST', url: ROOT + url, data: data, dataType: 'text' }).done(function (t) {
            t = $.trim(t);
            var r = null;
            try { r = /^[\[{]/.test(t) ? (new Function('return (' + t + ');'))() : null; } catch (e) { }
            if (r && !$.isArray(r) && 'Html' in r) ok(r);
            else Dialog.alert(r && $.isArray(r) ? r[1] : esc(t) || '保存出错。');
        });
    }
    function modi() {
        if (!cur || !cur.is('.VelbeVioBlock')) { Dialog.alert('请先点选一个区块。'); return; }
        var b = cur, label = labelOf(b), id = idOf(label);
        form('修改区块 ' + id, id, function (q, w) {
            post('Tem/Tem/Modi.aspx', q + '&action=winsave&id=' + id + '&ListId=' + listid + '&Label=' + encodeURIComponent(label), function (r) {
                w.close();
                var n = blockFrom(r, label);
                b.replaceWith(n);
                select(n);
            });
        });
    }
    function add() {
        var c = container();
        if (!c.length) { Dialog.alert('请先点选一个容器。'); return; }
        form('添加区块', '', function (q, w) {
            post('Tem/Tem/Add.aspx', q + '&action=winsave&id=' + listid + '&ListId=' + listid + '&Label=' + encodeURIComponent(tpl), function (r) {
                w.close();
                var n = blockFrom(r, tpl);
                if (cur.is('.VelbeVioBlock')) n.insertAfter(cur); else n.appendTo(c);
                select(n);
            });
        });
    }
    // 插入已有区块：本模板的区块（Tem/Tem/Lists.aspx 的行），由 Lists_Tem.aspx action=install 显示
    function insert() {
        var c = container();
        if (!c.length) { Dialog.alert('请先点选一个容器。'); return; }
        $.post(ROOT + 'Tem/Tem/Lists.aspx', { id: listid, rp: 200 }, function (d) {
            var s = $('<select/>');
            $.each(d.rows || [], function (i, r) { s.append($('<option/>').val(r.id).text(r.id + ' ' + r.cell[1])); });
            var o = CreateWindow(null, '插入区块', function (w) {
                var label = '<velbevio type="template" id="' + s.val() + '"></velbevio>';
                post('Tem/Tem/Lists_Tem.aspx', { id: s.val(), listid: listid, action: 'install', Label: label }, function (r) {
                    w.close();
                    var n = blockFrom(r, label);
                    if (cur.is('.VelbeVioBlock')) n.insertAfter(cur); else n.appendTo(c);
                    select(n);
                });
            }, 360, 0);
            o.body.append(s);
        }, 'json');
    }
    function move(up) {
        if (!cur || !cur.is('.VelbeVioBlock')) return;
        if (up) cur.insertBefore(cur.prev()); else cur.insertAfter(cur.next());
    }
    function remove() {
        if (!cur || !cur.is('.VelbeVioBlock')) { Dialog.alert('请先点选一个区块。'); return; }
        Dialog.confirm('把此区块移出模板吗？（区块本身仍保留在区块列表中）', function () { cur.remove(); select(null); });
    }
    // 保存：读模板原文（Modiy_Html.aspx），把各容器（不含下级容器的）内容换成页面中的区块与标签，交 Modiy_Module.aspx
    function save() {
        $.post(ROOT + 'Tem/List/Modiy_Html.aspx', { id: listid }, function (t) {
            var ta = new DOMParser().parseFromString(t, 'text/html').getElementById('htmlcontent'), raw, doms, rs = [], tags = {}, i, c;
            if (!ta) { Dialog.alert('读取模板原文出错。'); return; }
            raw = ta.value.replace(/^\uFEFF/, '');
            doms = $('.Container').not('.VelbeVioBlock .Container').get();
            $.each(doms, function () { tags[this.tagName.toLowerCase()] = 1; });
            $.each(tags, function (tag) { rs = rs.concat(VelbeVioRanges(raw, tag, /\bclass\s*=\s*["'][^"']*\bContainer\b/)); });
            rs.sort(function (a, b) { return a.s - b.s; });
            if (rs.length !== doms.length) { Dialog.alert('页面中的容器（' + doms.length + '）与模板原文（' + rs.length + '）不一致，不能保存。'); return; }
            for (i = doms.length - 1; i >= 0; i--) {
                if ($(doms[i]).find('.Container').length) continue;
                c = $(doms[i].cloneNode(true));
                c.find('.VelbeVioBlock').each(function () { $(this).replaceWith($(this).contents()); });
                raw = raw.slice(0, rs[i].is) + VelbeVioLabels(c.html()) + raw.slice(rs[i].ie);
            }
            if ((window.VelbeVioVarNames || []).length) {
                rs = VelbeVioRanges(raw, 'velbevio', /\btype\s*=\s*["']?varvalue\b/i);
                for (i = rs.length - 1; i >= 0; i--) if (!(i > 0 && rs[i - 1].e > rs[i].s)) raw = raw.slice(0, rs[i].s) + raw.slice(rs[i].e);
            }
            AjaxFun('Tem/List/Modiy_Module.aspx', 'action=save&listid=' + listid + '&htmlcontent=' + encodeURIComponent(raw), '正在保存...');
        }, 'text');
    }
    bar = $('<div id="VelbeVioBar"/>').appendTo('body');
    $.each([['修改区块', modi], ['添加区块', add], ['插入区块', insert], ['上移', function () { move(1); }], ['下移', function () { move(0); }], ['移出', remove], ['保存模板', save],
        ['关闭', function () { if (parent !== window && parent.closediv) parent.closediv(); else window.close(); }]], function (i, b) {
        $('<input type="button"/>').val(b[0]).on('click', b[1]).appendTo(bar);
    });
    bar.append('<span></span>');
    select(null);
    $(document).on('click', '.Container,.VelbeVioBlock', function (e) {
        if ($(e.target).closest('.adm-box').length) return;
        e.stopPropagation();
        select(this);
    });
    // 拖动区块到容器：放在指向的区块前，否则放到容器末尾
    var drag = null;
    $(document).on('dragstart', '.VelbeVioBlock', function (e) { drag = $(this); e.originalEvent.dataTransfer.setData('text', 'block'); e.stopPropagation(); });
    $(document).on('dragover', '.Container', function (e) { if (drag) e.preventDefault(); });
    $(document).on('drop', '.Container', function (e) {
        if (!drag) return;
        e.preventDefault();
        e.stopPropagation();
        var t = $(e.target).closest('.VelbeVioBlock');
        if (t.length && t[0] !== drag[0] && !$.contains(drag[0], t[0])) drag.insertBefore(t); else if (!t.length) drag.appendTo(this);
        select(drag);
        drag = null;
    });
}

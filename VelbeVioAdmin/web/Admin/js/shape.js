/*
 * 布局编辑（Tem/List/Modi_shape.aspx 输出的模板原文）：ContainersCreateFun() 标出容器（.Container）与标签的位置，
 * 点选页面中的元素后可新建容器、把它放进新容器、拆掉容器、上移下移，标签与容器可拖进别的容器；
 * “保存布局”把页面写回模板（Modi_shape.aspx action=save）。jQuery 与 admin.js 由 Module.js 载入。
 */
(function () {
    var s = document.currentScript;
    document.write('<script src="' + (s ? s.src.replace(/[^\/]*$/, '') : '/Admin/js/') + 'Module.js"><\/script>');
})();

function ContainersCreateFun() {
    var $ = jQuery, id = (/[?&]id=(\d+)/i.exec(location.search) || [])[1], cur = null, drag = null, head, tail, bar;
    // 最外层标签换成占位元素 <velbevio-label data-label="标签">（表格行之间的换成注释，免得被浏览器移出表格），保存时换回
    function hold(html) {
        var re = /<!--[\s\S]*?-->|<(\/?)([a-zA-Z][\w:-]*)\b[^>]*?(\/?)>/g, m, name, out = '', pos = 0, tbl = [], start = -1, depth = 0, i, l, t;
        while ((m = re.exec(html))) {
            name = (m[2] || '').toLowerCase();
            if (name === 'velbevio') {
                if (!m[1] && depth === 0) start = m.index;
                if (!m[1] && !m[3]) depth++; else if (m[1] && depth > 0) depth--;
                if (depth === 0 && start >= 0) {
                    l = html.slice(start, re.lastIndex);
                    t = (/\btype\s*=\s*["']?(\w+)/i.exec(l) || [])[1] + ' ' + ((/\b(id|name)\s*=\s*["']?([^"'\s>]+)/i.exec(l) || [])[2] || '');
                    out += html.slice(pos, start) + (/^(table|tbody|thead|tfoot|tr)$/.test(tbl[tbl.length - 1] || '') ? '<!--velbevio:' + encodeURIComponent(l) + '-->' :
                        '<velbevio-label data-label="' + encodeURIComponent(l) + '" title="' + $('<div/>').text(t).html().replace(/"/g, '&quot;') + '" draggable="true"></velbevio-label>');
                    pos = re.lastIndex;
                    start = -1;
                }
            } else if (depth === 0 && /^(table|tbody|thead|tfoot|tr|td|th|caption)$/.test(name)) {
                if (!m[1]) tbl.push(name); else if ((i = tbl.lastIndexOf(name)) >= 0) tbl.length = i;
            }
        }
        return out + html.slice(pos);
    }
    function select(el) {
        $('.vv-on').removeClass('vv-on');
        cur = el ? $(el).addClass('vv-on') : null;
        bar.find('span').text(!cur ? '点选页面中的元素' : cur.is('velbevio-label') ? '标签 ' + cur.attr('title') : cur.is('.Container') ? '容器' : cur[0].tagName.toLowerCase() + (cur.attr('class') ? '.' + cur.attr('class').replace(/\s*vv-on/, '') : ''));
    }
    function need() { if (!cur) Dialog.alert('请先点选页面中的元素。'); return !!cur; }
    function save() {
        var b = $(document.body).clone(), html;
        b.find('#VelbeVioBar,.adm-box,.adm-mask,.adm-toast,.adm-menu').remove();
        b.find('.vv-on').removeClass('vv-on');
        b.find('[class=""]').removeAttr('class');
        b.find('.Container').removeAttr('draggable');
        html = b.html().replace(/<velbevio-label data-label="([^"]*)"[^>]*><\/velbevio-label>/g, function (m, l) { return decodeURIComponent(l); })
            .replace(/<!--velbevio:([^>]*?)-->/g, function (m, l) { return decodeURIComponent(l); });
        AjaxFun('Tem/List/Modi_shape.aspx', 'action=save&id=' + id + '&html=' + encodeURIComponent(head + html + tail), '正在保存...');
    }
    // 页面的原文（再读一次本页）：页头去掉编辑用的样式，正文的标签换成占位元素
    $.ajax({ url: location.href, dataType: 'text' }).done(function (t) {
        var b = /<body\b[^>]*>/i.exec(t), v = t.indexOf('<div Id="ScriptViewJs">'), e = t.indexOf('</script></div>', v);
        if (!b || v < 0 || e < 0) return;
        head = t.slice(0, b.index + b[0].length).replace(/<style type="text\/css" id="TemModuleStyle">[\s\S]*?<\/style>\r?\n?(?=<\/head>)/i, '');
        tail = t.slice(e + 15).replace(/^\r?\n/, '');
        document.body.innerHTML = hold(t.slice(b.index + b[0].length, v));
        $('<style/>').text('.Container{outline:1px dashed #39f;outline-offset:-1px;min-height:25px}.vv-on{outline:2px solid #f60 !important}' +
            'velbevio-label{display:block;min-height:18px;border:1px dashed #f80;background:#fff8ee;font:12px sans-serif;color:#a50;padding:2px 4px;cursor:move}velbevio-label:before{content:"标签 " attr(title)}' +
            '#VelbeVioBar{position:fixed;left:0;right:0;bottom:0;z-index:800;background:#f4f6fa;border-top:1px solid #99a;padding:4px 8px;font:12px sans-serif;color:#000;text-align:left}' +
            '#VelbeVioBar input{margin-right:4px}#VelbeVioBar span{margin-left:8px;color:#555}').appendTo('head');
        $('.Container').attr('draggable', 'true');
        bar = $('<div id="VelbeVioBar"/>').appendTo('body');
        $.each([
            ['新建容器', function () { var c = $('<div class="Container" draggable="true"></div>'); if (cur) c.insertAfter(cur); else c.appendTo('body'); select(c); }],
            ['放入新容器', function () { if (need()) { cur.wrap('<div class="Container" draggable="true"></div>'); select(cur.parent()); } }],
            ['拆除容器', function () { if (need() && cur.is('.Container')) { var c = cur; select(null); c.replaceWith(c.contents()); } }],
            ['上移', function () { if (cur) cur.insertBefore(cur.prev()); }],
            ['下移', function () { if (cur) cur.insertAfter(cur.next()); }],
            ['保存布局', save],
            ['关闭', function () { if (parent !== window && parent.closediv) parent.closediv(); else window.close(); }]
        ], function (i, x) { $('<input type="button"/>').val(x[0]).on('click', x[1]).appendTo(bar); });
        bar.append('<span></span>');
        select(null);
        $(document).on('click', 'a', function (e) { if (!$(this).closest('.adm-box,#VelbeVioBar').length) e.preventDefault(); });
        $(document.body).on('click', function (e) {
            var t = $(e.target);
            if (t.closest('#VelbeVioBar,.adm-box').length) return;
            select(t.is('body') ? null : t);
        });
        // 拖动标签或容器：放在指向的元素前，指向容器本身时放到容器末尾
        $(document).on('dragstart', 'velbevio-label,.Container', function (e) { drag = $(this); e.originalEvent.dataTransfer.setData('text', 'x'); e.stopPropagation(); });
        $(document).on('dragover', '.Container', function (e) { if (drag) e.preventDefault(); });
        $(document).on('drop', '.Container', function (e) {
            if (!drag) return;
            e.preventDefault();
            e.stopPropagation();
            var t = $(e.target), c = $(this);
            if (!$.contains(drag[0], this) && drag[0] !== this) {
                if (t.is(c)) drag.appendTo(c); else drag.insertBefore(t.parentsUntil(c).addBack().first());
            }
            select(drag);
            drag = null;
        });
    });
}

/*
 * 后台客户端脚本（ES5 + jQuery）：页面输出里调用的函数。
 * 回执：['1',msg] 成功 / ['0',msg,输入框id] 失败 / ['-1'] 未登录 / ['1',msg,'','0'] 或 [..,null,'0','1'] 不关窗口 /
 * ['2',urlencode(msg),毫秒] 运行中 / ['10',...] 交给回调；数组后可跟 <script>，在调用页执行。
 * 页面给出的相对地址都相对于后台目录（本文件所在目录的上一级）。
 */
(function (win, doc, $) {
    if (win.AdminShell && $.fn.flexigrid) return;
    var cur = doc.currentScript || doc.getElementsByTagName('script')[doc.getElementsByTagName('script').length - 1];
    var ROOT = cur.src.replace(/js\/admin\.js(\?.*)?$/i, ''), lastUrl = '', boxes = [];

    function abs(u) { u = String(u || ''); return /^([a-z]+:|\/)/i.test(u) ? u : ROOT + u; }
    function join(u, q) { return q ? u + (u.indexOf('?') < 0 ? '?' : '&') + String(q).replace(/^[&?]/, '') : u; }
    function fn(f) { return typeof f === 'function' ? f : null; }
    function num(v, d) { v = parseInt(v, 10); return isNaN(v) || v <= 0 ? d : v; }
    function esc(s) { return $('<div/>').text(s == null ? '' : String(s)).html().replace(/"/g, '&quot;'); }
    function sel(s) { try { return $(s); } catch (e) { return $(); } }
    function evalJs(s) { return (new Function('return (' + s + ');'))(); }

    // 拆开回执：数组（开头，或开头的 <script> 之后）、其余HTML、其中的脚本
    function parse(text) {
        var t = $.trim(text == null ? '' : String(text)), r = { arr: null, rest: t }, depth = 0, q = '', i, c,
            lead = (/^(<script\b[^>]*>(?:(?!<\/script>)[\s\S])*<\/script>\s*)+(?=\[)/i.exec(t) || [''])[0];
        t = t.slice(lead.length);
        if (t.charAt(0) === '[') {
            for (i = 0; i < t.length; i++) {
                c = t.charAt(i);
                if (q) { if (c === '\\') i++; else if (c === q) q = ''; }
                else if (c === "'" || c === '"') q = c;
                else if (c === '[') depth++;
                else if (c === ']' && --depth === 0) break;
            }
            try { if (i < t.length && $.isArray(c = evalJs(t.slice(0, i + 1)))) { r.arr = c; r.rest = lead + t.slice(i + 1); } } catch (e) { }
        }
        r.scripts = [];
        r.html = $.trim(r.rest.replace(/<script\b[^>]*>([\s\S]*?)<\/script>/gi, function (m, s) { r.scripts.push(s); return ''; }));
        return r;
    }
    function runScripts(list) { $.each(list, function (i, s) { if ($.trim(s)) $.globalEval(s); }); }
    function relogin() { try { top.location.href = ROOT + 'Default.aspx'; } catch (e) { location.href = ROOT + 'Default.aspx'; } }
    function focusField(id, d) {
        if (!id) return;
        var f = $(d || doc).find('[id="' + id + '"],[name="' + id + '"]').first();
        if (!f.length && d) f = $('[id="' + id + '"],[name="' + id + '"]').first();
        f.trigger('focus');
    }

    // 按回执行事。o: target(放HTML的选择器) fn errorFn box(窗口) doc(窗口文档) noScript noError onOk
    function reply(text, o) {
        var r = parse(text), a = r.arr, code, msg, ok;
        if (a) {
            code = String(a[0]);
            if (code === '-1') { relogin(); return; }
            ok = code !== '0';
            msg = code === '2' ? decodeURIComponent(String(a[1] || '').replace(/\+/g, ' ')) : a[1];
            if (!ok) { if (!o.noError && msg) Dialog.alert(msg, function () { focusField(a[2], o.doc); }); else focusField(a[2], o.doc); }
            else if (code === '2') LoadWarting('', esc(msg), null, num(a[2], 3000) / 1000);
            else if (msg) toast(msg);
            if (ok && o.box && !(String(a[3]) === '0')) o.box.close();
            if (ok && o.onOk) o.onOk(a);
            if (!o.noScript) runScripts(r.scripts);
            if (r.html && o.target && sel(o.target).length) sel(o.target).html(r.html);
        } else if (o.target && sel(o.target).length) {
            sel(o.target).html(r.rest);
        } else {
            if (r.html && !o.fn) Dialog.alert(r.html);
            if (!o.noScript) runScripts(r.scripts);
        }
        if (!ok && a && fn(o.errorFn)) o.errorFn(a);
        if (fn(o.fn)) o.fn(a ? $.trim(r.html) : $.trim(String(text)), a);
    }
    function post(url, data, o, files) {
        var ajax = { type: 'POST', url: abs(url), data: data || '', dataType: 'text' };
        if (files) { ajax.processData = false; ajax.contentType = false; }
        lastUrl = url.split('?')[0];
        return $.ajax(ajax).done(function (t) { reply(t, o); }).fail(function (x) {
            if (!o.noError) Dialog.alert('请求失败（' + x.status + ' ' + (x.statusText || '') + '）：' + esc(url));
        });
    }

    // 在 iframe（窗口）中打开页面：以 POST 读取（XHR 带同站 Referer），写入以后台目录为基址的文档；页面片段或回执数组补上本脚本
    function loadFrame(f, href, cb, data) {
        $.ajax({ type: 'POST', url: href, data: data || '', dataType: 'text' }).always(function (t, s, x) {
            var ok = s === 'success', text = ok ? t : (t && t.responseText) || '', a = parse(text).arr, d;
            if (a && String(a[0]) === '-1') { relogin(); return; }
            if (cb) $(f).one('load', cb);
            d = f.contentWindow.document;
            d.open();
            if (ok && !a && /<html[\s>]/i.test(text)) d.write(/<head\b[^>]*>/i.test(text) ? text.replace(/<head\b[^>]*>/i, function (h) { return h + '<base href="' + ROOT + '" />'; }) : text);
            else d.write(ok ? '<!DOCTYPE html><html><head><meta charset="utf-8" /><base href="' + ROOT + '" /><script src="' + ROOT + 'js/jquery.min.js"></script><script src="' + ROOT + 'js/jquery-ui.min.js"></script><script src="' + ROOT +
                'js/admin.js"></script></head><body>' + (a ? '<p>' + esc(a[1] || '') + '</p>' : text) + '</body></html>' : text || esc(href + '：' + t.status));
            d.close();
        });
    }
    // 工作区（外壳的 .Rnr）：页面以 POST 读取，正文（连同页头的样式、脚本）放入 .Rnr，脚本随之执行；回执数组只作提示
    var workUrl = '';
    function bodyOf(text) {
        var t = String(text), b = /<body\b[^>]*>([\s\S]*?)(<\/body>|$)/i.exec(t), h = /<head\b[^>]*>([\s\S]*?)<\/head>/i.exec(t);
        if (b) t = (h ? (h[1].match(/<(style|script)\b[^>]*>[\s\S]*?<\/\1>|<link\b[^>]*>/gi) || []).join('') : '') + b[1];
        return t.replace(/<script\b[^>]*\bsrc=["'][^"']*\/(jquery(\.min)?|admin)\.js(\?[^"']*)?["'][^>]*>\s*<\/script>/gi, '');
    }
    function showWork(text, href) {
        if (parse(text).arr) { reply(text, {}); return; }
        workUrl = href;
        $('.Rnr').html(bodyOf(text)).scrollTop(0);
    }
    function openWork(url, data) {
        var href = abs(url);
        try { if (top !== win && top.AdminOpenWork) return top.AdminOpenWork(href, data); } catch (e) { }
        if (!$('.Rnr').length) { location.href = join(href, data); return; }
        $.ajax({ type: 'POST', url: href, data: data || '', dataType: 'text' }).done(function (t) { showWork(t, typeof data === 'string' ? join(href, data) : href); }).fail(function (x) {
            Dialog.alert('请求失败（' + x.status + ' ' + (x.statusText || '') + '）：' + esc(url));
        });
    }
    win.AdminOpenWork = openWork;
    // 工作区内的表单与链接留在工作区：表单提交到其 action（空时为当前页），链接以 POST 打开
    function workEvents() {
        $(doc).on('submit', '.Rnr form', function (e) {
            if (e.isDefaultPrevented()) return;
            e.preventDefault();
            var f = $(this), u = f.attr('action') ? abs(f.attr('action')) : workUrl,
                files = f.find('input[type=file]').filter(function () { return this.files && this.files.length; }).length;
            $.ajax({ type: 'POST', url: u, data: files ? new FormData(this) : f.serialize(), processData: !files, contentType: files ? false : 'application/x-www-form-urlencoded; charset=UTF-8', dataType: 'text' })
                .done(function (t) { if (parse(t).arr) reply(t, {}); else showWork(t, u); });
        });
        $(doc).on('click', '.Rnr a[href]', function (e) {
            var h = $(this).attr('href');
            if (e.isDefaultPrevented() || this.target || !h || h.charAt(0) === '#' || /^(javascript|mailto):/i.test(h) || this.host !== location.host || !/\.aspx$/i.test(this.pathname)) return;
            e.preventDefault();
            openWork(this.href);
        });
    }
    function isWork(s) { return s === '.Rnr' || s === '#RnrFrame' || (!!s && sel(s).is('.Rnr')); }
    function dataOf(d) {
        if (d == null) return '';
        if (typeof d === 'object') return $.param(d);
        d = String(d);
        return /^#[\w-]+$/.test(d) && doc.getElementById(d.slice(1)) ? ReadInputValue(d.slice(1)) : d;
    }

    // AjaxFun(url,data,content,fn,parentNode,window,errorFn,alertX,alertY,noScript,noError)
    // content：提交时的提示文字（' '为不提示），或放回执HTML的选择器；fn为函数(回执,数组)或放HTML的选择器
    win.AjaxFun = function (url, data, content, f, parentNode, w, errorFn, x, y, noScript, noError) {
        var target = typeof f === 'string' && f ? f : (typeof content === 'string' && /^[.#]/.test($.trim(content)) ? $.trim(content) : null), wait;
        if (target && !sel(target).length && win !== top) {
            try { if (top.AjaxFun && top.jQuery(target).length) return top.AjaxFun.apply(top, arguments); } catch (e) { }
        }
        data = dataOf(data);
        if (target && (isWork(target) || (!sel(target).length && isWork(parentNode)))) { openWork(url, data); return; }
        if (typeof content === 'string' && $.trim(content) && !/^[.#]/.test($.trim(content))) wait = LoadWarting('', esc(content));
        return post(url, data, { target: target, fn: fn(f), errorFn: errorFn, noScript: noScript, noError: noError }).always(function () { if (wait) wait.close(); });
    };

    // 元素id(或选择器、元素)内的输入值，查询串形式；本页没有该id时取打开的窗口（如高级搜索）里该id或该名称的表单
    win.ReadInputValue = function (id) {
        var el = typeof id !== 'string' || /^[.#]/.test(id) ? $(id) : $(doc.getElementById(id));
        for (var i = boxes.length - 1; !el.length && id && typeof id === 'string' && i >= 0; i--) if (boxes[i].frame && boxes[i].doc()) el = $(boxes[i].doc()).find('[id="' + id + '"],form[name="' + id + '"]').first();
        syncEditors(win);
        return el.find(':input').add(el.filter(':input')).not(':button,:submit,:reset').serialize();
    };
    win.getValueQuery = function (q) { return q == null ? '' : String(q); };
    win.addFormValue = function () { return $.grep($.makeArray(arguments), function (s) { return !!s; }).join('&'); };
    win.getInputValue = function (q) {
        return $.map(String(q || '').split('&'), function (p) { var v = p.split('=')[1]; return v == null ? null : decodeURIComponent(v.replace(/\+/g, ' ')); }).join(',');
    };
    win.ReadFromOneValue = function (sel) { return $(sel).find(':checked').map(function () { return this.value; }).get().join(','); };
    win.WriteFromValue = function (sel, old) { var v = ',' + (old || '') + ','; $(sel).find('input').each(function () { if (v.indexOf(',' + this.value + ',') >= 0) this.checked = true; }); };
    win.$id = function (id) { return doc.getElementById(id); };

    // ---- 提示框 ----
    function box(title, body, buttons, w, h, onClose) {
        w = Math.min(num(w, 420), $(win).width() - 20);
        var mask = $('<div class="adm-mask"/>').appendTo(doc.body), b = $('<div class="adm-box"/>').css({ width: w, marginLeft: -w / 2 }).appendTo(doc.body),
            o = { el: b, closed: false, close: function () { if (o.closed) return; o.closed = true; b.remove(); mask.remove(); boxes.splice($.inArray(o, boxes), 1); if (onClose) onClose(); } };
        $('<div class="t"/>').text(title || '').prepend($('<a href="#" title="关闭">×</a>').on('click', function () { o.close(); return false; })).appendTo(b);
        o.body = $('<div class="b"/>').css(num(h, 0) ? { maxHeight: Math.max(80, $(win).height() - 120) } : {}).append(body).appendTo(b);
        if (buttons && buttons.length) {
            var f = $('<div class="f"/>').appendTo(b);
            $.each(buttons, function (i, bt) { $('<input type="button"/>').val(bt[0]).on('click', function () { bt[1](o); }).appendTo(f); });
        }
        boxes.push(o);
        return o;
    }
    function toast(msg) {
        var t = $('<div class="adm-toast"/>').html(msg).appendTo(doc.body);
        setTimeout(function () { t.fadeOut(400, function () { t.remove(); }); }, 2500);
    }
    win.Dialog = {
        alert: function (msg, ok, w, h) { var o = box('提示', $('<div/>').html(msg), [['确定', function (o) { o.close(); if (fn(ok)) ok(); }]], w || 360, h); o.el.find('.f input').trigger('focus'); return o; },
        confirm: function (msg, ok, cancel, w, h, okText, cancelText) {
            return box('确认', $('<div/>').html(msg), [[okText || '确定', function (o) { o.close(); if (fn(ok)) ok(); }], [cancelText || '取消', function (o) { o.close(); if (fn(cancel)) cancel(); }]], w || 360, h);
        }
    };
    // LoadWarting(title,html,type,secs,,,,w,h)：提示层，返回 {close}；secs>0 时自动关闭
    win.LoadWarting = function (title, html, type, secs, a5, a6, a7, w, h) {
        var o = box(title || (type === 'error' ? '错误' : '请稍候'), $('<div/>').html(html), null, w || 360, h);
        if (num(secs, 0)) setTimeout(o.close, num(secs, 0) * 1000);
        return o;
    };
    win.closediv = function () { if (boxes.length) boxes[boxes.length - 1].close(); };
    win.UploadFileMess = null;
    win.UploadFileMessDiag = null;

    // ---- 窗口 ----
    // 窗口内表单的值：formName 为 id/name，没有时取第一个表单；有选中的文件时为 FormData
    function formOf(d, name) {
        var $d = $(d), f = name ? $d.find('[id="' + name + '"],form[name="' + name + '"]').first() : $();
        syncEditors(d.defaultView);
        if (!f.length) f = $d.find('form').first();
        if (!f.length) f = $(d.body);
        var files = f.find('input[type=file]').filter(function () { return this.files && this.files.length; });
        if (files.length && f.is('form')) return { data: new d.defaultView.FormData(f[0]), files: true };
        return { data: f.is('form') ? f.serialize() : f.find(':input').serialize(), files: false };
    }
    // CreateWindow(url,title,returnUrl|fn,w,h,formName,otherSave,parentName,messageTitle,message,showFn,postReturnFn,htmlFn,htmlCon,postFn,drag,cancelEvent)
    win.CreateWindow = function (url, title, ret, w, h, formName, otherSave, parentName, messageTitle, message, showFn, postReturnFn, htmlFn, htmlCon, postFn, drag, cancelEvent) {
        var body = $('<div/>'), frame = null, o, buttons = [], saved = false;
        if (messageTitle || message) body.append($('<div class="adm-msg"/>').html((messageTitle ? '<b>' + messageTitle + '</b> ' : '') + (message || '')));
        if (url) frame = $('<iframe frameborder="0"/>').css({ width: '100%', height: num(h, 400), border: 0 }).appendTo(body);
        else if (htmlCon) body.append($('<div/>').html(htmlCon));
        function docOf() { try { return frame ? frame[0].contentWindow.document : body[0].ownerDocument; } catch (e) { return null; } }
        function save() {
            if (fn(ret)) { ret(o); return; }
            if (fn(postFn) && postFn(o) === false) return;
            var d = docOf(), fd = frame ? formOf(d, formName) : { data: ReadInputValue(formName || ''), files: false };
            post(ret, fd.data, { box: o, doc: d, onOk: function (a) { saved = true; if (fn(postReturnFn)) postReturnFn(a, o); } }, fd.files);
        }
        if (ret) buttons.push([fn(ret) ? '确定' : '保存', save]);
        buttons.push(['关闭', function (o) { o.close(); }]);
        o = box(title, body, buttons, num(w, 600) + 20, h, function () { if (!saved && fn(cancelEvent)) cancelEvent(o); });
        o.frame = frame; o.doc = docOf; o.save = save;
        if (frame) {
            loadFrame(frame[0], abs(url), function () {
                var d = docOf();
                if (d && typeof ret === 'string' && ret) $(d).on('submit', 'form', function (e) { if (!e.isDefaultPrevented()) { e.preventDefault(); save(); } });
                if (fn(htmlFn)) htmlFn(o);
                if (fn(showFn)) showFn(o);
            });
        } else if (fn(showFn)) showFn(o);
        return o;
    };

    // ---- 列表行 ----
    win.GridReadID = function (grid, quiet) {
        var ids = $(grid).find('tr.trSelected').map(function () { return $(this).attr('data-id'); }).get();
        if (!ids.length && !quiet) Dialog.alert('请先选择记录。');
        return ids.join(',');
    };
    function idsOf(grid, quiet) { return typeof grid === 'string' || typeof grid === 'number' ? String(grid) : GridReadID(grid, quiet); }
    function reloadGrid(grid, classID) {
        var g = grid && typeof grid === 'object' ? $(grid) : (classID && $('#flex' + classID).length ? $('#flex' + classID) : $('table').filter(function () { return !!this.grid; }));
        g.flexReload();
    }
    // GridModiy(grid|id,url,title,returnUrl,w,h,formName,otherSave,parentName,messageTitle,message,showFn,postReturnFn,drag,selected,postFn,cancelEvent)
    win.GridModiy = function (grid, url, title, ret, w, h, formName, otherSave, parentName, messageTitle, message, showFn, postReturnFn, drag, selected, postFn, cancelEvent) {
        var id = idsOf(grid, selected === 0);
        if (!id && selected !== 0) return null;
        var q = id ? 'id=' + encodeURIComponent(id) : '';
        return CreateWindow(join(url, q), title, typeof ret === 'string' && ret ? join(ret, q) : ret, w, h, formName, null, parentName, messageTitle, message, showFn, postReturnFn, null, null, postFn, drag, cancelEvent);
    };
    // GridDel(grid|id,url,parentName,classID)：删除后刷新列表（回执不是拒绝时；有的删除页什么也不回答，或只回答脚本）
    win.GridDel = function (grid, url, parentName, classID) {
        var id = idsOf(grid);
        if (!id) return;
        Dialog.confirm('确定要删除选中的记录吗？', function () { AjaxFun(url, 'id=' + encodeURIComponent(id), ' ', function (t, a) { if (!a || String(a[0]) !== '0') reloadGrid(grid, classID); }); });
    };
    win.GridProperty = function (grid, url, parentName, classID) {
        var id = idsOf(grid);
        if (id) AjaxFun(url, 'id=' + encodeURIComponent(id), ' ', function () { reloadGrid(grid, classID); });
    };
    win.ShowTrueOrFalse = function (v) { return /^(1|true)$/i.test($.trim(String(v))) ? '<span style="color:green">✔</span>' : '<span style="color:#c00">✘</span>'; };

    // ---- 列表（flexigrid）：POST page/rp/sortname/sortorder/rowid + 搜索值，读 {page,total,rows:[{id,cell}]} ----
    // showTableVisible：列的勾选(oncolschecked({name:字段ID,checked}))；saveOrderWidth：拖动列宽、列序('action=width&FieldID=&width=' / 'action=order&FieldID=a,b')；
    // onChangeSort(字段ID,sortorder)。列定义的 Field 为字段ID，show:false 为隐藏；首列（编号，即行id）不动
    $.fn.flexigrid = function (opt) {
        return this.each(function () {
            if (this.grid) return;
            var t = this, $t = $(t), g, wrap, bar, pager, body, p = $.extend({ url: '', colModel: null, sortname: '', sortorder: 'asc', usepager: true, rp: 15, newp: 1, showcheckbox: false, singleSelect: false, buttons: null, title: '', searchitems: '', height: 'auto', autoload: true, params: [] }, opt);
            if (!p.url) { $t.show(); return; }
            g = t.grid = { p: p, page: num(p.newp, 1), total: 0, search: '', extra: '', rowid: '' };
            t.p = p;
            $.each(p.colModel || [], function (i, c) { if (c.show === false) c.hide = true; });
            function fid(c) { return c.Field !== undefined ? c.Field : c.name; }
            wrap = $('<div class="flexigrid"/>').insertBefore(t);
            if (p.title) $('<div class="ftitle"/>').html(p.title).appendTo(wrap);
            if (p.buttons) {
                bar = $('<div class="tDiv"/>').appendTo(wrap);
                $.each(p.buttons, function (i, b) {
                    if (b.separator) { bar.append('<span class="btnseparator"> </span>'); return; }
                    var e = $('<div class="fbutton"><div><span class="' + esc(b.bclass || '') + '">' + (b.displayname || b.name) + '</span></div></div>').appendTo(bar);
                    if (b.hide) e.hide();
                    e.on('click', function () { if (fn(b.onpress)) b.onpress(b.name, wrap[0]); });
                });
            }
            if (p.searchitems) $('<div class="sDiv"/>').html(p.searchitems).appendTo(wrap);
            if (p.showTableVisible && p.colModel) {
                var vis = $('<div class="cDiv">显示列：</div>').appendTo(wrap);
                $.each(p.colModel, function (i, c) {
                    if (c.toggle === false || c.close === false) return;
                    $('<label/>').append($('<input type="checkbox"/>').prop('checked', !c.hide).on('click', function () {
                        c.hide = !this.checked;
                        if (fn(p.oncolschecked)) p.oncolschecked({ name: fid(c), checked: this.checked });
                        if (g.data) render(g.data);
                    }), c.display, ' ').appendTo(vis);
                });
            }
            if (p.onrowchecked) g.checked = $('<div class="rowchecked"/>').html(p.onrowchecked).hide().appendTo(wrap);
            body = $('<div class="bDiv"/>').appendTo(wrap);
            if (num(p.height, 0)) body.css({ maxHeight: num(p.height, 0) + 40, overflow: 'auto' });
            $t.show().appendTo(body);
            pager = p.usepager ? $('<div class="pDiv"/>').appendTo(wrap) : null;
            function selected() { if (g.checked) g.checked.toggle($t.find('tr.trSelected').length > 0); }
            function pick(tr, on) {
                if (on && p.singleSelect) $t.find('tr.trSelected').not(tr).removeClass('trSelected').find('input.fcheck').prop('checked', false);
                $(tr).toggleClass('trSelected', on).find('input.fcheck').prop('checked', on);
                selected();
            }
            // 列序：列定义与已读的各行同样移动，再存
            function order(a, b) {
                $.each([p.colModel].concat($.map(g.data.rows || [], function (r) { return [r.cell]; })), function (k, list) { list.splice(b, 0, list.splice(a, 1)[0]); });
                p.saveOrderWidth('action=order&FieldID=' + $.map(p.colModel, fid).join(','));
                render(g.data);
            }
            function resize(e, th, c) {
                var x = e.pageX, w = th.width();
                $(doc).on('mousemove.fgrid', function (m) { th.css('width', Math.max(20, w + m.pageX - x)); }).one('mouseup', function () {
                    $(doc).off('mousemove.fgrid');
                    g.sized = +new Date();
                    th.css('width', c.width = Math.round(th.width()));
                    p.saveOrderWidth('action=width&FieldID=' + fid(c) + '&width=' + c.width);
                });
                return false;
            }
            function cols(rows) {
                if (p.colModel) return p.colModel;
                var c = rows.length ? rows[0].cell : [], list = [];
                $.each(c, function (k) { list.push({ display: String(k), name: String(k), key: k }); });
                return list;
            }
            function render(data) {
                var rows = data.rows || [], cm = cols(rows), head = $('<tr/>'), tb = $('<tbody/>');
                g.data = data;
                g.page = num(data.page, 1); g.total = num(data.total, 0);
                var last = Math.ceil(g.total / num(p.rp, 15)); // flexReload(MaxPage,id)：翻到末页
                if (!rows.length && last > 0 && g.page > last) { g.page = last; load(); return; }
                if (p.showcheckbox) head.append($('<th style="width:20px"/>').append($('<input type="checkbox"/>').on('click', function () { var on = this.checked; $t.find('tbody tr[data-id]').each(function () { pick(this, on); }); })));
                $.each(cm, function (i, c) {
                    var th = $('<th/>').html(c.display || '').css({ width: c.width || '', textAlign: c.align || 'left' });
                    if (c.hide) th.hide();
                    if (i > 0 && p.colModel && fn(p.saveOrderWidth)) {
                        th.attr('title', '拖到另一列上调整顺序').on('mousedown', function () { g.drag = i; $(doc).one('mouseup', function () { g.drag = 0; }); })
                            .on('mouseup', function () { if (g.drag > 0 && g.drag !== i) order(g.drag, i); });
                        if (!c.noSize) $('<span class="fresize" title="拖动调整宽度"/>').on('mousedown', function (e) { return resize(e, th, c); }).appendTo(th);
                    }
                    if (c.sortable && c.name) {
                        th.css('cursor', 'pointer').append(p.sortname === c.name ? (p.sortorder === 'desc' ? ' ▼' : ' ▲') : '').on('click', function () {
                            if (new Date() - (g.sized || 0) < 300) return;
                            p.sortorder = p.sortname === c.name && p.sortorder === 'asc' ? 'desc' : 'asc'; p.sortname = c.name;
                            if (fn(p.onChangeSort)) p.onChangeSort(fid(c), p.sortorder);
                            load();
                        });
                    }
                    head.append(th);
                });
                $.each(rows, function (r, row) {
                    var tr = $('<tr/>').attr({ id: 'row' + row.id, 'data-id': row.id });
                    if (p.showcheckbox) tr.append($('<td/>').append($('<input type="checkbox" class="fcheck"/>').val(row.id)));
                    $.each(cm, function (i, c) {
                        var v = row.cell[c.key !== undefined ? c.key : i], td = $('<td/>').css('text-align', c.align || 'left');
                        v = fn(c.process) ? c.process(v === undefined ? '' : v, row.id, row.cell, i, c) : v;
                        td.html(v == null ? '' : String(v));
                        if (c.hide) td.hide();
                        tr.append(td);
                    });
                    tb.append(tr);
                });
                if (!rows.length) tb.append($('<tr/>').append($('<td/>').attr('colspan', cm.length + (p.showcheckbox ? 1 : 0)).text('没有记录')));
                $t.empty().append($('<thead/>').append(head), tb);
                tb.on('click', 'tr[data-id]', function (e) {
                    var x = $(e.target);
                    if (x.is('a,select,textarea,input:not(.fcheck)') || x.closest('a').length) return;
                    pick(this, x.is('.fcheck') ? e.target.checked : !$(this).hasClass('trSelected'));
                });
                if (g.rowid) $.each(String(g.rowid).split(','), function (i, id) { pick($t.find('tr[data-id="' + id + '"]')[0], true); });
                g.rowid = '';
                selected();
                if (pager) {
                    var pages = Math.max(1, Math.ceil(g.total / num(p.rp, 15))), inp = $('<input type="text" size="3"/>').val(g.page),
                        btn = function (text, pg, on) { return $('<input type="button"/>').val(text).prop('disabled', !on).on('click', function () { g.page = pg; load(); }); };
                    pager.empty().append(btn('首页', 1, g.page > 1), btn('上页', g.page - 1, g.page > 1), ' 第 ', inp.on('keydown', function (e) { if (e.which === 13) { g.page = Math.min(pages, num(this.value, 1)); load(); } }),
                        ' / ' + pages + ' 页 ', btn('下页', g.page + 1, g.page < pages), btn('末页', pages, g.page < pages), btn('刷新', g.page, true), ' 共 ' + g.total + ' 条');
                }
                if (fn(p.onSuccess)) p.onSuccess(t);
            }
            function load() {
                var q = ['page=' + g.page, 'rp=' + num(p.rp, 15), 'sortname=' + encodeURIComponent(p.sortname || ''), 'sortorder=' + encodeURIComponent(p.sortorder || '')];
                if (g.rowid) q.push('rowid=' + encodeURIComponent(g.rowid));
                $.each(p.params || [], function (i, o) { q.push(encodeURIComponent(o.name) + '=' + encodeURIComponent(o.value)); });
                if (g.search) q.push(g.search);
                if (g.extra) q.push(g.extra);
                return $.ajax({ type: 'POST', url: abs(p.url), data: q.join('&'), dataType: 'text' }).done(function (text) {
                    var s = $.trim(text), data = null;
                    if (s.charAt(0) === '{') { try { data = JSON.parse(s); } catch (e) { try { data = evalJs(s); } catch (e2) { } } }
                    if (data) render(data); else reply(text, {});
                }).fail(function (x) { Dialog.alert('列表读取失败（' + x.status + '）：' + esc(p.url)); });
            }
            g.load = load;
            if (p.autoload) load();
        });
    };
    // flexReload(page,id,,query)：page为null时为当前页，id为要选中(并翻到)的记录，query为附加的查询串
    $.fn.flexReload = function (page, id, x, query) {
        return this.each(function () {
            var g = this.grid;
            if (!g) return;
            if (page != null) g.page = num(page, 1);
            g.rowid = id || '';
            if (query !== undefined) { g.extra = query || ''; g.page = 1; }
            g.load();
        });
    };
    $.fn.flexPage = function () { return this[0] && this[0].grid ? this[0].grid.page : 1; };
    $.fn.flexOptions = function (o) { return this.each(function () { if (this.grid) $.extend(this.grid.p, o); }); };
    // flexResize(宽,高)：列表外框的宽、内容区的高（同 height）
    $.fn.flexResize = function (w, h) {
        return this.each(function () {
            var b = $(this).closest('.bDiv');
            if (!this.grid) return;
            b.closest('.flexigrid').css('width', num(w, 0) || '');
            if (num(h, 0)) b.css({ maxHeight: num(h, 0) + 40, overflow: 'auto' });
        });
    };
    win.FormListSearch = function (searchId, gridSel) {
        $(gridSel).each(function () { if (this.grid) { this.grid.search = ReadInputValue(searchId); this.grid.page = 1; this.grid.load(); } });
    };
    // ArtiSearch(搜索区id,后缀)：在列表自己的搜索栏里点的，读该栏、刷新该列表；否则读该id（或高级搜索窗口），刷新 #flex后缀（没有时为全部列表）
    win.ArtiSearch = function (searchId, suffix) {
        var bar = $(win.event && win.event.target).closest('.sDiv'), grid = bar.closest('.flexigrid').find('table').filter(function () { return !!this.grid; });
        FormListSearch(bar.length ? bar : searchId, grid.length ? grid : $('#flex' + suffix).length ? '#flex' + suffix : 'table');
    };

    // ---- 栏目树（.treeTable 的行 tr#node-深度-栏目ID）----
    // CategoryList(data,root,IsAdd,IsModi,IsDel,IsOperate,IsOrder,Arti1,Arti2,ArtiDel,WebPathUrl)：返回各栏目的行HTML
    // Category/Add_Two and Modi pass IsLayout after IsModi as well (12 arguments): it is left out here; without WebPathUrl (the replies of 类型, ↑/↓, 移动…) the tree page's WebPathUrl is used
    win.CategoryList = function (data, root, isAdd, isModi, isDel, isOperate, isOrder, arti1, arti2, artiDel, webPath) {
        if (arguments.length >= 12) return CategoryList.apply(this, [].slice.call(arguments, 0, 4).concat([].slice.call(arguments, 5)));
        if (typeof data === 'string') data = $.trim(data) ? evalJs(data) : [];
        webPath = webPath || win.WebPathUrl;
        var html = [];
        function can(c, page, key) { return page == 1 && (c.Admin == 1 || (c.User == 1 && c[key] != 0)); }
        function a(js, text) { return '<a href="#" onclick="' + esc(js) + ';return false;">' + text + '</a>'; }
        $.each(data || [], function (i, c) {
            var id = c.Classid, ops = [], leaf = c.Type == 0 && c.ChildNum == 0, name = esc(c.ClassName);
            if (leaf && (arti1 == 1 || arti2 == 1)) name = a('ArtiViewList(' + id + ')', name);
            else if (c.Type == 0) name = a("AjaxFun('Category/Lists.aspx','action=view&classid=" + id + "&NoTreeList=1',' ','.Rnr')", name);
            if (can(c, isAdd, 'IsAdd') && c.Type == 0) ops.push(a('CategoryAdd(' + id + ')', '添加子栏目'));
            if (leaf && (arti1 == 1 || arti2 == 1)) ops.push(a('CategoryAddArti(' + id + ',0)', '添加内容'));
            if (can(c, isModi, 'IsModi')) ops.push(a('CategoryModi(' + id + ',' + c.Type + ')', '修改'));
            if (can(c, isModi, 'IsModi')) ops.push(a('CategoryType(' + id + ')', '类型'), a('CategoryMove(' + id + ')', '移动'));
            if (can(c, isOperate, 'IsOperate')) ops.push(a("CategoryOperate(" + id + ",'IsNavi',this)", '导航' + ShowTrueOrFalse(c.IsNavi)));
            if (can(c, isDel, 'IsDel')) ops.push(a('CategoryDel(' + id + ',' + c.Depth + ')', '删除'));
            if (leaf && can(c, isDel, 'IsDel')) ops.push(a('CategoryClear(' + id + ')', '清空'));
            if (c.IsTem == 1) ops.push(a("CreateHtml('action=class&classid=" + id + "',1)", '生成'));
            if (webPath) ops.push('<a href="' + esc(webPath + '&ClassID=' + id) + '" target="_blank">预览</a>');
            var order = can(c, isOrder, 'IsOrder') ? (c.OrderId > 0 ? a("AjaxFun('Category/Order.aspx','action=up&Classid=" + id + "',' ')", '↑') : '') + ' ' +
                (c.OrderId < c.MaxOrderId ? a("AjaxFun('Category/Order.aspx','action=down&Classid=" + id + "',' ')", '↓') : '') : '';
            html.push('<tr id="node-' + c.Depth + '-' + id + '" data-depth="' + c.Depth + '"' + (c.Parentid ? ' class="child-of-node-' + (c.Depth - 1) + '-' + c.Parentid + '"' : '') + '>' +
                '<td style="padding-left:' + (6 + 18 * c.Depth) + 'px">' + (c.Depth > 0 ? '└ ' : '') + name + '</td><td>' + id + '</td><td>' + esc(c.TypeName) + '</td><td>' + esc(c.ModelName) +
                '</td><td>' + order + '</td><td>' + ops.join(' | ') + '</td></tr>');
        });
        return html.join('');
    };
    function treeRows(table, node) {
        var tr = $(table).find(node).first(), d = num(tr.attr('data-depth'), 0), list = tr;
        tr.nextAll('tr').each(function () { if (num($(this).attr('data-depth'), 0) <= d) return false; list = list.add(this); });
        return list;
    }
    // TreeGridAdd(table,parent,rows,node,parentNode)：加在 parent 行（及其下级）之后；parent 为 ' tbody' 时加在最后
    win.TreeGridAdd = function (table, parent, rows, node) {
        var t = $(table).first(), p = /^\s*tbody$/.test(parent || '') ? $() : treeRows(t, parent);
        if (node) t.find(node).remove();
        if (p.length) p.last().after(rows); else (t.find('tbody').length ? t.find('tbody').first() : t).append(rows);
    };
    // TreeGridModi(table,parent,rows,node)：换掉 node 行，并把它连同下级放到 parent 行（前一行；' tbody' 为最前）之后
    win.TreeGridModi = function (table, parent, rows, node) {
        var t = $(table).first(), tr = t.find(node).first(), sub, nr, p;
        if (!tr.length) { TreeGridAdd(table, parent, rows); return; }
        sub = treeRows(t, node).not(tr);
        tr.replaceWith(rows);
        nr = t.find(node).first().add(sub);
        p = /^\s*tbody$/.test(parent || '') ? t.find('tr').not(nr).first() : t.find(parent).first();
        if (!p.length || nr.is(p)) return;
        if (/^\s*tbody$/.test(parent || '')) p.before(nr); else p.after(nr);
    };
    win.TreeGridDel = function (table, node) { treeRows(table, node).remove(); };
    win.CategoryAdd = function (parentId) { CreateWindow('Category/Add.aspx?parentid=' + parentId, '添加栏目', 'Category/Add_Two.aspx?parentid=' + parentId, 500, 260); };
    win.CategoryAdd_Two = function (parentId, type, modelId, scheme) {
        var q = 'parentid=' + parentId + '&Type=' + type + '&Modelid=' + modelId + '&SchemeClassID=' + (scheme || 0);
        CreateWindow('Category/Add_Two.aspx?action=view&' + q, '添加栏目', 'Category/Add_Two.aspx?action=save&' + q, 800, 500);
    };
    win.SpecialAdd_Two = function (parentId, type, modelId, scheme) {
        var q = 'parentid=' + parentId + '&Type=' + type + '&Modelid=' + modelId + '&SchemeClassID=' + (scheme || 0);
        CreateWindow('Special/Add_Two.aspx?action=view&' + q, '添加专题', 'Special/Add_Two.aspx?action=save&' + q, 800, 500);
    };
    win.CategoryModi = function (id, type) { CreateWindow('Category/Modi.aspx?ClassId=' + id + '&Type=' + (type || 0), '修改栏目', 'Category/Modi.aspx?action=save&ClassId=' + id, 800, 500); };
    win.CategoryDel = function (id) { Dialog.confirm('确定删除此栏目及栏目内的内容吗？', function () { AjaxFun('Category/Del.aspx', 'Classid=' + id, ' '); }); };

    // ---- 内容 ----
    win.ArtiViewList = function (classId, type) { openWork('Arti/Lists.aspx', 'action=view&Type=' + (type || 0) + '&classid=' + classId); };
    function artiQuery(classId, type, fieldId, artiId) { return 'classid=' + classId + '&Type=' + (type || 0) + (fieldId ? '&FieldID=' + fieldId : '') + (artiId ? '&ArtiID=' + artiId : ''); }
    // CategoryAddArti(classid,type,fieldid,artiid,query,w,h,move)
    win.CategoryAddArti = function (classId, type, fieldId, artiId, query, w, h) {
        var q = artiQuery(classId, type, fieldId, artiId) + (query || '');
        CreateWindow('Arti/Add.aspx?' + q, '添加内容', 'Arti/Add.aspx?action=save&' + q, w || 800, h || 500);
    };
    // CategoryModiArti(classid,id|grid,type,,fieldid,w,h,move)：回执刷新本栏目列表 #flex栏目_Type；按模型列出时没有它，保存后刷新按模型的列表 #flex1
    win.CategoryModiArti = function (classId, grid, type, x, fieldId, w, h) {
        var q = artiQuery(classId, type, fieldId);
        GridModiy(grid, 'Arti/Modi.aspx?' + q, '修改内容', 'Arti/Modi.aspx?action=save&' + q, w || 800, h || 500, null, null, null, null, null, null, function () {
            if (!$('#flex' + classId + '_' + (type || 0)).length) reloadGrid($('#flex1'));
        });
    };
    // ArtiOperate(query,el,url)：切换属性（url 默认 Arti/Operate_Property.aspx），回执为图标时换掉单元格内容
    win.ArtiOperate = function (query, el, url) {
        AjaxFun(url || 'Arti/Operate_Property.aspx', 'action=property&' + query, ' ', function (t, a) { if (!a && /\.png/i.test(t)) $(el).html(ShowTrueOrFalse(/true\.png/i.test(t))); else reloadGrid($(el).closest('table')); });
    };
    // TSClass/TSSpecial/MoveClass(目录,type,classid,grid,modelid)：对选中内容推送/推送链接/移动；没有 modelid 时为列表页的 ModelID；按模型列出（ArtiList）时保存后刷新列表
    function pushWin(page, title, extra) {
        return function (dir, type, classId, grid, modelId) {
            var id = GridReadID(grid);
            if (!id) return;
            var q = 'Type=' + type + '&ClassId=' + (classId || 0) + '&ModelId=' + (modelId || win.ModelID || '') + '&Id=' + id + (extra || '');
            CreateWindow(dir + '/' + page + '?' + q, title, dir + '/' + page + '?action=save&' + q, 400, 400, null, null, null, null, null, null, function () { if (dir === 'ArtiList') reloadGrid(grid); });
        };
    }
    win.TSClass = pushWin('Push_CateTree.aspx', '推送到栏目');
    win.TSSpecial = pushWin('Push_SpeTree.aspx', '推送链接到专题');
    win.MoveClass = pushWin('Modi_Move.aspx', '移动到栏目', '&Move=true');
    // 关联模型字段的值按视图写的 ,a,b, 形式增减
    win.Content_Arti_AddField = function (input, id) { var e = $('#' + input), v = String(e.val() || ''); e.val((v || ',') + id + ','); };
    win.Content_Arti_RemoveField = function (input, id) { var e = $('#' + input), v = $.grep(String(e.val() || '').split(','), function (x) { return x && x !== String(id); }).join(','); e.val(v ? ',' + v + ',' : ''); };
    win.AcquisitionContentReload = function () { reloadGrid(); };

    // ---- 静态生成 ----
    // CreateHtml(query,mode)：把生成参数交给生成处理页（没有要生成的ID时不提交）
    win.CreateHtml = function (query, mode) {
        if (!/(classid|specialid|id)=\d/i.test(query || '')) return;
        AjaxFun(CreateHtml.url, String(query) + '&mode=' + (mode || ''), '正在生成，请稍候...');
    };
    win.CreateHtml.url = 'AdminFun/CreateHtml.aspx';
    win.CreateHtmlTree = function (n, all) { toast('生成进度：' + n + '/' + all); };
    // CategoryCreate('Class'|'Content')：选栏目后生成栏目页或栏目下全部内容
    win.CategoryCreate = function (type) {
        CreateWindow('Category/Operate_Create.aspx?Type=' + type, type === 'Class' ? '生成栏目' : '生成内容', function (o) {
            var ids = $(o.doc()).find('input:checked,select[name=ClassID],input[type=text][name=ClassID],input[type=hidden][name=ClassID]').map(function () { return this.value; }).get().join(',');
            if (!ids) { Dialog.alert('请选择栏目。'); return; }
            o.close();
            CreateHtml('action=' + (type === 'Class' ? 'class' : 'content') + '&classid=' + ids, 1);
        }, 500, 400);
    };

    // ---- 文件 ----
    // DownFile(url)：在外壳的下载框 #DownFileWin 中打开（下载链接也以它为 target）
    win.DownFile = function (u) {
        var f = $id('DownFileWin');
        try { if (!f && top !== win) f = top.document.getElementById('DownFileWin'); } catch (e) { }
        if (!f) f = $('<iframe id="DownFileWin" name="DownFileWin" style="display:none"/>').appendTo(doc.body)[0];
        f.src = abs(u);
    };
    // UploadFile(key,type,query,multi,extra,title,ext,size)：选择文件交上传处理页（存入网站设置的上传目录），
    // 回执 ['1',msg,地址]；地址填入 id（或 name）为 key 的输入框并触发 change；有 UploadFile.fun[key] 时改交它 (地址,extra,key)
    win.UploadFile = function (key, type, query, multi, extra, title, ext, size) {
        var id = 'up' + new Date().getTime(), file = $('<input type="file" name="FileData"/>'), info = $('<div class="adm-msg"/>'), o, timer;
        function done(a) {
            var path = a[2] || '', f = UploadFileFun[key], e = $('[id="' + key + '"]');
            if (!e.length) e = $('[name="' + key + '"]');
            if (fn(f)) f(path, extra, key); else e.val(path).trigger('change');
        }
        function send() {
            var fl = file[0].files, fd = new FormData(), q = 'UploadID=' + id + '&type=' + encodeURIComponent(type || '') + (ext ? '&FileExt=' + encodeURIComponent(ext) : '') + (num(size, 0) ? '&FileSize=' + num(size, 0) : '');
            if (!fl || !fl.length) { Dialog.alert('请选择要上传的文件。'); return; }
            fd.append('FileData', fl[0]);
            timer = setInterval(function () {
                $.get(abs('AdminFun/GetUploadProgressInfo.aspx'), { UploadID: id, r: Math.random() }, function (t) { var a = parse(t).arr; if (a) info.text('已上传 ' + a[1] + '%'); }, 'text');
            }, 1000);
            info.text('正在上传，请稍候...');
            post(join(join(UPLOAD, q), query), fd, { box: o, onOk: done }, true).always(function () { clearInterval(timer); });
        }
        o = box(title || '上传文件', $('<div/>').append(file, info), [['上传', send], ['关闭', function (o) { o.close(); }]], 420);
        return o;
    };
    var UPLOAD = 'AdminFun/UpFile.aspx';
    win.UploadFileFun = win.UploadFile.fun = {};
    // DirImgWin(input|fn,type,query,cutpic)：填写文件地址
    win.DirImgWin = function (target, type) {
        var old = target && !fn(target) ? $(target).val() : '', v = win.prompt('文件地址', old || '');
        if (v == null) return;
        if (fn(target)) target(v); else $(target).val(v);
    };
    // imgFileDiv(div,inputName,inputId,size,ext,upType,syscutpic,width,height,value,isEdit,isInput,cutType,title)（VelbeVio.Window.UpFile.upFileView）：
    // 地址输入框（isInput 为空时隐藏）、图片预览，可编辑时有上传、裁剪、清除
    win.imgFileDiv = function (div, name, id, size, ext, upType, cut, w, h, value, isEdit, isInput, cutType, title) {
        var d = $(div), img = $('<img alt=""/>').css({ maxWidth: num(w, 160), maxHeight: num(h, 120), display: 'block', margin: '2px 0' }),
            e = $('<input/>').attr({ type: isInput ? 'text' : 'hidden', name: name, id: id, size: 50 }).val(value || '');
        function show() { var v = $.trim(e.val()); img.toggle(!!v && /\.(jpe?g|gif|png|bmp|webp)$/i.test(v)).attr('src', v); }
        d.empty().append(e, img);
        if (isEdit) d.append($('<input type="button" value="上传"/>').on('click', function () { UploadFile(id, upType || 'Pic', cut ? 'syscutpic=' + encodeURIComponent(cut) : '', null, null, title, ext, size); }), ' ',
            $('<input type="button" value="裁剪"/>').on('click', function () { CutPicFun(id); }), ' ', $('<input type="button" value="清除"/>').on('click', function () { e.val('').trigger('change'); }));
        e.on('change', show);
        show();
    };
    // CutPicFun(inputId,value)：按所选方式与宽高缩放图片（AdminFun/ReadFileUrl.aspx action=cut，另存为 文件名_n），新地址填回输入框
    win.CutPicFun = function (id, value) {
        var e = $('[id="' + id + '"]'), v = value || e.val(), f;
        if (!v) { Dialog.alert('请先上传图片。'); return; }
        f = $('<div>方式 <select><option value="hw">按宽高</option><option value="w">按宽</option><option value="h">按高</option><option value="hwc">按宽高居中裁剪</option></select> 宽 <input type="text" size="4"/> 高 <input type="text" size="4"/></div>');
        box('裁剪图片', f, [['确定', function (o) {
            var c = f.find('select').val() + '||' + num(f.find('input').eq(0).val(), 0) + '|' + num(f.find('input').eq(1).val(), 0);
            $.post(abs('AdminFun/ReadFileUrl.aspx'), { FileUrl: v, action: 'cut', syscutpic: c }, function (t) { o.close(); e.val($.trim(t).replace(/^\([^)]*\)/, '')).trigger('change'); }, 'text');
        }], ['关闭', function (o) { o.close(); }]], 420);
    };
    // FileUploadHtmlView(,文件ID,,,名称,地址,字段名,模型ID)：附件加入字段的附件列表 #字段名_模型ID_configView（与 ArtiFun.File.View 的行相同）
    win.FileUploadHtmlView = function (a, id, b, c, title, url, field, modelId) {
        $('[id="' + field + '_' + modelId + '_configView"]').append($('<li/>').attr('id', field + '_' + modelId + '_File_' + id).append('<span class="FileMove" title="拖动排序" style="cursor:move">≡</span> ', $('<a target="_blank"/>').attr('href', url).text(title), ' ',
            $('<input type="hidden"/>').attr('name', field + '_' + modelId).val(id), ' ', $('<a href="#">删除</a>').on('click', function () { $(this).parent().remove(); return false; })));
    };
    // FirefoxDisabled(id|元素)：停用按钮或其中的输入
    win.FirefoxDisabled = function (x) { var e = typeof x === 'string' ? $('[id="' + x + '"]') : $(x); e.find(':input').addBack().filter(':input').prop('disabled', true); };
    // WdatePicker({dateFmt,startDate,el})：在当前输入框上开日期选择（npm flatpickr，/Admin/js/）
    win.WdatePicker = function (opt) {
        var el = opt && opt.el ? (typeof opt.el === 'string' ? $id(opt.el) : opt.el) : win.event && win.event.target, fmt = (opt && opt.dateFmt) || 'yyyy-MM-dd';
        if (!el || el.readOnly || el.disabled) return;
        if (!$('link[href$="flatpickr.min.css"]').length) $('<link rel="stylesheet"/>').attr('href', ROOT + 'js/flatpickr.min.css').appendTo(doc.head);
        loadScript(ROOT + 'js/flatpickr.min.js', function () { return !!win.flatpickr; }, function () {
            loadScript(ROOT + 'js/flatpickr.zh.js', function () { return !!(flatpickr.l10ns && flatpickr.l10ns.zh); }, function () {
                if (!el._flatpickr) flatpickr(el, { locale: 'zh', allowInput: true, enableTime: /H/.test(fmt), enableSeconds: /s/.test(fmt), time_24hr: true,
                    dateFormat: fmt.replace('yyyy', 'Y').replace('MM', 'm').replace('dd', 'd').replace('HH', 'H').replace('mm', 'i').replace('ss', 'S') });
                el._flatpickr.open();
            });
        });
    };
    win.FormAtHtmlFun = function (at, mdbId, saveUrl) {
        var ta = $('<textarea style="width:100%;height:200px"/>').val(decodeURIComponent(String(at || '').replace(/\+/g, ' ')));
        box('条件', ta, [['保存', function (o) { AjaxFun(saveUrl, 'xml=' + encodeURIComponent(ta.val()), ' ', function (t, a) { if (a && a[0] != '0') o.close(); }); }], ['关闭', function (o) { o.close(); }]], 600);
    };
    win.TemExportFile = function (id) {
        var u = lastUrl;
        // 模板组的导出文件由 Tem/Class/Operate_Down.aspx 下载，模板的由导出页 action=down
        Dialog.confirm('导出文件已存在。', function () { DownFile(/Tem\/Class\//i.test(u) ? 'Tem/Class/Operate_Down.aspx?id=' + id : u + '?action=down&id=' + id); }, function () { AjaxFun(u, 'action=create&id=' + id, '正在导出，请稍候...'); }, 360, 0, '下载', '重新生成');
    };
    win.IISSiteIf = function (id) { Dialog.confirm('站点不存在，要重新建立吗？', function () { AjaxFun('WebIIS/Operate_Detection.aspx', 'action=create&id=' + id, ' '); }); };
    win.StyleModuleIsExit = function (action, dir, mdbId) {
        Dialog.confirm('样式模块已存在，要覆盖吗？', function () { AjaxFun('Tem/StyleModule/Add_Down.aspx', 'action=' + action + '&Dir=' + encodeURIComponent(dir) + '&MdbId=' + mdbId + '&create=1&newcreate=1', ' '); });
    };
    win.StyleModuleWHelpDemo = function (u) { win.open(u); };
    win.SpreadView = function (styleId, listId) { win.open(abs('Tem/StyleModule/Lists_View.aspx?yid=' + styleId + '&listid=' + listId)); };
    // 样式模块效果（Tem/StyleModule/Lists_View）：所选模板中显示样式模块 yid（或所选扩展样式）的列表，经模板预览 Tem/List/Lists_View（Type=0）；
    // 打开时没有模板则选第一个模板组的第一个模板
    win.StyleModuleViewShow = function (first) {
        var f = $('#form1'), v = function (n) { return f.find('[name=' + n + ']').val() || ''; }, list = v('listid');
        if (!list) {
            if (first !== true) { Dialog.alert('请选择模板。'); return; }
            var c = $('#ClassId option[value!=""]').first().val();
            if (c) $.post(abs('Tem/List/Lists_Option.aspx?ListType=1'), { id: c }, function (h) { $('#ClassId').val(c); $('#ListId').html(h).find('option[value!=""]').first().prop('selected', true); if ($('#ListId').val()) { LoadTemSpread('.ListViewTem #SpId', $('#ListId').val()); StyleModuleViewShow(); } });
            return;
        }
        var label = '<velbevio type="list" name="' + v('ShortName') + '" style="' + (v('spid') || 0) + '" stylemoduleid="' + v('yid') + '" top="5"></velbevio>';
        $('#StyleModuleViewFrame').attr('src', abs('Tem/List/Lists_View.aspx?listid=' + encodeURIComponent(list) + '&Type=0&Content=' + encodeURIComponent(label)));
    };
    win.Cateondblclick = function (el, name) { $('input[name="' + name + '"]').prop('checked', el.checked); };

    // ---- 小菜单 ----
    win.popUpMenu = function (items) { this.items = items || []; };
    function showMenu(el, items, x, y) {
        $('.adm-menu').remove();
        var o = $(el).offset(), ul = $('<ul class="adm-menu"/>').css({ left: o.left + (x || 0), top: o.top + $(el).outerHeight() + (y || 0) }).appendTo(doc.body);
        $.each(items, function (i, it) {
            if (it.line) { ul.append('<li class="line"></li>'); return; }
            $('<li/>').text(it.text).appendTo(ul).on('click', function () {
                ul.remove();
                if (!fn(it.cmd)) return;
                if ('selected' in it) { it.cmd(it.selected); it.selected = !it.selected; } else it.cmd();
            });
        });
        ul.on('mouseleave', function () { ul.remove(); });
    }
    win.menuAdmin = { init: function () { var m = { add: function (el, menu, x, y) { $(el).on('mouseenter', function () { showMenu(this, menu.items, x, y); }); return m; } }; return m; } };

    // ---- 只作装饰的函数 ----
    win.killErrors = function () { return true; };
    $.fn.btn = function () { var s = this; return { enable: function () { return s.prop('disabled', false); }, disable: function () { return s.prop('disabled', true); } }; };

    // ---- 后台外壳（/Admin/Default.aspx）：顶部菜单、用户信息、左侧菜单，左侧链接在工作区 .Rnr 打开 ----
    win.AdminShell = function () {
        workEvents();
        function answer(t) { var a = parse(t).arr; if (a && String(a[0]) === '-1') { relogin(); return false; } return true; }
        $.ajax({ type: 'POST', url: ROOT + 'Banner.aspx', dataType: 'text' }).done(function (t) {
            if (!answer(t)) return;
            $('ul.banner').html(t);
            var first = $('ul.banner li.on').first();
            if (!first.length) first = $('ul.banner li').first();
            first.find('a').trigger('click');
        });
        $.ajax({ type: 'POST', url: ROOT + 'UserMess.aspx', dataType: 'text' }).done(function (t) { if (answer(t)) $('.usermess').html(t); });
        $('ul.banner').on('click', 'li', function () { $(this).addClass('on').siblings().removeClass('on'); });
        $('.l_nav').on('click', 'a', function (e) {
            var h = $(this).attr('href');
            if (!h || h.charAt(0) === '#' || /^javascript:/i.test(h) || this.target === '_blank') return;
            e.preventDefault();
            $('.l_nav a.on').removeClass('on');
            $(this).addClass('on');
            openWork(h);
        });
    };

    // ---- 内容表单（Arti/Add、Modi 的字段输出）----
    // AltDiv(sel,offset,text,max)：输入框的字数提示
    win.AltDiv = function (sel, offset, text) { $(sel).attr('title', text); };
    $.fn.customInput = function () { return this; };
    // chosen()：下拉框仍是原生的 select；联动字段刷新选项后的 hide() 不藏它（样式 select.chosen）
    $.fn.chosen = function () { return this.addClass('chosen'); };
    // CkeditorView(id,{skin,toolbar,height,width},pageNav,readOnly)：在文本框 id 上起 CKEditor 4（npm ckeditor4，/Admin/CkEditor/），提交前写回文本框
    function syncEditors(w) { try { if (w && w.CKEDITOR) $.each(w.CKEDITOR.instances, function (k, e) { e.updateElement(); }); } catch (e) { } }
    function loadScript(src, ready, cb) {
        if (ready()) { cb(); return; }
        var s = doc.createElement('script');
        s.src = src;
        s.onload = cb;
        (doc.head || doc.documentElement).appendChild(s);
    }
    win.CkeditorView = function (id, opt, nav, readOnly) {
        win.CKEDITOR_BASEPATH = ROOT + 'CkEditor/';
        loadScript(ROOT + 'CkEditor/ckeditor.js', function () { return !!win.CKEDITOR; }, function () {
            var ta = $id(id), o = { language: 'zh-cn', versionCheck: false, clipboard_handleImages: false, readOnly: !!readOnly };
            opt = opt || {};
            if (!ta || CKEDITOR.instances[id]) return;
            if ($.inArray(opt.skin, ['kama', 'moono', 'moono-lisa']) >= 0) o.skin = opt.skin;
            if (opt.toolbar && CKEDITOR.config['toolbar_' + opt.toolbar]) o.toolbar = opt.toolbar;
            if (num(opt.height, 0)) o.height = num(opt.height, 0);
            if (opt.width && /^\d+(px|%)?$/.test(opt.width)) o.width = opt.width;
            o.filebrowserUploadUrl = abs(UPLOAD) + '?type=File&responseType=json';
            o.filebrowserImageUploadUrl = abs(UPLOAD) + '?type=Pic&responseType=json';
            CKEDITOR.replace(ta, o);
        });
    };
    // LoadChange(select,url,target)：按所选分类读取模板下拉项
    win.LoadChange = function (el, url, target) { $.post(abs(url), { id: $(el).val() }, function (h) { $(target).html(h); }); };
    // EditorWordImport(编辑器id)（Editor.AddFunction 的“导入Word”）：上传 Word 文件（存入上传目录），交 AdminFun/WordToHtml.aspx（POST WordFileUrl）转为 HTML，
    // 插入编辑器（没有编辑器时加到文本框）；转换出错时回答 ['0',错误]，照常提示
    win.EditorWordImport = function (id) {
        UploadFileFun['EditorWord_' + id] = function (path) {
            AjaxFun('AdminFun/WordToHtml.aspx', { WordFileUrl: path }, '正在导入Word，请稍候...', function (t, a) {
                var b = /<body\b[^>]*>([\s\S]*?)(<\/body>|$)/i.exec(t || ''), e = win.CKEDITOR && CKEDITOR.instances[id];
                if (a || !t) return;
                if (b) t = b[1];
                if (e) e.insertHtml(t); else $('[id="' + id + '"]').val(function (i, v) { return v + t; });
            });
        };
        UploadFile('EditorWord_' + id, 'File', '', null, null, '导入Word', 'doc|docx');
    };

    // ---- [templates] ----
    // InstallPlus(插件名,…)：模板用到未安装的插件时，提示并打开插件列表去安装
    win.InstallPlus = function (names) { Dialog.confirm('模板用到了未安装的插件：' + esc(names) + '。要打开插件列表安装吗？', function () { AjaxFun('Plus/Management/Lists.aspx', 'action=view', ' ', '.Rnr'); }); };
    // TextClick/TextClickCss(textarea)：代码框里 Tab 键写入制表符
    win.TextClick = win.TextClickCss = function (el) {
        if (!el || $(el).data('tab')) return;
        $(el).data('tab', 1).on('keydown', function (e) {
            if (e.which !== 9) return;
            e.preventDefault();
            var s = this.selectionStart, v = this.value;
            this.value = v.slice(0, s) + '\t' + v.slice(this.selectionEnd);
            this.selectionStart = this.selectionEnd = s + 1;
        });
    };
    // 区块（Tem/Tem/Lists 的 #TemBlockForm，字段 xT0 名称、xT0_1 类型、xT1 HTML、xT3 CSS）：id 空为添加
    win.TemBlockEdit = function (id) {
        var f = $('#TemBlockForm').show();
        f[0].reset();
        $('#xID').val(id || '');
        if (id) AjaxFun('Tem/Tem/Modi.aspx', 'id=' + id + '&objid=x', ' ', function () { $('#xT0_1').val($('#xT0_1').attr('value') || '0'); });
    };
    win.TemBlockSave = function (listId) {
        var id = $('#xID').val(), q = ReadInputValue('TemBlockForm');
        AjaxFun(id ? 'Tem/Tem/Modi.aspx' : 'Tem/Tem/Add.aspx', q + '&action=save&id=' + (id || listId) + '&Label=' + encodeURIComponent('<velbevio type="template"' + (id ? ' id="' + id + '"' : '') + '></velbevio>'), ' ',
            function (t, a) { if (a && String(a[0]) !== '0') { $('#TemBlockForm').hide(); $('#flex1').flexReload(); } });
    };
    // 样式模块（Tem/StyleModule/Lists 的 #StyleModuleForm，字段 xTitle、xT11_0…xT11_7、xT14，同 Modi.aspx 回填的脚本）
    win.StyleModuleEdit = function (id, mdbId) {
        var f = $('#StyleModuleForm').show();
        f[0].reset();
        $('#xID').val(id || '');
        if (mdbId) $('#xT11_0').val(mdbId);
        if (id) AjaxFun('Tem/StyleModule/Modi.aspx', 'id=' + id + '&action=x', ' ', function () { $('#xT11_0').val($('#xT11_0').attr('value')); });
    };
    win.StyleModuleSave = function () {
        var id = $('#xID').val();
        AjaxFun('Tem/StyleModule/Add.aspx', ReadInputValue('StyleModuleForm') + '&action=string' + (id ? '&id=' + id : ''), ' ',
            function (t, a) { if (a && String(a[0]) !== '0') { $('#StyleModuleForm').hide(); $('#flex1').flexReload(); } });
    };
    // ItemViewFun(样式模块ID,,保存后回调)：在窗口中打开样式模块列表并编辑该模块
    win.ItemViewFun = function (id, x, saved) {
        CreateWindow('Tem/StyleModule/Lists.aspx?action=view', '修改样式模块', null, 900, 560, null, null, null, null, null, function (o) {
            var w = o.frame[0].contentWindow;
            if (w.StyleModuleEdit) w.StyleModuleEdit(id);
        }, null, null, null, null, null, function () { if (fn(saved)) saved(); });
    };
    // AddStyleModleSave()/ChangeTextFunAdd(id)：样式模块存好（或下载安装）后刷新列表
    win.AddStyleModleSave = win.ChangeTextFunAdd = function () { reloadGrid(); };
    // StyleModuleWHelpView(目录)：网络样式模块的说明（Tem/StyleModule/Lists_Help）
    win.StyleModuleWHelpView = function (path) { CreateWindow('Tem/StyleModule/Lists_Help.aspx?action=' + encodeURIComponent(path), '样式模块说明', null, 600, 400); };
    // 在线样式模块（Tem/StyleModule/Add_Lists 的行，读自 StyleModule.WwwReadStyle）：样式列“图片|$|||||$|名称”，操作列“样式||||目录”；安装经 Add_Down，装好后刷新样式模块列表
    win.StyleModuleWwwName = function (v) { var p = String(v || '').split('|$|||||$|'); return (p.length > 1 && p[0] ? '<img src="' + esc(p[0]) + '" height="40" alt="" style="vertical-align:middle" /> ' : '') + esc(p[p.length - 1]); };
    win.StyleModuleWwwOp = function (v) {
        var p = String(v || '').split('||||'), a = esc(JSON.stringify(p[0])), d = esc(JSON.stringify(p.length > 1 ? p[1] : p[0]));
        return '<a href="#" onclick="StyleModuleDown(' + a + ',' + d + ');return false;">安装</a> <a href="#" onclick="StyleModuleWHelpView(' + d + ');return false;">说明</a>';
    };
    win.StyleModuleDown = function (action, dir) {
        var o = win.StyleModuleWww || {};
        AjaxFun('Tem/StyleModule/Add_Down.aspx', 'action=' + encodeURIComponent(action) + '&Dir=' + encodeURIComponent(dir) + '&MdbId=' + encodeURIComponent(o.MdbId || '') + '&iswin=' + encodeURIComponent(o.iswin || '') + '&objid=' + encodeURIComponent(o.objid || ''), '正在下载安装，请稍候...',
            function (t, a) { if (a && String(a[0]) === '1') { try { if (parent !== win && parent.jQuery) parent.jQuery('#flex1').flexReload(); } catch (e) { } } });
    };
    // LoadTemSpread(下拉框,模板ID)：模板的扩展样式选项（Tem/Spread/Lists_Option）
    win.LoadTemSpread = function (sel, listId) { $.post(abs('Tem/Spread/Lists_Option.aspx'), { id: listId }, function (h) { $(sel).html(h); }, 'text'); };
    // LoadSpreadView(名称框,模板ID,CSS框)：选模板已有的一个扩展样式，调入其名称与 CSS（读自 Tem/Spread/Modi）
    win.LoadSpreadView = function (nameId, listId, cssId) {
        var s = $('<select/>');
        LoadTemSpread(s, listId);
        box('调入扩展样式信息', s, [['调入', function (b) {
            if (!s.val()) return;
            $.post(abs('Tem/Spread/Modi.aspx'), { id: s.val() }, function (h) {
                var d = $('<div/>').html(h);
                $('#' + nameId).val(d.find('[name=CssName]').val());
                $('#' + cssId).val(d.find('[name=CssContent]').val());
                b.close();
            }, 'text');
        }], ['关闭', function (b) { b.close(); }]], 400);
    };
    // TemFrameEdit(地址,标题)：可视化编辑（Tem/List/Modiy_Module.aspx?listid=）与布局编辑（Tem/List/Modi_shape.aspx?id=）在大窗口的 iframe 中按其地址打开（页面按自身地址载入 Module.js、shape.js）
    win.TemFrameEdit = function (url, title) {
        box(title, $('<iframe frameborder="0"/>').attr('src', abs(url)).css({ width: '100%', height: $(win).height() - 130, border: 0, display: 'block' }), null, $(win).width() - 40);
    };
    // ModuleOpenWinCloseButton()：模板不能可视化显示时，打开它的窗口（TemFrameEdit）留着原因，下面加上“关闭”按钮
    win.ModuleOpenWinCloseButton = function () {
        var o = boxes[boxes.length - 1];
        if (o && !o.el.children('.f').length) $('<div class="f"/>').append($('<input type="button" value="关闭"/>').on('click', o.close)).appendTo(o.el);
    };
    // LabelLoad(id)：标签生成的一条标签（Tem/Label/Lists_Load）插入模板 HTML 框的光标处；没有该框时显示出来供复制
    win.LabelLoad = function (id) {
        AjaxFun('Tem/Label/Lists_Load.aspx', 'id=' + id, ' ', function (t) {
            var ta = $('#htmlcontent')[0];
            if (ta) {
                var s = ta.selectionStart || 0;
                ta.value = ta.value.slice(0, s) + t + ta.value.slice(ta.selectionEnd || s);
                ta.focus();
            } else box('标签代码', $('<textarea style="width:100%;height:160px" readonly="readonly"/>').val(t), [['关闭', function (b) { b.close(); }]], 600);
        });
    };

    // ---- [content] ----
    // 栏目树的行操作：改类型、移动、导航属性、清空内容；工具栏：快速添加、合并
    win.CategoryType = function (id) { CreateWindow('Category/Modi_Type.aspx?ClassID=' + id, '修改栏目类型', 'Category/Modi_Type.aspx?action=save&ClassID=' + id, 400, 200); };
    win.CategoryMove = function (id) { CreateWindow('Category/Operate_Move.aspx?ClassId=' + id, '移动栏目', 'Category/Operate_Move.aspx?action=save&ClassId=' + id, 400, 200); };
    win.CategoryOperate = function (id, word, el) {
        AjaxFun('Category/Operate.aspx', 'action=property&wordtype=' + word + '&Classid=' + id, ' ', function (t, a) { if (!a) $(el).html('导航' + ShowTrueOrFalse(/true\.png/i.test(t))); });
    };
    win.CategoryClear = function (id) { Dialog.confirm('确定清空此栏目内的全部内容吗？', function () { AjaxFun('Category/Del_Clear.aspx', 'Classid=' + id, ' '); }); };
    win.CategoryFast = function (parentId) { CreateWindow('Category/Add_Fast.aspx?parentid=' + parentId, '快速添加栏目', 'Category/Add_Fast.aspx?action=save&parentid=' + parentId, 500, 360); };
    win.CategoryMerge = function () { CreateWindow('Category/Modi_Merge.aspx', '合并栏目', 'Category/Modi_Merge.aspx?action=save', 400, 200); };
    // 专题列表（Special/Lists 的 #flex1）的列与行操作
    win.SpecialNameFun = function (value, id, row) {
        var sub = "AjaxFun('Special/Lists.aspx','action=view&parentid=" + id + "',' ','.Rnr')", js = row[6] == 0 && row[8] == 0 ? 'ArtiViewList(' + id + ',1)' : sub;
        return '<a href="#" onclick="' + js + ';return false;">' + value + '</a>' + (row[6] == 0 ? ' <a href="#" onclick="' + sub + ';return false;">[下级' + (row[8] > 0 ? row[8] : '') + ']</a>' : '');
    };
    win.SpecialOrderFun = function (value, id) { return '<input type="text" size="3" name="OrderID" value="' + esc(value) + '" /><input type="hidden" name="OrderID" value="' + esc(id) + '" />'; };
    win.SpecialPropertyFun = function (value, id, row, i, c) {
        return '<a href="#" onclick="ArtiOperate(\'wordtype=' + c.name + '&id=' + id + '\',this,\'Special/Operate.aspx\');return false;">' + ShowTrueOrFalse(value) + '</a>';
    };
    win.SpecialModi = function (id) { CreateWindow('Special/Modi.aspx?SpecialId=' + id, '修改专题', 'Special/Modi.aspx?action=save&SpecialId=' + id, 800, 500); };
    win.SpecialMove = function (id) { CreateWindow('Special/Modi_Move.aspx?SpecialId=' + id, '移动专题', 'Special/Modi_Move.aspx?action=save&SpecialId=' + id, 400, 200); };
    win.SpecialMerge = function () { CreateWindow('Special/Modi_Merge.aspx', '合并专题', 'Special/Modi_Merge.aspx?action=save', 400, 200, null, null, null, null, null, null, function () { $('#flex1').flexReload(); }); };
    win.SpecialClear = function (id) { Dialog.confirm('确定清空此专题内的全部内容吗？', function () { AjaxFun('Special/Del_Clear.aspx', 'Specialid=' + id, ' '); }); };
    // 内容列表的标题列：值为“缩略图|$|||||$|标题”，按模型列出时前有“｛所属栏目链接｝”
    function artiTitle(value, js) {
        var p = String(value == null ? '' : value).split('|$|||||$|'), pic = p.length > 1 ? p.shift() : '', t = p.join(''), i = t.indexOf('｝'), pre = '';
        if (t.charAt(0) === '｛' && i > 0) { pre = t.slice(0, i + 1); t = t.slice(i + 1); }
        return pre + (pic ? '<span title="' + esc(pic) + '">[图]</span>' : '') + '<a href="#" onclick="' + esc(js) + ';return false;">' + (t || '（无标题）') + '</a>';
    }
    // Arti_TitleFunList(值,id,栏目,Type,,,FieldID,图片域名,上传目录,宽,高,可移动)：点标题修改
    win.Arti_TitleFunList = function (value, id, classId, type, x, y, fieldId, picDomain, upPath, w, h) {
        return artiTitle(value, 'CategoryModiArti(' + classId + ",'" + id + "'," + (type || 0) + ',1,' + (fieldId || 0) + ',' + num(w, 0) + ',' + num(h, 0) + ')');
    };
    // Arti_TitleFunListView(值,id,模型,Type,,图片域名,上传目录,宽,高)：点标题查看
    win.Arti_TitleFunListView = function (value, id, modelId, type, x, picDomain, upPath, w, h) {
        return artiTitle(value, "GridModiy('" + id + "','ArtiList/Lists_View.aspx?Modelid=" + modelId + '&Type=' + (type || 0) + "','查看',null," + num(w, 600) + ',' + num(h, 400) + ')');
    };
    // ArtiList(Type,栏目,id)：按模型列出时，标题前的所属栏目链接打开该栏目的内容列表
    win.ArtiList = function (type, classId) { ArtiViewList(classId, type); return false; };
    // ArtiListFun(模型,{classId,type,modi,del,order,operate,recycle})：定义列定义（Template/System/Model/Field_模型View.yq）所指的列处理函数；
    // 栏目内容列表（classId 有值）在本栏目修改，按模型列出时用所属栏目（操作列的值为“地址|$|||||$|栏目ID”）
    win.ArtiListFun = function (m, o) {
        var t = o.type || 0, dir = o.classId ? 'Arti' : 'ArtiList';
        function cls(v) { return o.classId || String(v || '').split('|$|||||$|')[1] || 0; }
        function prop(v, id, c, url) {
            var q = 'wordtype=' + c.name + '&Type=' + t + '&id=' + id + (o.classId ? '&classid=' + o.classId : '&modelID=' + m);
            return o.operate ? '<a href="#" onclick="ArtiOperate(\'' + q + '\',this' + (url ? ",'" + url + "'" : '') + ');return false;" title="修改属性">' + ShowTrueOrFalse(v) + '</a>' : ShowTrueOrFalse(v);
        }
        win['StartFunList_' + m] = function (v) { return v == '0' ? '正常' : parseInt(v, 10) >= 1000 ? '<font color="blue">转Flv中</font>' : '<font color="red">草稿</font>'; };
        win['TitleFunList_' + m] = function (v, id) { return o.classId ? Arti_TitleFunList(v, id, o.classId, t, 1, 1, 0, '', '', o.w, o.h) : Arti_TitleFunListView(v, id, m, t, 1, '', '', o.w, o.h); };
        win['OrderFunList_' + m] = function (v, id) {
            return o.order ? '<input type="text" style="width:50px" name="OrderID_' + o.classId + '_' + t + '_" value="' + esc(v) + '" /><input type="hidden" name="OrderID_' + o.classId + '_' + t + '_" value="' + esc(id) + '" />' : v;
        };
        win['PropertyFun_' + m] = function (v, id, row, i, c) { return prop(v, id, c, o.classId ? '' : 'ArtiList/Operate_Property.aspx'); };
        win['PropertyAuditFun_' + m] = function (v, id, row, i, c) { return prop(String(v).split('+')[0], id, c, o.classId ? 'Arti/Audit_Property.aspx' : 'ArtiList/Operate_Property.aspx'); };
        win['PropertyFun_no_' + m] = win['PropertyAuditFun_no_' + m] = function (v) { return ShowTrueOrFalse(String(v).split('+')[0]); };
        win['FieldFun_' + m] = function (v, id) {
            var c = cls(v), ops = [], q = 'Type=' + t + (o.classId ? '&ClassID=' + c : '&modelID=' + m);
            if (o.recycle) return '<a href="#" onclick="GridProperty(\'' + id + '\',\'' + dir + '/Restore.aspx?' + q + '\');return false;">还原</a> | <a href="#" onclick="GridDel(\'' + id + '\',\'' + dir + '/Del.aspx?action=recycle&' + q + '\');return false;">删除</a>';
            if (o.modi && c) ops.push('<a href="#" onclick="CategoryModiArti(' + c + ",'" + id + "'," + t + ',1,0,' + num(o.w, 0) + ',' + num(o.h, 0) + ');return false;">修改</a>');
            if (o.del) ops.push('<a href="#" onclick="GridDel(\'' + id + '\',\'' + dir + '/Del.aspx?' + q + '\');return false;">删除</a>');
            if (o.view && c) ops.push('<a href="' + esc(o.view + '?Url=' + encodeURIComponent(String(v || '').split('|$|||||$|')[0]) + '&Type=' + t + '&ClassID=' + c + '&ModelID=' + m + '&ID=' + id) + '" target="_blank">预览</a>');
            return ops.join(' | ');
        };
    };
    // ChangeUrl(模板下拉,原有地址,地址框)：填了跳转地址时不用内容模板（清空下拉并显示“还原”）；ChangeUrlRestore(下拉,链接)：还原模板
    win.ChangeUrl = function (sel, had, el) {
        $(sel).each(function () { if ($(this).data('old') == null) $(this).data('old', $(this).val() || ''); });
        if ($.trim(el.value)) { $(sel).val(''); $('[id="' + sel.replace(/^[.#]/, '') + '_a"]').show(); }
    };
    win.ChangeUrlRestore = function (sel, a) { $(sel).each(function () { if ($(this).data('old') != null) $(this).val($(this).data('old')); }); $(a).hide(); };
    // AddOtherId/AddClassOtherId(id,栏目,隐藏框,Type)：另选栏目或专题，同时添加到那里（选中的ID写入隐藏框）
    function pickOther(page, name, title, classId, input, type) {
        CreateWindow('Arti/' + page + '?Type=' + type + '&ClassId=' + classId + '&Pick=' + encodeURIComponent($id(input).value), title, function (o) {
            $id(input).value = $(o.doc()).find('input[name="' + name + '"]:checked').map(function () { return this.value; }).get().join(',');
            o.close();
            toast($id(input).value ? '保存时同时添加到所选的' + (name === 'AddClassId' ? '栏目' : '专题') + '。' : '没有选择。');
        }, 400, 360);
    }
    win.AddOtherId = function (id, classId, input, type) { pickOther('Push_CateTree.aspx', 'AddClassId', '添加到其他栏目', classId, input, type); };
    win.AddClassOtherId = function (id, classId, input, type) { pickOther('Push_SpeTree.aspx', 'AddSpecialid', '添加到其他专题', classId, input, type); };
    // ArtiFunWin(Type,栏目,字段,标题,选项所在元素,附加参数)：管理字段的选项（ArtiInfo），关窗后重读选项
    win.ArtiFunWin = function (type, classId, field, title, target, query) {
        var q = 'FieldType=' + encodeURIComponent(field) + '&Type=' + type + '&ClassID=' + classId + '&ObjName=' + encodeURIComponent(field) + (query || ''),
            el = /^[.#]/.test(target) ? $(target) : $('[id="' + target + '"]');
        CreateWindow('ArtiInfo/Lists.aspx?action=view&' + q, title, null, 600, 400, null, null, null, null, null, null, null, null, null, null, null, function () {
            $.post(abs('ArtiInfo/Lists_View.aspx'), q, function (h) {
                if ($.trim(h) === 'no') return;
                if (el.is('select')) el.find('option').filter(function () { return !!this.value; }).remove().end().end().append(h); else el.html(h);
            }, 'text');
        });
    };

    // 附件列表字段（filelist，Model_Field_View）：列表 #字段名_模型ID_configView 中每个附件有名为 字段名_模型ID 的隐藏附件ID，保存时 Arti 把它们归到内容
    // fileListAdd(字段名,模型ID,地址,名称,类型)：登记文件（AdminFun/ArtiFile.aspx action=add 得到附件ID），附件加入列表
    function fileListAdd(field, modelId, url, title, type) {
        title = title || String(url).replace(/^.*\//, '').replace(/\.[^.]*$/, '');
        AjaxFun('AdminFun/ArtiFile.aspx', { action: 'add', FileUrl: url, FileName: title, FileType: type || 0 }, ' ', function (t, a) {
            if (a && a[0] == '1') FileUploadHtmlView('', a[2], '', '', title, url, field, modelId);
        });
    }
    // fileListSend(文件,扩展名,大小,裁剪,done(地址,文件名))：逐个交上传处理页
    function fileListSend(files, ext, size, cut, done) {
        $.each(files, function (i, f) {
            var fd = new FormData(), q = 'type=File' + (ext ? '&FileExt=' + encodeURIComponent(ext) : '') + (num(size, 0) ? '&FileSize=' + num(size, 0) : '') + (cut ? '&syscutpic=' + encodeURIComponent(cut) : '');
            fd.append('FileData', f);
            post(join(UPLOAD, q), fd, { onOk: function (a) { if (a[2]) done(a[2], f.name); } }, true);
        });
    }
    function fileListType(field, modelId) { return $('[id="' + field + '_' + modelId + '_Select"]').val() || 0; }
    // FileUpload(字段名,,模型ID)：“确定”：所填地址（上传或选择的文件）以所选类型和所填名称加入附件列表
    win.FileUpload = function (field, x, modelId) {
        var p = field + '_' + modelId, u = $('[id="' + p + '_config"]'), n = $('[id="' + p + '_name"]');
        if (!$.trim(u.val())) { Dialog.alert('请先上传或选择文件。', function () { u.trigger('focus'); }); return; }
        fileListAdd(field, modelId, $.trim(u.val()), $.trim(n.val()), fileListType(field, modelId));
        u.val(''); n.val('');
    };
    // Content_Arti_FileUpdate(令牌,类型,字段名,模型ID,扩展名,大小,裁剪)：批量上传，每个文件以文件名加入附件列表
    win.Content_Arti_FileUpdate = function (token, type, field, modelId, ext, size, cut) {
        var file = $('<input type="file" multiple="multiple"/>');
        box('批量上传', $('<div/>').append(file), [['上传', function (o) {
            var fl = $.makeArray(file[0].files);
            if (!fl.length) { Dialog.alert('请选择要上传的文件。'); return; }
            o.close();
            fileListSend(fl, ext, size, cut, function (url, name) { fileListAdd(field, modelId, url, name.replace(/\.[^.]*$/, ''), fileListType(field, modelId) || type); });
        }], ['关闭', function (o) { o.close(); }]], 420);
    };
    // Content_Arti_FileAll(字段名,模型ID,扩展名,大小,裁剪)：批量选择已有文件（每行一个地址）加入附件列表
    win.Content_Arti_FileAll = function (field, modelId) {
        var ta = $('<textarea style="width:100%;height:120px"/>');
        box('批量选择文件（每行一个地址）', ta, [['确定', function (o) {
            o.close();
            $.each(ta.val().split(/\r?\n/), function (i, u) { if ($.trim(u)) fileListAdd(field, modelId, $.trim(u), '', fileListType(field, modelId)); });
        }], ['关闭', function (o) { o.close(); }]], 420);
    };
    // 上传压缩包(zip)：UploadFile('ArtiContentFileListZip',…,'objname:字段名;modelid:模型ID;…')，存好后交 Arti/Lists_FileList 解压登记，回执的 FileUploadHtmlView 把各文件加入列表
    UploadFileFun.ArtiContentFileListZip = function (path, para) { AjaxFun('Arti/Lists_FileList.aspx', { FileUrl: path, FunPara: para || '' }, '正在解压，请稍候...'); };
    // imgFileDivList(列表,字段名_模型ID,完整ID,大小,扩展名,类型,裁剪,宽,高,可编辑,多个,裁剪方式,[{id,name,url,size,ext}],类型选项)：
    // 列出附件（ArtiFun.File.ViewH5），可编辑时每个可删除、可拖动 .FileMove 排序（同非H5列表：新顺序交 AdminFun/ArtiFile.aspx action=order），列表下有上传条（类型、名称、上传文件、填写地址）
    win.imgFileDivList = function (div, name, id, size, ext, check, cut, w, h, isEdit, multi, cutType, files, options) {
        var d = $('[id="' + div + '"]'), i = name.lastIndexOf('_'), field = name.slice(0, i), modelId = name.slice(i + 1),
            type = $('<select/>').attr('id', name + '_Select').addClass(name + '_Select').html(options || ''), title = $('<input type="text" size="20"/>'),
            file = $('<input type="file"/>').prop('multiple', !!multi);
        $.each(files || [], function (k, f) { FileUploadHtmlView('', f.id, '', '', f.name, f.url, field, modelId); });
        if (!isEdit) { d.find('input,a[href="#"],.FileMove').remove(); return; }
        d.after($('<div style="clear:both;padding:3px 0"/>').append('类型：', type, ' 名称：', title, ' ', file, ' ',
            $('<input type="button" value="上传"/>').on('click', function () {
                var fl = $.makeArray(file[0].files), t = $.trim(title.val());
                if (!fl.length) { Dialog.alert('请选择要上传的文件。'); return; }
                fileListSend(fl, ext, size, cut, function (url, n) { fileListAdd(field, modelId, url, fl.length == 1 && t || n.replace(/\.[^.]*$/, ''), type.val()); });
                file.val(''); title.val('');
            }), ' ',
            $('<input type="button" value="填写地址"/>').on('click', function () { DirImgWin(function (u) { if ($.trim(u)) fileListAdd(field, modelId, $.trim(u), $.trim(title.val()), type.val()); }); })));
    };

    // 栏目/专题的自动生成计划（AutoTask.CategorySpecialAutoTask）：隐藏的 textarea#AutoTime 存计划 XML，保存时交 SaveCategorySpecialAutoTask，
    // 格式 <velbevio name="week|day" daycontent="星期数字1-7|天数" minute="time|loop" minutecontent="时:分|分钟"><item value="起时-止时">分钟</item></velbevio>
    var WEEK = ['', '一', '二', '三', '四', '五', '六', '日'];
    function taskOf(v) { try { return $($.parseXML('<r>' + (v || '') + '</r>')).find('velbevio').first(); } catch (e) { return $(); } }
    // ViewTaskTime(textarea)：在 #id_View 写出计划的说明，有计划时可取消（#id_Button）
    win.ViewTaskTime = function (ta) {
        var x = taskOf($(ta).val()), d = x.attr('daycontent') || '', m = x.attr('minutecontent') || '', t = '';
        if (x.length) {
            t = x.attr('name') === 'day' ? '每 ' + esc(d) + ' 天' : '每周' + $.map(d.split(''), function (c) { return WEEK[c] ? '星期' + WEEK[c] : null; }).join('、');
            if (x.attr('minute') === 'loop') {
                t += '，每 ' + esc(m) + ' 分钟生成一次';
                x.find('item').each(function () { t += '<br />' + esc($(this).attr('value')) + ' 时：每 ' + esc($(this).text()) + ' 分钟'; });
            } else t += '的 ' + esc(m) + ' 生成';
        }
        $('[id="' + ta.id + '_View"]').html(t || '没有自动生成计划。');
        $('[id="' + ta.id + '_Button"]').prop('disabled', !x.length);
    };
    // AutoTaskFun(textarea,自动执行间隔分钟,窗口宽)：设置计划并写回 textarea
    win.AutoTaskFun = function (ta, play, w) {
        var x = taskOf($(ta).val()), f = $('<div/>'), i, days = x.attr('name') === 'week' ? x.attr('daycontent') || '' : '1234567';
        f.append('<p><label><input type="radio" name="at_name" value="week" />每周</label> ');
        for (i = 1; i <= 7; i++) f.find('p').last().append('<label><input type="checkbox" name="at_week" value="' + i + '"' + (days.indexOf(String(i)) >= 0 ? ' checked="checked"' : '') + ' />' + WEEK[i] + '</label> ');
        f.append('<p><label><input type="radio" name="at_name" value="day" />每隔 <input type="text" name="at_day" size="3" /> 天</label></p>',
            '<p><label><input type="radio" name="at_minute" value="time" />在 <input type="text" name="at_time" size="5" /> 时:分</label> ' +
            '<label><input type="radio" name="at_minute" value="loop" />每 <input type="text" name="at_loop" size="4" /> 分钟（只用于每周，不小于自动执行间隔 ' + num(play, 1) + ' 分钟）</label></p>',
            '<p>循环的时段（每行“起时-止时=分钟”，如 8-17=30；空为全天）：<br /><textarea name="at_items" rows="3" cols="30"></textarea></p>');
        f.find('[name=at_name][value=' + (x.attr('name') === 'day' ? 'day' : 'week') + ']').prop('checked', true);
        f.find('[name=at_minute][value=' + (x.attr('minute') === 'loop' ? 'loop' : 'time') + ']').prop('checked', true);
        f.find('[name=at_day]').val(x.attr('name') === 'day' ? x.attr('daycontent') : '1');
        f.find('[name=at_time]').val(x.attr('minute') === 'loop' ? '03:00' : x.attr('minutecontent') || '03:00');
        f.find('[name=at_loop]').val(x.attr('minute') === 'loop' ? x.attr('minutecontent') : Math.max(num(play, 1), 60));
        f.find('[name=at_items]').val(x.find('item').map(function () { return $(this).attr('value') + '=' + $(this).text(); }).get().join('\n'));
        box('设置自动生成计划', f, [['确定', function (o) {
            var name = f.find('[name=at_name]:checked').val(), minute = f.find('[name=at_minute]:checked').val(), time = $.trim(f.find('[name=at_time]').val()),
                day = name === 'day' ? String(num(f.find('[name=at_day]').val(), 1)) : f.find('[name=at_week]:checked').map(function () { return this.value; }).get().join(''), items = '', bad = '';
            if (name === 'day' && minute === 'loop') bad = '每隔几天的计划只能定时生成。';
            else if (!day) bad = '请选择星期。';
            else if (minute === 'time' && !/^([01]?\d|2[0-3]):[0-5]\d$/.test(time)) bad = '时间的格式为 时:分，如 03:00。';
            else if (minute === 'loop' && num(f.find('[name=at_loop]').val(), 0) < num(play, 1)) bad = '循环的分钟数不能小于自动执行间隔 ' + num(play, 1) + ' 分钟。';
            $.each(minute === 'loop' ? f.find('[name=at_items]').val().split(/\r?\n/) : [], function (k, l) {
                var a = /^\s*(\d{1,2})\s*-\s*(\d{1,2})\s*=\s*(\d+)\s*$/.exec(l);
                if (a) items += '<item value="' + num(a[1], 0) + '-' + num(a[2], 0) + '">' + a[3] + '</item>'; else if ($.trim(l)) bad = '时段的格式为 起时-止时=分钟，如 8-17=30。';
            });
            if (bad) { Dialog.alert(bad); return; }
            if (time.length === 4) time = '0' + time;
            $(ta).val('<velbevio name="' + name + '" daycontent="' + day + '" minute="' + minute + '" minutecontent="' + (minute === 'loop' ? num(f.find('[name=at_loop]').val(), 1) : time) + '">' + items + '</velbevio>');
            ViewTaskTime(ta);
            o.close();
        }], ['关闭', function (o) { o.close(); }]], num(w, 600));
    };
    // DelAutoTaskFun(id)：清掉计划，保存时删除
    win.DelAutoTaskFun = function (id) { Dialog.confirm('确定取消自动生成计划吗？（保存后生效）', function () { $('[id="' + id + '"]').val(''); ViewTaskTime($id(id)); }); };
    // AssociateClassID(页面,参数)：把 #CategorySpecialAssociateClassID 填的栏目ID（可用逗号分开）读成关联行，加到 #CategorySpecialAssociate
    win.AssociateClassID = function (url, query) {
        var had = $('#CategorySpecialAssociate input[name=AssociateID]').map(function () { return this.value; }).get(),
            ids = $.grep($.trim($('#CategorySpecialAssociateClassID').val()).split(/\s*,\s*/), function (v) { return /^\d+$/.test(v) && $.inArray(v, had) < 0; });
        if (!ids.length) { Dialog.alert('请填写要关联的栏目ID（已关联的不再添加）。'); return; }
        $.post(abs(url), String(query || '') + '&ClassID=' + ids.join(','), function (h) {
            if (!$.trim(h)) { Dialog.alert('没有此栏目。'); return; }
            $('#CategorySpecialAssociate').append(h);
            $('#CategorySpecialAssociateClassID').val('');
        }, 'text');
    };
    // CategoryViewField(框,'#View_7',行,,字段数,'.tabList_B7',字段ID)：显示设置里隐藏扩展属性的一个字段；全部隐藏时勾上隐藏分组 View_7
    win.CategoryViewField = function (el, view, rows, x, count, prefix, id) {
        $(prefix + '_' + id).toggle(!el.checked);
        $(el).closest('tr').children('td').toggleClass('disabled', el.checked).find(':input').prop('disabled', el.checked);
        if ($(rows).find(':checkbox:checked').length >= num(count, 1)) $('[id="' + view.replace(/^#/, '') + '"],[name="' + view.replace(/^#/, '') + '"]').prop('checked', true);
    };
    // CategoryViewFileName(框,'.tabList_B7',字段ID,默认名)：显示名称改后，扩展属性里该字段的名称随之改变
    win.CategoryViewFileName = function (el, prefix, id, name) { $(prefix + '_' + id).find('th').first().text(($.trim(el.value) || name) + '：'); };
    // SpecialList(专题ID)：专题列表上方的上级专题导航，打开该专题的下级列表
    win.SpecialList = function (id) { AjaxFun('Special/Lists.aspx', 'action=view&parentid=' + id, ' ', '.Rnr'); };
    // GetNewUrl(地址框,栏目,Type)：“生成链接地址”：按栏目/专题的内容页规则（Arti/Lists_GetUrl.aspx）重填地址，可“还原链接地址”
    win.GetNewUrl = function (el, classId, type) {
        $.post(abs('Arti/Lists_GetUrl.aspx'), { ClassID: classId, Type: type || 0 }, function (t) {
            if (!$.trim(t)) { Dialog.alert('此栏目没有内容页规则。'); return; }
            $(el).val($.trim(t));
            $(el + '_aLink').show();
        }, 'text');
    };
    // getEvent()：内容表单的文件框在 onkeydown 里取当前事件
    win.getEvent = function () { return win.event || {}; };
    // 颜色字段：DisplayClrDlg('框ID-view') 用浏览器的取色框选色，写入 #框ID 并作为 -view 的底色；changecolor(框ID) 按所填颜色改底色
    win.changecolor = function (id) { $('[id="' + id + '-view"]').css('background', $.trim($id(id).value)); };
    win.DisplayClrDlg = function (view) {
        var id = view.replace(/-view$/, ''), e = $('[id="' + id + '"]'), c = $('<input type="color"/>').css({ position: 'absolute', opacity: 0 }).insertAfter(e);
        if (/^#[0-9a-f]{6}$/i.test($.trim(e.val()))) c.val($.trim(e.val()));
        e.off('.clr').on('input.clr change.clr', function () { changecolor(id); });
        c.on('input change', function () { e.val(this.value); changecolor(id); }).on('change', function () { c.remove(); });
        c[0].click();
    };
    // MapsFunction(值,隐藏框)：地图字段填坐标（经度,纬度）、地图框架代码或地图图片地址，说明写在 框_ViewSpan
    win.MapsFunction = function (value, el) {
        var ta = $('<textarea rows="4" style="width:100%"/>').val(value || '');
        box('地图', $('<div>坐标（经度,纬度）、地图框架代码（iframe）或地图图片地址：</div>').append(ta), [['确定', function (o) {
            var v = $.trim(ta.val());
            $(el).val(v);
            $(el + '_ViewSpan').text(!v ? '' : /^[\d.,]+$/.test(v) ? '地图坐标' : /iframe/i.test(v) ? '框架地图' : '地图图片');
            o.close();
        }], ['关闭', function (o) { o.close(); }]], 500);
    };
    // 智能提示字段（intelligent，Model_Field_View）：$(输入框).autoSuggest(数据,{asHtmlID,asHtmlName,selectedItemProp,searchObjProps,maxLength,prePopulate,queryName,queryInputName})。
    // 数据为项 [{value,name},…]（在本页按 searchObjProps 查找），或地址（AdminFun/intelligent.aspx：POST q=所填文字，v=已有的值，另带 queryName=输入框 queryInputName 的值；回答“{…},{…}”）。
    // 选中的项列在输入框前，其值以“,值1,值2,”写入隐藏框（id asHtmlID，name asHtmlName）并触发 change；maxLength 大于0时最多选这么多项；prePopulate 为已有的值
    $.fn.autoSuggest = function (data, opt) {
        opt = $.extend({ selectedItemProp: 'name', searchObjProps: 'name', maxLength: 0, prePopulate: [] }, opt);
        return this.each(function () {
            var input = $(this).removeAttr('name').attr('autocomplete', 'off'), remote = typeof data === 'string', max = num(opt.maxLength, 0), picked = [], hits = [], cur = -1, timer,
                hidden = $('<input type="hidden"/>').attr({ id: opt.asHtmlID || '', name: opt.asHtmlName || '' }), sel = $('<ul class="as-selections"/>'), res = $('<ul class="as-results"/>').hide();
            function text(it) { return String(it[opt.selectedItemProp] != null ? it[opt.selectedItemProp] : it.value); }
            function val(it) { return String(it.value != null && it.value !== '' ? it.value : text(it)); }
            function items(t) { try { return $.grep(evalJs('[' + $.trim(t).replace(/,$/, '') + ']') || [], function (it) { return !!it && typeof it === 'object'; }); } catch (e) { return []; } }
            function query(d, cb) {
                if (!remote) {
                    var q = String(d.q || '').toLowerCase();
                    cb($.grep(data || [], function (it) { return !!$.grep(String(opt.searchObjProps).split(','), function (k) { return String(it[$.trim(k)] == null ? '' : it[$.trim(k)]).toLowerCase().indexOf(q) >= 0; }).length; }));
                    return;
                }
                if (opt.queryName) d[opt.queryName] = $('[name="' + (opt.queryInputName || opt.queryName) + '"]').val() || '';
                $.ajax({ type: 'POST', url: abs(data), data: d, dataType: 'text' }).done(function (t) { cb(items(t)); });
            }
            function draw() {
                sel.empty();
                $.each(picked, function (i, it) {
                    $('<li class="as-selection-item"/>').text(text(it)).append($('<a href="#" title="删除">×</a>').on('click', function () { picked.splice(i, 1); draw(); hidden.trigger('change'); return false; })).appendTo(sel);
                });
                hidden.val(picked.length ? ',' + $.map(picked, val).join(',') + ',' : '');
                input.toggle(!max || picked.length < max);
            }
            function add(it) {
                if ((max && picked.length >= max) || $.grep(picked, function (p) { return val(p) === val(it); }).length) return;
                picked.push(it);
                input.val('');
                res.hide();
                draw();
                hidden.trigger('change');
            }
            function show(list) {
                hits = $.grep(list, function (it) { return !$.grep(picked, function (p) { return val(p) === val(it); }).length; });
                cur = hits.length ? 0 : -1;
                res.empty().toggle(hits.length > 0);
                $.each(hits, function (i, it) { $('<li/>').text(text(it)).toggleClass('on', i === cur).on('mousedown', function (e) { e.preventDefault(); add(it); }).appendTo(res); });
            }
            input.wrap('<span class="as-wrap"/>').before(sel).after(hidden, res).on('keydown', function (e) {
                var k = e.which, v = $.trim(input.val());
                if ((k === 38 || k === 40) && hits.length && res.is(':visible')) {
                    cur = (cur + (k === 40 ? 1 : hits.length - 1)) % hits.length;
                    res.children().removeClass('on').eq(cur).addClass('on');
                    e.preventDefault();
                } else if (k === 13 || k === 188) {
                    e.preventDefault();
                    if (cur >= 0 && res.is(':visible')) add(hits[cur]); else if (v) add({ value: v, name: v });
                } else if (k === 8 && !input.val() && picked.length) { picked.pop(); draw(); hidden.trigger('change'); }
                else if (k === 27) res.hide();
            }).on('input', function () {
                var q = $.trim(input.val());
                clearTimeout(timer);
                if (!q) { res.hide(); return; }
                timer = setTimeout(function () { query({ q: q }, function (list) { if ($.trim(input.val()) === q) show(list); }); }, remote ? 300 : 0);
            }).on('blur', function () { setTimeout(function () { res.hide(); }, 150); });
            var pre = $.grep($.makeArray(opt.prePopulate), function (v) { return typeof v === 'object' ? !!v : $.trim(v) !== ''; });
            if (pre.length && typeof pre[0] === 'object') { $.each(pre, function (i, it) { picked.push(it); }); draw(); }
            else if (pre.length) {
                draw();
                query(remote ? { v: pre.join(',') } : {}, function (list) {
                    $.each(pre, function (i, v) { var f = $.grep(list, function (it) { return val(it) === String(v); }); picked.push(f.length ? f[0] : { value: v, name: v }); });
                    draw();
                });
            } else draw();
        });
    };
    $('<style/>').text('.as-wrap{position:relative;display:inline-block}.as-selections{display:inline;margin:0;padding:0;list-style:none}.as-selection-item{display:inline-block;background:#def;border:1px solid #9ab;margin:1px 3px 1px 0;padding:0 4px}' +
        '.as-selection-item a{margin-left:4px;text-decoration:none}.as-results{position:absolute;left:0;top:100%;z-index:960;background:#fff;border:1px solid #999;list-style:none;margin:0;padding:0;min-width:160px}.as-results li{padding:2px 8px;cursor:pointer}.as-results li.on,.as-results li:hover{background:#def}').appendTo(doc.head || doc.documentElement);

    // ---- [models] ----
    // ModelSubList(grid,url)：选中模型的字段、布局或索引列表在工作区打开；ModelBack(type)：回到模型列表（表单模型回到通用表单）
    win.ModelSubList = function (grid, url) { var id = GridReadID(grid); if (id) AjaxFun(url, 'action=view&modelID=' + id.split(',')[0], ' ', '.Rnr'); };
    win.ModelBack = function (type) {
        if (type == 2) AjaxFun('System/UniversalFrom/Lists.aspx', 'action=view', ' ', '.Rnr'); else AjaxFun('Content/Model/Lists.aspx', 'action=view&type=' + (type || 0), ' ', '.Rnr');
    };
    // ModelFieldOperate(modelId,id,action,el)：切换字段的基本信息(baseinfo)/列表显示(list)/禁用(isdisable)
    win.ModelFieldOperate = function (modelId, id, action, el) {
        AjaxFun('Content/Model_Field/Operate.aspx', 'action=' + action + '&ModelID=' + modelId + '&id=' + id, ' ', function () { reloadGrid($(el).closest('table')); });
    };
    // 字段类型的参数说明；novalue 为本模型不能再加的类型（逗号分隔）
    var fieldHelp = { text: '参数1 输入框宽度，参数2 默认值', textarea: '参数1 宽，参数2 高，参数3 默认值', number: '参数3 小数位数，参数4 默认值', intelligent: '参数1 默认值，参数2 提示内容，参数4 为1时存为数字',
        options: '参数1 选项（每项 名称$值），参数7 联动的字段ID', custom: '参数1 自定义选项组', openmodel: '参数1 关联的模型', datetime: '参数1 格式' };
    win.ModelFieldTypeHelp = function (type, novalue) {
        if (novalue) $('select[name=fieldType] option').each(function () { if (!this.selected && (',' + novalue + ',').indexOf(',' + this.value + ',') >= 0) $(this).remove(); });
        $('#FieldTypeHelp').text(fieldHelp[type] || '');
    };
    // SelectFieldSort(字段ID,复选框,'1'|'2')：一列只能是索引键列或包含性列之一，勾选一边时隐藏另一边的同一字段
    win.SelectFieldSort = function (id, el, n) {
        $(doc.getElementById(String(n) === '2' ? 'View2_' + id : String(id))).toggle(!el.checked).find('input:checkbox').prop('checked', false);
    };
    // 布局编辑（Model_Layout/Add、Modi 的输出）：#TabListLayout 为分类标签，#DiagDivArray 为各分类的表格与“未使用”区；
    // 点选字段，再点表格单元（放入）、表格下沿（新起一行）或“未使用”区
    function ask(title, value, ok) {
        var i = $('<input type="text" size="30"/>').val(value || '');
        box(title, i, [['确定', function (o) { o.close(); if ($.trim(i.val())) ok($.trim(i.val())); }], ['取消', function (o) { o.close(); }]], 320);
        i.trigger('focus');
    }
    function layoutTabs() { return $('#TabListLayout a[id^="itemLink_Layout_"]'); }
    function layoutTables() { return $('#DiagDivArray td[id^="item_Layout_"]'); }
    function layoutRenumber() {
        var n = layoutTabs().length;
        layoutTabs().each(function (i) { this.id = 'itemLink_Layout_' + i; $(this).find('span').first().attr('onclick', 'ShowArtiBar(' + i + ',' + n + ",'_Layout_');"); });
        layoutTables().each(function (i) { this.id = 'item_Layout_' + i; });
    }
    win.ShowArtiBar = function (i, n, key) {
        key = key || '_';
        $('[id^="item' + key + '"]').each(function () { $(this).toggle(this.id === 'item' + key + i); });
        $('[id^="itemLink' + key + '"]').each(function () { $(this).toggleClass('dq', this.id === 'itemLink' + key + i); });
    };
    win.diagTabCreate = function () {
        ask('新分类名称', '', function (t) {
            var td = layoutTables().last(), nt = td.clone();
            $('<a href="" id="itemLink_Layout_n" onclick="return false;"><img src="images/tab/modi.png" alt="修改" onclick="return diagTabModi(this);" /><span></span><img src="images/tab/Del.png" alt="删除" onclick="return diagTabDel(this);" /></a>')
                .find('span').text(t).end().insertAfter(layoutTabs().last());
            nt.find('tbody > tr').not('.top,.bottom').remove();
            nt.find('tr.top,tr.bottom').each(function () { $(this).children('td').not('.left,.right').slice(1).remove().end().removeAttr('widthbfb'); });
            nt.find('tr.top').after('<tr><td class="left">&nbsp;</td><td></td><td class="right">&nbsp;</td></tr>');
            nt.insertAfter(td);
            layoutRenumber();
            ShowArtiBar(layoutTabs().length - 1, layoutTabs().length, '_Layout_');
        });
    };
    win.diagTabModi = function (img) { var s = $(img).closest('a').find('span').first(); ask('分类名称', s.text(), function (t) { s.text(t); }); return false; };
    win.diagTabDel = function (img) {
        var a = $(img).closest('a'), i = layoutTabs().index(a);
        if (layoutTabs().length < 2) { Dialog.alert('至少要有一个分类。'); return false; }
        Dialog.confirm('删除此分类？其中的字段移到“未使用”。', function () {
            var td = layoutTables().eq(i);
            td.find('.DivDrag').appendTo('#DivDragRecycle');
            td.remove(); a.remove();
            layoutRenumber();
            ShowArtiBar(0, layoutTabs().length, '_Layout_');
        });
        return false;
    };
    // diagTabSetup()：窗口宽、高与是否可移动（#winwidth、#winheight、#winmove）
    win.diagTabSetup = function () {
        var f = $('<div>宽 <input type="text" size="5" name="w"/> 高 <input type="text" size="5" name="h"/> <label><input type="checkbox" name="m"/>可移动</label></div>');
        f.find('[name=w]').val($('#winwidth').val()); f.find('[name=h]').val($('#winheight').val()); f.find('[name=m]').prop('checked', $('#winmove').val() == '1');
        box('窗口设置', f, [['确定', function (o) { $('#winwidth').val(num(f.find('[name=w]').val(), 0)); $('#winheight').val(num(f.find('[name=h]').val(), 0)); $('#winmove').val(f.find('[name=m]').prop('checked') ? 1 : 0); o.close(); }]], 320);
    };
    $(doc).on('click', '#DiagDivArray .DivDrag', function (e) {
        e.stopPropagation();
        $('#DiagDivArray .DivDrag.sel').not(this).removeClass('sel');
        $(this).toggleClass('sel');
    }).on('click', '#DiagDivArray .DiagTable td, #DiagDivArray .DivDragRecycle', function (e) {
        var f = $('#DiagDivArray .DivDrag.sel'), tr = $(this).closest('tr'), cols;
        if (!f.length) return;
        e.stopPropagation();
        if (!$(this).is('td')) $('#DivDragRecycle').append(f);
        else if (tr.is('.bottom')) {
            cols = tr.children('td').not('.left,.right').length;
            tr.before($('<tr><td class="left">&nbsp;</td><td' + (cols > 1 ? ' colspan="' + cols + '"' : '') + '></td><td class="right">&nbsp;</td></tr>').children().eq(1).append(f).end().end());
        } else if (!tr.is('.top') && !$(this).is('.left,.right')) $(this).append(f);
        else return;
        f.removeClass('sel');
    });
    // ModelLayoutSave()：把编辑结果写成 Num、Title_n、DiagTable_n（[{Tr:[{Colspan,Content:"字段ID|锁定,…"}]}]）、DiagTable_n_Width、Recycle；
    // ModelLayoutPost(窗口)：布局窗口保存前在窗口文档里调用它
    win.ModelLayoutSave = function () {
        var tabs = layoutTabs(), v = $('#ModelLayoutValue');
        if (!v.length) v = $('<div id="ModelLayoutValue" style="display:none"/>').appendTo(doc.body);
        v.empty();
        function put(n, x) { $('<input type="hidden"/>').attr('name', n).val(x).appendTo(v); }
        function ids(el) { return $(el).find('.DivDrag').map(function () { return $(this).attr('field') + '|' + ($(this).attr('lock') || '0'); }).get().join(','); }
        put('Num', tabs.length);
        tabs.each(function (i) {
            var t = $('#item_Layout_' + i).find('table.DiagTable').first(), rows = [], w = [];
            put('Title_' + i, $.trim($(this).find('span').first().text()));
            t.find('tr').not('.top,.bottom').each(function () {
                var cells = $(this).children('td').not('.left,.right');
                if (cells.find('.DivDrag').length) rows.push({ Tr: cells.map(function () { return { Colspan: String(this.colSpan || 1), Content: ids(this) }; }).get() });
            });
            t.find('tr.top').children('td').not('.left,.right').each(function () { w.push($(this).attr('widthbfb') || ''); });
            put('DiagTable_' + i, JSON.stringify(rows));
            put('DiagTable_' + i + '_Width', $.grep(w, function (x) { return !!x; }).length ? w.join(',') : '100');
        });
        put('Recycle', $('#DivDragRecycle .DivDrag').map(function () { return $(this).attr('field'); }).get().join(','));
    };
    win.ModelLayoutPost = function (o) { o.frame[0].contentWindow.ModelLayoutSave(); };
    // WorkFlowLevel(n)：工作流表单只显示前 n 级审核（tr.audit_1…audit_9）
    win.WorkFlowLevel = function (n) { for (var i = 1; i <= 9; i++) $('tr.audit_' + i).toggle(i <= num(n, 1)); };
    $(function () {
        $('#TabListLayout img[src$="example.png"]').attr({ alt: '窗口设置', title: '窗口设置' });
        $('#TabListLayout img[src$="addNew.png"]').attr({ alt: '添加分类', title: '添加分类' });
    });
    $('<style/>').text('#TabListLayout a{margin-right:10px}#TabListLayout a.dq span{font-weight:bold}.DivDragRecycle{float:left;width:130px;min-height:200px;border:1px dashed #aaa;padding:4px;cursor:pointer}' +
        '.DiagTable td{border:1px dashed #ccc;min-width:120px;height:24px;cursor:pointer}.DiagTable tr.top td,.DiagTable tr.bottom td{height:8px;background:#f4f4f4}.DivDrag{border:1px solid #9ab;background:#eef;margin:2px;padding:2px 4px;cursor:pointer}.DivDrag.sel{background:#fc6}').appendTo(doc.head || doc.documentElement);

    // ---- [system] ----
    // AutoTimeDay(id,init)：“每 N 天的 时:分”（#id_day、#id_time）与计划 XML（#id）互写；init 时从已存的计划填入
    win.AutoTimeDay = function (id, init) {
        var t = $('#' + id), d = $('#' + id + '_day'), h = $('#' + id + '_time'), x = $();
        if (init) {
            try { x = $($.parseXML('<r>' + (t.val() || '') + '</r>')).find('velbevio'); } catch (e) { }
            if (x.attr('name') === 'day' && x.attr('minute') === 'time') { d.val(x.attr('daycontent')); h.val(x.attr('minutecontent')); return; }
            if ($.trim(t.val())) return;
        }
        t.val('<velbevio name="day" daycontent="' + num(d.val(), 1) + '" minute="time" minutecontent="' + esc($.trim(h.val()) || '03:00') + '"></velbevio>');
    };
    // 数据库还原（上传 zip）：DataList 的链接 UploadFile('DataBaseFileZip',…,连接名,…)，文件存好后交 Modi_Restore 还原
    win.UploadFileFun = win.UploadFileFun || {};
    UploadFileFun.DataBaseFileZip = function (path, mdbname) {
        if (!path || !mdbname) return;
        Dialog.confirm('警告：您确认要用上传的文件还原数据库 ' + esc(mdbname) + ' 吗？', function () {
            AjaxFun('System/DataBase/Modi_Restore.aspx', 'action=save&mdbname=' + encodeURIComponent(mdbname) + '&FileName=' + encodeURIComponent(path), '正在还原数据库，请稍候......');
        });
    };
    // 系统升级（上传升级包）：WebInstall 的 UploadFile('WebInstall',…)，文件存好后交 WebInstall action=zip 安装
    UploadFileFun.WebInstall = function (path) {
        if (!path) return;
        Dialog.confirm('确定用上传的升级包升级网站程序吗？', function () {
            AjaxFun('System/Update/WebInstall.aspx', 'action=zip&FileUrl=' + encodeURIComponent(path), '正在升级，请稍候......');
        });
    };
    // 后台外壳打开时检查新版本（升级服务器的版本号、升级后的整理），有新版本时在顶栏提示在线升级
    $(function () { if (win === top && $('.Rnr').length) AjaxFun('System/Update/Version.aspx', '', ' ', function (t, a) { if (a && String(a[0]) === '1' && a[1]) $('<span class="adm-update"/>').html(' ' + a[1]).appendTo('.top'); }); });
    // 采集导出设置：按所选模型读取字段对应表（Content/Add action=one）
    win.AcquisitionExportFields = function (sel, id) {
        var m = $(sel).val(), d = $('#AcquisitionExportFields');
        if (!m) { d.empty(); return; }
        $.post(abs('System/Acquisition/Content/Add.aspx'), { action: 'one', id: id, modelid: m }, function (h) { d.html(h); }, 'text');
    };
    // 在线插件列表“安装”列：值为 插件ID,目录,版本,数据库（空为不适用）
    win.PlusDownLink = function (v) {
        return v ? '<a href="#" onclick="AjaxFun(\'Plus/Management/Lists_Down.aspx\',\'id=' + encodeURIComponent(v) + '\',\'正在下载安装，请稍候......\');return false;">安装</a>' : '不适用';
    };
    // 插入代码：在窗口中打开所选插件的 Help/JsFile.htm（Lists_Read），确定后把其中的输入交 Lists_Insert，显示生成的标签
    win.PlusInsertCode = function (grid) {
        var id = GridReadID(grid), path = id && win.PlusPathList ? PlusPathList[id.split(',')[0]] : '';
        if (!id) return;
        if (!path) { AjaxFun('Plus/Management/Lists.aspx', 'action=view', ' ', '.Rnr'); return; }
        CreateWindow('Plus/Management/Lists_Read.aspx?Path=' + encodeURIComponent(path), '插入代码', function (o) {
            var f = $(o.doc().body).find(':input[name]').not(':button,:submit,:reset'), names = [], pass = [];
            f.each(function () { if ($.inArray(this.name, names) < 0) names.push(this.name); if ($(this).attr('pass')) pass.push(this.name); });
            AjaxFun('Plus/Management/Lists_Insert.aspx', f.serialize() + '&Path=' + encodeURIComponent(path) + '&namelist=' + encodeURIComponent(names.join(',')) + '&namepass=' + encodeURIComponent(pass.join(',')), ' ', function (t) {
                o.close();
                if (!t) { Dialog.alert('此插件没有可插入的代码。'); return; }
                box('插件代码', $('<textarea style="width:100%;height:160px" readonly="readonly"/>').val(decodeURIComponent(t.replace(/\+/g, ' '))), [['关闭', function (b) { b.close(); }]], 600);
            });
        }, 600, 300);
    };

    // ---- [users] ----
    // FastBar(sel)：外壳顶部的快捷栏。列表与排序（OrderID=序号,ID,…）为 AdminFun/Lists_Comm.aspx，“＋”把工作区当前页交 AdminFun/Add_Comm.aspx，
    // 各项的“×”交 AdminFun/Del_Comm.aspx（ID）删除
    win.FastBar = function (sel) {
        var bar = $(sel || '.fastbar'), rootPath = ROOT.replace(/^[a-z]+:\/\/[^\/]+/i, '');
        if (!bar.length) bar = $('<div class="fastbar"/>').appendTo('.top');
        function load(q) { $.ajax({ type: 'POST', url: ROOT + 'AdminFun/Lists_Comm.aspx', data: q || '', dataType: 'text' }).done(show); }
        function show(t) {
            var s = $.trim(t), rows;
            if (s.charAt(0) !== '{') { reply(t, {}); return; }
            try { rows = JSON.parse(s).rows || []; } catch (e) { return; }
            bar.empty().append('快捷栏：');
            $.each(rows, function (i, r) { // cell：ID, orderid, name, url
                var sp = $('<span class="fb"/>').appendTo(bar);
                if (i > 0) $('<a href="#" title="左移">‹</a>').on('click', function () { move(rows, i, i - 1); return false; }).appendTo(sp);
                $('<a href="#"/>').text(r.cell[2]).on('click', function () { openWork(r.cell[3]); return false; }).appendTo(sp);
                if (i < rows.length - 1) $('<a href="#" title="右移">›</a>').on('click', function () { move(rows, i, i + 1); return false; }).appendTo(sp);
                $('<a href="#" title="删除">×</a>').on('click', function () { del(r); return false; }).appendTo(sp);
            });
            $('<a href="#" title="把当前页加入快捷栏">＋</a>').on('click', function () { add(); return false; }).appendTo(bar);
        }
        function move(rows, from, to) {
            var ids = $.map(rows, function (r) { return r.id; }), q = [];
            ids.splice(to, 0, ids.splice(from, 1)[0]);
            $.each(ids, function (i, id) { q.push(i + 1, id); });
            load('OrderID=' + q.join(','));
        }
        function del(r) {
            Dialog.confirm('从快捷栏删除“' + esc(r.cell[2]) + '”吗？', function () { post('AdminFun/Del_Comm.aspx', 'ID=' + encodeURIComponent(r.id), { onOk: function () { load(); } }); });
        }
        function add() {
            var url = workUrl.indexOf(ROOT) === 0 ? workUrl.slice(ROOT.length) : workUrl.indexOf(rootPath) === 0 ? workUrl.slice(rootPath.length) : workUrl,
                f = $('<div><p>名称 <input type="text" name="Name" size="30" /></p><p>地址 <input type="text" name="Url" size="50" /></p></div>');
            if (!url) { Dialog.alert('请先打开一个页面。'); return; }
            f.find('[name=Name]').val($.trim($('.l_nav a.on').text()));
            f.find('[name=Url]').val(url);
            box('添加到快捷栏', f, [['保存', function (o) { post('AdminFun/Add_Comm.aspx', f.find(':input').serialize(), { box: o, doc: f, onOk: function () { load(); } }); }], ['关闭', function (o) { o.close(); }]], 460);
        }
        load();
    };
    $('<style/>').text('.fastbar{display:inline-block;margin:0 12px}.fastbar .fb{margin-right:8px}.fastbar a{margin:0 2px}').appendTo(doc.head || doc.documentElement);

    $('<style/>').text(
        '.adm-mask{position:fixed;left:0;top:0;right:0;bottom:0;background:rgba(0,0,0,.25);z-index:900}' +
        '.adm-box{position:fixed;top:20px;left:50%;background:#fff;border:1px solid #888;z-index:901;box-shadow:0 2px 10px #666;font:13px sans-serif}' +
        '.adm-box .t{background:#e6edf5;padding:5px 8px;font-weight:bold}.adm-box .t a{float:right;text-decoration:none;font-size:16px}' +
        '.adm-box .b{padding:8px;overflow:auto}.adm-box .f{padding:6px 8px;text-align:right;border-top:1px solid #ddd}.adm-box .f input{margin-left:6px}' +
        '.adm-msg{padding:4px 0 8px;color:#555}.adm-toast{position:fixed;top:8px;left:50%;margin-left:-120px;min-width:240px;background:#ffd;border:1px solid #cc8;padding:6px 12px;z-index:999}' +
        '.adm-menu{position:absolute;z-index:950;background:#fff;border:1px solid #999;list-style:none;margin:0;padding:2px}.adm-menu li{padding:3px 12px;cursor:pointer}.adm-menu li:hover{background:#def}.adm-menu li.line{border-top:1px solid #ccc;padding:0}' +
        'select.chosen{display:inline-block!important}.flexigrid{margin:4px 0}.flexigrid table{border-collapse:collapse;width:100%}.flexigrid th,.flexigrid td{border:1px solid #ccc;padding:3px 5px}.flexigrid th{background:#eef;position:relative}' +
        '.flexigrid tr.trSelected td{background:#dde8ff}.flexigrid .ftitle{font-weight:bold;padding:4px 0}.flexigrid .tDiv,.flexigrid .sDiv,.flexigrid .pDiv,.flexigrid .cDiv,.flexigrid .rowchecked{padding:4px 0}.flexigrid .sDiv{overflow:hidden}' +
        '.flexigrid .fresize{position:absolute;right:-3px;top:0;bottom:0;width:6px;cursor:col-resize;z-index:1}' +
        '.fbutton{display:inline-block;margin-right:6px;padding:1px 8px;border:1px solid #bbb;cursor:pointer}.treeTable td{border-bottom:1px solid #ddd;padding:3px 6px}' +
        'ul.banner{margin:0;padding:6px 0;display:inline-block}ul.banner li{display:inline;margin-right:14px}ul.banner li.on a{font-weight:bold}.usermess{display:inline-block;margin:0 12px}' +
        '.l_nav{float:left;width:170px}.l_nav dt{font-weight:bold;margin-top:8px}.l_nav dd{margin-left:10px}.l_nav a.on{font-weight:bold}.Rnr{margin-left:180px;min-height:88vh}'
    ).appendTo(doc.head || doc.documentElement);
})(window, document, jQuery);

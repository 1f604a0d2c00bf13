// 前台脚本：模板与前台表单调用的函数（后台“修改前台JS”可改写本文件）

// 区块分页：TemResolve 的 view=ajax 回答调用，用 html 换掉第 objno 个 selector 元素
function VelbeVioPageView(objno, html, selector) {
    var list = document.querySelectorAll(selector);
    var obj = list[parseInt(objno, 10) || 0];
    if (obj) {
        obj.outerHTML = html;
    }
}

// 前台的 AJAX：把 data 提交到 url，回答写入 target（选择器）或交给 target（函数）
function AjaxFun(url, data, target) {
    var xhr = new XMLHttpRequest();
    xhr.open("POST", url, true);
    xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    xhr.onreadystatechange = function () {
        if (xhr.readyState != 4 || xhr.status != 200) {
            return;
        }
        if (typeof target == "function") {
            target(xhr.responseText);
        }
        else if (target) {
            var list = document.querySelectorAll(target);
            for (var i = 0; i < list.length; i++) {
                list[i].innerHTML = xhr.responseText;
            }
        }
    };
    xhr.send(data || "");
}

// 区块分页的链接（…&view=ajax）不离开页面：取回下一页，运行回答中的 VelbeVioPageView
document.addEventListener("click", function (e) {
    var a = e.target;
    while (a && a.nodeName != "A") {
        a = a.parentNode;
    }
    if (!a || !/[?&]view=ajax(&|$)/.test(a.getAttribute("href") || "")) {
        return;
    }
    for (var p = a.parentNode; p && p.className != null; p = p.parentNode) {
        if (/(^|\s)VelbeVio_Tem_PageList_\d+/.test(p.className)) {
            e.preventDefault();
            AjaxFun(a.getAttribute("href") + "&otherurl=1", "", function (js) {
                (new Function(js))();
            });
            return;
        }
    }
}, false);

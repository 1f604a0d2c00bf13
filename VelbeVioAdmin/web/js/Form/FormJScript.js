// 前台表单脚本：表单的前台代码（System/UniversalFrom/Layout/Lists_WebView）与 Plus/VelbeVio_Form_模型ID/Add.aspx 输出的表单所调用的函数；
// 表单（ArtiModi_布局_模型ID_Form）提交到 /Plus/VelbeVio_Form_模型ID/Add.aspx（隐藏框架中），其回答调用 VelbeVioAlert 显示结果。
// jQuery、日期选择（flatpickr）来自 npm，由 start.sh 放在本目录的上一级；验证提示语为 validationEngine/ 下的语言文件。
var FormJScriptBase = ((document.currentScript && document.currentScript.src) || "/Js/Form/FormJScript.js").replace(/Form\/FormJScript\.js.*$/i, "");
var FormJScriptForm = null;

// 表单输出中的 jQuery 插件：选项用浏览器自带的复选/单选框，智能输入保留为逗号分隔的文本框
function FormJScriptPlugins($) {
    if (!$.fn.customInput) {
        $.fn.customInput = function () { return this; };
    }
    if (!$.fn.autoSuggest) {
        $.fn.autoSuggest = function () { return this; };
    }
    $(function () {
        $("form[id^='ArtiModi_']").each(function () {
            if (/^ArtiModi_\d+_\d+_Form$/.test(this.getAttribute("id"))) {
                FormJScriptSetup(this);
            }
        });
    });
}
if (!window.jQuery) {
    document.write("<script src=\"" + FormJScriptBase + "jquery.min.js\" type=\"text/javascript\"><\/script>");
}
document.write("<script src=\"" + FormJScriptBase + "Form/validationEngine/jquery.validationEngine-" + (/^en/i.test(document.documentElement.lang) ? "en" : "zh_CN") + ".js\" type=\"text/javascript\"><\/script>");
document.write("<script type=\"text/javascript\">FormJScriptPlugins(jQuery);<\/script>");

// 表单提交到它的前台 Add.aspx：加验证码与提交按钮，回答在隐藏框架中运行（表单中有名为 id、action 的输入，属性用 getAttribute/setAttribute）。
// 表单设置开启验证码时 Add.aspx 对照 /Plus/CheckCode.aspx 的 CmsPlusGetCode；输出不带这一设置，故验证码一栏总是显示，未开启时不检查。
function FormJScriptSetup(form) {
    var modelID = $(form).find("input[name='modelID']").val();
    var frame = "FormJScriptFrame_" + form.getAttribute("id");
    $("<iframe name=\"" + frame + "\" style=\"display:none;\"></iframe>").appendTo(document.body);
    form.setAttribute("action", "/Plus/VelbeVio_Form_" + modelID + "/Add.aspx");
    form.setAttribute("target", frame);
    if ($(form).find("input[type='file']").length > 0) {
        form.setAttribute("enctype", "multipart/form-data");
    }
    var code = "/Plus/CheckCode.aspx";
    $(form).children(".ArtiContent").after("<div class=\"FormSubmit\"><span class=\"FormCode\">验证码：<input type=\"text\" name=\"CmsPlusGetCode\" size=\"6\" maxlength=\"10\" autocomplete=\"off\" />"
        + "<img src=\"" + code + "?" + new Date().getTime() + "\" alt=\"看不清，换一张\" title=\"看不清，换一张\" /></span><input type=\"submit\" value=\"提交\" class=\"FormButton\" /></div>");
    $(form).find(".FormCode img").on("click", function () {
        this.src = code + "?" + new Date().getTime();
    });
    $(form).on("submit", function () {
        if (!FormValidate(this)) {
            return false;
        }
        FormJScriptForm = this;
        return true;
    });
}

// Add.aspx 的回答（在框架中）：显示提示；成功时转到设置的页面，没有设置时（回到 Add.aspx 本身）清空表单
function VelbeVioAlert(message, url) {
    alert(message);
    var form = FormJScriptForm;
    if (!url || !form) {
        return;
    }
    var a = document.createElement("a");
    a.href = url;
    if (a.pathname.toLowerCase() != form.getAttribute("action").toLowerCase()) {
        top.location.href = url;
        return;
    }
    form.reset();
    $(form).find(".formError").remove();
    $(form).find(".FormCode img").trigger("click");
}

// 按字段的 validate[required,length[最少,最多],custom[规则,'提示'],minCheckbox[n]] 检查，错误显示在字段后，不通过时不提交
function FormValidate(form) {
    var rules = ($.validationEngineLanguage || {}).allRules || {};
    var first = null, seen = {};
    $(form).find(".formError").remove();
    $(form).find("[class*='validate[']").each(function () {
        var m = /validate\[(.*)\]/.exec(this.className);
        var group = this.type == "checkbox" || this.type == "radio";
        if (!m || this.disabled || !$(this).is(":visible") || group && seen[this.name]) {
            return;
        }
        seen[this.name] = true;
        var items = group ? $(form).find("[name='" + this.name + "']") : $(this);
        var value = group ? items.filter(":checked").length : $.trim($(this).val() || "");
        var text = "", r, re = /(\w+)(?:\[([^\]]*)\])?/g;
        while (!text && (r = re.exec(m[1])) != null) {
            var p = (r[2] || "").split(",");
            var rule = rules[r[1]] || {};
            if (r[1] == "required" && !value) {
                text = group ? (rule.alertTextCheckboxMultiple || rule.alertText) : rule.alertText;
            }
            else if (r[1] == "length" && !group && value.length > 0) {
                var min = parseInt(p[0], 10) || 0, max = parseInt(p[1], 10) || 0;
                if (value.length < min || max > 0 && value.length > max) {
                    text = rule.alertText + min + rule.alertText2 + max + rule.alertText3;
                }
            }
            else if (r[1] == "minCheckbox" && group && value < (parseInt(p[0], 10) || 0)) {
                text = rule.alertText + p[0] + rule.alertText2;
            }
            else if (r[1] == "custom" && !group && value.length > 0) {
                var c = rules[p[0]];
                if (c && c.regex && !c.regex.test(value)) {
                    text = p.length > 1 ? p.slice(1).join(",").replace(/^'|'$/g, "") : c.alertText;
                }
            }
        }
        if (text) {
            (group ? items.last().closest("ul").add(items.last()).first() : $(this)).after($("<span class=\"formError\"></span>").text(text));
            first = first || this;
        }
    });
    if (first) {
        first.focus();
        return false;
    }
    return true;
}

// AltDiv(选择器,偏移,提示)：输入框的字数提示
function AltDiv(selector, offset, text) {
    $(selector).attr("title", text);
}

// WdatePicker({dateFmt,startDate,el})：在当前输入框上开日期选择（flatpickr）
function WdatePicker(opt) {
    var el = opt && opt.el ? (typeof opt.el == "string" ? document.getElementById(opt.el) : opt.el) : window.event && window.event.target;
    var fmt = (opt && opt.dateFmt) || "yyyy-MM-dd";
    if (!el || el.readOnly || el.disabled) {
        return;
    }
    var open = function () {
        if (!el._flatpickr) {
            flatpickr(el, { locale: "zh", allowInput: true, enableTime: /H/.test(fmt), enableSeconds: /s/.test(fmt), time_24hr: true,
                dateFormat: fmt.replace("yyyy", "Y").replace("MM", "m").replace("dd", "d").replace("HH", "H").replace("mm", "i").replace("ss", "S") });
        }
        el._flatpickr.open();
    };
    if (window.flatpickr && flatpickr.l10ns && flatpickr.l10ns.zh) {
        open();
        return;
    }
    $("<link rel=\"stylesheet\" type=\"text/css\" />").attr("href", FormJScriptBase + "flatpickr.min.css").appendTo("head");
    $.getScript(FormJScriptBase + "flatpickr.min.js", function () {
        $.getScript(FormJScriptBase + "flatpickr.zh.js", open);
    });
}

// imgFileDiv(层,名称,ID,大小,类型,上传类型,切图,宽,高,值,可编辑,显示输入框)：图片地址输入框与预览（前台没有上传页）
function imgFileDiv(div, name, id, size, ext, upType, cut, width, height, value, isEdit, isInput) {
    var input = $("<input />").attr({ type: isEdit || isInput ? "text" : "hidden", name: name, id: id, size: 50 }).val(value || "");
    var img = $("<img alt=\"\" />").css({ maxWidth: (width || 160) + "px", maxHeight: (height || 120) + "px", display: "block" });
    var show = function () {
        var v = $.trim(input.val());
        img.toggle(/\.(jpe?g|gif|png|bmp|webp)$/i.test(v)).attr("src", v);
    };
    $(div).empty().append(input, img);
    input.on("change", show);
    show();
}

// CkeditorView(ID)：前台的编辑器字段以文本框填写
function CkeditorView(id) {
    $(document.getElementById(id)).show();
}

// 联动选项：元素内的输入值（查询串），及其中的值（逗号分隔）
function ReadInputValue(selector) {
    var el = /^[.#]/.test(selector) ? $(selector) : $(document.getElementById(selector));
    return el.find(":input").add(el.filter(":input")).not(":button,:submit,:reset").serialize();
}
function getInputValue(query) {
    return $.map(String(query || "").split("&"), function (p) {
        var v = p.split("=")[1];
        return v == null ? null : decodeURIComponent(v.replace(/\+/g, " "));
    }).join(",");
}

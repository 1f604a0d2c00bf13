/*
 * 表单验证的提示语（简体中文）。AdminFun/FromSubmitLanguage.aspx 按本目录的 jquery.validationEngine-语言.js 文件列出可选语言；
 * 只含程序的表单输出用到的规则：required、length、minCheckbox，以及字段验证 custom[email|url|number|integer|date|zip]。
 * （jQuery Validation Engine 不在 npm 上提供，此处按程序的调用写出。）
 */
(function ($) {
    $.validationEngineLanguage = {
        allRules: {
            required: { alertText: '* 此项必须填写', alertTextCheckboxMultiple: '* 请选择一项', alertTextCheckboxe: '* 必须勾选此项' },
            length: { alertText: '* 长度必须在 ', alertText2: ' 至 ', alertText3: ' 个字符之间' },
            minCheckbox: { alertText: '* 至少选择 ', alertText2: ' 项' },
            email: { regex: /^[^\s@]+@[^\s@]+\.[^\s@]+$/, alertText: '* 邮件地址无效' },
            url: { regex: /^(https?|ftp):\/\/[^\s]+$/i, alertText: '* 网址无效' },
            number: { regex: /^[\-\+]?\d+(\.\d+)?$/, alertText: '* 必须是数字' },
            integer: { regex: /^[\-\+]?\d+$/, alertText: '* 必须是整数' },
            date: { regex: /^\d{4}[\/\-]\d{1,2}[\/\-]\d{1,2}$/, alertText: '* 日期无效，格式为 YYYY-MM-DD' },
            zip: { regex: /^\d{6}$/, alertText: '* 邮政编码无效' }
        }
    };
})(jQuery);

/*
 * 表单验证的提示语（English）。AdminFun/FromSubmitLanguage.aspx 按本目录的 jquery.validationEngine-语言.js 文件列出可选语言；
 * 只含程序的表单输出用到的规则：required、length、minCheckbox，以及字段验证 custom[email|url|number|integer|date|zip]。
 * （jQuery Validation Engine 不在 npm 上提供，此处按程序的调用写出。）
 */
(function ($) {
    $.validationEngineLanguage = {
        allRules: {
            required: { alertText: '* This field is required', alertTextCheckboxMultiple: '* Please select an option', alertTextCheckboxe: '* This checkbox is required' },
            length: { alertText: '* Between ', alertText2: ' and ', alertText3: ' characters allowed' },
            minCheckbox: { alertText: '* Please select ', alertText2: ' options' },
            email: { regex: /^[^\s@]+@[^\s@]+\.[^\s@]+$/, alertText: '* Invalid email address' },
            url: { regex: /^(https?|ftp):\/\/[^\s]+$/i, alertText: '* Invalid URL' },
            number: { regex: /^[\-\+]?\d+(\.\d+)?$/, alertText: '* Invalid number' },
            integer: { regex: /^[\-\+]?\d+$/, alertText: '* Not a valid integer' },
            date: { regex: /^\d{4}[\/\-]\d{1,2}[\/\-]\d{1,2}$/, alertText: '* Invalid date, must be in YYYY-MM-DD format' },
            zip: { regex: /^\d{6}$/, alertText: '* Invalid postal code' }
        }
    };
})(jQuery);

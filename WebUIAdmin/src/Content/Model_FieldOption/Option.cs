/*
 * Parses option source text into option lists. Intelligent.ToModel wraps a run of comma-separated
 * JSON objects in brackets and parses them, and empty input gives an empty list.
 * Option.CreateModel reads one option per non-empty line in the form "Text$Value=Group", with text
 * and group optional, and reports through IsGroup whether any line carried a group.
 */
using System;
using System.Collections.Generic;

namespace Web.UI.Admin.Content.Model_FieldOption
{
    public class Intelligent
    {
        public static List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> ToModel(string str)
        {
            List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> list = new List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>();
            if (str.Length > 0)
            {
                list = Base.Fun.JsonHelper.ParseFormJson<List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>>("[" + str + "]");
            }
            return list;
        }
    }
    public class Option
    {
        /// <summary>
        /// 根据选项源码 输出列表类
        /// </summary>
        /// <param name="OptionString">选项源码</param>
        /// <param name="IsGroup">是否联动</param>
        public static List<Web.Model.Admin.Content.Model_FieldOption.Option> CreateModel(string OptionString, ref bool IsGroup)
        {
            // Exactly one '$' splits the text from the value part; otherwise the text is whatever
            // comes before '='. Exactly one '=' then splits the value from its group. Examples:
            // "Red$1=A" gives Red/1/A, "Blue" gives Blue/Blue with no group, and "2=B" gives
            // 2/2/B.
            IsGroup = false;
            List<Web.Model.Admin.Content.Model_FieldOption.Option> list = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
            string[] arr = OptionString.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].Length > 0)
                {
                    Web.Model.Admin.Content.Model_FieldOption.Option op = new Web.Model.Admin.Content.Model_FieldOption.Option();
                    string[] str = arr[i].Split('$');
                    string value = "";
                    if (str.Length == 2)
                    {
                        op.Text = str[0];
                        value = str[1];
                    }
                    else
                    {
                        value = str[0];
                    }
                    string[] str1 = value.Split('=');
                    if (str.Length != 2)
                    {
                        op.Text = str1[0];
                    }
                    if (str1.Length == 2)
                    {
                        op.Value = str1[0];
                        if (!IsGroup)
                        {
                            IsGroup = true;
                        }
                        op.Group = str1[1];
                    }
                    else
                    {
                        op.Value = str1[0];
                    }
                    list.Add(op);
                }
            }
            return list;
        }
    }
}

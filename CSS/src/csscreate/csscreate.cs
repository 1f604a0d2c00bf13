/*
 * Compresses CSS text, with AllIntegrationStyle as the entry point. styletoarray splits the source
 * into selector/body items, compresses each @media block's inside recursively and hoists other
 * at-rules; IntegrationStyle then shortens each body, for example collapsing repeated margin or
 * padding values and turning #aabbcc into #abc. The items are then cleaned of empty declarations,
 * rules with identical bodies are joined under comma-separated selectors, and declarations shared
 * by two rules move into a combined rule when StrContrast estimates that saves space. The text is
 * rebuilt through showstyle, and colour codes, url("") quoting and repeated carriage returns are
 * tidied. rgbToHex, bytesize and brightstring are standalone helpers for colour conversion, size
 * display and HTML highlighting, and formatdefine and EndSemicolon set the layout of brightstring
 * and showstyle.
 */
using CSS;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace csscreate
{
    internal class cssList
    {
        public string classname="";
        public string content="";
        public cssList(string classname,string content)
        {
            this.classname = classname;
            this.content = content;
        }
    }
    public class csscreate
    {
        #region 将rgb颜色转为十六进制
        /// <summary>
        /// Turns "rgb(255, 0, 16)" into "#FF0010": the wrapper is stripped, the first three comma
        /// parts parsed, each written in base 16, padded to two digits and upper-cased. Text
        /// without "rgb" (case-sensitive) comes back unchanged; with fewer than three parts the
        /// stripped text, e.g. "1,2", is returned. int.Parse throws FormatException for a part that
        /// is not a plain integer, such as a percentage.
        /// </summary>
        public string rgbToHex(string str)
        {
            if (str.Contains("rgb"))
            {
                str = str.Trim();
                str = str.Replace("rgb(", "").Replace(")", "");
                string[] attributes;
                attributes = str.Split(',');
                if (attributes.Length >= 3)
                {
                    int r = int.Parse(attributes[0].Trim());
                    int g = int.Parse(attributes[1].Trim());
                    int b = int.Parse(attributes[2].Trim());
                    string hr = Convert.ToString(r, 16);
                    string hg = Convert.ToString(g, 16);
                    string hb = Convert.ToString(b, 16);
                    if (hr.Length == 1)
                    {
                        hr = "0" + hr;
                    }
                    if (hg.Length == 1)
                    {
                        hg = "0" + hg;
                    }
                    if (hb.Length == 1)
                    {
                        hb = "0" + hb;
                    }
                    return ("#" + hr + hg + hb).ToUpper();
                }
                else
                {
                    return str;
                }
            }
            else
            {
                return str;
            }
        }
        #endregion
        #region ascill转换
        //根据ASCII码返回字符
        private static string Chr(int asciiCode)
        {
            // ASCIIEncoding decodes bytes above 127 as '?'; codes outside 0–255 give an empty
            // string. Chr(13), the carriage return, is what the methods below use.
            if (asciiCode >= 0 && asciiCode <= 255)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)asciiCode };
                string strCharacter = asciiEncoding.GetString(byteArray);
                return (strCharacter);
            }
            else
            {
                return "";
            }
        }//根据字符返回ASCII码
        /// <summary>
        /// Returns the code of a one-character string and 0 for any other length; a non-ASCII
        /// character encodes as '?' (63).
        /// </summary>
        private static int Asc(string character)
        {
            if (character.Length == 1)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                int intAsciiCode = (int)asciiEncoding.GetBytes(character)[0];
                return (intAsciiCode);
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region 大小转换
        /// <summary>
        /// Counts UTF-16 characters, not encoded bytes, and divides by 1024 at most twice, rounding
        /// to two places: 1536 gives "1.5&amp;nbsp;KB", 2097152 gives "2&amp;nbsp;MB". ToString
        /// uses the current culture's decimal separator.
        /// </summary>
        public string bytesize(string str)
        {
            double strLength = (double)str.Length;
            string strnow = strLength.ToString() + "&nbsp;Byte";
            if (strLength >= 1024)
            {
                strLength = strLength / 1024;
                strnow = Math.Round(strLength, 2).ToString() + "&nbsp;KB";
            }
            if (strLength >= 1024)
            {
                strLength = strLength / 1024;
                strnow = (Math.Round(strLength, 2)).ToString() + "&nbsp;MB";
            }
            return strnow;
        }
        #endregion
        #region 烘托class
        /// <summary>
        /// Layout for brightstring: 0 puts braces on their own lines and indents the first
        /// declaration, 1 breaks after each '}', 2 removes line feeds; any other value adds no
        /// layout.
        /// </summary>
        public int formatdefine = 1;
        /// <summary>
        /// Names are marked first, while '{', ';' and ':' still delimit them: selectors (text
        /// before '{' on a line, since '.' does not cross newlines), at-rule words up to a space,
        /// and property names after '{' or ';'. Only then are bare braces and semicolons wrapped.
        /// "a{color:red;}" starts as "&lt;span class='title'&gt;a&lt;/span&gt;&lt;span
        /// class='content2'&gt;{&lt;/span&gt;&lt;span class='content1'&gt;color:&lt;/span&gt;red".
        /// </summary>
        public string brightstring(string str)
        {
            Regex r = new Regex(@"(.*?){", RegexOptions.IgnoreCase);
            str = r.Replace(str, "<span class='title'>$1</span>{");
            r= new Regex(@"\@(.*?) ", RegexOptions.IgnoreCase);
            str = r.Replace(str, "<span class='title'>@$1</span> ");
            r = new Regex(@"{(((?![;|{]).)*?):", RegexOptions.IgnoreCase);
            str = r.Replace(str, "{<span class='content1'>$1:</span>");
            r = new Regex(@";(((?![;|{]).)*?):", RegexOptions.IgnoreCase);
            str = r.Replace(str, ";<span class='content1'>$1:</span>");
            r = new Regex(@"{", RegexOptions.IgnoreCase);
            str = r.Replace(str, "<span class='content2'>{</span>");
            r = new Regex(@"}", RegexOptions.IgnoreCase);
            str = r.Replace(str, "<span class='content2'>}</span>");
            r = new Regex(@";", RegexOptions.IgnoreCase);
            str = r.Replace(str, "<span class='content2'>;</span>");
            // Layout runs last because case 0 inserts &nbsp;, whose ';' would otherwise be wrapped
            // as punctuation.
            switch (formatdefine)
            {
                case 0:
                    str = Regex.Replace(str, @"{", @"<br>{<br>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                    str = Regex.Replace(str, @"}", @"<br>}<br>");
                    break;
                case 1:
                    str = Regex.Replace(str, @"}", @"}<br>");
                    break;
                case 2:
                    str = Regex.Replace(str, @"\n", @"");
                    break;
            }
            return str;
        }
        #endregion
        #region openrightsize
        /// <summary>
        /// Integer-divides the leading digits of each space-separated token by num1 and keeps the
        /// suffix: "10px 5em auto" with num1 2 gives "5px 2em auto " with a trailing space. Tokens
        /// without a leading digit, like "-4px" or "auto", are copied; empty tokens from repeated
        /// spaces are dropped. num1 0 throws DivideByZeroException once a token starts with a
        /// digit.
        /// </summary>
        private static string WithdrawNum(string str, int num1)
        {
            string[] strs;
            strs = str.Split(' ');
            System.Text.StringBuilder rightstr = new System.Text.StringBuilder();
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].Length > 0)
                {
                    int n = -1;
                    for (int j = 0; j < strs[i].Length; j++)
                    {
                        if (!"0123456789".Contains(strs[i].Substring(j, 1)))
                        {
                            break;
                        }
                        else
                        {
                            n = j;
                        }
                    }
                    if(n!=-1)
                        rightstr.Append(int.Parse(strs[i].Substring(0, n + 1)) / num1 + strs[i].Substring(n + 1) + " ");
                    else
                        rightstr.Append(strs[i].Substring( n + 1) + " ");
                }
            }
            return rightstr.ToString();
        }
        #endregion
        #region bool
        /// <summary>
        /// Cuts str2 to its property name plus colon ("color:red" becomes "color:") and returns
        /// true unless that text contains "!important" (case-insensitive) or str1 holds the name
        /// behind a '*', '_' or '+' prefix, as in "*color:".
        /// </summary>
        private static bool IndexCz(string str1, string str2)
        {
            str2 = str2.Split(':')[0] + ":";
            if(!str2.ToLower().Contains("!important") && !str1.Contains("*" + str2) && !str1.Contains("_" + str2) && !str1.Contains("+" + str2))
            {
                return true;
            }
            return false;
        }
        #endregion
        #region geshi
        /// <summary>
        /// Returns {"1", shared, rest1, rest2} when moving identical declarations into a combined
        /// "nam1,nam2" rule saves space, else {"0","","",""}. For a = "color:red;margin:0;" and b =
        /// "color:red;padding:0;": shared "color:red;", rests ";margin:0;" and ";padding:0;"; old
        /// size 19+20+1+1 = 41, new 2+2+10+10+11+2 = 37, ratio 0.90, so they merge.
        /// </summary>
        private static string[] StrContrast(string str1, string str2,string nam1,string nam2)
        {
            string[] danger = new string[] {"0","","",""};
            
            string[] strs1, strs2;
            System.Text.StringBuilder tongstr = new System.Text.StringBuilder();
            System.Text.StringBuilder one1str = new System.Text.StringBuilder();
            System.Text.StringBuilder one2str = new System.Text.StringBuilder();
            strs1 = str1.Split(';');
            strs2 = str2.Split(';');
            for (int i = 0; i < strs1.Length; i++)
            {
                
                for (int j = 0; j < strs2.Length; j++)
                {
                    // Equality is exact, so "color:red" and "color: red" differ; entries of one
                    // character or less, including blanks left by earlier matches, are never
                    // shared. Matches are blanked in both arrays so each is shared once.
                    if (strs1[i] == strs2[j] && strs1[i].Length > 1 && IndexCz(str1,strs1[i])&& IndexCz(str2, strs1[i]))
                    {
                        tongstr.Append(strs1[i]+";");
                        strs1[i] = "";
                        strs2[j] = "";
                    }
                }
            }
            // True whenever any declaration matched; the remainders are rebuilt from the blanked
            // arrays, leaving runs of ';' that the next two lines collapse.
            if (tongstr.Length > 1)
            {
                for (int i = 0; i < strs1.Length; i++)
                {
                        one1str.Append(strs1[i] + ";");
                }
                for (int j = 0; j < strs2.Length; j++)
                {
                        one2str.Append(strs2[j]+ ";");
                }
            }
            else
            {
                one1str.Append(str1);
                one2str.Append(str2);
            }
            string one1r, one2r;
            one1r = System.Text.RegularExpressions.Regex.Replace(one1str.ToString(), ";+", ";");
            one2r = System.Text.RegularExpressions.Regex.Replace(one2str.ToString(), ";+", ";");
            // yuan estimates the two separate rules; now counts each selector twice (alone and in
            // the combined rule), the shared text, both remainders and 2 more characters. now/yuan
            // must be at most 0.95, an estimated saving of 5% or more.
            int yuan=str1.Length+str2.Length+ nam1.Length+nam2.Length;
            int now = (nam1.Length*2)+(nam2.Length*2)+tongstr.Length+one1r.Length + one2r.Length+2;
            if (((double)now/yuan) <= 0.95)
            {
                danger[0] = "1";
                danger[1] = tongstr.ToString();
                danger[2] = one1r;
                danger[3] = one2r;
            }
            return danger;
        }
        #endregion
        #region Zero
        /// <summary>
        /// Appends str1 only when str is exactly "0": ("0", "px") gives "0px", ("5", "px") gives
        /// "5".
        /// </summary>
        private static string Zero(string str, string str1)
        {
            if (str == "0")
            {
                str = str + str1;
            }
            return str;
        }
        #endregion
        #region 数组内容截取
        /// <summary>
        /// Returns the text between the first str2 and the next str3 after it: ("color:red;margin:0
        /// auto;", "margin:", ";") gives "0 auto". Without a later str3 it returns the rest;
        /// without str2 it returns an empty string.
        /// </summary>
        private static string IntegrationArray(string str1, string str2, string str3)
        {
            string str;
            str = "";
            int n = str1.IndexOf(str2);
            if (n != -1)
            {
                n = n + str2.Length;
                string str4;
                str4 = str1.Substring(n);
                int m = str4.IndexOf(str3);
                if (m != -1)
                {
                    str = str1.Substring(n, m);
                }
                else
                {
                    str = str1.Substring(n);
                }
            }
            return str;
        }
        #endregion
        #region 合并样式
        /// <summary>
        /// True when obj is not null.
        /// </summary>
        private static bool inpnull(Object obj)
        {
            if(obj!=null)
            {
                return true;
            }else{
                return false;
            }
        }
        /// <summary>
        /// Removes tabs, carriage returns and line feeds anywhere and trims the ends; inner spaces
        /// stay, so "\t.a .b\r\n" becomes ".a .b".
        /// </summary>
        private string clearstring(string str)
        {
            return str.Replace("\t", "").Replace(Chr(13), "").Replace("\r", "").Replace("\n","").Trim();
        }
        private List<cssList> styletoarray(string str)
        {
            // Comments spanning lines are removed too. The zs flag below skips an unclosed one.
            str = System.Text.RegularExpressions.Regex.Replace(str, @"\/\*(.*?)\*\/", @"", RegexOptions.Singleline);
            if (inpnull(str))
            {
                string[] attributes,strarr,strarr1;
                // Piece 0, the text before the first '@', is left for the second pass.
                attributes = str.Split('@');
                List<cssList> all = new List<cssList>();
                Dictionary<int, string> medias = new Dictionary<int, string>();
                for (int i = 1; i < attributes.Length; i++)
                {
                    if(attributes[i].Length>0)
                    {
                        if (attributes[i].StartsWith("media", StringComparison.CurrentCultureIgnoreCase))
                        {
                            int frist;
                            int last, last1,last2;
                            // Finds the brace closing the block: while a '{' opens before the
                            // current '}', both searches move past that '}'. In "media
                            // x{a{p:1}b{q:2}}" the candidate moves from the '}' after p:1 to the
                            // one after q:2, then to the last, where no '{' follows.
                            frist = attributes[i].IndexOf("{");
                            last = attributes[i].IndexOf("}", frist + 1);
                            last1 = attributes[i].IndexOf("{", frist + 1);
                            last2 = last;
                            while (last1 < last && last != -1 && last1!=-1)
                            {
                                last = attributes[i].IndexOf("}", last2 + 1);
                                last1 = attributes[i].IndexOf("{", last2 + 1);
                                last2 = last;
                            }
                            if (frist != -1 && last != -1)
                            {
                                string head;
                                string content;
                                head = attributes[i].Substring(0, frist);
                                content= attributes[i].Substring(frist+1, last-(frist + 1));
                                // The placeholder keeps the block's place in the '}' split below,
                                // where it is swapped back.
                                medias.Add(medias.Count,"@"+head+"{"+AllIntegrationStyle(content)+"}");
                                str = str.Replace("@"+head + "{" + content + "}", ".media_Velbevio_" + (medias.Count - 1) + "{display:none;}");
                            }
                        }else
                        {
                            strarr=attributes[i].Split(';');
                            if (strarr[0].Length > 0)
                            {
                                // Runs to the first ';', cut at any '}' before it: "@import
                                // url(a.css);" gives "@import url(a.css)", stored with ";" and ",
                                // " squeezed to ",", then deleted from str with or without its
                                // semicolon.
                                string atrule = "@" + strarr[0].Split('}')[0];
                                all.Add(new cssList("", atrule.Replace(", ", ",") + ";"));
                                str = str.Replace(atrule + ";", "").Replace(atrule, "");
                            }
                        }
               
                    }
                }


                attributes = str.Split('}');
                string classname = "";
                int zs = 0;
                // The piece after the last '}' is never read, so trailing text without a closing
                // brace is dropped.
                for (int i = 0; i < attributes.Length - 1; i++)
                {
                    if (attributes[i].Contains("/*"))//排出注释
                    {
                        zs =1;
                    }
                    if ( zs ==1&&attributes[i].Contains("*/"))
                    {
                        attributes[i] = System.Text.RegularExpressions.Regex.Split(attributes[i], @"\*\/")[1];
                        zs = 0;
                    }
                    if (attributes[i].Length > 0 && zs ==0)
                    {
                        strarr1 = attributes[i].Split('{');
                        classname = clearstring(strarr1[0]);
                        if (strarr1.Length > 1 && classname.Length > 0 && strarr1[0].Length > 0)
                        {
                            if (classname.StartsWith(".media_Velbevio_"))
                            {
                                // The number after the prefix indexes medias, restoring the
                                // compiled "@media ...{...}" text as a classname-less item.
                                all.Add(new cssList("", medias[int.Parse(classname.Replace(".media_Velbevio_", ""))]));
                            }
                            else
                            {
                                // Bodies lose control whitespace and ", " becomes ",", so
                                // "font-family:a, b" becomes "font-family:a,b".
                                all.Add(new cssList(classname, clearstring(strarr1[1]).Split('}')[0].Replace(", ", ",")));
                            }
                        }
                    }
                }
                return all;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Units that IntegrationStyle strips from zero values.
        /// </summary>
        private static string[] Unit = { "px", "pt", "in", "cm", "mm", "pc", "em", "ex" };
        /// <summary>
        /// Applied in order as case-sensitive replacement over the whole output, selectors
        /// included, only where the match is not followed by a letter, digit, '_' or '-'. Each
        /// right-hand form is no longer than its left-hand form.
        /// </summary>
        private static string[,] colorlist = {
                                                    {"#800000","maroon"},
                                                    {"#f00","red"},
                                                    {"#ffa500","orange"},
                                                    {"#808000","olive"},
                                                    {"#800080","purple"},
                                                    {"#008000","green"},
                                                    {"#000080","navy"},
                                                    {"#008080","teal"},
                                                    {"#c0c0c0","silver"},
                                                    {"#808080","gray"},
                                                    {"font-weight:normal","font-weight:400"},
                                                    {"font-weight:bold","font-weight:700"},
                                    };
        public string AllIntegrationStyle(string str)
        {
            System.Text.StringBuilder nowstr = new System.Text.StringBuilder();
            // Empty input goes straight to the final clean-ups and returns an empty string.
            if (str.Length>0)
            {
                //styletoarray
                List<cssList> all = styletoarray(str);
                if (inpnull(all))
                {
                    for(int i=0;i<all.Count;i++)
                    {
                        if (all[i].classname.Length>0)
                        {
                            all[i].content = IntegrationStyle(all[i].content);
                        }
                    }

                    StringBuilder stylestr = new StringBuilder();
                    //清理多余空值
                    for(int i=0;i<all.Count;i++)
                    {
                        // Keeps declarations with a non-blank name and value, each ending in one
                        // ';': "color:;;margin:0" becomes "margin:0;".
                        if (all[i].classname.Length>0)
                        {
                            string[] attributes;
                            attributes = all[i].content.Split(';');
                            stylestr.Remove(0, stylestr.Length);
                            for (int j = 0; j < attributes.Length; j++)
                            {
                                if (attributes[j].Trim().Length > 0)
                                {
                                    string[] attr;
                                    attr = attributes[j].Split(':');
                                    if (attr.Length >= 2 && attr[0].Trim().Length > 0 && attr[1].Trim().Length>0)
                                    {
                                        stylestr.Append(attributes[j] + ";");
                                    }
                                }
                            }
                            all[i].content = stylestr.ToString();
                        }
                    }
                    //清理重复
                    for (int i = 0; i < all.Count; i++)
                    {
                        string temp = all[i].content;
                        if (temp.Length > 1)
                        {
                            for (int j = i + 1; j < all.Count; j++)
                            {
                                // After item i is blanked its classname is empty, so a third copy
                                // keeps its own selector here; it is folded in when the outer loop
                                // reaches the second copy.
                                if (temp == all[j].content)
                                {
                                    if (all[i].classname.Trim().Length > 0 && all[i].classname.Trim().Equals(all[j].classname.Trim()))
                                    {
                                        all[j].classname = all[i].classname.Trim();
                                    }
                                    else if (all[i].classname.Trim().Length > 0 && all[j].classname.Trim().Length > 0)
                                    {
                                        all[j].classname = all[i].classname.Trim() + "," + all[j].classname.Trim();
                                    }
                                    else if (all[i].classname.Trim().Length > 0 )
                                    {
                                        all[j].classname = all[i].classname.Trim();
                                    }
                                    else if (all[j].classname.Trim().Length > 0)
                                    {
                                        all[j].classname = all[j].classname.Trim();
                                    }
                                    all[i].classname = "";
                                    all[i].content = "";
                                }
                            }
                        }else
                        {
                            all[i].classname = "";
                            all[i].content = "";
                        }
                    }
                    //合并class
                    string[] arr;
                    // arr[k] collects combined rules written right after item k.
                    arr = new string[all.Count];
                    for (int i = 0; i < all.Count; i++)
                    {
                        if (all[i].content.Length > 0 && all[i].classname.Length>0)
                        {
                            for (int j = i + 1; j < all.Count; j++)
                            {
                                if(all[j].content.Length>0 && all[j].classname.Length > 0)
                                {
                                    string[] hb;
                                    // Item i's body may already be reduced by an earlier merge in
                                    // this loop.
                                    hb = StrContrast(all[i].content, all[j].content, all[i].classname.Trim(), all[j].classname.Trim());
                                    if (hb[0] == "1")
                                    {
                                        // j is always greater than i, so zhi is always j and the
                                        // combined rule follows the later rule; a null entry
                                        // becomes "" before appending.
                                        int zhi=i;
                                        if(j>i)
                                        {
                                            zhi = j;
                                        }
                                        if (!inpnull(arr[zhi]))
                                        {
                                            arr[zhi] = "";
                                        }
                                        // In the StrContrast example, "a,b{color:red}" is queued
                                        // after b, and a and b keep ";margin:0;" and
                                        // ";padding:0;".
                                        arr[zhi] = arr[j]+all[i].classname.Trim() + "," + all[j].classname.Trim() + showstyle(hb[1].Trim());
                                        all[i].content = hb[2];
                                        all[j].content = hb[3];
                                    }
                                }
                            }
                        }
                    }
                    //构件
                    for(int i=0;i<all.Count;i++)
                    {
                        // Bodies of one character or less are skipped; selector items go through
                        // showstyle, others are written on their own line.
                        if (all[i].content.Length > 1)
                        {
                            if (all[i].classname.Trim().Length >= 1)
                            {
                                nowstr.Append(all[i].classname.Trim() + showstyle(all[i].content));
                            }
                            else
                            {
                                nowstr.Append(all[i].content.Trim() + "\n");
                            }
                        }
                        if (inpnull(arr[i]))
                        {
                            nowstr.Append(arr[i]);
                        }
                    }
                }
            }
            
            //替换颜色
            string nows = nowstr.ToString();
            nowstr.Remove(0, nowstr.Length);
            // IntegrationStyle has already turned "#ff0000" into "#f00", which this table turns
            // into "red".
            for(int i = 0; i < colorlist.GetLength(0); i++)
            {
                nows = Regex.Replace(nows, Regex.Escape(colorlist[i,0]) + @"(?![0-9A-Za-z_-])", colorlist[i,1]);
            }
            // url("a.png") becomes url(a.png); single quotes are left alone.
            Regex r = new Regex(@"url\(""(.*?)""\)", RegexOptions.IgnoreCase);
            nows = r.Replace(nows, "url($1)");

            // Collapses each run of carriage returns to one, repeating until no pair is left.
            do
            {//替换多余的回车
                nows = nows.Replace(Chr(13) + Chr(13), Chr(13));
            } while (nows.Contains(Chr(13) + Chr(13)));
            // StrContrast remainders start with ';', so showstyle yields "{;margin:0}"; this gives
            // "{margin:0}".
            nows = nows.Replace("{;", "{");
            return nows;
        }
        #region 整合数据
        /// <summary>
        /// Each row: a property pattern containing $1, a row index into IntegrationStyleList_list
        /// for the suffixes, and the mode '1' or '2' that IntegrationStyle tests.
        /// </summary>
        private static string[,] IntegrationStyleList ={
                                            { "font-$1", "0" ,"1"},
                                            { "margin-$1", "1" ,"2"},
                                            { "padding-$1", "1","2" },
                                            { "background-$1", "2","1" },
                                            { "border-top-$1", "3","1"},
                                            { "border-right-$1", "3" ,"1"},
                                            { "border-bottom-$1", "3","1" },
                                            { "border-left-$1", "3","1" },
                                            { "border-$1", "1","1" },
                                            { "list-style-$1", "4" ,"1"},
                                            { "border-$1", "5","2" },
                                            { "border-$1", "6","2" },
                                            { "border-$1", "7","2" },
                                         };
        /// <summary>
        /// Suffix sets separated by "||", split with the regex \|\|.
        /// </summary>
        private static string[] IntegrationStyleList_list ={
                                    "style||variant||weight||size||family",
                                    "top||right||bottom||left",
                                    "color||image||repeat||attachment||position",
                                    "width||style||color",
                                    "type||image||position",
                                    "top-width||right-width||bottom-width||left-width",
                                    "top-style||right-style||bottom-style||left-style",
                                    "top-color||right-color||bottom-color||left-color",
            };
        #endregion
        #region 还原数据
        /// <summary>
        /// Read by IntegrationStyle as a property prefix, text to look for in the body, a
        /// declaration to append when absent, and a flag that must be "1".
        /// </summary>
        private static string[,] WithdrawCss = { { "margin", "float", "display:inline;", "1" } };
        #endregion
        #region  数据合并跟consion相同的参数

        /// <summary>
        /// Mode "1" rows name a box property whose repeated values are collapsed; mode "2" splits
        /// the body on "#" to shorten hex colours.
        /// </summary>
        private static string[,] Mergestyle ={
                                        {"1","margin"},
                                        {"1","padding"},
                                        {"2","#"},
                                     };
        #endregion
        #region 整合CSS
        /// <summary>
        /// When 1, showstyle drops the semicolon before a closing brace.
        /// </summary>
        public int EndSemicolon = 1;
        /// <summary>
        /// Wraps the trimmed body as "{...}\n"; with EndSemicolon 1, a ';' followed by braces
        /// becomes one '}', so "color:red;" gives "{color:red}\n".
        /// </summary>
        private string showstyle(string str2)
        {
            str2 = str2.Trim();
            str2 = "{" + str2 + "}\n";
            if (EndSemicolon == 1)
            {
                str2 = System.Text.RegularExpressions.Regex.Replace(str2 ?? "", ";}+", "}");
            }
            return str2;
        }
        /// <summary>
        /// Returns "" for null. Shortens one declaration body: collapses margin and padding values,
        /// shortens hex colours, drops units from zeros, and removes one space after each ':' and
        /// ';'.
        /// </summary>
        private static string IntegrationStyle(string str)
        {
            if (inpnull(str))
            {
                Regex r;
                string str1 = "";
                for (int i = 0; i < Mergestyle.GetLength(0); i++)
                {
                    if (Mergestyle[i, 0] == "1")
                    {
                        // Takes the first value and applies the box shorthand rules: "1px 2px 1px
                        // 2px" becomes "1px 2px", "1px 2px 3px 2px" becomes "1px 2px 3px", "4px
                        // 5px 4px" becomes "4px 5px", "0 0" becomes "0". A missing property yields
                        // an empty value, which the length check below leaves alone.
                        str1 = IntegrationArray(str, Mergestyle[i, 1] + ":", ";");
                        string[] strs = System.Text.RegularExpressions.Regex.Split(str1, " ");
                        string str3 = str1;
                        if (strs.Length >= 4)
                        {
                            if (strs[0].Equals(strs[2]) && strs[1].Equals(strs[3]))
                            {
                                if (strs[0].Equals(strs[1]))
                                {
                                    str3 = strs[0];
                                }
                                else
                                {
                                    str3 = strs[0] + " " + strs[1];
                                }
                            }
                            else if (strs[1].Equals(strs[3]))
                            {
                                str3 = strs[0] + " " + strs[1] + " " + strs[2];
                            }
                        }
                        else if (strs.Length >= 3)
                        {
                            if (strs[0].Equals(strs[2]))
                            {
                                str3 = strs[0] + " " + strs[1];
                            }
                        }
                        else if (strs.Length == 2)
                        {
                            if (strs[0].Equals(strs[1]))
                            {
                                str3 = strs[0];
                            }
                        }
                        if (strs.Length > 0 && str3.Length > 0)
                        {
                            str = str.Replace(str1, str3);
                        }
                    }
                    else if (Mergestyle[i, 0].Equals("2"))
                    {
                        string[] strs = System.Text.RegularExpressions.Regex.Split(str, Mergestyle[i, 1]);
                        for (int j = 0; j < strs.Length; j++)
                        {
                            // Each piece after a '#' is cut at the first ';' and then the first
                            // space: "#aabbcc;" yields "aabbcc", which passes the pair test and
                            // becomes "#abc"; "#ffffff" passes both tests and becomes "#fff". Only
                            // six-character pieces are checked, case-sensitively.
                            string str5 = strs[j].Split(';')[0].Split(' ')[0];
                            if (str5.Length == 6)
                            {
                                string str6 = str5.Substring(0, 3);
                                string str7 = str5.Substring(3, 3);
                                if (str6 == str7 && str6 == new string(str6[0], 3))
                                {
                                    str = str.Replace("#" + str5, "#" + str6);
                                }
                                str6 = str5.Substring(0, 1);
                                str7 = str5.Substring(1, 1);
                                string str8 = str5.Substring(2, 1);
                                string str9 = str5.Substring(3, 1);
                                string str10 = str5.Substring(4, 1);
                                string str11 = str5.Substring(5, 1);
                                if (str6 == str7 && str8 == str9 && str10 == str11)
                                {
                                    str = str.Replace("#" + str5, "#" + str6 + str8 + str10);
                                }
                            }


                        }
                    }
                }
                //Unit
                for (int i = 0; i < Unit.Length; i++)
                {
                    // A zero with one of these units, between a space, '|' or ':' and a space, '|'
                    // or ';', loses its unit; the replacement puts a space before the 0, which the
                    // clean-up after ':' removes, so "margin:0px;" ends as "margin:0;".
                    r = new Regex(@"([ |:])0" + Unit[i] + @"([ |;])", RegexOptions.IgnoreCase);
                    str = r.Replace(str, "$1 0$2");
                }
                for (int ii = 0; ii < IntegrationStyleList.GetLength(0); ii++)
                {
                    string str1x, ss = IntegrationStyleList[ii, 0];
                    string str1x2 = "";
                    string[] ssr = System.Text.RegularExpressions.Regex.Split(ss, "-\\$1", RegexOptions.IgnoreCase);
                    string str2 = ssr[0];
                    string[] strarr = System.Text.RegularExpressions.Regex.Split(IntegrationStyleList_list[int.Parse(IntegrationStyleList[ii, 1])], @"\|\|");
                    string[] strtemp = new string[strarr.Length];
                    string checktemp = IntegrationStyleList[ii, 2];
                    string[] temparr = new string[WithdrawCss.GetLength(1)];
                    // Runs only when the body contains the pattern's prefix followed by '-', such
                    // as "margin-".
                    if (str.Contains(str2 + "-"))
                    {
                        for (int jj = 0; jj < WithdrawCss.GetLength(0); jj++)
                        {
                            if (str2 == WithdrawCss[jj, 0])
                            {
                                for (int jjj = 0; jjj < WithdrawCss.GetLength(1); jjj++)
                                {
                                    temparr[jjj] = WithdrawCss[jj, jjj];
                                }
                            }
                        }
                        int intpos = -1;
                        int intpos1 = -1;
                        for (int j = 0; j < strarr.Length; j++)
                        {
                            str1x = IntegrationArray(str, ss.Replace(@"\$1", strarr[j]) + ":", ";");
                            if ((str1x.Length <= 0 || j == strarr.Length - 1) && intpos1 == -1 && intpos!=-1)
                            {
                                intpos1 = j;
                            }
                            if (intpos == -1 && str1x.Length > 0)
                            {
                                intpos = j;
                            }
                            for (int k = 0; k < Unit.Length; k++)
                            {
                                if (str1x == "0" + Unit[k])
                                {
                                    str1x = "0";
                                    break;
                                }
                            }
                            strtemp[j] = str1x;
                        }
                        str1x = "";
                        if (checktemp == "1" && intpos1 - intpos >= 2)
                        {
                            for (int j = intpos; j <= intpos1; j++)
                            {
                                r = new Regex(ss.Replace(@"\$1", strarr[j]) + ":(.+?);", RegexOptions.IgnoreCase);
                                str = r.Replace(str, "");
                                str1x = str1x + strtemp[j] + " ";
                            }
                            str1x = str1x.Trim();
                        }
                        else if (checktemp == "2" && intpos1 != -1 && intpos != -1)
                        {
                            for (int j = 0; j < strarr.Length; j++)
                            {
                                r = new Regex(ss.Replace(@"\$1", strarr[j]) + ":(.+?);", RegexOptions.IgnoreCase);
                                str = r.Replace(str, "");
                                if (strtemp[j].Length <= 0)
                                {
                                    strtemp[j] = "0";
                                }
                                str1x = str1x + strtemp[j] + " ";
                                
                            }
                            str1x = str1x.Trim();
                            str1x= str1x.Replace(" +", " ");
                        }
                        if (str1x.Length > 0)
                        {
                            str1x = ss.Replace("-\\$1", "")+":" + str1x + ";";
                            if (temparr.Length >= 3 && temparr[3] == "1" && str.Contains(temparr[1]) && !str.Contains(temparr[2]))
                            {
                                str+= temparr[2];
                            }
                            str += str1x;
                        }
                    }
                }
                // Removes at most one space after each ':' and then each ';': "color: red;
                // margin:0" becomes "color:red;margin:0".
                r = new Regex(@"(:)( )?", RegexOptions.IgnoreCase);
                //更改写法
                str = r.Replace(str, "$1");
                r = new Regex(@"(;)( )?", RegexOptions.IgnoreCase);
                str = r.Replace(str, "$1");
                return str;
            }
            else
            {
                return "";
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Builds URL-rewrite rule text for one domain id from the site's categories and specials, but only
 * when the site info's IsCreateHtml equals 2. SystemRewriter walks every category and then every
 * special whose DoMain value equals the requested id. For each of the index, list and content
 * templates that passes the checks, it takes the matching URL and hands it to SystemUpdate with a
 * type code from 1 to 6. SystemUpdate turns that URL into two Rules blocks: one for the plain page
 * and one for its paged form. Each block maps a LookFor pattern to query parameters on
 * DefaultReWriter.aspx. The result is all blocks joined together, or an empty string when nothing
 * qualifies.
 */
using System;
using System.Text;

namespace Web.UI.Admin
{
    /// <summary>
    /// 规则重写静态类
    /// </summary>
    public class ReWriter
    {
        /// <summary>
        /// 获取系统生成的重写规则
        /// </summary>
        /// <param name="ReadDoMainID"></param>
        /// <returns></returns>
        public static string SystemRewriter(string ReadDoMainID)
        {
            StringBuilder sb = new StringBuilder();
            Web.Model.Admin.System.SiteInfo Info = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // Any IsCreateHtml value other than 2 skips both loops and returns an empty string.
            if (Info.IsCreateHtml.Equals(2))
            {
                Web.BLL.Admin.Category CateGory = new Web.BLL.Admin.Category();
                // Categories are read with SiteInfo.CacheTime, while the special list further down
                // is read without a cache time.
                global::System.Collections.Generic.List<Web.Model.Admin.Category> List = CateGory.ReadAllBasicList(Web.UI.Admin.System.SiteInfo.CacheTime);
                string DoMainPath = "", Url = "", IDString = "";
                foreach (Web.Model.Admin.Category info in List)
                {
                    // DoMainPath is recomputed for each category, so a domain name substituted for
                    // an earlier category never leaks into the next one.
                    DoMainPath = Category.DoMain(info.ClassId);
                    // Only categories whose DoMain value equals the requested id produce rules.
                    if (ReadDoMainID.Equals(DoMainPath))
                    {
                        //获取域名
                        if (Base.Fun.fun.pnumeric(DoMainPath))
                        {
                            // When DoMainPath passes pnumeric it is used as a domain record id and
                            // replaced by that record's DoMainName. If view returns null, the id
                            // itself stays in DoMainPath and is passed to UrlDoMain below.
                            Web.UI.Admin.WebIIS.DoMain Do = new Web.UI.Admin.WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain DomainInfo = Do.view(DoMainPath);//读取的访问实体
                            if (DomainInfo != null)
                            {
                                DoMainPath = DomainInfo.DoMainName;
                            }
                        }

                        //栏目
                        IDString = Base.Fun.Regxp.RegExpValue(info.Index_Tem, @"List");
                        // Type code 1 is the category index page and uses ClassUrl; it is only
                        // used when the Index_Tem value extracted with "List" passes pnumeric.
                        if (Base.Fun.fun.pnumeric(IDString))
                        {
                            Url = info.ClassUrl;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            // Empty URLs and URLs that contain "://" after UrlDoMain get no rule,
                            // so only relative paths become rewrite patterns.
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("1", info.ClassId, info.ClassName, Url));
                            }
                        }

                        //列表
                        IDString = Base.Fun.Regxp.RegExpValue(info.List_Tem, @"List");
                        // Type code 2 is the category list page and uses ListUrl.
                        if (Base.Fun.fun.pnumeric(IDString))
                        {
                            Url = info.ListUrl;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("2", info.ClassId, info.ClassName, Url));
                            }
                        }

                        //内容
                        IDString = Base.Fun.Regxp.RegExpValue(info.Content_Tem, @"List");
                        // Type code 3 covers content pages and is only used when the category's
                        // Type equals "0", on top of the template check.
                        if (Base.Fun.fun.pnumeric(IDString) && info.Type.Equals("0"))
                        {
                            Url = info.Content_Url;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("3", info.ClassId, info.ClassName, Url));
                            }
                        }
                    }
                }

                //专题相关
                Web.BLL.Admin.Special Special = new Web.BLL.Admin.Special();
                global::System.Collections.Generic.List<Web.Model.Admin.Special> SpecialList = Special.ReadAllBasicList();
                foreach (Web.Model.Admin.Special info in SpecialList)
                {
                    // Specials are matched against the requested id through Category.DoMain called
                    // with the special's id.
                    DoMainPath = Web.UI.Admin.Category.DoMain(info.SpecialId);
                    if (ReadDoMainID.Equals(DoMainPath))
                    {
                        //获取域名
                        if (Base.Fun.fun.pnumeric(DoMainPath))
                        {
                            Web.UI.Admin.WebIIS.DoMain Do = new Web.UI.Admin.WebIIS.DoMain();
                            Web.Model.Admin.WebIIS.DoMain DomainInfo = Do.view(DoMainPath);//读取的访问实体
                            if (DomainInfo != null)
                            {
                                DoMainPath = DomainInfo.DoMainName;
                            }
                        }

                        //专题
                        IDString = Base.Fun.Regxp.RegExpValue(info.Index_Tem, @"List");
                        // Type code 4 is the special's own page and uses SpecialUrl.
                        if (Base.Fun.fun.pnumeric(IDString))
                        {
                            Url = info.SpecialUrl;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("4", info.SpecialId, info.SpecialName, Url));
                            }
                        }

                        //专题列表
                        IDString = Base.Fun.Regxp.RegExpValue(info.List_Tem, @"List");
                        // Type code 5 is the special's list page and uses ListUrl.
                        if (Base.Fun.fun.pnumeric(IDString))
                        {
                            Url = info.ListUrl;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("5", info.SpecialId, info.SpecialName, Url));
                            }
                        }

                        //专题内容
                        IDString = Base.Fun.Regxp.RegExpValue(info.Content_Tem, @"List");
                        // Type code 6 covers special content pages and, as with categories, needs
                        // Type to equal "0".
                        if (Base.Fun.fun.pnumeric(IDString) && info.Type.Equals("0"))
                        {
                            Url = info.Content_Url;
                            if (!string.IsNullOrEmpty(DoMainPath))
                            {
                                Url = Arti.UrlDoMain(Url, DoMainPath);
                            }
                            if (!string.IsNullOrEmpty(Url) && !Url.Contains("://"))
                            {
                                sb.Append(SystemUpdate("6", info.SpecialId, info.SpecialName, Url));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成项
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ClassName"></param>
        /// <param name="LoolFor"></param>
        /// <returns></returns>
        private static string SystemUpdate(string Type, string ClassID, string ClassName, string LoolFor)
        {
            // An empty LoolFor returns an empty string and emits no block.
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(LoolFor))
            {
                string LookFor = "", SendTo = "", PageLookFor = "";
                // Content types 3 and 6 capture the ids from the URL, while the other types put
                // ClassID into the query string literally.
                if (Type.Equals("3") || Type.Equals("6"))
                {
                    // Example: "/news/[SystemCreateID].html" becomes "/news/(\d*)_(\d*).html". The
                    // paged pattern then becomes "/news/(\d*)_(\d*)_(\d*).html", because LookFor
                    // is derived from the already-replaced LoolFor.
                    LoolFor = LoolFor.Replace("[SystemCreateID]", @"(\d*)_(\d*)");
                    LookFor = LoolFor.Replace(".html", "_" + @"(\d*).html");
                    // $1 fills both ClassID and SpecialID and $2 fills ID. IsCategory is "1" for
                    // type 3 and "0" for type 6.
                    SendTo = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=$1&SpecialID=$1&ID=$2&IsCategory=" + (Type.Equals("3") ? "1" : "0");
                    // The third capture group, added before ".html", becomes Page.
                    PageLookFor = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=$1&SpecialID=$1&ID=$2&IsCategory=" + (Type.Equals("3") ? "1" : "0") + "&Page=$3";
                    ClassName += "_内容页";
                }
                else
                {
                    // A URL containing a dot gets its paged form by inserting "_(\d*)" before the
                    // extension.
                    int Index = LoolFor.IndexOf(".");
                    if (Index != -1)
                    {
                        string Ext = Base.IO.File.FileExt(LoolFor);
                        // Example: "/news/list.html", with "html" returned by FileExt, gives
                        // "/news/list_(\d*).html". Every occurrence of "." plus the extension is
                        // replaced, not only the last one.
                        LookFor = LoolFor.Replace("." + Ext, @"_(\d*)." + Ext);
                    }
                    else
                    {
                        // Example: "/news/" is trimmed to "/news". LoolFor becomes "/news(\/?)",
                        // matching with or without a slash, and LookFor becomes
                        // "/news/p(\d*)(\/?)".
                        LoolFor = LoolFor.TrimEnd(new char[] { '/' });
                        LookFor = LoolFor + @"/";
                        LoolFor += @"(\/?)";
                        LookFor += @"p(\d*)(\/?)";
                    }
                    // IsCategory is "1" for types 1 and 2 (categories) and IsIndex is "1" for
                    // types 1 and 4 (index pages). Example: type 5 gives IsCategory=0 and
                    // IsIndex=0.
                    SendTo = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=" + ClassID + "&SpecialID=" + ClassID + "&IsCategory=" + ((Type.Equals("1") || Type.Equals("2")) ? "1" : "0") + "&IsIndex=" + ((Type.Equals("1") || Type.Equals("4")) ? "1" : "0");
                    // In both paged patterns the page number is the first capture group, so Page
                    // takes $1.
                    PageLookFor = "~/Plus/DefaultReWriter/DefaultReWriter.aspx?ClassID=" + ClassID + "&SpecialID=" + ClassID + "&IsCategory=" + ((Type.Equals("1") || Type.Equals("2")) ? "1" : "0") + "&IsIndex=" + ((Type.Equals("1") || Type.Equals("4")) ? "1" : "0") + "&Page=$1";
                    if (Type.Equals("1") || Type.Equals("4"))
                    {
                        ClassName += "_栏目页";
                    }
                    else
                    {
                        ClassName += "_列表页";
                    }
                }
                // The label comment is ClassName plus a page-kind suffix. The first block maps
                // LoolFor to SendTo, and the second maps the paged LookFor to PageLookFor. Every
                // value passes through Base.Fun.fun.FNoCon inside CDATA, and lines end with \r\n.
                sb.Append("    <!--" + ClassName + "-->" + "\r\n");
                sb.Append("    <Rules>" + "\r\n");
                sb.Append("        <RewriterRule>" + "\r\n");
                sb.Append("            <LookFor><![CDATA[" + Base.Fun.fun.FNoCon(LoolFor) + "]]></LookFor>" + "\r\n");
                sb.Append("            <SendTo><![CDATA[" + Base.Fun.fun.FNoCon(SendTo) + "]]></SendTo>" + "\r\n");
                sb.Append("    </RewriterRule>" + "\r\n");
                sb.Append("    </Rules>" + "\r\n");
                sb.Append("    <!--" + ClassName + "(分页)-->" + "\r\n");
                sb.Append("    <Rules>" + "\r\n");
                sb.Append("        <RewriterRule>" + "\r\n");
                sb.Append("            <LookFor><![CDATA[" + Base.Fun.fun.FNoCon(LookFor) + "]]></LookFor>" + "\r\n");
                sb.Append("            <SendTo><![CDATA[" + Base.Fun.fun.FNoCon(PageLookFor) + "]]></SendTo>" + "\r\n");
                sb.Append("    </RewriterRule>" + "\r\n");
                sb.Append("    </Rules>" + "\r\n");
            }
            return sb.ToString();
        }
    }
}

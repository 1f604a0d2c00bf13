/*
 * Keeps a list of old-title/new-title word pairs in a shared cache entry named AcqKeyWords and
 * rewrites text by applying each pair in turn. Reads go through ReadList, which loads from the
 * business layer only when the cache entry is empty. Both the downloader and Del end by calling
 * ClearCache, so later ReadList and ReplaceKeyWords calls see the changed rows. View and Del take
 * request values or ids and pass them to the business layer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Text.RegularExpressions;

namespace Web.UI.Admin.System
{
    public class Acquisition_KeyWord
    {

        #region 清空缓存
        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void ClearCache()
        {
            // The entry is dropped and then reloaded at once from the business layer, so the cache
            // is refilled rather than left empty. The three-argument GetObject call with a list
            // and SiteInfo.CacheTime is the form this class uses to store a value.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("AcqKeyWords");

            Web.BLL.Admin.System.Acquisition_KeyWord kwBLL = new Web.BLL.Admin.System.Acquisition_KeyWord();
            List<Web.Model.Admin.System.Acquisition_KeyWord> list = kwBLL.ReadList();
            cache.GetObject("AcqKeyWords", list, SiteInfo.CacheTime);
            cache.Dispose();
        }
        #endregion

        #region 提供下载
        /// <summary>
        /// 提供下载
        /// </summary>
        public static void DownWWWKeyWords()
        {
            string kwURL = "http://update.example/KeyWords.aspx?IP=" + HttpUtility.UrlEncode(Base.Fun.fun.GetHostIp()) + "&DoMain=" + HttpUtility.UrlEncode(Base.Fun.Fetch.GetDoMain());

            string kwHtml = Base.Web.WebContent.Read(kwURL);
            // Splitting on both CR and LF with RemoveEmptyEntries accepts either line-ending style
            // and drops blank lines.
            string[] kwList = kwHtml.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Web.BLL.Admin.System.Acquisition_KeyWord kwBLL = new Web.BLL.Admin.System.Acquisition_KeyWord();
            Web.Model.Admin.System.Acquisition_KeyWord kwModel = new Web.Model.Admin.System.Acquisition_KeyWord();
            if (kwList.Length > 0)
            {
                // The existing pairs are read once, before any insert, and used to skip lines
                // whose old and new text exactly match a stored pair.
                List<Web.Model.Admin.System.Acquisition_KeyWord> kwmList = ReadList();
                foreach (string ls in kwList)
                {
                    if (ls.Length > 0)
                    {
                        // The escaped pattern splits on the literal separator ||. For example,
                        // a||b||5 gives old a, new b and order 5, while a||b gets the default
                        // order 100.
                        string[] kwArr = Regex.Split(ls, "\\|\\|");
                        if (kwArr.Length >= 2)
                        {
                            kwModel.OldTitle = kwArr[0];
                            kwModel.NewTitle = kwArr[1];
                            if (kwModel.OldTitle.Length > 0 && kwModel.NewTitle.Length > 0)
                            {
                                if (kwArr.Length >= 3)
                                {
                                    kwModel.OrderID = kwArr[2];
                                }
                                else
                                {
                                    kwModel.OrderID = "100";
                                }
                                if (kwmList.Count != 0 && kwmList.Find(kw => kw.NewTitle == kwModel.NewTitle && kw.OldTitle == kwModel.OldTitle) != null)
                                {
                                    continue;
                                }
                                kwBLL.Insert(kwModel);
                            }
                        }
                    }

                }
            }

            ClearCache();
        }
        #endregion

        #region 读取关键词列表
        /// <summary>
        /// 读取关键词列表
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            // A null result means nothing is cached under AcqKeyWords. In that case the list is
            // loaded and stored for SiteInfo.CacheTime, and the cache object is disposed either
            // way.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            List<Web.Model.Admin.System.Acquisition_KeyWord> list = cache.GetObject("AcqKeyWords", null, 0) as List<Web.Model.Admin.System.Acquisition_KeyWord>;
            if (list == null)
            {
                Web.BLL.Admin.System.Acquisition_KeyWord kwBLL = new Web.BLL.Admin.System.Acquisition_KeyWord();
                list = kwBLL.ReadList();
                cache.GetObject("AcqKeyWords", list, SiteInfo.CacheTime);
            }
            cache.Dispose();
            return list;
        }
        #endregion

        #region 替换关键词
        /// <summary>
        /// 替换关键词
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public static string ReplaceKeyWords(string Content)
        {
            // Null or empty content is returned unchanged. Pairs are applied in list order, each
            // on the output of the one before, so the pairs a→b then b→c turn a into c.
            if (!string.IsNullOrEmpty(Content))
            {
                List<Web.Model.Admin.System.Acquisition_KeyWord> list = ReadList();
                foreach (Web.Model.Admin.System.Acquisition_KeyWord kw in list)
                {
                    Content = Content.Replace(kw.OldTitle, kw.NewTitle);
                }
            }
            return Content;
        }
        #endregion

        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <returns></returns>
        public static string View()
        {
            Web.BLL.Admin.System.Acquisition_KeyWord kwBLL = new Web.BLL.Admin.System.Acquisition_KeyWord();
            // Both search terms come from the posted request and pass through NoCon before going
            // to the business layer with the configured page size.
            string t1 = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("oldtitle"));
            string t2 = Base.Fun.fun.NoCon(Base.Fun.Fetch.getpost("newtitle"));
            return kwBLL.View(SiteInfo.GetPageSize(), t1, t2);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ids">ID</param>
        /// <returns></returns>
        public static bool Del(string ids)
        {
            Web.BLL.Admin.System.Acquisition_KeyWord kwBLL = new Web.BLL.Admin.System.Acquisition_KeyWord();
            // Returns true when the business layer reports at least one removed row. The cache is
            // rebuilt whether or not anything was deleted.
            bool deleted = (kwBLL.Delete(ids) > 0);
            ClearCache();
            return deleted;
        }
        #endregion

    }
}

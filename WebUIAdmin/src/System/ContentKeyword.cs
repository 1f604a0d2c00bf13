/*
 * Manages content keywords: it stores keyword records, links matching words in article text to a
 * keyword page, and extracts keywords from text using PanGu word segmentation. A shared
 * Web.BLL.Admin.System.ContentKeyword instance (CKBLL) does the storage, and most write paths end
 * by calling Dispose to clear the "ArtiContentKeyWords" cache entry. ArtiContentKeywords keeps
 * system-added keywords in step with an article's keyword field: IsExist, SetAddNum, SetDeleteNum
 * and Add raise or lower a usage count or create records. View builds the admin grid, and TypeName
 * is the cell callback that grid uses to render the Type column.
 */
using System;
using System.Web;


using System.Collections.Generic;
using System.Data;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.Model;
using Base.Fun;
using Base.IO;
using Base.Log;
using VelbeVio.Window.List;
using VelbeVio.Window.List.Model;
using Base.Conn;
using static Base.Conn.Json;
using Base.DataBase;
using System.Collections;
using Web.BLL;
using Lucene.Net.Analysis.PanGu;

namespace Web.UI.Admin.System
{
   /// <summary>
   /// 内容关键字管理
   /// </summary>
   public class ContentKeyword
   {
      /// <summary>
      /// Storage-layer object used by every data call in this class.
      /// </summary>
      private Web.BLL.Admin.System.ContentKeyword CKBLL = new Web.BLL.Admin.System.ContentKeyword();
      /// <summary>
      /// Physical table name, resolved once in the constructor and used for log entries and as the
      /// grid's source table.
      /// </summary>
      private string TableName = "";

      public ContentKeyword()
      {
         TableName = TablePrefix.GetTableName("System_ContentKeyword");
      }
      /// <summary>
      /// 判断是否存在
      /// </summary>
      /// <param name="CKModel"></param>
      /// <returns></returns>
      public bool IsExist(ref Web.Model.Admin.System.ContentKeyword CKModel)
      {
         // Looks a keyword up by title. If CKModel.ID passes fun.pnumeric, Title and ID go
         // together to ExistTitle. Otherwise the ID returned by ExistTitle is written back into
         // CKModel.ID through the ref parameter, so the caller then holds the existing record's
         // ID. ArtiContentKeywords depends on that write-back to call SetAddNum or SetDeleteNum.
         bool IsExist = false;

         //如果ID有正确的值时

         if (fun.pnumeric(CKModel.ID))
         {
            if (fun.pnumeric(CKBLL.ExistTitle(CKModel.Title, CKModel.ID)))
               IsExist = true;

         }
         else
         {
            CKModel.ID = CKBLL.ExistTitle(CKModel.Title);
            if (fun.pnumeric(CKModel.ID))
               IsExist = true;

         }
         return IsExist;
      }
      /// <summary>
      /// 添加显示内容
      /// </summary>
      /// <returns></returns>
      public bool Add(ref Web.Model.Admin.System.ContentKeyword CKModel)
      {
         // Success is judged by CKModel.ID passing fun.pnumeric after Insert, not by a return
         // value. A log entry is written only for non-system records (IsSys 0), and the cache is
         // cleared only when IsClose is 1.
         bool Ret = false;
         //添加到数据库
         CKBLL.Insert(CKModel);
         if (fun.pnumeric(CKModel.ID))
         {
            if (CKModel.IsSys== 0)
            {
               //加入日志
               Log.Add(1, TableName);
            }
            if (CKModel.IsClose==1)
            {
               Dispose();
            }
            Ret = true;

         }
         return Ret;
      }
      /// <summary>
      /// 增加排重统计的次数
      /// </summary>
      /// <param name="ID"></param>
      private bool SetAddNum(string ID, string IsClose,string IsSys)
      {
         // Raises the usage count of an existing record, passes the caller's IsClose and IsSys
         // along with it, then clears the cache. It always returns true.
         CKBLL.SetAddNum(ID, IsClose,IsSys);
         Dispose();
         return true;

      }
      /// <summary>
      /// 删除排重统计的次数
      /// </summary>
      /// <param name="ID"></param>
      private bool SetDeleteNum(string ID)
      {
         // Lowers the usage count, then calls DeleteSysNumZero, then clears the cache. It always
         // returns true.
         CKBLL.SetDeleteNum(ID);
         CKBLL.DeleteSysNumZero();
         Dispose();
         return true;
      }
      /// <summary>
      /// 删除指定链接
      /// </summary>
      /// <param name="Url"></param>
      public void DelUrl(string Url)
      {
         // The cache is cleared only when the storage layer reports that the delete succeeded.
         if (CKBLL.DeleteUrl(Url))
            Dispose();
      }
      /// <summary>
      /// 更改类型
      /// </summary>
      /// <param name="Url"></param>
      /// <param name="IsClose"></param>
      public void UpdateIsClose(string Url, string IsClose)
      {
         // Like DelUrl, the cache is cleared only when the update reports success.
         if (CKBLL.UpdateIsClose(Url, IsClose))
            Dispose();
      }
      /// <summary>
      /// 文章关键字自动关联
      /// </summary>
      /// <param name="OldWords"></param>
      /// <param name="NewWords"></param>
      /// <param name="IsKeyWords"></param>
      /// <param name="Url"></param>
      /// <param name="Open"></param>
      public void ArtiContentKeywords(string OldWords, string NewWords, bool IsKeyWords, string Url, bool Open, string KeyWordFormat)
      {
         // Does nothing when the keyword text is unchanged. Otherwise one model is reused for
         // every word. It is marked as system-added (IsSys 1), uses the given Url, and its IsClose
         // comes from Open.
         if (!NewWords.Equals(OldWords))
         {
            Web.Model.Admin.System.ContentKeyword CKModel = new Web.Model.Admin.System.ContentKeyword();
            CKModel.IsSys = 1;
            CKModel.Url =Url;
            CKModel.IsClose = Open ? 1 : 0;

            //如果是关键字处理
            if (IsKeyWords)
            {
               // Old words are split on comma, space or plus and rejoined with commas, so both
               // lists share one separator for the membership test below.
               string[] OldArray = OldWords.Split(new char[] { ',', ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
               OldWords = string.Join(",", OldArray);
               //加入新词，删掉多余的词。
               string[] NewArray = NewWords.Split(new char[] { ',', ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
               // Example: OldWords "a,b" and NewWords "b c". "b" is found in ",a,b,", so it is
               // removed and OldWords becomes ",a,". "c" is not found, so it is counted up or
               // added. After the loop "a" is left over, and its count is lowered.
               foreach (string New in NewArray)
               {
                  // Wrapping both sides in commas makes the test match whole words only, so "ab"
                  // does not match "a".
                  if (!("," + OldWords + ",").Contains("," + New + ","))
                  {
                     // ID is cleared so that IsExist takes its lookup-by-title branch and fills in
                     // the found ID.
                     CKModel.ID = "";
                     CKModel.Title = KeyWordFormat.Replace("(value)", New);
                     //如果已经存在。更改数量
                     if (IsExist(ref CKModel))
                     {
                        SetAddNum(CKModel.ID, CKModel.IsClose.ToString(), CKModel.IsSys.ToString());
                     }
                     else//如果不存在。添加新词
                     {
                        CKModel.Num = 1;
                        Add(ref CKModel);
                     }
                  }
                  else
                  {
                     // Removing a word that is kept leaves only the words that were dropped in
                     // OldWords.
                     OldWords = ("," + OldWords + ",").Replace("," + New + ",", ",");
                  }
               }

               //对于已经删除的词
               OldArray = OldWords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
               foreach (string Old in OldArray)
               {
                  CKModel.Title = KeyWordFormat.Replace("(value)", Old);
                  CKModel.ID = "";
                  if (IsExist(ref CKModel))
                  {
                     SetDeleteNum(CKModel.ID);
                  }
               }
            }
            else
            {
               // When IsKeyWords is false, the whole new text is treated as a single keyword and
               // the whole old text as another. The new one is counted up or created, and the old
               // one is counted down.
               CKModel.Title = KeyWordFormat.Replace("(value)", NewWords);
               CKModel.ID = "";
               if (IsExist(ref CKModel))
               {
                  SetAddNum(CKModel.ID, CKModel.IsClose.ToString(), CKModel.IsSys.ToString());
               }
               else//如果不存在。添加新词
               {
                  CKModel.Num = 1;
                  Add(ref CKModel);
               }

               CKModel.ID = "";
               CKModel.Title = KeyWordFormat.Replace("(value)", OldWords);
               if (IsExist(ref CKModel))
               {
                  SetDeleteNum(CKModel.ID);
               }
            }
         }
      }
      /// <summary>
      /// 修改单个关键字
      /// </summary>
      /// <returns></returns>
      public bool Modi(Web.Model.Admin.System.ContentKeyword CKModel)
      {
         // Logs and clears the cache only when Update reports at least one affected row.
         bool Ret = false;
         //添加到数据库
         if (CKBLL.Update(CKModel) > 0)
         {
            Ret = true;
            Log.Add(2, TableName);
            Dispose();
         }
         return Ret;
      }
      /// <summary>
      /// 清空所有缓存
      /// </summary>
      public void Dispose()
      {
         // Removes the cached "ArtiContentKeyWords" entry, so readers of that cache see the
         // change.
         Base.Cache.Cache cache = new Base.Cache.Cache();
         cache.clear("ArtiContentKeyWords");
         cache.Dispose();
      }
      /// <summary>
      /// 删除单个关键字
      /// </summary>
      /// <param name="IDs"></param>
      /// <returns></returns>
      public bool Del(string IDs)
      {
         // Logs and clears the cache only when Delete reports at least one affected row.
         bool Ret = false;
         if (CKBLL.Delete(IDs) > 0)
         {
            Ret = true;
            Log.Add(3, TableName);
            Dispose();
         }
         return Ret;

      }
      /// <summary>
      /// 排序，倒序
      /// </summary>
      /// <returns></returns>
      public bool SetOrderID()
      {
         // Ret starts true and is never changed, so callers always get true.
         bool Ret = true;
         // "OrderID" is read as comma-separated pairs. For example, "5,2,7,1" calls
         // SetOrder("5","2") and then SetOrder("7","1"). The whole string with commas removed must
         // pass fun.pnumeric first, otherwise nothing happens.
         string ids = Fetch.getpost("OrderID");
         if (fun.pnumeric(ids.Replace(",", "")))
         {
            string[] idsplit = ids.Split(',');
            for (int i = 0; i < idsplit.Length; i += 2)
            {
               if (fun.pnumeric(idsplit[i]) && fun.pnumeric(idsplit[i + 1]))
               {
                  CKBLL.SetOrder(idsplit[i], idsplit[i + 1]);
               }
            }
            Dispose();
         }
         return Ret;
      }
      /// <summary>
      /// 操作开关状态
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public string SetIsClose(string ID)
      {
         // Returns the new state: "1" when switched on, "0" when switched off. It returns "" when
         // switching on is refused. It stays "0" when the record is missing or is system-added; in
         // the system-added case an alert is shown instead.
         string IsClose = "0";
         Web.Model.Admin.System.ContentKeyword CKModel = View(ID);
         if (CKModel != null)
         {
            if (CKModel.IsSys == 1)
               VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：系统添加的不能手动打开或关闭。");
            else
            {
               bool OK = true;
               if (CKModel.IsClose.Equals(0))
                  IsClose = "1";
               else
                  IsClose = "0";

               //如果是开启状态判断是否连接为空
               if (IsClose.Equals("1"))
               {
                  // A record of Type 0 cannot be switched on without a Url. In that case an alert
                  // is shown and nothing is stored.
                  if (CKModel.Type.Equals(0) && string.IsNullOrEmpty(CKModel.Url))
                  {
                     VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：请填写地址，再打开。");
                     OK = false;
                     IsClose = "";
                  }

               }
               if (OK)
               {
                  CKBLL.SetClose(IsClose, ID);
                  Log.Add(4, TableName);
                  Dispose();
               }
            }

         }
         return IsClose;
      }
      /// <summary>
      /// 显示内容
      /// </summary>
      /// <returns></returns>
      public string View(bool IsAdd, bool IsModi, bool IsOperate,bool IsDel)
      {
         // Builds the list page. It sets up a toolbar with "add" and "save order" buttons, a title
         // search box, and grid column headers. The title column and the management column get the
         // edit settings only when IsModi is set, and the management column gets the delete URL
         // only when IsDel is set.
         ListGrid ListWindow = new ListGrid("flex1");
         Navigation NaviModel = new Navigation();
         NaviModel._NavigationName = "关键字管理：";
         ListWindow._Navi = NaviModel;

         //加载  awesome页面
         Web.Model.Admin.System.SiteInfo config = new SiteInfo().GetInfo();


         M_CreateWindow Add_Window = new M_CreateWindow();
         Add_Window._FormName = "ContentKeywords";
         Add_Window._H = "350";
         Add_Window._W = "400";
         Add_Window._Url = "System/ContentKeywords/Add.aspx";

         Add_Window._ReturnUrl = "System/ContentKeywords/Add.aspx?action=save";
         Add_Window._Title = "添加关键字";

         // The "save order" button posts the grid's content to Order.aspx and reloads the grid
         // when done.
         M_AjaxFun AorderID = new M_AjaxFun();
         AorderID._Url = "System/ContentKeywords/Order.aspx";
         AorderID.Data = "#flex1";
         AorderID.Content = "正在排序中...";
         AorderID._Function = "function(){" + GridReload.flexReload("flex1", false) + "}";

         RibbonSearch SearchModel = new RibbonSearch();
         SearchModel._Html = @"关键字名称：<input type=""text"" size=""50"" name=""title"" />";
         ListWindow.Search = SearchModel;

         ListWindow.Html = Button.CreateButton("", "add", CreateWindow.ReturnFunction(Add_Window,false), "添加")
            + Button.CreateButton("", "table_Sort", AjaxFun.ReturnFunction(AorderID,false), "保存排序");

         Grid Grid_Window = new Grid();
         Grid_Window.PageSize = config.PageSize;
         Grid_Window.SetPageNum = true;
         List<GridHeader> HeaderList = new List<GridHeader>();
         GridHeader Header = new GridHeader();

         Header._Display = "ID";
         Header._Name = "ID";
         Header._Width = 50;
         Header.Sortable = true;
         Header.Align = "left";
         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "排序";
         Header._Name = "OrderID";
         Header._Width = 50;
         Header.ColumnOperate = "5";
         Header.Sortable = true;
         Header.Align = "left";

         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "关键字";
         Header._Name = "Title";
         Header._Width = 620;
         Header.MinWidth = 200;
         Header.Sortable = false;
         Header.IsAutoSize = true;
         Header.Align = "left";

         //系统事件
         if (IsModi)
         {
            Header.ColumnOperate = "3";
            Header.ColumnOperateModiUrl = "System/ContentKeywords/Modi.aspx";
            Header.ColumnOperateModiSaveUrl = "System/ContentKeywords/Modi.aspx?action=save";
            Header.ColumnOperateModiIDName = "ContentKeywords";
            Header.ColumnOperateModiMessage = "修改关键字";
            Header.ColumnOperateModiWinWidth = "400";
            Header.ColumnOperateModiWinHeight = "230";

         }

         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "连接地址";
         Header._Name = "Url";
         Header._Width = 200;
         Header.Sortable = false;
         Header.Align = "left";

         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "使用";
         Header._Name = "IsClose";
         Header._Width = 30;
         Header.Sortable = false;
         Header.Align = "center";
         Header.ColumnOperate = "2";
         Header.ColumnOperateUrl = "System/ContentKeywords/Operate.aspx?action=isclose";

         HeaderList.Add(Header);


         Header = new GridHeader();
         Header._Display = "类型";
         Header._Name = "Type";
         Header._Width = 30;
         Header.Sortable = false;
         Header.Align = "center";
         //判断关联类型
         HeaderList.Add(Header);



         Header = new GridHeader();
         Header._Display = "数量";
         Header._Name = "Num";
         Header._Width = 50;
         Header.Sortable = true;
         Header.Align = "center";


         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "系统";
         Header._Name = "IsSys";
         Header._Width = 30;
         Header.Sortable = false;
         Header.Align = "center";
         Header.ColumnOperate = "2";

         HeaderList.Add(Header);

         Header = new GridHeader();
         Header._Display = "管理";
         Header._Name = "";
         Header._Width = 70;
         Header.Sortable = false;
         Header.Align = "left";
         Header.ColumnOperate = "34";
         if (IsModi)
         {
            Header.ColumnOperateModiUrl = "System/ContentKeywords/Modi.aspx";
            Header.ColumnOperateModiSaveUrl = "System/ContentKeywords/Modi.aspx?action=save";
            Header.ColumnOperateModiIDName = "ContentKeywords";
            Header.ColumnOperateModiMessage = "修改关键字";
            Header.ColumnOperateModiWinWidth = "400";
            Header.ColumnOperateModiWinHeight = "230";
         }
         if (IsDel)
         {
            Header.ColumnOperateDelUrl = "System/ContentKeywords/Del.aspx";
         }


         HeaderList.Add(Header);

         Grid_Window._ColModel = HeaderList;

         Grid_Window._Table_Field = "[Id],[OrderID],[TITLE],[Url],[IsClose],[Type],[Num],[IsSys]";
         Grid_Window._Table_Index = "[ID]";

         string SortName = Fetch.getpost("sortname");
         string SortType = Fetch.getpost("sortorder");
         // Sort direction and sort column are accepted only from fixed lists; any other value
         // becomes "" and the default order is used.
         if (!string.Equals(SortType, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(SortType, "desc", StringComparison.OrdinalIgnoreCase))
            SortType = "";
         if (Array.IndexOf(new string[] { "OrderID", "Title", "Url", "IsClose", "Type", "Num", "IsSys" }, SortName) < 0)
            SortName = "";
         // The title filter is URL-decoded and passed through fun.NoCon before it is placed in the
         // LIKE clause.
         string Title = fun.NoCon(HttpUtility.UrlDecode(Fetch.getpost("title")));
         if (!string.IsNullOrEmpty(Title))
            Grid_Window._Table_Filter = " Title Like "
               + Difference.BigN("") + "'%" + Title + "%'";

         // Default order: records with IsClose set come first, then higher OrderID, then id in the
         // requested direction.
         if (SortName.Equals("ID") || string.IsNullOrEmpty(SortName))
            Grid_Window._Table_OrderBy = @"order by [IsClose] desc,OrderID desc,[id] " + SortType + "";
         else
            Grid_Window._Table_OrderBy = "order by [" + SortName + "] " + SortType + "";
         Grid_Window._Table_TableName = "[" + TableName + "]";
         Grid_Window._Url = "System/ContentKeywords/Lists.aspx";

         ListWindow._Grid = Grid_Window;
         // TypeName is passed as the per-cell formatting callback.
         return ListWindow.GetList(new ColumnsType(TypeName));
      }
      /// <summary>
      /// 获取操作类型
      /// </summary>
      /// <param name="Index"></param>
      /// <param name="dr"></param>
      /// <param name="Name"></param>
      /// <param name="Value"></param>
      /// <param name="db"></param>
      /// <param name="obj"></param>
      /// <returns></returns>
      public static string TypeName(int Index, DataRow dr, string Name, string Value, Database db, params object[] obj)
      {
         // Only the Type column is changed: "0" and "1" become coloured labels, and any other
         // value or column is returned as it was.
         if (Name.Equals("Type"))
         {
            switch (Value)
            {
               case "0":
                  Value = @"<font color=""blue"">增链</font>";
                  break;
               case "1":
                  Value = @"<font color=""red"">移除</font>";
                  break;
            }
         }
         return Value;
      }
      /// <summary>
      /// 根据ID最取内容
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public Web.Model.Admin.System.ContentKeyword View(string ID)
      {
         // Returns whatever CKBLL.Read gives. SetIsClose checks the result for null.
         return CKBLL.Read(ID);
      }
      /// <summary>
      /// 转换连接
      /// </summary>
      /// <param name="Content"></param>
      /// <param name="Type"></param>
      /// <returns></returns>
      public string ContentAddLink(string Content, string Type)
      {
         // Type "2" or empty content returns the content unchanged. Otherwise every record from
         // ReadListNotClose, read with the site cache time, is applied in turn. Each keyword title
         // is replaced with a link to /Plus/ContentKeywords/?ID=..., using the record's
         // ReplaceCount. The Target "1" flag decides the fourth argument. The last argument is
         // true only when Type is "1" and the record's own Type is 0.
         if (!Type.Equals("2") && Content.Length>0)
         {
            List<Web.Model.Admin.System.ContentKeyword> ContentKeywordList = CKBLL.ReadListNotClose(SiteInfo.CacheTime);

            foreach (Web.Model.Admin.System.ContentKeyword CKModel in ContentKeywordList)
            {
               Content = Base.Fun.Html.Replace(Content, CKModel.Title, "/Plus/ContentKeywords/?ID=" + CKModel.ID + "", CKModel.Target.Equals("1") ? true : false, "", CKModel.ReplaceCount, Type.Equals("1") ? (CKModel.Type.Equals(0) ? true : false) : false);
            }
         }
         return Content;

      }
      /// <summary>
      /// 读取页面关键字
      /// </summary>
      /// <param name="content"></param>
      /// <returns></returns>
      public static List<string> ReadKeyWord(string content)
      {
         // A length limit of 0 means no limit.
         return ReadKeyWord(content, 0);
      }
      /// <summary>
      /// 读取关键字
      /// </summary>
      /// <param name="content"></param>
      /// <param name="Len"></param>
      /// <returns></returns>
      public static List<string> ReadKeyWord(string content, long Len)
      {

         // Segments the text with PanGu. It keeps words longer than one character that are not
         // numeric. A word's first occurrence stores its rank, and each repeat adds 0.0001, so
         // repeats only break ties. Words are then taken in descending score order.
         List<string> list = new List<string>();
         Dictionary<string, double> t = new Dictionary<string, double>();

         PanGuTokenizer tokeniz = new PanGuTokenizer();
         ICollection<PanGu.WordInfo> wordInfo = tokeniz.SegmentToWordInfos(content);
        
         foreach (PanGu.WordInfo wi_object in wordInfo)
         {
            if (wi_object != null && wi_object.Word.Length > 1&&!Base.Fun.fun.IsNumeric(wi_object.Word))
            {
               if (!t.ContainsKey(wi_object.Word))
               {
                  t.Add(wi_object.Word, wi_object.Rank);
               }
               else
               {
                  t[wi_object.Word] += 0.0001;
               }
            }
         }

         //按分值排序
         Sort(ref t);
         long Size = 0;

         foreach (string word in t.Keys)
         {
            // The limit is checked before a word is added, so the total can go past Len. Example:
            // with Len 4 and FontSize 3 per word, the total goes 0, 3, 6 and two words are
            // returned.
            if (Len != 0 && Size >= Len)
            {
               break;
            }
            Size += Fetch.FontSize(word);
            list.Add(word);
         }
         return list;
      }

      /// <summary>
      /// 排序
      /// </summary>
      /// <param name="dic"></param>
      private static void Sort(ref Dictionary<string, double> dic)
      {
         // Sorts keys by value using parallel arrays. Array.Sort orders ascending, and the two
         // reversals make it descending. The dictionary is then rebuilt in that order, and
         // ReadKeyWord enumerates its Keys expecting that order.
         string[] k = new string[dic.Count];
         double[] v = new double[dic.Count];

         dic.Keys.CopyTo(k, 0);
         dic.Values.CopyTo(v, 0);

         Array.Sort(v, k);
         Array.Reverse(v);
         Array.Reverse(k);

         Dictionary<string, double> d = new Dictionary<string, double>();
         for (int i = 0; i < k.Length; i++)
         {
            d.Add(k[i], dic[k[i]]);
         }
         dic = d;
      }


      /// <summary>
      /// 取出相关Content相关的KeyWord
      /// </summary>
      /// <param name="content"></param>
      /// <returns></returns>
      public static string GetKeyWord(string content)
      {
         // Same as ReadKeyWord with no limit, joined into one space-separated string.
         return GetKeyWord(content, 0);
      }
      /// <summary>
      /// 取出相关Content相关的KeyWord
      /// </summary>
      /// <param name="content"></param>
      /// <param name="len"></param>
      /// <returns></returns>
      public static string GetKeyWord(string content, long len)
      {
         // Keywords are joined with single spaces.
         List<string> t = ReadKeyWord(content, len);
         return string.Join(" ", t.ToArray());
      }

   }
}

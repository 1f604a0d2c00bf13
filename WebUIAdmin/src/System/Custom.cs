/*
 * Builds HTML for custom option groups and manages their tree of items. Custom renders a flat
 * option list, and it renders a chain of cascading selects, one per tree level, which fetch the
 * next level over Ajax. Custom_Item provides the tree helpers: a breadcrumb, depth, parent and
 * title lookups, paging, and recursive delete. It also exports and imports the tree as
 * tab-separated lines of id, title, parent id and depth, which Import reads back in that same
 * column order.
 */
using System;
using VelbeVio.Window.List.Grid;
using Base.Log;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.Model;
using System.Collections.Generic;
using System.Text;
using Base.IO;
using System.Web;
using VelbeVio.Window.List;
using VelbeVio.Window.List.Model;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;
using Base.Conn;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using Base.DataBase;

namespace Web.UI.Admin.System
{
   /// <summary>
   /// 常用
   /// </summary>
   public class Custom
   {
      /// <summary>
      /// 从数据库读取选项列表
      /// </summary>
      /// <returns></returns>
      public static string SelectOptionList()
      {
         // One option per record: the value is the id and the text is the title.
         StringBuilder sb = new StringBuilder();
         Web.BLL.Admin.System.Custom bll = new Web.BLL.Admin.System.Custom();
         List<Web.Model.Admin.System.Custom> modelList = bll.ReadList();
         foreach (Web.Model.Admin.System.Custom model in modelList)
         {
            sb.Append(@"<option value=" + model.id + ">" + model.title + "</option>");
         }


         return sb.ToString();

      }

      /// <summary>
      /// 返回表单验证字符
      /// </summary>
      /// <returns></returns>
      public static string ModelValue(string ModelID, string FieldID, string CostomID, string FormName, string Value, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, string checkStr, bool IsTitle, bool IsRequired)
      {
         // Renders Depth+1 selects. Each one is named FormName and has the id FormName plus the
         // separator character as written plus its level. Every select except the last gets an
         // onchange handler. It puts a loading option into the next select and asks for that
         // level's options using the chosen option's data-id. System layouts use
         // AdminFun/ReadFieldMessage.aspx, and other layouts use
         // /Plus/FieldMessage/ReadFieldMessage.aspx.
         StringBuilder sb = new StringBuilder();
         int Depth = Custom_Item.GetMaxDepath(CostomID);
         string[] ValueList = Value.Split(new char[] { ',' });
         // Starts at parent "0". GetOption then replaces it with the id of the option matched at
         // that level, or "". A level is filled only while this value passes fun.IsNumeric.
         string Depath = "0";
         string Check = Web.UI.Admin.Content.Model_Field.checkStrClass(checkStr, (IsRequired ? "validate[required] " : "") + "select");
         for (int i = 0; i <= Depth; i++)
         {
            sb.Append("<span style=\"padding-right:10px;\"><select name=\"" + FormName + "\" id=\"" + FormName + "＿" + i + "\"" + Check);
            if (i < Depth)
            {
               sb.Append(@" onchange=""$('#" + FormName + "＿" + (i + 1) + @"').html('<option>正在读取，请稍候...</option>');");
               if (Web.UI.Admin.Content.Model_Layout.IsSystemLayout(LayoutType))
                  sb.Append(@"AjaxFun('AdminFun/ReadFieldMessage.aspx','view=" + ((int)LayoutType) + @"&ModelID=" + ModelID + @"&FieldID=" + FieldID + @"&FieldValue='+$(this).find('option:selected').attr('data-id'),'','#" + FormName + "＿" + (i + 1) + "')");
               else
                  sb.Append(@"AjaxFun('/Plus/FieldMessage/ReadFieldMessage.aspx','view=" + ((int)LayoutType) + @"&ModelID=" + ModelID + @"&FieldID=" + FieldID + @"&FieldValue='+$(this).find('option:selected').attr('data-id'),'#" + FormName + "＿" + (i + 1) + "')");
               sb.Append(@"""");
            }
            sb.Append(">");
            if (fun.IsNumeric(Depath))
               sb.Append(Custom_Item.GetOption(Depath, CostomID, ValueList.Length > i ? ValueList[i] : "", IsTitle, ref Depath));
            sb.Append("</select></span>");
         }
         return sb.ToString();

      }


   }
   /// <summary>
   /// 常用分类
   /// </summary>
   public class Custom_Item
   {
      /// <summary>
      /// 获取栏目全路径
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public static string GetBanner(string ID)
      {
         // Recursive. Each call appends the current item's title and then recurses into its
         // parent, so the output runs from the given item up toward the root. It stops when the ID
         // fails fun.pnumeric.
         StringBuilder sb = new StringBuilder();
         if (fun.pnumeric(ID))
         {
            Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();

            Web.Model.Admin.System.Custom_Item model = bll.Read(ID);
            sb.Append("<span>&nbsp;>>&nbsp;</span><span>" + model.title + "</span>");
            sb.Append(GetBanner(model.parentid));
         }
         return sb.ToString();
      }
      /// <summary>
      /// 获取最大深度
      /// </summary>
      /// <param name="CostomID"></param>
      /// <returns></returns>
      public static int GetMaxDepath(string CostomID)
      {
         int Depath = 0;
         BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
         // The maximum depth passes through fun.IsZero before it is parsed as an int.
         Depath = int.Parse(fun.IsZero(bll.GetMaxDepth(CostomID)));
         return Depath;
      }
      /// <summary>
      /// 获取选项列表
      /// </summary>
      /// <param name="ParentID"></param>
      /// <param name="CostomID"></param>
      /// <returns></returns>
      public static string GetOption(string ParentID, string CostomID, string Value, bool IsTitle, ref string SelectID)
      {
         // SelectID is cleared first, so it holds an id only when an option matches Value. When
         // IsTitle is set, the option value is the title and the match is on the title; otherwise
         // both use the id. data-id always carries the id for the Ajax calls.
         SelectID = "";
         StringBuilder sb = new StringBuilder();
         BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
         List<Web.Model.Admin.System.Custom_Item> modelList = bll.ReadOnParent(ParentID, CostomID);
         sb.Append("<option value=\"\" data-id=\"\">请选择</option>");
         foreach (Web.Model.Admin.System.Custom_Item model in modelList)
         {
            sb.Append("<option data-id=\"" + model.id + "\" value=\"");
            if (IsTitle)
            {
               sb.Append(model.title + "\"" + fun.isSelected(Value, model.title));
               if (model.title.Equals(Value))
                  SelectID = model.id;
            }
            else
            {
               sb.Append(model.id + "\"" + fun.isSelected(Value, model.id));
               if (model.id.Equals(Value))
                  SelectID = model.id;
            }
            sb.Append(">" + model.title + "</option>");
         }
         return sb.ToString();

      }
      /// <summary>
      /// 获取栏目深度
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public static string GetDepth(string ID)
      {
         // Returns the stored depth plus one, which is the depth for a child of that item. It
         // returns "0" when the ID fails fun.pnumeric.
         string Depth = "0";
         if (fun.pnumeric(ID))
         {
            Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
            Depth = (int.Parse(bll.Read(ID).depth) + 1) + "";
         }
         return Depth;
      }
      /// <summary>
      /// 获取父类ID
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public static string GetParentID(string ID)
      {
         string Ret = "0";
         if (fun.pnumeric(ID))
         {
            Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
            Ret = bll.Read(ID).parentid;
         }
         return Ret;
      }
      /// <summary>
      /// 读取列表
      /// </summary>
      /// <param name="CustomID"></param>
      /// <returns></returns>
      public static List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
      {
         Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
         return bll.ReadList(CustomID);
      }
      /// <summary>
      /// 获取分页
      /// </summary>
      /// <param name="ItemID"></param>
      /// <param name="GroupID"></param>
      /// <param name="ParentID"></param>
      /// <returns></returns>
      public static string getPage(string ItemID, string GroupID, string ParentID)
      {
         // GroupID and ParentID become "0" unless they parse as long, before they are placed into
         // the filter. For example, "abc" becomes "0".
         long Num;
         if (!long.TryParse(GroupID, out Num))
            GroupID = "0";
         if (!long.TryParse(ParentID, out Num))
            ParentID = "0";
         return Web.BLL.Admin.PageMessage.ReadPage(ItemID, SiteInfo.GetPageSize(), "Sys_Custom_Item", "ID", "[CustomID]=" + GroupID + " and [ParentID]=" + ParentID + "", @" order by [OrderID] asc,[id] asc");
      }
      /// <summary>
      /// 根据父ID取名称
      /// </summary>
      /// <param name="ParentID"></param>
      /// <returns></returns>
      public static string GetTitle(string ParentID)
      {
         string Ret = "";
         if (fun.pnumeric(ParentID))
         {
            Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
            Ret = bll.Read(ParentID).title;
         }
         return Ret;

      }
      /// <summary>
      /// 删除
      /// </summary>
      /// <param name="ID"></param>
      public static void Del(string ID)
      {
         Web.BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
         // Deletes children first, depth-first, and then the item itself. Both branches end by
         // deleting ID.
         List<Web.Model.Admin.System.Custom_Item> itemlist = bll.ReadOnParent(ID, "0");
         if (itemlist.Count > 0)
         {
            foreach (Web.Model.Admin.System.Custom_Item model in itemlist)
            {
               Del(model.id);
            }
            bll.Delete(ID);
         }
         else
         {
            bll.Delete(ID);
         }
      }
      /// <summary>
      /// 导出
      /// </summary>
      /// <param name="GroupID"></param>
      public static void Export(string GroupID)
      {
         Web.BLL.Admin.System.Custom bll = new Web.BLL.Admin.System.Custom();
         // The file name comes from the group title passed through fun.FNoSql and
         // File.FileNameSpecial. Each item is written as id, title, parentid and depth, separated
         // by tabs and ended with CRLF, into a temp .txt file under /UpLoadFile/Temp/. A download
         // response is then written.
         string FileName = File.FileNameSpecial(fun.FNoSql(bll.Read(GroupID).title));
         Web.BLL.Admin.System.Custom_Item item = new Web.BLL.Admin.System.Custom_Item();
         List<Web.Model.Admin.System.Custom_Item> itemlist = item.ReadList(GroupID);

         StringBuilder Str = new StringBuilder();
         foreach (Web.Model.Admin.System.Custom_Item model in itemlist)
         {
            Str.Append(model.id + "\t" + model.title + "\t" + model.parentid + "\t" + model.depth + "\r\n");
         }
         string Url = Base.UpFiles.UpFiles.FileUploadPath(Base.Fun.Management.RealDirectory("/UpLoadFile/Temp/"), "txt", 0);
         File.createfile(Str.ToString(), Url);
         HttpContext.Current.Response.Write(VelbeVio.Window.DownFile.DownFileName(Url, FileName + ".txt", true));

      }
      /// <summary>
      /// 导入
      /// </summary>
      /// <param name="GroupID"></param>
      /// <param name="FileUrl"></param>
      /// <param name="IsCover">是否覆盖</param>
      public static void Import(string GroupID, string FileUrl, bool IsCover)
      {
         string Str = File.ReadFile(Base.Fun.Management.RealDirectory(FileUrl));
         if (Str.Length > 0)
         {
            // Splitting on CR and LF with empty entries removed handles CRLF line ends. Lines
            // without exactly four tab-separated fields are skipped.
            string[] StrList = Str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (StrList.Length > 0)
            {
               // Maps the exported id to the id created or reused on import, so a child finds its
               // new parent. This needs parents to appear before their children. A parent that is
               // not yet mapped falls back to "0", and an exported id seen again keeps its first
               // mapping.
               Dictionary<string, string> OldID = new Dictionary<string, string>();

               string REs = "";
               string Parent = "0";
               foreach (string line in StrList)
               {
                  string[] Str1 = line.Split(new char[] { '\t' });
                  if (Str1.Length == 4)
                  {
                     Parent = "0";
                     if (OldID.ContainsKey(Str1[2]))
                     {
                        Parent = OldID[Str1[2]];
                     }
                     Parent = fun.IsZero(Parent);
                     //导入开始
                     REs = Import_1(IsCover, GroupID, Str1[3], Str1[1], Parent);
                     //保存键值
                     if (!OldID.ContainsKey(Str1[0]) && fun.pnumeric(REs))
                     {
                        OldID.Add(Str1[0], REs);
                     }
                  }
               }

            }
         }
      }
      /// <summary>
      /// 导入1
      /// </summary>
      /// <param name="GroupID"></param>
      /// <param name="Depth"></param>
      /// <param name="Title"></param>
      /// <param name="ParentID"></param>
      private static string Import_1(bool IsCover, string GroupID, string Depth, string Title, string ParentID)
      {
         // With IsCover set, an item with the same title under the same parent is reused.
         // Otherwise, or when none is found, a new item is inserted with orderid "0", and the ID
         // returned by Insert is passed back.
         string ReID = "";
         BLL.Admin.System.Custom_Item bll = new Web.BLL.Admin.System.Custom_Item();
         if (IsCover)
         {
            ReID = bll.SelectTitle(Title, ParentID);
         }
         //如果不存在创建不存在。
         if (!fun.pnumeric(ReID))
         {
            Web.Model.Admin.System.Custom_Item model = new Web.Model.Admin.System.Custom_Item();
            model.customid = GroupID;
            model.depth = Depth;
            model.title = Title;
            model.parentid = ParentID;
            model.orderid = "0";
            ReID = bll.Insert(model);
         }
         return ReID;


      }

   }
}

// Stand-in for the third-party big-file upload module HelpSoft (BigFileUploadHandle), which is not
// served. BigFileUploadModuleHandle marks a multipart POST that carries ?UploadID= as started when
// the request begins and as finished when it ends; UploadContextFactory reports that state.
// It does not stream the body, so progress jumps from 0 to 100 % for each upload.
using System;
using System.Collections.Generic;
using System.Web;

namespace HelpSoft
{
    public class UploadContext
    {
        public bool Abort;
        public string FormatStatus = "none";
        public long Readedlength;
        public long TotalLength = 1;
        public string CurrentFile = "";
        public long Ratio;
        public long LeftTime;
        internal DateTime Start = DateTime.Now;

        public void Dispose(bool remove)
        {
            if (remove) UploadContextFactory.Remove(this);
        }
    }

    public class UploadContextFactory
    {
        static readonly Dictionary<string, UploadContext> list = new Dictionary<string, UploadContext>();

        public static UploadContext GetUploadContext(string UploadID)
        {
            lock (list)
            {
                UploadContext c;
                if (!list.TryGetValue(UploadID, out c)) { c = new UploadContext(); list[UploadID] = c; }
                return c;
            }
        }

        internal static void Remove(UploadContext c)
        {
            lock (list)
            {
                foreach (KeyValuePair<string, UploadContext> kv in list)
                {
                    if (kv.Value == c) { list.Remove(kv.Key); break; }
                }
            }
        }
    }

    public class BigFileUploadModuleHandle : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += (s, e) => Mark(app.Context, false);
            app.EndRequest += (s, e) => Mark(app.Context, true);
        }

        static void Mark(HttpContext ctx, bool end)
        {
            string id = ctx.Request.QueryString["UploadID"];
            if (string.IsNullOrEmpty(id) || ctx.Request.HttpMethod != "POST") return;
            UploadContext c = UploadContextFactory.GetUploadContext(id);
            c.TotalLength = Math.Max(1, ctx.Request.ContentLength);
            if (!end)
            {
                c.Start = DateTime.Now;
                c.Readedlength = 0;
                c.FormatStatus = "uploading";
                return;
            }
            c.Readedlength = c.TotalLength;
            c.FormatStatus = "finished";
            if (ctx.Request.Files.Count > 0) c.CurrentFile = ctx.Request.Files[ctx.Request.Files.Count - 1].FileName;
            double sec = Math.Max(0.001, (DateTime.Now - c.Start).TotalSeconds);
            c.Ratio = (long)(c.TotalLength / sec);
            c.LeftTime = 0;
        }

        public void Dispose() { }
    }
}

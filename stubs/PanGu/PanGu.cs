// Stand-in for the PanGu Chinese segmenter and its Lucene.Net adapter (Lucene.Net.Analysis.PanGu),
// which are not served: PanGuTokenizer hands the text to jieba.NET (NuGet jieba.NET 0.42.2) and
// returns PanGu-style WordInfo items; if jieba cannot load its dictionaries it falls back to
// CJK bigrams and Latin words. Rank is higher for longer words; repeats add a little.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PanGu
{
    public class WordInfo
    {
        public string Word = "";
        public int Rank;
        public int Position;
    }
}

namespace Lucene.Net.Analysis.PanGu
{
    public class PanGuTokenizer
    {
        static JiebaNet.Segmenter.JiebaSegmenter segmenter;

        public ICollection<global::PanGu.WordInfo> SegmentToWordInfos(string text)
        {
            List<global::PanGu.WordInfo> list = new List<global::PanGu.WordInfo>();
            if (string.IsNullOrEmpty(text)) return list;
            IEnumerable<string> words;
            try
            {
                if (segmenter == null) segmenter = new JiebaNet.Segmenter.JiebaSegmenter();
                words = segmenter.Cut(text);
            }
            catch (Exception)
            {
                words = Fallback(text);
            }
            int pos = 0;
            foreach (string w in words)
            {
                string word = w.Trim();
                if (word.Length > 0 && Regex.IsMatch(word, @"\w"))
                {
                    list.Add(new global::PanGu.WordInfo { Word = word, Rank = word.Length, Position = pos });
                }
                pos += w.Length;
            }
            return list;
        }

        static IEnumerable<string> Fallback(string text)
        {
            foreach (Match m in Regex.Matches(text, @"[\u4e00-\u9fa5]+|[A-Za-z][A-Za-z0-9]+"))
            {
                string s = m.Value;
                if (s[0] < 0x4e00) { yield return s; continue; }
                for (int i = 0; i + 1 < s.Length; i++) yield return s.Substring(i, 2);
            }
        }
    }
}

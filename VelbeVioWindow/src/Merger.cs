/*
 * Null closes a call string. It drops each trailing "null,", trims leftover commas, adds ")" and
 * can wrap the result in a script tag, so "f('a',null,null," becomes "f('a')".
 */
using System;
using System.Web;

namespace VelbeVio.Window
{
    public class Merger
    {
        public static string Null(string returnstr, bool IsScript)
        {
            while (returnstr.EndsWith("null,"))
                returnstr = returnstr.Substring(0, returnstr.Length - 5);
            returnstr = returnstr.TrimEnd(',') + ")";

            if (IsScript)
            {
                returnstr = "<script type=\"text/javascript\">\r\n" + returnstr + "\r\n</script>";
            }

            return returnstr;
        }
    }
}

/*
 * Builds a script TextClick call on element #InputID with the fixed arguments "1" and "Up".
 */
using System.Web;
using Base.Fun;

namespace VelbeVio.Window
{
    public class TextArea
    {
        public static string GetTextAreaFun(string InputID)
        {
            return "TextClick($('#" + InputID + "').get(0), " + "\"" + "1" + "\"" + ", " + "\"" + "Up" + "\"" + ");"; 
        }
    }
}

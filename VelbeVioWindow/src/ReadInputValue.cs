/*
 * Builds the script statement ReadInputValue('…'); with FromName inserted unescaped between the
 * quotes.
 */
using System.Web;

namespace VelbeVio.Window
{
    public class ReadInputValue
    {
        public static string ReadInputValueString(string FromName)
        {
            return "ReadInputValue('" + FromName + "');";
        }
    }
}

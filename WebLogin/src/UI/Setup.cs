/*
 * Returns a setup model by asking a new data-layer Setup object for its View with a fixed
 * argument.
 */
using WebLogin.Model;
using WebLogin.DAL;
using Base.IO;
using Base.Fun;

namespace WebLogin.UI
{
    public class Setup
    {
        /// <summary>
        /// 获取
        /// </summary>
        public static WebLogin.Model.Setup Read()
        {
            // Nothing is cached here, so each call creates a fresh data-layer object.
            WebLogin.DAL.Setup setBll = new WebLogin.DAL.Setup();
            return setBll.View(6000);
        }
    }
}

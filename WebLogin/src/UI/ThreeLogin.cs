/*
 * Handles third-party sign-in through QQ and Sina, using the enabled rows of the provider
 * settings. Login sends the user to the provider's authorize step with a state value from State.
 * LoginQQ and LoginSina then take the returned code and state, compare the state, get or reuse an
 * access token and read the user's profile. The profile becomes a Model.User with a derived user
 * name and password and is passed to User.LoginOnThree, whose Model.Login is returned; each
 * failure path returns an empty Model.Login instead. LoginUI renders one link for each enabled
 * provider.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using Base.Conn;
using Base.Fun;
using WebLogin.Model;
using WebLogin.DAL;
using System.Text;
using Base.Time;
using WebLogin.Three;
using System.Web;

namespace WebLogin.UI
{
	public class ThreeLogin
	{
		/// <summary>
		/// The state is an MD5 over the provider row's ID, app ID and key, wrapped in fixed text.
		/// It can therefore be recomputed and compared on return without being stored, and it
		/// changes whenever those settings change.
		/// </summary>
		private static string State(WebLogin.Model.ThreeLogin tl)
		{
			return Md5.MD5("Sy" + tl.ID + "-" + tl.OpenID + "-" + tl.OpenKey + "Cms");
		}
		private static WebLogin.Model.ThreeLogin Read(string ThreeCode)
		{
			WebLogin.DAL.ThreeLogin tlBll = new WebLogin.DAL.ThreeLogin();
			List<WebLogin.Model.ThreeLogin> ListTl = tlBll.ReadList(6000);
			// Returns null when no enabled row has that code; an IsOpen of "1" marks a provider as
			// enabled.
			return ListTl.Find((WebLogin.Model.ThreeLogin tl) => tl.IsOpen.Equals("1") && tl.Code.Equals(ThreeCode));
		}
		public static WebLogin.Model.Login LoginQQ(string Code, string state, string WebUrlPath)
		{
			WebLogin.Model.Login loginInfo = new WebLogin.Model.Login();
			WebLogin.Model.ThreeLogin tl = WebLogin.UI.ThreeLogin.Read("QQ");
			// A missing provider or a mismatched state leaves loginInfo empty.
			if (tl != null && state.Equals(WebLogin.UI.ThreeLogin.State(tl)))
			{
				new WebLogin.DAL.ThreeLogin();
				WebLogin.Three.Model.QQ.oauth2_token tk = new WebLogin.Three.Model.QQ.oauth2_token();
				// A token with a numeric expires_in is taken over, and its lifetime in seconds
				// becomes an absolute time string; for example, 7776000 seconds gives now plus 90
				// days.
				if (tk.access_token.Length > 0 && fun.pnumeric(tk.expires_in))
				{
					tl.access_token = tk.access_token;
					tl.expires_in = System.DateTime.Now.AddSeconds(double.Parse(tk.expires_in)).ToString();
					tl.refresh_token = tk.refresh_token;
				}
				// The profile is read only when a token exists and Time.TimeBad returns true for
				// now against the stored expiry. DateTime.Parse needs expires_in to hold a date
				// string.
				if (tl.access_token.Length > 0 && Time.TimeBad(System.DateTime.Now, System.DateTime.Parse(tl.expires_in)))
				{
					loginInfo = WebLogin.UI.ThreeLogin.ReadUserInfo_QQ1(tl.OpenID, tl.access_token);
				}
			}
			return loginInfo;
		}
		public static WebLogin.Model.Login LoginSina(string Code, string state, string url)
		{
			WebLogin.Model.Login loginInfo = new WebLogin.Model.Login();
			WebLogin.Model.ThreeLogin tl = WebLogin.UI.ThreeLogin.Read("Sina");
			if (tl != null && state.Equals(WebLogin.UI.ThreeLogin.State(tl)))
			{
				string uid = "";
				new WebLogin.DAL.ThreeLogin();
				// A new token is requested when none is stored or when Time.TimeBad returns false
				// for the stored expiry; the profile read below is gated by the opposite result.
				if (tl.access_token.Length == 0 || !Time.TimeBad(System.DateTime.Now, System.DateTime.Parse(tl.expires_in)))
				{
					WebLogin.Three.Model.Sina.oauth2_token tk = WebLogin.Three.Sina.oauth2_access_token(tl.OpenID, tl.OpenKey, Code, url);
					if (tk.access_token.Length > 0 && fun.pnumeric(tk.expires_in))
					{
						uid = tk.uid;
						tl.access_token = tk.access_token;
						tl.expires_in = System.DateTime.Now.AddSeconds(double.Parse(tk.expires_in)).ToString();
					}
				}
				if (tl.access_token.Length > 0 && Time.TimeBad(System.DateTime.Now, System.DateTime.Parse(tl.expires_in)))
				{
					// uid is filled only when a token was fetched in this call. With a reused
					// token, the Sina user ID is first looked up from the token.
					if (fun.pnumeric(uid))
					{
						loginInfo = WebLogin.UI.ThreeLogin.ReadUserInfo_Sina2(uid, tl.access_token);
					}
					else
					{
						loginInfo = WebLogin.UI.ThreeLogin.ReadUserInfo_Sina1(tl.OpenID, tl.access_token);
					}
				}
			}
			return loginInfo;
		}
		public static WebLogin.Model.Login ReadUserInfo_QQ(string access_token, string expires_in, string refresh_token)
		{
			WebLogin.Model.Login loginInfo = new WebLogin.Model.Login();
			WebLogin.Model.ThreeLogin tl = WebLogin.UI.ThreeLogin.Read("QQ");
			if (tl != null)
			{
				WebLogin.DAL.ThreeLogin tlBll = new WebLogin.DAL.ThreeLogin();
				// The token values passed in are saved on the provider row before the profile is
				// read.
				tlBll.Update(tl.ID, access_token, expires_in, refresh_token);
				loginInfo = WebLogin.UI.ThreeLogin.ReadUserInfo_QQ1(tl.OpenID, access_token);
			}
			return loginInfo;
		}
		private static WebLogin.Model.Login ReadUserInfo_QQ1(string APPID, string access_token)
		{
			WebLogin.Model.Login loginInfo = new WebLogin.Model.Login();
			string openid = WebLogin.Three.QQ.oauth2_me(access_token);
			// An empty openid means the token gave no user, and the result stays empty.
			if (openid.Length > 0)
			{
				WebLogin.Three.Model.QQ.user_info ui = WebLogin.Three.QQ.oauth2_scope("get_user_info", access_token, APPID, openid);
				WebLogin.Model.User user = new WebLogin.Model.User();
				// The local user name is the provider code plus the openid, so the same external
				// account maps to the same name on every sign-in.
				user.UserName = "QQ" + openid;
				// The gender text maps to UserSex 1 or 2, and anything else becomes 0.
				user.UserSex = ui.gender.Equals("男") ? "1" : (ui.gender.Equals("女") ? "2" : "0");
				user.Name = ui.nickname;
				user.ThreeLogin = "QQ";
				// The password is derived from fixed text, the user name and the provider code, so
				// it is the same on every sign-in and is never chosen by the member.
				user.UserPassword = Md5.MD5("VelbeVio_" + user.UserName + user.ThreeLogin);
				user.OpenID = openid;
				user.AccessToken = "";
				loginInfo = WebLogin.UI.User.LoginOnThree(user);
			}
			return loginInfo;
		}
		private static WebLogin.Model.Login ReadUserInfo_Sina1(string APPID, string access_token)
		{
			WebLogin.Model.Login loginInfo = new WebLogin.Model.Login();
			string openid = WebLogin.Three.Sina.oauth2_get_token_info(access_token);
			if (openid.Length > 0)
			{
				loginInfo = WebLogin.UI.ThreeLogin.ReadUserInfo_Sina2(openid, access_token);
			}
			return loginInfo;
		}
		private static WebLogin.Model.Login ReadUserInfo_Sina2(string OpenID, string access_token)
		{
			WebLogin.Three.Model.Sina.user_info ui = WebLogin.Three.Sina.users_show_json(access_token, OpenID);
			WebLogin.Model.User user = new WebLogin.Model.User();
			// Sina reports gender as m or f, which map to 1 and 2; any other value becomes 0.
			user.UserSex = (ui.gender.Equals("m") ? "1" : ((ui.gender.Equals("f")) ? "2" : "0"));
			user.UserName = "Sina" + OpenID;
			user.Name = ui.screen_name;
			user.ThreeLogin = "Sina";
			user.OpenID = OpenID;
			user.AccessToken = "";
			user.UserPassword = Md5.MD5("VelbeVio_" + user.UserName + user.ThreeLogin);
			return WebLogin.UI.User.LoginOnThree(user);
		}
		public static void Login(string ThreeCode, string UserWebPath)
		{
			WebLogin.Model.ThreeLogin tl = WebLogin.UI.ThreeLogin.Read(ThreeCode);
			// A code with no enabled row produces no redirect.
			if (tl != null)
			{
				if (tl.Code.Equals("QQ"))
				{
					// The return page is UserWebPath plus QQ.aspx, and the request carries the
					// state from State and the get_user_info scope.
					WebLogin.Three.QQ.oauth2_authorize(tl.OpenID, UserWebPath + "QQ.aspx", WebLogin.UI.ThreeLogin.State(tl), "get_user_info", "", "");
					return;
				}
				if (tl.Code.Equals("Sina"))
				{
					WebLogin.Three.Sina.oauth2_authorize(tl.OpenID, UserWebPath + "Sina.aspx", "", WebLogin.UI.ThreeLogin.State(tl), "", false, "");
				}
			}
		}
		public static string LoginUI(string UserWebPath, string reurl)
		{
			StringBuilder sb = new StringBuilder();
			WebLogin.DAL.ThreeLogin tlBll = new WebLogin.DAL.ThreeLogin();
			List<WebLogin.Model.ThreeLogin> ListTl = tlBll.ReadList(6000);
			foreach (WebLogin.Model.ThreeLogin tl in ListTl)
			{
				if (tl.IsOpen.Equals("1"))
				{
					// Each enabled provider becomes a div with class icon_ plus its code, linking
					// to Three/Login.aspx with the code as action and the URL-encoded return
					// address as reurl.
					sb.Append(string.Concat(new string[]
					{
						"<div class=\"icon_",
						tl.Code,
						"\"><a href=\"",
						UserWebPath,
						"Three/Login.aspx?action=",
						tl.Code,
						"&reurl=",
						HttpUtility.UrlEncode(reurl),
						"\">",
						tl.Title,
						"</a></div>"
					}));
				}
			}
			return sb.ToString();
		}
	}
}

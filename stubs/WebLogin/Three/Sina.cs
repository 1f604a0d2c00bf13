// Stand-in for Sina Weibo sign-in (see ThreeEndpoint.cs): calls the sign-in endpoint on this machine, never Sina.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WebLogin.Three
{
    public static class Sina
    {
        /// <summary>转到登录页（返回地址带 ?code=&amp;state=）</summary>
        public static void oauth2_authorize(string client_id, string redirect_uri, string scope, string state, string display, bool forcelogin, string language)
        {
            ThreeEndpoint.Redirect("sina/authorize", new NameValueCollection { { "response_type", "code" }, { "client_id", client_id }, { "redirect_uri", redirect_uri }, { "scope", scope }, { "state", state }, { "display", display }, { "forcelogin", forcelogin ? "true" : "false" }, { "language", language } });
        }

        public static Model.Sina.oauth2_token oauth2_access_token(string client_id, string client_secret, string code, string redirect_uri)
        {
            Dictionary<string, string> d = ThreeEndpoint.Call("sina/access_token", null, new NameValueCollection { { "client_id", client_id }, { "client_secret", client_secret }, { "grant_type", "authorization_code" }, { "code", code }, { "redirect_uri", redirect_uri } });
            return new Model.Sina.oauth2_token { access_token = ThreeEndpoint.Get(d, "access_token"), expires_in = ThreeEndpoint.Get(d, "expires_in"), uid = ThreeEndpoint.Get(d, "uid") };
        }

        /// <summary>access_token对应的uid</summary>
        public static string oauth2_get_token_info(string access_token)
        {
            return ThreeEndpoint.Get(ThreeEndpoint.Call("sina/get_token_info", null, new NameValueCollection { { "access_token", access_token } }), "uid");
        }

        public static Model.Sina.user_info users_show_json(string access_token, string uid)
        {
            Dictionary<string, string> d = ThreeEndpoint.Call("sina/users/show.json", new NameValueCollection { { "access_token", access_token }, { "uid", uid } }, null);
            return new Model.Sina.user_info { screen_name = ThreeEndpoint.Get(d, "screen_name"), gender = ThreeEndpoint.Get(d, "gender") };
        }
    }
}

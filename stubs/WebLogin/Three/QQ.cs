// Stand-in for QQ sign-in (see ThreeEndpoint.cs): calls the sign-in endpoint on this machine, never QQ.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WebLogin.Three
{
    public static class QQ
    {
        /// <summary>转到登录页（返回地址带 #access_token=&amp;expires_in=&amp;state=）</summary>
        public static void oauth2_authorize(string client_id, string redirect_uri, string state, string scope, string display, string g_ut)
        {
            ThreeEndpoint.Redirect("qq/authorize", new NameValueCollection { { "response_type", "token" }, { "client_id", client_id }, { "redirect_uri", redirect_uri }, { "state", state }, { "scope", scope } });
        }

        /// <summary>access_token对应的openid</summary>
        public static string oauth2_me(string access_token)
        {
            return ThreeEndpoint.Get(ThreeEndpoint.Call("qq/me", new NameValueCollection { { "access_token", access_token } }, null), "openid");
        }

        public static Model.QQ.user_info oauth2_scope(string api, string access_token, string oauth_consumer_key, string openid)
        {
            Dictionary<string, string> d = ThreeEndpoint.Call("qq/" + api, new NameValueCollection { { "access_token", access_token }, { "oauth_consumer_key", oauth_consumer_key }, { "openid", openid } }, null);
            return new Model.QQ.user_info { nickname = ThreeEndpoint.Get(d, "nickname"), gender = ThreeEndpoint.Get(d, "gender") };
        }
    }
}

// Stand-in DTOs for Sina Weibo sign-in replies (see ../ThreeEndpoint.cs).
namespace WebLogin.Three.Model.Sina
{
    public class oauth2_token
    {
        public string access_token { get; set; } = "";
        public string expires_in { get; set; } = "";
        public string uid { get; set; } = "";
    }

    public class user_info
    {
        public string screen_name { get; set; } = "";
        /// <summary>m/f</summary>
        public string gender { get; set; } = "";
    }
}

// Stand-in DTOs for QQ sign-in replies (see ../ThreeEndpoint.cs).
namespace WebLogin.Three.Model.QQ
{
    public class oauth2_token
    {
        public string access_token { get; set; } = "";
        public string expires_in { get; set; } = "";
        public string refresh_token { get; set; } = "";
    }

    public class user_info
    {
        public string nickname { get; set; } = "";
        /// <summary>男/女</summary>
        public string gender { get; set; } = "";
    }
}

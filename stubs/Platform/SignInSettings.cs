// Stand-in for the device SDKs (see PlatformStubs.cs): the member that the sign-in stand-in
// answers a login with. It is not a sign-in service: whoever starts the program chooses these
// values, and nothing is checked against them.
namespace Platform
{
    public sealed class SignInSettings
    {
        /// <summary>The member's number on the game side (USN), sent as "bribevel_usn".</summary>
        public int UserId { get; set; }

        public string Nickname { get; set; } = string.Empty;

        /// <summary>The member's number on the platform side, sent as "member_id".</summary>
        public long Gsn { get; set; }

        /// <summary>The access token that the login answers with.</summary>
        public string AccessToken { get; set; } = string.Empty;

        public string Email { get; set; } = string.Empty;

        public string ProfileImageUrl { get; set; } = string.Empty;

        /// <summary>Whether the member signs in for the first time ("newbie").</summary>
        public bool Newbie { get; set; }

        /// <summary>The device id that getInfoFromDevice("udid") gives; empty means the engine's.</summary>
        public string Udid { get; set; } = string.Empty;
    }
}

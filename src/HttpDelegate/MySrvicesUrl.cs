/*
 * Holds the game server's request addresses as static strings, each built once from one of two
 * base prefixes when the class is first used. Callers append their payload after the trailing
 * equals sign.
 */
namespace HttpDelegate
{
    public class MySrvicesUrl
    {

        /// <summary>
        /// Must stay above the fields that use it, because static initializers run in textual
        /// order; a field placed earlier would concatenate with null and keep only its suffix.
        /// </summary>
        private static string host = System.Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.10";
        private static string mIp_fh = "http://" + host + ":8088/JalleNix-Game/app/gameApp!";

        public static string mCdkUrl = mIp_fh + "getCdKey.do?sdkconfig=";

        public static string mMailsUrl = mIp_fh + "mailList.do?sdkconfig=";

        /// <summary>
        /// Unlike its neighbours, this one ends in json=, so callers append serialized user data
        /// rather than a config value.
        /// </summary>
        public static string mSyncDataUrl = mIp_fh + "syncUser.do?json=";

        public static string mCsUrl = mIp_fh + "getCs.do?sdkconfig=";

        public static string mVerUrl = mIp_fh + "getUpFiles.do?sdkconfig=";

        public static string mDownLoadUrl = mIp_fh + "getFile.do?sdkconfig=";

        public static string mSeverTimeUrl = mIp_fh + "getServerTime.do?sdkconfig=";

        public static string mNoticeUrl = mIp_fh + "getNotice.do?sdkconfig=";

        public static string mLotteryInfoUrl = mIp_fh + "getLotteryInfo.do?sdkconfig=";

        public static string mLotteryPlayUrl = mIp_fh + "getLotteryPlay.do?sdkconfig=";

        public static string mLotteryPhoneUrl = mIp_fh + "getLotteryPhone.do?sdkconfig=";

        public static string mRegisterUrl = mIp_fh + "sdkconfig.do?sdkconfig=";

        /// <summary>
        /// A separate base for the two image-download servlets below, with the same ordering rule
        /// as the prefix above.
        /// </summary>
        private static string ip_downImage = "http://" + host + ":8081/HttpUpdate/";
        public static string mGuangGaoUrl = ip_downImage + "DownLoadServlet";

        public static string mDownLoadGGUrl = ip_downImage + "DownLoad8NameServlet";

    }

}

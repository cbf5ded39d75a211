	/// <summary>
	/// Templates with {0}–{3} placeholders are filled by position with string.Format, so
	/// EnterWebUrl takes four arguments.
	/// </summary>
	public class WebUrl
	{
        /// <summary>
        /// Every endpoint below but Integral is concatenated onto this base at compile time, so the
        /// trailing slash must stay.
        /// </summary>
        private const string webServerUrl = "http://test.gameserver.example/";

        //Game init api
        public const string GetInfoDataUrl = webServerUrl + "user/getGameInitData";

        //Start with a link to determine the login
        //Added whether new register has guided
        public const string EnterWebUrl = webServerUrl + "user/open?gameId={0}&pass={1}&lastPass={2}&guide={3}";

        //比赛分数上传
        public const string PostMatchScore = webServerUrl + "single/submit";
        //锦标赛分数上传
        public const string PostChampionshipsScore = webServerUrl + "cupGame/cupSubmit";
        //Return Home
        public const string GoToHome = webServerUrl + "page/home";
        //切换人物
        public const string SwitchUsers = webServerUrl + "user/userSwitch?gameId={0}&pass={1}";
        //更改头像
        public const string UpImage = webServerUrl + "user/changeIcon?imgStr={0}";
        /// <summary>
        /// Unlike UpImage, this path has no query placeholder.
        /// </summary>
        public const string PostIcon = webServerUrl + "user/postIcon";


        //广告奖励callback
        public const string AdReward = webServerUrl + "callback/advCallback";

        //积分墙Callback
        public const string Integral = "https://exchange.offerwall.example/Exchange/ec/extoken.shtml?cid={0}&token={1}";

        //Local Error Log
        public const string LocalError = webServerUrl + "single/gobackGame";

    }

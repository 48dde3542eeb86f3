using System;

namespace Game.Entity.Accounts
{
    /// <summary>
    /// 用户信息 (AccountsInfo)
    /// </summary>
    public class UserInfo
    {
        public int UserID { get; set; }
        public int GameID { get; set; }
        public string Accounts { get; set; }
        public string NickName { get; set; }
        public string LogonPass { get; set; }
        public string InsurePass { get; set; }
        public string RegisterIP { get; set; }
        public string Compellation { get; set; }
        public string PassPortID { get; set; }
        public string Host { get; set; }
        public int FaceID { get; set; }
        public byte Gender { get; set; }

        public UserTicketInfo ToUserTicketInfo()
        {
            return new UserTicketInfo { UserID = UserID, GameID = GameID, Accounts = Accounts };
        }
    }

    /// <summary>
    /// 登录票据 (保存在 Cookie 中)
    /// </summary>
    public class UserTicketInfo
    {
        public int UserID { get; set; }
        public int GameID { get; set; }
        public string Accounts { get; set; }
    }
}

namespace Game.Entity.GameWeb
{
    /// <summary>
    /// 新闻公告
    /// </summary>
    public class GameIssueInfo
    {
        public int IssueID { get; set; }
        public string IssueTitle { get; set; }
        public string IssueContent { get; set; }
        public string IssueType { get; set; }
        public DateTime CollectDate { get; set; }
    }

    /// <summary>
    /// 游戏规则
    /// </summary>
    public class GameRulesInfo
    {
        public string KindName { get; set; }
        public string ImgRuleUrl { get; set; }
        public string ImgIndexUrl { get; set; }
        public string HelpIntro { get; set; }
        public string HelpRule { get; set; }
        public string TypeName { get; set; }
        public int TypeId { get; set; }
    }
}

namespace Game.Entity.Platform
{
    public class GameTypeItem
    {
        public int TypeID { get; set; }
        public string TypeName { get; set; }
    }

    public class GameKindItem
    {
        public int KindID { get; set; }
    }
}

namespace Game.Entity.Treasure
{
    /// <summary>
    /// 抽奖记录: PayUserMedal 奖品编号, WinScore 奖品数额, BeforeUserMedal 抽奖后剩余的抽奖积分
    /// </summary>
    public class GameLotteryRecord
    {
        public long PayUserMedal { get; set; }
        public long WinScore { get; set; }
        public long BeforeUserMedal { get; set; }
    }
}

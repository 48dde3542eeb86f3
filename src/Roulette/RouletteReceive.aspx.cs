namespace Game.Web.Roulette
{
    using Game.Entity.Treasure;
    using Game.Facade;
    using Game.Kernel;
    using Game.Utils;
    using System;

    public class RouletteReceive : System.Web.UI.Page
    {
        private AccountsFacade accountFacade = new AccountsFacade();
        private RecordFacade recordfacade = new RecordFacade();
        private TreasureFacade treasureFacade = new TreasureFacade();

        protected void Page_Load(object sender, EventArgs e)
        {
            string str = Request.Form["toweb"] as string;
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            Game.Entity.Accounts.UserTicketInfo userCookie = Game.Facade.Fetch.GetUserCookie();
            Game.Entity.Accounts.UserInfo userInfo = null;
            if (userCookie == null)
            {
                this.Response.Write("&login=0&roulette=0&rouletteStr=抱歉，请先登录，再进行抽奖");
            }
            else if ((userInfo = this.accountFacade.getAllUserInfo(Game.Facade.Fetch.GetUserCookie().Accounts)) == null)
            {
                this.Response.Write("&login=0&roulette=0&rouletteStr=抱歉，请先登录，再进行抽奖");
            }
            else
            {
                Game.Kernel.Message message = this.treasureFacade.GetGameLotteryInfo(userInfo.UserID, GameRequest.GetUserIP());
                if (message.Success)
                {
                    int num = 0;
                    string str2 = "";
                    GameLotteryRecord record = message.EntityList[0] as GameLotteryRecord;
                    long payUserMedal;
                    if (record == null)
                    {
                        num = 0;
                    }
                    else
                    {
                        payUserMedal = record.PayUserMedal;
                        num = int.Parse(payUserMedal.ToString());
                    }
                    int num2 = num;
                    switch (num2)
                    {
                        case 1:
                            payUserMedal = record.WinScore;
                            str2 = "碉堡了！<br/>获得奖品：" + payUserMedal.ToString() + "  兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 2:
                        case 10:
                        case 12:
                            payUserMedal = record.WinScore;
                            str2 = "恭喜您中了小试牛刀奖！<br/>获得幸运豆：" + payUserMedal.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 3:
                            payUserMedal = record.WinScore;
                            str2 = "牛X！<br/>获得奖品：" + payUserMedal.ToString() + "兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 4:
                            this.recordfacade.MemberGrant(userCookie.UserID, 1, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 2, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 3, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            payUserMedal = record.WinScore;
                            str2 = "恭喜您中了大三元奖！<br/>获得奖品为：" + payUserMedal.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 5:
                            this.recordfacade.MemberGrant(userCookie.UserID, 4, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            payUserMedal = record.WinScore;
                            str2 = "恭喜您中了万中无一奖！<br/>获得奖品为：" + payUserMedal.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 6:
                            payUserMedal = record.WinScore;
                            str2 = "你真厉害！<br/>获得奖品：" + payUserMedal.ToString() + "兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 7:
                            this.recordfacade.MemberGrant(userCookie.UserID, 1, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 2, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            payUserMedal = record.WinScore;
                            str2 = "恭喜您中了二龙戏珠奖！<br/>获得奖品为：" + payUserMedal.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 8:
                            payUserMedal = record.WinScore;
                            str2 = "运气爆棚！<br/>获得奖品：" + payUserMedal.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 9:
                            payUserMedal = record.WinScore;
                            str2 = "运气爆棚！<br/>获得奖品：" + payUserMedal.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        case 11:
                            payUserMedal = record.WinScore;
                            str2 = "运气爆棚！<br/>获得奖品：" + payUserMedal.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / 10L);
                            break;

                        default:
                            str2 = "抱歉，未知服务器错误！" + num.ToString();
                            break;
                    }
                    this.Response.Write(string.Format("&login=1&roulette={0}&rouletteStr={1}", num, str2));
                }
                else
                {
                    this.Response.Write("&login=1&roulette=0&rouletteStr=" + message.Content);
                }
            }
        }
    }
}

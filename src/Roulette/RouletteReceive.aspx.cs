/*
 * Answers a lottery spin request with a plain-text body of the form
 * &login=…&roulette=…&rouletteStr=…. It needs a posted toweb field, a login cookie and an account
 * that can be loaded. TreasureFacade.GetGameLotteryInfo then draws for that user and the client
 * IP. The drawn record's PayUserMedal gives the prize number, and a switch turns that number into
 * an HTML message that includes the remaining draw count. Prize numbers 4, 5 and 7 also call
 * RecordFacade.MemberGrant before the reply is written.
 */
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
            // Without a posted toweb value the page writes nothing, so a request without that
            // field gets an empty body.
            string toweb = Request.Form["toweb"];
            if (string.IsNullOrEmpty(toweb))
            {
                return;
            }
            Game.Entity.Accounts.UserTicketInfo userCookie = Game.Facade.Fetch.GetUserCookie();
            Game.Entity.Accounts.UserInfo userInfo = null;
            // A missing cookie and an account that cannot be loaded get the same login=0 reply, so
            // the client cannot tell them apart.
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
                // A failed Message is sent back with login=1, roulette=0 and the Message's Content
                // as the text.
                Game.Kernel.Message message = this.treasureFacade.GetGameLotteryInfo(userInfo.UserID, GameRequest.GetUserIP());
                if (message.Success)
                {
                    int roulette = 0;
                    string rouletteStr = "";
                    // A null record (the first entity is not a GameLotteryRecord) gives prize
                    // number 0, which falls to the default case. Otherwise PayUserMedal is used as
                    // the prize index.
                    GameLotteryRecord record = message.EntityList[0] as GameLotteryRecord;
                    if (record == null)
                    {
                        roulette = 0;
                    }
                    else
                    {
                        roulette = int.Parse(record.PayUserMedal.ToString());
                    }
                    // Each prize message ends with the remaining draw count, computed as
                    // BeforeUserMedal / TreasureFacade.LotteryCost in integer division. For
                    // example, values of 250 and 100 would show 2.
                    switch (roulette)
                    {
                        case 1:
                            rouletteStr = "碉堡了！<br/>获得奖品：" + record.WinScore.ToString() + "  兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 2:
                        // Prize numbers 2, 10 and 12 share one message, and 8, 9 and 11 produce
                        // identical text in separate cases.
                        case 10:
                        case 12:
                            rouletteStr = "恭喜您中了小试牛刀奖！<br/>获得幸运豆：" + record.WinScore.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 3:
                            rouletteStr = "牛X！<br/>获得奖品：" + record.WinScore.ToString() + "兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 4:
                            // The three grants differ only in their second argument (1, 2, 3).
                            // Prize 7 makes the first two of these calls and prize 5 makes one
                            // call with 4; all use the same 30 and 5 values, note and client IP.
                            this.recordfacade.MemberGrant(userCookie.UserID, 1, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 2, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 3, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            rouletteStr = "恭喜您中了大三元奖！<br/>获得奖品为：" + record.WinScore.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 5:
                            this.recordfacade.MemberGrant(userCookie.UserID, 4, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            rouletteStr = "恭喜您中了万中无一奖！<br/>获得奖品为：" + record.WinScore.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 6:
                            rouletteStr = "你真厉害！<br/>获得奖品：" + record.WinScore.ToString() + "兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 7:
                            this.recordfacade.MemberGrant(userCookie.UserID, 1, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            this.recordfacade.MemberGrant(userCookie.UserID, 2, 30, 5, "抽奖系统的赠送", GameRequest.GetUserIP());
                            rouletteStr = "恭喜您中了二龙戏珠奖！<br/>获得奖品为：" + record.WinScore.ToString() + "<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 8:
                            rouletteStr = "运气爆棚！<br/>获得奖品：" + record.WinScore.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 9:
                            rouletteStr = "运气爆棚！<br/>获得奖品：" + record.WinScore.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        case 11:
                            rouletteStr = "运气爆棚！<br/>获得奖品：" + record.WinScore.ToString() + " 兑换请联系客服<br/>剩余抽奖次数为:" + (record.BeforeUserMedal / TreasureFacade.LotteryCost);
                            break;

                        // Any number not listed, including 0 from a null record, reports a server
                        // error with the number appended.
                        default:
                            rouletteStr = "抱歉，未知服务器错误！" + roulette.ToString();
                            break;
                    }
                    // The message goes into the body unencoded, together with its HTML tags.
                    this.Response.Write(string.Format("&login=1&roulette={0}&rouletteStr={1}", roulette, rouletteStr));
                }
                else
                {
                    this.Response.Write("&login=1&roulette=0&rouletteStr=" + message.Content);
                }
            }
        }
    }
}

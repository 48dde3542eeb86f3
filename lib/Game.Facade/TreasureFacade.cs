using System;
using System.Data;
using Game.Entity.Treasure;
using Game.Kernel;
using Game.Stubs;

namespace Game.Facade
{
    /// <summary>
    /// 金币库 (QPTreasureDB) 的业务: 幸运转盘
    /// </summary>
    public class TreasureFacade
    {
        /// <summary>
        /// 每次抽奖花费的抽奖积分 (LotteryMoney.Integral)
        /// </summary>
        public const int LotteryCost = 10;

        private static readonly Random random = new Random();

        /// <summary>
        /// 抽奖一次: 扣除积分, 按奖品表 (LotteryPrize) 的权重抽出奖品并记录
        /// </summary>
        public Message GetGameLotteryInfo(int userID, string ip)
        {
            DataTable prizes = SqlServer.Query("SELECT PrizeID, WinScore, Weight FROM LotteryPrize WHERE Weight > 0");
            int total = 0;
            foreach (DataRow row in prizes.Rows)
            {
                total += Convert.ToInt32(row["Weight"]);
            }
            if (total == 0)
            {
                return new Message { Content = "抱歉，奖品尚未设置" };
            }
            if (SqlServer.Execute("UPDATE LotteryMoney SET Integral = Integral - @p1 WHERE UserID=@p0 AND Integral >= @p1", userID, LotteryCost) == 0)
            {
                return new Message { Content = "抱歉，您的抽奖次数已用完" };
            }
            int pick;
            lock (random)
            {
                pick = random.Next(total);
            }
            DataRow prize = prizes.Rows[0];
            foreach (DataRow row in prizes.Rows)
            {
                prize = row;
                pick -= Convert.ToInt32(row["Weight"]);
                if (pick < 0)
                {
                    break;
                }
            }
            GameLotteryRecord record = new GameLotteryRecord
            {
                PayUserMedal = Convert.ToInt64(prize["PrizeID"]),
                WinScore = Convert.ToInt64(prize["WinScore"]),
                BeforeUserMedal = Convert.ToInt64(SqlServer.Scalar("SELECT Integral FROM LotteryMoney WHERE UserID=@p0", userID))
            };
            SqlServer.Execute("INSERT INTO GameLotteryRecord (UserID, PayUserMedal, WinScore, BeforeUserMedal, ClientIP) VALUES (@p0, @p1, @p2, @p3, @p4)",
                userID, record.PayUserMedal, record.WinScore, record.BeforeUserMedal, ip);
            Message message = new Message { Success = true };
            message.EntityList.Add(record);
            return message;
        }

        /// <summary>
        /// 用户的抽奖记录, 最新的在前
        /// </summary>
        public PagerSet GetRouletteRecord(int userID, int pageIndex, int pageSize)
        {
            return Pager.GetPagerSet("GameLotteryRecord", "WHERE UserID=@p0", "ORDER BY RecordID DESC", pageIndex, pageSize, userID);
        }

        /// <summary>
        /// 最新的中奖名单
        /// </summary>
        public DataTable GetTopLotteryRecordWin()
        {
            return SqlServer.Query("SELECT a.NickName, r.PayUserMedal, r.WinScore, r.CollectDate FROM GameLotteryRecord r JOIN AccountsInfo a ON a.UserID = r.UserID ORDER BY r.RecordID DESC LIMIT 10");
        }
    }
}

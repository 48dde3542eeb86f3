using Game.Kernel;
using Game.Stubs;

namespace Game.Facade
{
    /// <summary>
    /// 记录库的业务
    /// </summary>
    public class RecordFacade
    {
        /// <summary>
        /// 赠送会员: 该级会员延长 days 天 (已过期则从现在算起), 并记下赠送记录
        /// </summary>
        public Message MemberGrant(int userID, int memberOrder, int days, int masterID, string reason, string ip)
        {
            SqlServer.Execute(
                "INSERT INTO AccountsMember (UserID, MemberOrder, MemberOverDate) VALUES (@p0, @p1, datetime('now','localtime', @p2 || ' days')) " +
                "ON CONFLICT (UserID, MemberOrder) DO UPDATE SET MemberOverDate = datetime(MAX(MemberOverDate, datetime('now','localtime')), @p2 || ' days')",
                userID, memberOrder, days);
            SqlServer.Execute("INSERT INTO RecordGrantMember (MasterID, UserID, MemberOrder, MemberDays, Reason, ClientIP) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                masterID, userID, memberOrder, days, reason, ip);
            return new Message { Success = true };
        }
    }
}

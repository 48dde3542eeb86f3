using System;
using System.Data;
using Game.Entity.Accounts;
using Game.Kernel;
using Game.Stubs;
using Game.Utils;

namespace Game.Facade
{
    /// <summary>
    /// 帐号库 (QPAccountsDB) 的业务
    /// </summary>
    public class AccountsFacade
    {
        public UserInfo GetAccountInfoByAccounts(string accounts)
        {
            return getAllUserInfo(accounts);
        }

        public UserInfo getAllUserInfo(string accounts)
        {
            DataTable table = SqlServer.Query("SELECT * FROM AccountsInfo WHERE Accounts=@p0", accounts);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new UserInfo
            {
                UserID = Convert.ToInt32(row["UserID"]),
                GameID = Convert.ToInt32(row["GameID"]),
                Accounts = Convert.ToString(row["Accounts"]),
                NickName = Convert.ToString(row["NickName"]),
                LogonPass = Convert.ToString(row["LogonPass"]),
                InsurePass = Convert.ToString(row["InsurePass"]),
                RegisterIP = Convert.ToString(row["RegisterIP"]),
                Compellation = Convert.ToString(row["Compellation"]),
                PassPortID = Convert.ToString(row["PassPortID"]),
                FaceID = Convert.ToInt32(row["FaceID"]),
                Gender = Convert.ToByte(row["Gender"])
            };
        }

        /// <summary>
        /// 登录: 密码为明文, 成功时 EntityList[0] 为用户信息
        /// </summary>
        public Message Logon(int stationID, string accounts, string password)
        {
            Message message = new Message();
            UserInfo user = getAllUserInfo(accounts);
            if (user == null || user.LogonPass != TextEncrypt.EncryptPassword(password))
            {
                message.Content = "帐号或密码错误";
                return message;
            }
            message.Success = true;
            message.EntityList.Add(user);
            return message;
        }

        /// <summary>
        /// 帐号可用时成功, 已被占用时失败
        /// </summary>
        public Message IsAccountsExist(string accounts)
        {
            return Available("SELECT COUNT(*) FROM AccountsInfo WHERE Accounts=@p0", accounts, "帐号已存在");
        }

        /// <summary>
        /// 昵称可用时成功, 已被占用时失败
        /// </summary>
        public Message IsNickNameExist(string nickName)
        {
            return Available("SELECT COUNT(*) FROM AccountsInfo WHERE NickName=@p0", nickName, "昵称已存在");
        }

        /// <summary>
        /// 注册帐号, 并填入新帐号的 UserID 与 GameID
        /// </summary>
        public Message Register(UserInfo user, string spreader, int stationID)
        {
            Message message = new Message();
            try
            {
                SqlServer.Execute(
                    "INSERT INTO AccountsInfo (GameID, Accounts, NickName, LogonPass, InsurePass, RegisterIP, Compellation, PassPortID, FaceID, Gender, SpreaderID) " +
                    "SELECT IFNULL(MAX(GameID), 100000) + 1, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, (SELECT UserID FROM AccountsInfo WHERE Accounts=@p9) FROM AccountsInfo",
                    user.Accounts, user.NickName, user.LogonPass, user.InsurePass, user.RegisterIP, user.Compellation, user.PassPortID, user.FaceID, user.Gender, spreader);
            }
            catch (Mono.Data.Sqlite.SqliteException e)
            {
                message.Content = "注册失败: " + e.Message;
                return message;
            }
            UserInfo created = getAllUserInfo(user.Accounts);
            user.UserID = created.UserID;
            user.GameID = created.GameID;
            message.Success = true;
            message.EntityList.Add(user);
            return message;
        }

        /// <summary>
        /// 连续签到的天数 (Content), 断签时为 0
        /// </summary>
        public Message GetUserSignCount(int gameID)
        {
            object count = SqlServer.Scalar("SELECT SignCount FROM UserSignSystem WHERE GameID=@p0 AND date(SignDate, SignCount || ' days') >= date('now','localtime')", gameID);
            return new Message { Success = true, Content = Convert.ToString(count ?? 0) };
        }

        /// <summary>
        /// 今日签到: 昨天签过则连续天数加一, 断签则从一天重新开始
        /// </summary>
        public Message UserSign(int gameID)
        {
            object signed = SqlServer.Scalar("SELECT date(SignDate, SignCount || ' days') > date('now','localtime') FROM UserSignSystem WHERE GameID=@p0", gameID);
            if (Convert.ToInt32(signed ?? 0) == 1)
            {
                return new Message { Content = "您今天已经签到过了" };
            }
            int changed = SqlServer.Execute(
                "UPDATE UserSignSystem SET SignCount = CASE WHEN date(SignDate, SignCount || ' days') = date('now','localtime') THEN SignCount + 1 ELSE 1 END, " +
                "SignDate = CASE WHEN date(SignDate, SignCount || ' days') = date('now','localtime') THEN SignDate ELSE date('now','localtime') END WHERE GameID=@p0", gameID);
            if (changed == 0)
            {
                changed = SqlServer.Execute("INSERT INTO UserSignSystem (GameID, Accounts, SignCount, SignDate) SELECT GameID, Accounts, 1, date('now','localtime') FROM AccountsInfo WHERE GameID=@p0", gameID);
            }
            return new Message { Success = changed > 0, Content = changed > 0 ? "签到成功" : "用户不存在" };
        }

        public object GetObjectBySql(string sql)
        {
            return SqlServer.Scalar(sql);
        }

        private static Message Available(string sql, string value, string takenText)
        {
            bool taken = Convert.ToInt32(SqlServer.Scalar(sql, value)) > 0;
            return new Message { Success = !taken, Content = taken ? takenText : "" };
        }
    }
}

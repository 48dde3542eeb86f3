using System;
using System.Web;
using System.Web.Security;
using Game.Entity.Accounts;

namespace Game.Facade
{
    /// <summary>
    /// 站点的 Cookie: 登录票据 (以 Forms 票据加密保存) 与验证码
    /// </summary>
    public static class Fetch
    {
        public const int StationID = 0;
        private const string VerifyCodeCookie = "VerifyCode";
        private const string UserCookie = "UserTicket";

        /// <summary>
        /// 当前登录的用户, 未登录时为 null
        /// </summary>
        public static UserTicketInfo GetUserCookie()
        {
            string data = GetCookie(UserCookie);
            if (data == null)
            {
                return null;
            }
            string[] parts = data.Split(new char[] { ',' }, 3);
            return new UserTicketInfo { UserID = int.Parse(parts[0]), GameID = int.Parse(parts[1]), Accounts = parts[2] };
        }

        public static void SetUserCookie(UserTicketInfo ticket)
        {
            SetCookie(UserCookie, ticket.UserID + "," + ticket.GameID + "," + ticket.Accounts);
        }

        public static void DeleteSiteCookies()
        {
            foreach (string name in new string[] { UserCookie, VerifyCodeCookie })
            {
                HttpContext.Current.Request.Cookies.Remove(name);
                HttpContext.Current.Response.Cookies.Set(new HttpCookie(name, "") { Expires = DateTime.Now.AddDays(-1) });
            }
        }

        /// <summary>
        /// 验证码: 一般处理程序没有 Session, 故保存在 Cookie 中
        /// </summary>
        public static string GetVerifyCode()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[VerifyCodeCookie];
            return cookie == null ? null : cookie.Value;
        }

        public static void SetVerifyCode(string code)
        {
            Keep(new HttpCookie(VerifyCodeCookie, code));
        }

        private static void SetCookie(string name, string value)
        {
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddDays(1), false, value);
            Keep(new HttpCookie(name, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true });
        }

        /// <summary>
        /// 写入 Cookie; 本次请求中随后的读取也能看到它
        /// </summary>
        private static void Keep(HttpCookie cookie)
        {
            HttpContext.Current.Request.Cookies.Set(cookie);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        private static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            if (cookie == null)
            {
                return null;
            }
            try
            {
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);
                return ticket.Name == name && !ticket.Expired ? ticket.UserData : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

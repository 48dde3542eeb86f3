using System;
using System.Web;
using System.Web.Security;
using Game.Entity.Accounts;

namespace Game.Facade
{
    /// <summary>
    /// 站点的 Cookie: 登录票据与验证码, 以 Forms 票据加密保存
    /// </summary>
    public static class Fetch
    {
        public const int StationID = 0;
        public const string VerifyCodeCookie = "VerifyCode";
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

        public static string GetVerifyCode()
        {
            return GetCookie(VerifyCodeCookie);
        }

        public static void SetVerifyCode(string code)
        {
            SetCookie(VerifyCodeCookie, code);
        }

        /// <summary>
        /// 写入 Cookie; 本次请求中随后的读取也能看到它
        /// </summary>
        private static void SetCookie(string name, string value)
        {
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddDays(1), false, value);
            HttpCookie cookie = new HttpCookie(name, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true };
            HttpContext.Current.Request.Cookies.Set(cookie);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        private static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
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

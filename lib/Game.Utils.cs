using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Game.Utils
{
    public static class GameRequest
    {
        public static int GetQueryInt(string name, int defValue)
        {
            return ToInt(HttpContext.Current.Request.QueryString[name], defValue);
        }

        /// <summary>
        /// 从查询字符串或表单取整数
        /// </summary>
        public static int GetInt(string name, int defValue)
        {
            return ToInt(HttpContext.Current.Request[name], defValue);
        }

        public static string GetUserIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }

        public static string GetServerDomain()
        {
            return HttpContext.Current.Request.Url.Host;
        }

        private static int ToInt(string value, int defValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defValue;
        }
    }

    public static class ApplicationSettings
    {
        public static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    public static class TextEncrypt
    {
        /// <summary>
        /// 密码的保存形式: MD5, 大写十六进制
        /// </summary>
        public static string EncryptPassword(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(password));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }
    }

    public static class TextUtility
    {
        public static bool EmptyTrimOrNull(string text)
        {
            return text == null || text.Trim().Length == 0;
        }
    }

    public static class SessionState
    {
        public static object Get(string key)
        {
            return HttpContext.Current.Session[key];
        }

        public static void Set(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
        }

        public static void Remove(string key)
        {
            HttpContext.Current.Session.Remove(key);
        }
    }
}

/*
 * Plain-text registration endpoint that creates the account directly through AccountsFacade.
 * ProcessRequest checks the fields and the verification code in order and stops at the first
 * failure with a message. It then checks that the account and nickname are free, fills a UserInfo
 * with fixed defaults and registers it. On success it sets the login cookie and answers 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Net;
using System.Web.Services;
using Game.Utils;
using Game.Facade;
using Game.Kernel;
using Game.Entity.Accounts;
using Game.Entity.Platform;

namespace Game.Web.ashx
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class lotteryRegister : IHttpHandler
    {
        private AccountsFacade accountFacade = new AccountsFacade();

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // The fields below are read through the Request indexer, which searches the query
            // string, form, cookies and server variables.
            string loginip = GameRequest.GetUserIP();
            //获取用户输入的帐号密码
            string Accounts = context.Request["accounts"];
            string NickName = context.Request["nickname"];
            string LogonPass = context.Request["loginPass"];
            string RePass = context.Request["conpass"];
            string ValidataCode = context.Request["code"];
            string SpreaderAccount = context.Request["spreader"];

            //非空检查
            if (string.IsNullOrEmpty(Accounts))
            {
                context.Response.Write("用户名不能为空");
                return;
            }
           
            if (Accounts.Length < 6)
            {
                context.Response.Write("用户名长度不能小于6位");
                return;
            }
            if (string.IsNullOrEmpty(NickName))
            {
                context.Response.Write("昵称不能为空");
                return;
            }
            if (string.IsNullOrEmpty(LogonPass))
            {
                context.Response.Write("密码不能为空");
                return;
            }
            // The confirmation is compared only when it is sent at all.
            if (RePass != null && !LogonPass.Equals(RePass))
            {
                context.Response.Write("两次密码不同");
                return;
            }

            if (string.IsNullOrEmpty(ValidataCode))
            {
                context.Response.Write("验证码不能为空");
                return;
            }
            // The entered code is compared case-insensitively with the code Fetch.GetVerifyCode
            // returns.
            if (!ValidataCode.Equals(Fetch.GetVerifyCode(), StringComparison.InvariantCultureIgnoreCase))
            {
                context.Response.Write("验证码输入错误");
                return;
            }

            // A false Success means the name is already taken, so the result reads opposite to the
            // method name. The nickname check below follows the same rule.
            Message Account_Message = accountFacade.IsAccountsExist(Accounts);

            if (Account_Message.Success == false)
            {
                context.Response.Write("用户名已存在");
                return;
            }

            Message nickName_message = accountFacade.IsNickNameExist(NickName);
            if (nickName_message.Success == false)
            {
                context.Response.Write("昵称已存在");
                return;
            }

            UserInfo info = new UserInfo();
            info.Accounts = Accounts;
            info.NickName = NickName;
            // Both the login and the insure password come from the trimmed password, so a new
            // account starts with the two equal. The earlier match check compared the untrimmed
            // values.
            info.LogonPass = TextEncrypt.EncryptPassword(LogonPass.Trim());
            info.InsurePass = TextEncrypt.EncryptPassword(LogonPass.Trim());
            // The remaining profile fields get fixed defaults: face 1, gender 1, and empty real
            // name, passport ID and host.
            info.FaceID = 1;
            info.RegisterIP = loginip;
            info.Compellation = "";
            info.Gender = 1;
            info.PassPortID = "";
            info.Host = "";
            Message message = accountFacade.Register(info, string.Empty, Fetch.StationID);
            if (message.Success)
            {

                // The cookie ticket is built from the local info object, which holds the encrypted
                // password set above.
                Fetch.SetUserCookie(info.ToUserTicketInfo());
                context.Response.Write("0");
            }
            else
            {

                context.Response.Write("注册失败");
            }

        }





        //下面是调用用户
        private string PostDataGetHtml(string uri, string postData)
        {
            // Posts a GB2312 form body and returns the reply as GB2312 text. Failures come back as
            // a network-error string instead of an exception.
            try
            {

                byte[] byteArray = System.Text.Encoding.GetEncoding("gb2312").GetBytes(postData);

                Uri destinationUri = new Uri(uri);
                HttpWebRequest httpWebRequest = WebRequest.Create(destinationUri) as HttpWebRequest;

                httpWebRequest.CookieContainer = new CookieContainer();

                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = true;
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = byteArray.Length;
                httpWebRequest.AllowAutoRedirect = true;


                Stream requestStream = httpWebRequest.GetRequestStream();

                // Write the data to the request stream.
                requestStream.Write(byteArray, 0, byteArray.Length);
                // Close the Stream object.
                requestStream.Close();

                // Get the response.
                HttpWebResponse webResponse = httpWebRequest.GetResponse() as HttpWebResponse;


                Stream webStream = webResponse.GetResponseStream();
                StreamReader responseReader = new StreamReader(webStream, System.Text.Encoding.GetEncoding("gb2312"));


                string responseData = responseReader.ReadToEnd();

                return responseData;


            }
            catch (Exception err)
            {
                return "网络错误：" + err.Message;
            }
        }

        /// <summary>
        /// False makes ASP.NET create a new handler instance for every request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        #endregion
    }

}

/*
 * Plain-text login endpoint. It reads UserID and PWD from the request and calls
 * AccountsFacade.Logon with the station ID. On success it stores a user ticket cookie and answers
 * 0. Blank input answers 1, and a failed logon answers a failure message, so clients tell the
 * outcomes apart by the exact text.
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
//负责登录

namespace Game.Web.ashx
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ChecklotteryQualification : IHttpHandler
    {
        private AccountsFacade accountsfacade = new AccountsFacade();
        UserTicketInfo userticket = Fetch.GetUserCookie();

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //获取用户输入的帐号密码
            string UserID = context.Request["UserID"] == null ? "" : context.Request["UserID"].ToString();
            string pwd = context.Request["PWD"] == null ? "" : context.Request["PWD"].ToString();
            if (TextUtility.EmptyTrimOrNull(UserID) || TextUtility.EmptyTrimOrNull(pwd))
            {
                context.Response.Write("1");
                return;
            }
            Message message = accountsfacade.Logon(Fetch.StationID, UserID, pwd);
            if (message.Success)
            {
                // The first entity of a successful logon is taken as the UserInfo. The cookie
                // ticket gets the EncryptPassword form of the typed password rather than the
                // LogonPass the facade returned.
                UserInfo userinfo = message.EntityList[0] as UserInfo;
                userinfo.LogonPass = TextEncrypt.EncryptPassword(pwd);
                Fetch.SetUserCookie(userinfo.ToUserTicketInfo());
                context.Response.Write("0");
            }
            else
            {
                context.Response.Write("登录失败！");
            }

        }

        //下面是调用用户
        private string PostDataGetHtml(string uri, string postData)
        {
            // Posts a GB2312 form body and returns the reply read as GB2312 text. Any exception
            // comes back as a string with a network-error prefix, never as a thrown error.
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
        /// Returning false makes ASP.NET create a fresh handler for each request, so per-instance
        /// fields such as the cookie read at construction are not shared between requests.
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

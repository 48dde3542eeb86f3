/*
 * Returns a user's sign-in count as plain text from AccountsFacade.GetUserSignCount. A logged-in
 * user's cookie supplies the game ID. Otherwise the request must carry non-empty GameID and PWD
 * values, and without them the answer is 0.
 */
using System;
using System.Web;
using System.Web.Services;
using Game.Facade;
using Game.Kernel;

namespace Game.Web.ashx
{
    /// <summary>
    /// GetUserSignCount 的摘要说明。
    /// 验证用户签到情况
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class GetUserSignCount : IHttpHandler
    {
        private AccountsFacade accountsfacade = new AccountsFacade();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            if (Fetch.GetUserCookie() != null)
            {
                Message message = accountsfacade.GetUserSignCount(Fetch.GetUserCookie().GameID);
                context.Response.Write(message.Content);
            }
            else
            {
                // The Request indexer accepts the values from the query string or the form, and
                // missing ones become empty strings.
                string GameID = context.Request["GameID"] == null ? "" : context.Request["GameID"].ToString();
                string pwd = context.Request["PWD"] == null ? "" : context.Request["PWD"].ToString();
                if (!string.IsNullOrEmpty(GameID) && !string.IsNullOrEmpty(pwd))
                {
                    // The ID is parsed again as an integer through GameRequest.GetInt with 0 as
                    // the default, and that number is what the lookup uses.
                    int id = Game.Utils.GameRequest.GetInt("GameID", 0);
                    Message message = accountsfacade.GetUserSignCount(id);
                    context.Response.Write(message.Content);
                }
                else
                {
                    context.Response.Write("0");
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}

/*
 * Signs a player in from request values and shows their sign-in streak. Page_Load checks UserID (a
 * game ID) and PWD against AccountsInfo, builds a UserInfo from the match, and stores it as the
 * login cookie. It then calls SignBegin, which reads the cookie back to look up SignCount and fill
 * both labels. Missing values, a failed match or any exception lead to ShowAndRedirect with a
 * login URL that returns to the sign page.
 */
using Game.Facade;using System;using System.Collections;using System.Configuration;using System.Data;
using System.Linq;using System.Text;using System.Web;using System.Web.Security;using System.Web.UI;
using System.Web.UI.HtmlControls;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;using Game.Entity.Accounts;
using Game.Utils;
using System.Data.SqlClient;
using Game.Kernel;
using System.Management;
namespace Game.Web.test
{
    public class UserSign : Game.Facade.UCPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm frm;
        protected System.Web.UI.WebControls.Label DateNow;
        protected System.Web.UI.WebControls.Label SignCount;

        protected string GameID=string.Empty;
        private AccountsFacade accountsfacade = new AccountsFacade();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Request["UserID"] != null && Request["PWD"] != null)
                {
                    // PWD is uppercased and its single quotes are doubled before it is matched
                    // against LogonPass. UserID goes through Convert.ToInt32, which throws on
                    // non-numeric text, and that exception lands in the catch.
                    string sql = string.Format("select UserID from QPAccountsDB.dbo.AccountsInfo where GameID={0} and LogonPass='{1}'", Convert.ToInt32(Request["UserID"]),Request["PWD"].ToUpper().Replace("'", "''"));
                    string userid = Convert.ToString(accountsfacade.GetObjectBySql(sql));
                    if (string.IsNullOrEmpty(userid))
                    {
                        ShowAndRedirect("抱歉,请重新登录在进行签到", "/Login.aspx?url=/Sign/UserSign.aspx");
                        return;
                    }

                    string sql2 = string.Format("select Accounts from QPAccountsDB.dbo.AccountsInfo where GameID={0} ", Convert.ToInt32(Request["UserID"]));
                    string accounts = Convert.ToString(accountsfacade.GetObjectBySql(sql2));

                    Game.Entity.Accounts.UserInfo u=new UserInfo();
                    u.UserID=Convert.ToInt32(userid);
                    u.Accounts=accounts;
                    // LogonPass receives PWD as it was sent, not in uppercase, and only these four
                    // fields are set before the cookie is written.
                    u.LogonPass = Request["PWD"];
                    u.GameID=Convert.ToInt32(Request["UserID"]);

                    // SignBegin reads Accounts from this cookie, so the cookie must be written
                    // before SignBegin is called.
                    Fetch.SetUserCookie(u.ToUserTicketInfo());
                    GameID = u.GameID.ToString();
                    SignBegin();
                }
                else
                {
                    ShowAndRedirect("抱歉,请登录在进行签到", "/Login.aspx?url=/Sign/UserSign.aspx");

                }
            }
            catch (Exception)
            {
                ShowAndRedirect("抱歉,请登录在进行签到", "/Login.aspx?url=/Sign/UserSign.aspx");
            }
        }


        protected void SignBegin()
        {
            // A row counts only while SignDate plus SignCount days is today or later. Style 23
            // gives today's date as yyyy-mm-dd, which compares as midnight. For example, a
            // SignDate three days ago with SignCount 3 still matches, while SignCount 2 does not,
            // so the label shows 0天.
            string sql = string.Format("select SignCount from QPAccountsDB.dbo.UserSignSystem where Accounts= '{0}' and dateadd(day,SignCount,SignDate)>=CONVERT(varchar(100), GETDATE(), 23) ", Convert.ToString(Fetch.GetUserCookie().Accounts).Replace("'", "''"));
            string SignCountval=Convert.ToString(accountsfacade.GetObjectBySql(sql));
            if (!string.IsNullOrEmpty(SignCountval))
            {
                SignCount.Text = SignCountval + "天";
            }
            else
            {
                SignCount.Text = "0天";
            }
            // The date label shows only the year and month.
            DateNow.Text = DateTime.Now.ToString("yyyy年MM月");
        }
    }


}

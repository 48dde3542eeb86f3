/*
 * Serves the lottery page. On first load it binds the list of top winning records and then works
 * out who the visitor is, either from the UserID and PWD request values or from the existing login
 * cookie. Once a user is found, checkIsQualication fills the name, game ID and points labels,
 * swaps the login1 and login2 panels, and calls BindDetailInfo to page that user's roulette
 * history through anpPage. BindDetailInfo sets Session["info"] to "yes" when it finds rows, and
 * anpPage_PageChanged rebinds only when that flag is set and a cookie is present. lblExist_Click
 * logs out by clearing the site cookies and reloading the page.
 */
namespace Game.Web.Roulette
{
    using Game.Entity.Accounts;
    using Game.Entity.Treasure;
    using Game.Facade;
    using Game.Kernel;
    using System;

    public class Default : Game.Facade.UCPageBase
    {
        public string content = "";
        protected string Counts = "0";
        protected string MinLuckScore = "0";
        private AccountsFacade accountsfacade = new AccountsFacade();
        protected System.Web.UI.WebControls.LinkButton lblExist;
        protected System.Web.UI.WebControls.Label lbllotteryCount;
        protected System.Web.UI.WebControls.Label lblNickName;
        protected System.Web.UI.WebControls.Label lblUserName;
        protected System.Web.UI.WebControls.Label lblGameID;
        protected System.Web.UI.WebControls.Literal litNoData;
        protected System.Web.UI.WebControls.Label noLogin;
        private PlatformFacade platformFacade = new PlatformFacade();
        protected Wuqi.Webdiyer.AspNetPager anpPage;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Loads one page of the logged-in user's roulette records, using the pager's current index
        /// and size. The user ID is read from the login cookie, so a cookie must exist when this is
        /// called.
        /// </summary>
        public void BindDetailInfo()
        {
            PagerSet set = this.treasureFacade.GetRouletteRecord(Fetch.GetUserCookie().UserID, this.anpPage.CurrentPageIndex, this.anpPage.PageSize);
            // Only a non-empty first table updates the pager's record count and shows the
            // repeater. An empty page hides the repeater and shows the no-data literal, and leaves
            // the record count and the session flag unchanged.
            if (set.PageSet.Tables[0].Rows.Count > 0)
            {
                this.anpPage.RecordCount = set.RecordCount;
                this.rptDataList.DataSource = set.PageSet;
                this.rptDataList.DataBind();
                this.rptDataList.Visible = true;
                this.litNoData.Visible = false;
                // This flag is what allows anpPage_PageChanged to rebind later pages on postback.
                base.Session["info"] = "yes";
            }
            else
            {
                this.rptDataList.Visible = false;
                this.litNoData.Visible = true;
            }
        }

        private void BindLottaryData()
        {
            this.rptData.DataSource = this.treasureFacade.GetTopLotteryRecordWin();
            this.rptData.DataBind();
        }

        /// <summary>
        /// Returns the user's Integral from LotteryMoney, or 0 when the query yields null or
        /// DBNull, because Convert.ToString turns both into an empty string. A non-numeric value
        /// makes Convert.ToInt32 throw.
        /// </summary>
        protected int BindIntegral(int UserID)
        {
            string sql = string.Format("select Integral from QPTreasureDB.dbo.LotteryMoney where UserID={0}", UserID);
            string integral = Convert.ToString(this.accountsfacade.GetObjectBySql(sql));
            if (string.IsNullOrEmpty(integral))
            {
                return 0;
            }
            return Convert.ToInt32(integral);
        }

        /// <summary>
        /// Returns the white "not redeemed" label when val exactly equals any ';'-separated entry
        /// of the configL app setting, and the plain "redeemed" text otherwise. For example, with
        /// configL set to "A;B", the value "B" gets the white label and "C" gets the plain one. The
        /// match is case-sensitive, and the configL setting must exist.
        /// </summary>
        protected string dui(string val)
        {
            string[] strArray = System.Configuration.ConfigurationManager.AppSettings["configL"].Split(new char[] { ';' });
            for (int i = 0; i < strArray.Length; i++)
            {
                if (val.Equals(strArray[i]))
                {
                    return "<font color='white'>未兑换</font>";
                }
            }
            return "已兑换";
        }

        /// <summary>
        /// Runs on pager navigation. If the session flag from BindDetailInfo or the login cookie is
        /// missing, it does nothing.
        /// </summary>
        protected void    anpPage_PageChanged(object sender, EventArgs e)
        {
            if ((base.Session["info"] != null) && base.Session["info"].ToString().Equals("yes") && (Fetch.GetUserCookie() != null))
            {
                this.BindDetailInfo();
                // Registers a startup script under the key "info" that calls the page's show()
                // function after the postback.
                base.Page.ClientScript.RegisterStartupScript(base.GetType(), "info", "<script type='text/javascript'>show();</script>");
            }
        }

        /// <summary>
        /// Finds the user and fills the user panel. If either argument is empty, it uses the login
        /// cookie and shows noLogin when there is no cookie or its account cannot be loaded. If
        /// both are set, it loads the account by game ID and shows noLogin when none is found. On a
        /// password mismatch it returns without changing anything; otherwise it writes a new login
        /// cookie.
        /// </summary>
        protected void checkIsQualication(string gameid, string loginPass)
        {
            UserInfo userInfo = null;
            if (string.IsNullOrEmpty(gameid) || string.IsNullOrEmpty(loginPass))
            {
                if (Fetch.GetUserCookie() == null)
                {
                    this.lblUserName.Visible = false;
                    this.lblExist.Visible = false;
                    this.noLogin.Visible = true;
                    return;
                }
                userInfo = this.accountsfacade.getAllUserInfo(Fetch.GetUserCookie().Accounts);
                if (userInfo == null)
                {
                    this.lblUserName.Visible = false;
                    this.lblExist.Visible = false;
                    this.noLogin.Visible = true;
                    return;
                }
            }
            if (!string.IsNullOrEmpty(gameid) && !string.IsNullOrEmpty(loginPass))
            {
                // The GameID comes from the UserID request value read as an int, which is 0 when
                // that value is missing or not numeric.
                string sql = string.Format("select Accounts from QPAccountsDB.dbo.AccountsInfo where GameID={0} ", Game.Utils.GameRequest.GetInt("UserID", 0));
                string accounts = Convert.ToString(this.accountsfacade.GetObjectBySql(sql));
                userInfo = this.accountsfacade.getAllUserInfo(accounts);
                if (userInfo == null)
                {
                    this.lblUserName.Visible = false;
                    this.lblExist.Visible = false;
                    this.noLogin.Visible = true;
                    return;
                }
                // The comparison with the stored LogonPass is exact and case-sensitive. On a
                // mismatch, all labels and panels keep their markup state.
                if (!userInfo.LogonPass.Equals(loginPass))
                {
                    return;
                }
                // This write is required because the lines below read GameID, Accounts and UserID
                // back from the cookie, not from userInfo.
                Fetch.SetUserCookie(userInfo.ToUserTicketInfo());
            }
            this.lblGameID.Text = Fetch.GetUserCookie().GameID.ToString();
            this.lblNickName.Text = userInfo.NickName.ToString();
            this.lblUserName.Text = Fetch.GetUserCookie().Accounts;
            this.lbllotteryCount.Text = this.BindIntegral(Fetch.GetUserCookie().UserID).ToString();
            this.lblUserName.Visible = true;
            this.noLogin.Visible = false;
            this.lblExist.Visible = true;
            // login1 is hidden and login2 shown only after a user has been found. Every early
            // return leaves both panels as the markup set them.
            this.login1.Visible = false;
            this.login2.Visible = true;
            this.BindDetailInfo();
        }

        /// <summary>
        /// Acts only when a login cookie exists. It clears the site cookies, then redirects to this
        /// same page so that it loads again through Page_Load.
        /// </summary>
        protected void lblExist_Click(object sender, EventArgs e)
        {
            UserTicketInfo userCookie = Game.Facade.Fetch.GetUserCookie();
            if (userCookie != null)
            {
                Fetch.DeleteSiteCookies();
                base.Response.Redirect("/Roulette/Default.aspx");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Request[...] searches the query string, form, cookies and server variables. A
            // missing value becomes an empty string, which sends checkIsQualication down its
            // cookie path.
            string UserID = base.Request["UserID"] == null ? "" : base.Request["UserID"].ToString();
            string PWD = base.Request["PWD"] == null ? "" : base.Request["PWD"].ToString();
            // Postbacks skip both bindings, so paging after the first load is handled only by
            // anpPage_PageChanged.
            if (!Page.IsPostBack)
            {
                this.BindLottaryData();
                this.checkIsQualication(UserID, PWD);
            }
        }

        protected System.Web.UI.HtmlControls.HtmlGenericControl login1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl login2;
        protected System.Web.UI.WebControls.Repeater rptData;
        protected System.Web.UI.WebControls.Repeater rptDataList;
        private TreasureFacade treasureFacade = new TreasureFacade();
    }
}

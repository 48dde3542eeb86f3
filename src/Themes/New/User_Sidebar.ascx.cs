/*
 * Code-behind for a user sidebar control. Its only behavior is the linkExit handler, which logs
 * the visitor out.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Game.Facade;

namespace Game.Web.Themes.New
{
    public class User_Sidebar : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.LinkButton linkExit;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void linkExit_Click(object sender, EventArgs e)
        {
            // Acts only when a login cookie exists: it clears the site cookies, then redirects to
            // the login page.
            Game.Entity.Accounts.UserTicketInfo userCookie = Game.Facade.Fetch.GetUserCookie();
            if (userCookie != null)
            {
                Fetch.DeleteSiteCookies();
                Response.Redirect("/login.aspx");
            }
        }
    }
}

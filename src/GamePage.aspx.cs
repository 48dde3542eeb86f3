/*
 * Redirects to the ResponseUrl stored in the GamePageItem table for the PageID request value. The
 * ID is read as an integer with 0 as the default, and when the lookup returns null the page makes
 * no redirect and renders as is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Game.Entity.Platform;
using Game.Facade;
using Game.Utils;


namespace Game.Web
{
    public class GamePage : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            int PageID = Game.Utils.GameRequest.GetInt("PageID", 0);
            Game.Facade.PlatformFacade pfacade = new Game.Facade.PlatformFacade();
            string sql = "Select ResponseUrl From GamePageItem(nolock) Where PageID=" + PageID;
            var url = pfacade.GetObjectBySql(sql);
            if (url != null)
            {
                Response.Redirect(url.ToString());
            }
        }
    }
}

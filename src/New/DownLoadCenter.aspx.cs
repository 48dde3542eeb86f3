/*
 * Code-behind for a download center page. It declares the form, header, left-column and footer
 * controls used by its markup and does no work in Page_Load.
 */
using Game.Entity.Platform;
using Game.Facade;
using Game.Utils;
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Game.Web.New
{
    public class DownLoadCenter : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected System.Web.UI.UserControl header;
        protected Game.Web.Themes.New.Common_Left user_left;
        protected System.Web.UI.UserControl Footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}

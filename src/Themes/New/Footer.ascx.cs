/*
 * Code-behind for a footer user control with an empty load handler, holding a public content
 * string and a platform facade.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Game.Facade;

namespace Game.Web.Themes.New
{
    public class Common_Footer : System.Web.UI.UserControl
    {
        public string content = "";
        PlatformFacade platformFacade = new PlatformFacade();
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}

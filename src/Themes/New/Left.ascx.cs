/*
 * Code-behind for a left-column user control, with an empty load handler and no state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Game.Web.Themes.New
{
    public class Common_Left : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}

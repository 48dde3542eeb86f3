/*
 * On every load, stores the server domain from GameRequest and the "title" application setting in
 * fields that the control's markup can render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Game.Facade;
using Game.Kernel;
using Game.Utils;

namespace Game.Web.Themes.New
{
    public class Common_Header : System.Web.UI.UserControl
    {
        public string title = "";
        protected string domain = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {


            domain = GameRequest.GetServerDomain();
            title = ApplicationSettings.Get("title");
            
            

        }
    }
}

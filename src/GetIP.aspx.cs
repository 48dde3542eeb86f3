using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Game.Utils;
using Game.Facade;
using Game.Kernel;
using System.Security.Cryptography;

namespace Game.Web
{
    public class GetIP : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            string ip = GameRequest.GetUserIP();
            if (ip != null)
            {
                Response.Write(ip);
                return;
            }
            Response.Write("0.0.0.0");
        }

    }
}

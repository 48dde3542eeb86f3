/*
 * Code-behind for a page that only declares its form and its header, left-column and footer
 * user-control fields for the markup to wire up; Page_Load is empty, so everything shown comes
 * from the markup and those controls.
 */
using Game.Facade;using System;using System.Collections;using System.Configuration;using System.Data;
using System.Linq;using System.Text;using System.Web;using System.Web.Security;using System.Web.UI;
using System.Web.UI.HtmlControls;using System.Web.UI.WebControls;using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;using Game.Entity.Accounts;
using Game.Utils;
using System.Data.SqlClient;
using Game.Kernel;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Management;

namespace Game.Web
{
    public class ServiceCenter : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl header;
        protected Game.Web.Themes.New.Common_Left user_left;
        protected System.Web.UI.UserControl Footer;

        protected void Page_Load(object sender, EventArgs e)
        {
             
        }
    }
}

/*
 * Code-behind for a page that only renders its markup. Page_Load is empty and no controls or
 * fields are declared.
 */
using Game.Entity.GameWeb;
using Game.Utils;
using System;
using Game.Facade;
using Game.Entity.Accounts;
using Game.Entity.Platform;
using System.Web.Security;
using Game.Kernel;

namespace Game.Web.ads
{
    /// <summary>
    /// ClosePlaza 的摘要说明
    /// </summary>
    public class ClosePlaza : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

       
    }
}

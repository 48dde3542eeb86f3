/*
 * Code-behind for a markup-only page with an empty Page_Load.
 */
using Game.Entity.GameWeb;
using Game.Utils;
using System;
using Game.Facade;
using Game.Entity.Accounts;
using Game.Entity.Platform;
using Game.Kernel;

namespace Game.Web.ads
{
    public class Platform : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}

/*
 * Streams one fixed installer file to the browser as an attachment. It fetches the file's bytes
 * over HTTP from the configured download root and copies them into the response in one piece.
 */
using System;





using System.Web;



using System.Web.UI;



using System.Web.UI.WebControls;



using Game.Entity.Accounts;

using Game.Entity.GameWeb;


using Game.Facade;

using Game.Kernel;

using Game.Utils;

using Game.Entity.Platform;


namespace Game.Web

{
    public class Downsoft : System.Web.UI.Page

    {

        AccountsFacade accountFacade = new AccountsFacade();


        protected void Page_Load(object sender, EventArgs e)
        {

            int id = GameRequest.GetQueryInt("ID", 1);

            string fileName = "bravoVelCenter(1).exe";

            Response.ContentType = "application/octet-stream";

            var roothttp = ApplicationSettings.Get("downloadRoot");
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + Server.UrlPathEncode(fileName));

            // The root and the file name are joined by plain concatenation, so the downloadRoot
            // setting has to end with a separator for the URL to reach the file.
            string filePath = roothttp + fileName;

            try
            {
                Response.BinaryWrite(new System.Net.WebClient().DownloadData(filePath));
                // Response.End stops the page by raising ThreadAbortException, and the catch below
                // absorbs it so that a finished download is not treated as a failure.
                Response.End();

            }
            catch (System.Threading.ThreadAbortException ex)
            {
                System.Console.Write(ex.Message);
            }
        }

    }

}

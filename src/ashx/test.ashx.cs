/*
 * Relays the content at the configured gameInfoUrl. It fetches the URL with a plain GET and reads
 * the body in the system default encoding, unless a byte order mark names another. It then writes
 * the text back as plain text labelled UTF-8.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Net;
using System.Text;
using System.IO;


namespace Game.Web.ashx
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class test : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";
            string jsonpCallback = context.Request["callback"];
            System.Uri http = new System.Uri(Game.Utils.ApplicationSettings.Get("gameInfoUrl")); System.Net.WebRequest webreq = System.Net.WebRequest.Create(http);
            System.Net.WebResponse webres = webreq.GetResponse();
            System.IO.Stream stream = webres.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(stream, System.Text.Encoding.Default, true); string html = sr.ReadToEnd(); sr.Close();
            // The reader, the stream and the remote response are closed before the text is written
            // out, so the outgoing connection is released first.
            stream.Close();
            webres.Close();
            context.Response.Write(html);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }

}

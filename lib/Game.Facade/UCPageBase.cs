using System.Web;

namespace Game.Facade
{
    /// <summary>
    /// 页面基类
    /// </summary>
    public class UCPageBase : System.Web.UI.Page
    {
        /// <summary>
        /// 弹出提示, 然后转到 url
        /// </summary>
        public void ShowAndRedirect(string message, string url)
        {
            Response.Write("<script type=\"text/javascript\">alert('" + HttpUtility.JavaScriptStringEncode(message) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
        }
    }
}

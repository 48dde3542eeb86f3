/*
 * Shows a paged list of game rule entries in a repeater. On the first load and on each page
 * change, BindNewsData asks GameWebFacade for one page. It passes the pager's current index and
 * size, a filter fragment and a sort fragment, then copies the total record count back into the
 * pager so it can draw its page links. The filter and sort take defaults on first read and survive
 * postbacks through ViewState. CutNoteString trims text for display and adds an ellipsis when it
 * cuts.
 */
using Game.Entity.GameWeb;
using Game.Entity.Platform;
using Game.Facade;
using Game.Kernel;
using Game.Utils;
using System;
using System.Linq;
using System.Text;
using Wuqi.Webdiyer;

namespace Game.Web
{
    public class GameIntroduction : UCPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.UserControl header;
        protected System.Web.UI.WebControls.Repeater rptTopGame;
        protected AspNetPager anpPage;
        protected Game.Web.Themes.New.Common_Left user_left;
        protected System.Web.UI.UserControl Footer;

        GameWebFacade webFacade = new GameWebFacade();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; later page changes rebind through
            // anpPage_PageChanging instead.
            if (!IsPostBack)
            {
                BindNewsData();
            }
        }

        /// <summary>
        /// 绑定游戏简介数据
        /// </summary>
        private void BindNewsData()
        {
            int PageIndex = this.anpPage.CurrentPageIndex;
            int pageSize = this.anpPage.PageSize;
            PagerSet p = webFacade.GetGameRulesList(PageIndex, pageSize, this.SearchItems, this.Orderby);
            // RecordCount is set even when the page comes back empty, so the pager's page count
            // always follows the total the facade reports.
            this.anpPage.RecordCount = p.RecordCount;
            // When the requested page has no rows, the repeater is not rebound by this call.
            if (p.PageSet.Tables[0].Rows.Count > 0)
            {
                this.rptTopGame.DataSource = p.PageSet;
                this.rptTopGame.DataBind();
            }
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        protected void anpPage_PageChanging(object src, PageChangingEventArgs e)
        {
            // The new index is stored before rebinding because BindNewsData reads the page index
            // from the pager, not from the event arguments.
            this.anpPage.CurrentPageIndex = e.NewPageIndex;
            BindNewsData();
        }

        /// <summary>
        /// 内部领取查询条件
        /// </summary>
        public string SearchItems
        {
            get
            {
                if (this.ViewState["SearchItems"] == null)
                {
                    StringBuilder sb = new StringBuilder();
                    // The 1=1 term lets more conditions be appended with AND, and only entries
                    // whose Nullity is 0 are listed.
                    sb.Append(" WHERE 1=1 AND Nullity = 0 ");
                    this.ViewState["SearchItems"] = sb.ToString();
                }
                return (string)this.ViewState["SearchItems"];
            }
            set
            {
                this.ViewState["SearchItems"] = value;
            }
        }

        /// <summary>
        /// 排序条件
        /// </summary>
        public string Orderby
        {
            get
            {
                if (this.ViewState["Orderby"] == null)
                {
                    this.ViewState["Orderby"] = "ORDER BY ModifyDate DESC";
                }
                return (string)this.ViewState["Orderby"];
            }
            set
            {
                this.ViewState["Orderby"] = value;
            }
        }


        /// <summary>
        /// 截断字符串(带参数控制位置)
        /// </summary>
        /// <param name="originalVal">原字符串</param>
        /// <param name="startIndex">开始截取的位置</param>
        /// <param name="cutLength">截取长度</param>
        /// <returns>截取后的字符串</returns>
        public string CutNoteString(string originalVal, int startIndex, int cutLength)
        {
            string returnValue = string.Empty;
            if (startIndex >= 0)
            {
                // A negative cutLength takes the characters before startIndex. For example, start
                // 5 and length -3 becomes start 2 and length 3. When that would run past the
                // beginning, as with start 2 and length -5, the window is clipped to start 0 and
                // length 2.
                if (cutLength < 0)
                {
                    cutLength = cutLength * (-1);
                    if ((startIndex - cutLength) < 0)
                    {
                        cutLength = startIndex;
                        startIndex = 0;
                    }
                    else
                    {
                        startIndex = startIndex - cutLength;
                    }
                }

                if (startIndex > originalVal.Length)
                {
                    return "";
                }
            }
            else
            {

                // A negative start shifts the window to 0 and shortens it by the overshoot, so
                // start -2 and length 5 give start 0 and length 3. If no length remains, the
                // result is an empty string.
                if (cutLength >= 0 && (cutLength + startIndex) > 0)
                {
                    cutLength = cutLength + startIndex;
                    startIndex = 0;
                }
                else
                {
                    return "";
                }
            }

            try
            {
                // When fewer than cutLength characters remain, the tail is returned without an
                // ellipsis. Otherwise "..." is appended, so ("abcdef", 0, 6) yields "abcdef..."
                // while ("abcdef", 0, 7) yields "abcdef".
                if (originalVal.Length - startIndex < cutLength)
                {
                    cutLength = originalVal.Length - startIndex;
                    returnValue = originalVal.Substring(startIndex, cutLength);
                }
                else
                {
                    returnValue = originalVal.Substring(startIndex, cutLength) + "...";
                }
                return returnValue;
            }
            catch
            {
                // An exception from Substring inside the try returns the original text unchanged.
                return originalVal;
            }
        }
    }
}

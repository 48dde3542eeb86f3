// Stand-in for Wuqi.Webdiyer's AspNetPager control (no registry serves it here): renders a link for
// each page that posts back, raises PageChanging with the new index and, unless a handler cancels it,
// moves to that page and raises PageChanged. CurrentPageIndex, PageSize and RecordCount live in ViewState.
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : CancelEventArgs
    {
        public PageChangingEventArgs(int newPageIndex)
        {
            NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event PageChangingEventHandler PageChanging;
        public event EventHandler PageChanged;

        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 1); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            PageChangingEventArgs e = new PageChangingEventArgs(int.Parse(eventArgument));
            if (PageChanging != null)
            {
                PageChanging(this, e);
            }
            if (!e.Cancel)
            {
                CurrentPageIndex = e.NewPageIndex;
                if (PageChanged != null)
                {
                    PageChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pageCount = (RecordCount + PageSize - 1) / PageSize;
            for (int i = 1; i <= pageCount; i++)
            {
                if (i == CurrentPageIndex)
                {
                    writer.Write("<span>" + i + "</span> ");
                }
                else
                {
                    writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true) + "\">" + i + "</a> ");
                }
            }
        }
    }
}

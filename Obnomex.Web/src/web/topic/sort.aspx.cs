/*
 * A public page listing every topic in one sort, 12 to a page. Page_Load reads sortid, PageID and
 * sorder and looks up the sort's name for the headings. It maps sorder to an order string and
 * builds links to the other three orders. Then it binds one page from Topic.GetSort and renders
 * the counts, page links, meta tags and footer.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Topic
{
    public class Topic_Sort : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal ldTitle;
        protected System.Web.UI.WebControls.Literal ldOrder;
        protected System.Web.UI.WebControls.Literal ldLinks;
        protected System.Web.UI.WebControls.Repeater rTopics;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Literal ldSortPath;
        protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lPages;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            int DataCount = 0;
            int PageSize = 12;
            int SortID = Base.toInt(Request.Params["sortid"]);
            // A missing, zero or negative PageID becomes 1.
            int PageID = (Base.toInt(Request.Params["PageID"]) <= 0) ? 1 : Base.toInt(Request.Params["PageID"]);
            string PageUrl, SortTitle = "";
            // The default order is used when sorder is missing or unrecognized.
            string Order = "Top Desc, RDate Desc";
            string sOrder = Request.Params["sorder"];
            // Every link on this page is built from Base.sysPage, so the links point back to
            // whatever page that returns.
            string URLPage = Base.sysPage;
            Obnomex.Components.Data.Sort Sort = new Sort();
            // An unknown sortid gives an empty SortTitle, so headings read just "全部主题", and the
            // list is still requested for that ID.
            Hashtable hashSort = Sort.Detail(SortID);
            if (hashSort != null)
                SortTitle = "分类“" + hashSort["Name"] + "”";
            else
                SortTitle = "";

            ldSortPath.Text = SortTitle + "全部主题";
            ldTitle.Text = SortTitle + "全部主题";
            // Only "VCount", "RCount" and "JCount" are matched; any other value, including null or
            // "RDate", takes the default newest-first branch. Every order starts with "Top Desc",
            // so rows with a higher Top come first whatever the chosen key.
            switch (sOrder)
            {
                case "VCount" :
                    Order = "Top Desc, VCount Desc";
                    ldOrder.Text = "最多访问主题";
                    // Each case links to the three orders it is not, so "VCount" offers RDate,
                    // RCount and JCount.
                    ldLinks.Text = "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "RCount" : 
                    Order = "Top Desc, RCount Desc";
                    ldOrder.Text = "最多回复主题";
                    ldLinks.Text = "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "JCount" : 
                    Order = "Top Desc, JCount Desc";
                    ldOrder.Text = "最多推荐主题";
                    ldLinks.Text = "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    break;
                default :
                    Order = "Top Desc, RDate Desc";
                    ldOrder.Text = "最新主题";
                    // The default branch stands for RDate, so its links leave RDate out.
                    ldLinks.Text = "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ldLinks.Text += "<a href=\"" + URLPage + "?sortid=" + SortID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
            }

            Obnomex.Components.Data.Topic Topic = new Obnomex.Components.Data.Topic();
            // DataCount comes back through ref as the sort's total topic count, used for paging
            // below.
            rTopics.DataSource = Topic.GetSort(SortID, Order, PageID, PageSize, ref DataCount);
            rTopics.DataBind();

            // The total is rounded up: 30 topics at 12 per page give 3 pages, and 0 topics give 0.
            int PageCount = (int)Math.Ceiling((double)DataCount / PageSize);
            // sorder is URL-encoded and placed before "pageid=", so a page link keeps the current
            // order; Output_Pages appends the number.
            PageUrl = URLPage + "?sortid=" + SortID + "&sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";
            lStats.Text = "共有 <label>" + DataCount + "</label> 个主题，每页 <label>" + PageSize + "</label> 个";
            lPages.Text = Common.Output_Pages(PageUrl, PageID, PageCount);

            // This call passes only the title and description, with no script or style file.
            Common.Output_Meta(luiTitle, SortTitle + "全部主题", SortTitle + "全部主题");
            // The footer goes into its own literal, last on the page.
            Common.Output_Footer(luiFooter);
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

    }
}

/*
 * Lists the topics that carry one tag, a page at a time, in one of four sort orders picked by the
 * sorder parameter. Page_Load builds the sort links, fetches the page through Topic.GetTag, and
 * uses the total count it returns by ref to build the pager. OnInit wires Page_Load to the Load
 * event.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Topic
{
    public class Topic_Tag : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal ltLinks;
        protected System.Web.UI.WebControls.Repeater rTopics;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Literal ltTitle;
        protected System.Web.UI.WebControls.Literal ltOrder;
        protected System.Web.UI.WebControls.Literal ltTagPath;
        protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lPages;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            int DataCount = 0;
            // A PageID of zero or less becomes 1, so the first page is shown.
            int PageID = (Base.toInt(Request.Params["PageID"]) <= 0) ? 1 : Base.toInt(Request.Params["PageID"]);
            int PageSize = 12;
            string PageUrl;
            // This default is overwritten in every switch branch, including the default branch.
            string Order = "Top Desc, RDate Desc";
            string sOrder = Request.Params["sorder"];
            string URLPage = Base.sysPage;
            string Tag = Request.Params["tag"];
            // The tag is kept in three forms: raw for the query, URL-encoded for the hrefs, and
            // HTML-encoded for the displayed text.
            string TagUrl = HttpUtility.UrlEncode(Tag);
            string TagText = HttpUtility.HtmlEncode(Tag);

            ltTagPath.Text = "标签“" + TagText + "”相关主题";
            ltTitle.Text = "标签“" + TagText + "”相关主题";
            // Any sorder other than VCount, RCount or JCount, including a missing one, falls to
            // the newest-first order. Each branch links to the other three orders and keeps the
            // tag in each link.
            switch (sOrder)
            {
                case "VCount" :
                    Order = "Top Desc, VCount Desc";
                    ltOrder.Text = "最多访问主题";
                    ltLinks.Text = "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "RCount" : 
                    Order = "Top Desc, RCount Desc";
                    ltOrder.Text = "最多回复主题";
                    ltLinks.Text = "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "JCount" : 
                    Order = "Top Desc, JCount Desc";
                    ltOrder.Text = "最多推荐主题";
                    ltLinks.Text = "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    break;
                default :
                    Order = "Top Desc, RDate Desc";
                    ltOrder.Text = "最新主题";
                    ltLinks.Text = "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ltLinks.Text += "<a href=\"" + URLPage + "?tag=" + TagUrl + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
            }

            Obnomex.Components.Data.Topic Topic = new Obnomex.Components.Data.Topic();
            // GetTag fills DataCount by ref with the total number of matches, which the page count
            // below depends on, so this call must come first.
            rTopics.DataSource = Topic.GetTag(Tag, Order, PageID, PageSize, ref DataCount);
            rTopics.DataBind();

            // Rounds up so a partial last page counts. For example, 25 topics at 12 per page gives
            // 3 pages, and 0 topics gives 0.
            int PageCount = (int)Math.Ceiling((double)DataCount / PageSize);
            // The pager URL keeps the tag and the sort order and ends with "pageid=", so
            // Output_Pages can append the page number.
            PageUrl = URLPage + "?tag=" + TagUrl + "&sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";
            lStats.Text = "共有 <label>" + DataCount + "</label> 个主题，每页 <label>" + PageSize + "</label> 个";
            lPages.Text = Common.Output_Pages(PageUrl, PageID, PageCount);

            Common.Output_Meta(luiTitle, "标签“" + TagText + "”相关主题", "标签“" + TagText + "”相关主题");
            Common.Output_Footer(luiFooter);
        }
        #endregion

        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
        /// Load event fires.
        /// </summary>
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

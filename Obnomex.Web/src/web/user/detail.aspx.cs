/*
 * A public page listing every topic by one member, 12 to a page. Page_Load reads userid, PageID
 * and sorder and looks up the member's nick for the headings. It maps sorder to an order string
 * and builds links to the other orders. Then it binds one page from Topic.GetUser and renders the
 * counts, page links, meta tags and footer. It follows the same steps as the sort listing, with
 * userid in place of sortid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.User
{
    public class Detail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal luUserPath;
        protected System.Web.UI.WebControls.Literal luTitle;
        protected System.Web.UI.WebControls.Literal luOrder;
        protected System.Web.UI.WebControls.Literal luLinks;
        protected System.Web.UI.WebControls.Repeater rTopics;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lPages;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            int DataCount = 0;
            int PageSize = 12;
            int UserID = Base.toInt(Request.Params["userid"]);
            // A missing, zero or negative PageID becomes 1.
            int PageID = (Base.toInt(Request.Params["PageID"]) <= 0) ? 1 : Base.toInt(Request.Params["PageID"]);
            string PageUrl, Nick = "";
            // This order stays in use when sorder is missing or not one of the three keys matched
            // below.
            string Order = "Top Desc, RDate Desc";
            string sOrder = Request.Params["sorder"];
            string URLPage = Base.sysPage;
            Obnomex.Components.Data.User User = new Obnomex.Components.Data.User();
            // An unknown userid leaves Nick empty, so the heading shows empty quotes, and topics
            // are still requested for that ID.
            Hashtable hashUser = User.Detail(UserID);
            if (hashUser != null)
                Nick = Base.toString(hashUser["Nick"]);
            else
                Nick = "";

            // The nick is HTML-encoded in both headings here, but the meta title below uses it
            // unencoded.
            luUserPath.Text = "会员“" + HttpUtility.HtmlEncode(Nick) + "”全部主题";
            luTitle.Text = "会员“" + HttpUtility.HtmlEncode(Nick) + "”全部主题";
            // "VCount", "RCount" and "JCount" choose their counts; anything else, including null
            // and "RDate", falls to newest first. "Top Desc" leads every order, so rows with a
            // higher Top are listed first.
            switch (sOrder)
            {
                case "VCount" :
                    Order = "Top Desc, VCount Desc";
                    luOrder.Text = "最多访问主题";
                    // Every link keeps the current userid and offers an order other than the
                    // current one, so each branch shows three links.
                    luLinks.Text = "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "RCount" : 
                    Order = "Top Desc, RCount Desc";
                    luOrder.Text = "最多回复主题";
                    luLinks.Text = "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "JCount" : 
                    Order = "Top Desc, JCount Desc";
                    luOrder.Text = "最多推荐主题";
                    luLinks.Text = "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RDate\" class=\"w1\">最新主题</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    break;
                default :
                    Order = "Top Desc, RDate Desc";
                    luOrder.Text = "最新主题";
                    // In the default branch the links are the three count orders, since newest
                    // first is already showing.
                    luLinks.Text = "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=RCount\" class=\"w1\">最多回复</a> ";
                    luLinks.Text += "<a href=\"" + URLPage + "?userid=" + UserID + "&sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
            }

            Obnomex.Components.Data.Topic Topic = new  Obnomex.Components.Data.Topic();
            // GetUser fills DataCount through ref with the member's total topics, which drives the
            // page count.
            rTopics.DataSource = Topic.GetUser(UserID, Order, PageID, PageSize, ref DataCount);
            rTopics.DataBind();

            // The total is rounded up: 13 topics give 2 pages, and 12 give 1.
            int PageCount = (int)Math.Ceiling((double)DataCount / PageSize);
            // The pattern keeps userid and the URL-encoded sorder, so moving between pages keeps
            // the same member and order.
            PageUrl = URLPage + "?userid=" + UserID + "&sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";
            lStats.Text = "共有 <label>" + DataCount + "</label> 个主题，每页 <label>" + PageSize + "</label> 个";
            lPages.Text = Common.Output_Pages(PageUrl, PageID, PageCount);

            // The title passes the nick as stored, unlike the encoded headings above.
            Common.Output_Meta(luiTitle, "会员“" + Nick + "”全部主题", "会员“" + Nick + "”全部主题");
            // The footer is written into its own literal after the rest of the page is filled.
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

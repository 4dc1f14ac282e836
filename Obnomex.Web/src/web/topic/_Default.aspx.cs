/*
 * Lists topics twelve per page in one of four sort orders chosen by sorder. It adds links to the
 * other three orders and page links that keep the chosen order. The order string passed to
 * topic.GetDzh comes from the switch, never from the request.
 */
namespace Obnomex.Web.Topic
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;

    public class _Default : Page
    {
        protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal ltLinks;
        protected System.Web.UI.WebControls.Literal lStats;
        protected System.Web.UI.WebControls.Repeater rTopics;
        protected System.Web.UI.WebControls.Literal lPages;
        protected System.Web.UI.WebControls.Literal ltOrder;
        protected System.Web.UI.WebControls.Literal luiFooter;

		private void Page_Load(object sender, System.EventArgs e)
		{
            int RecordCount = 0;
            // PageID values below 1 become 1.
            int PageID = Base.toInt(Request.Params["PageID"]) <= 0 ? 1 : Base.toInt(Request.Params["PageID"]);
            int PageSize = 12;
            string SqlOrder; string sOrder = Request.Params["sorder"];

            // Each order sorts on Top descending first, so rows are grouped by that column before
            // the chosen key. An unknown or missing sorder sorts by RDate, newest first.
            switch (sOrder)
            {
                case "VCount":
                    SqlOrder = "Top Desc, VCount Desc";
                    ltOrder.Text = "最多访问主题";
                    ltLinks.Text = "<a href=\"default.aspx?sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "RCount":
                    SqlOrder = "Top Desc, RCount Desc";
                    ltOrder.Text = "最多回复主题";
                    ltLinks.Text = "<a href=\"default.aspx?sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
                case "JCount":
                    SqlOrder = "Top Desc, JCount Desc";
                    ltOrder.Text = "最多推荐主题";
                    ltLinks.Text = "<a href=\"default.aspx?sorder=RDate\" class=\"w1\">最新主题</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=RCount\" class=\"w1\">最多回复</a> ";
                    break;
                default:
                    SqlOrder = "Top Desc, RDate Desc";
                    ltOrder.Text = "最新主题";
                    ltLinks.Text = "<a href=\"default.aspx?sorder=VCount\" class=\"w1\">最多访问</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=RCount\" class=\"w1\">最多回复</a> ";
                    ltLinks.Text += "<a href=\"default.aspx?sorder=JCount\" class=\"w1\">最多推荐</a> ";
                    break;
            }
            //主题
            Obnomex.Components.Data.Topic topic = new Obnomex.Components.Data.Topic();
            // GetDzh gets the order string, page number and page size, and returns the total over
            // all pages through RecordCount.
            rTopics.DataSource = topic.GetDzh(SqlOrder,  PageID, PageSize, ref RecordCount);
            rTopics.DataBind();
            //分页
            int totalPage = (int)Math.Ceiling(Convert.ToDouble(RecordCount) / Convert.ToDouble(PageSize));
            // sorder is URL-encoded as received so the next page keeps it. An unknown value
            // reaches the switch again and falls to the default order.
            string PageUrl = "default.aspx?sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";
            lStats.Text = "共有 <label>" + RecordCount + "</label> 个主题，每页 <label>" + PageSize + "</label> 个";
            lPages.Text = Common.Output_Pages(PageUrl, PageID, totalPage);
            Common.Output_Meta(luiTitle, "主题大杂烩", "主题大杂烩");
            Common.Output_Footer(luiFooter);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event; without that registration
		/// nothing on this page is filled in.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

/*
 * Lists specials twelve per page, optionally limited to one member by userid. The sorder parameter
 * picks one of four fixed sort orders and the matching heading. It also adds links to the other
 * three orders. Both userid and sorder are carried into the sort links and the page links, so
 * paging keeps the filter and the order.
 */
namespace Obnomex.Web.Special
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using Obnomex.Components.Data;
    using Obnomex.Components.Plus;

	public class _Default : Page
	{
        protected Literal luiTitle;
        protected Literal lsLinks;
        protected Literal lStats;
        protected Repeater rSpecials;
        protected Literal lsOrder;
        protected Literal lsTitle;
        protected Literal luiFooter;
        protected Literal lPages;

		private void Page_Load(object sender, System.EventArgs e)
		{
            int RecordCount = 0;
            int PageSize = 12;
            int UserID = Base.toInt(Request.Params["userid"]);
            int PageID = Base.toInt(Request.Params["PageID"]) <= 0 ? 1 : Base.toInt(Request.Params["PageID"]);
            string SqlOrder; string Extr = ""; string sOrder = Request.Params["sorder"];

            // With a userid, the title names that member. If no member is found the prefix stays
            // empty, but UserID is still passed to GetAll.
            if (UserID > 0)
            {
                User user = new User(); Hashtable hUser;
                hUser = user.Detail(UserID); Extr = hUser == null ? "" : "会员“" + HttpUtility.HtmlEncode(Base.toString(hUser["Nick"])) + "”的";
            }
            lsTitle.Text = Extr + "全部专辑";

            // Only these four literal order strings reach GetAll; any other or missing sorder
            // shows newest first. Each case links to the three orders not currently shown.
            switch (sOrder)
            {
                case "VCount":
                    SqlOrder = "VCount Desc";
                    lsOrder.Text = "最多访问专辑";
                    lsLinks.Text = "<a href=\"default.aspx?userid=" + UserID + "&sorder=Date\" class=\"w1\">最新专辑</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=TCount\" class=\"w1\">最多主题</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=Votes\" class=\"w1\">最多投票</a> ";
                    break;
                case "TCount":
                    SqlOrder = "TCount Desc";
                    lsOrder.Text = "最多主题专辑";
                    lsLinks.Text = "<a href=\"default.aspx?userid=" + UserID + "&sorder=Date\" class=\"w1\">最新专辑</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=Votes\" class=\"w1\">最多投票</a> ";
                    break;
                case "Votes":
                    SqlOrder = "Votes Desc";
                    lsOrder.Text = "最多投票专辑";
                    lsLinks.Text = "<a href=\"default.aspx?userid=" + UserID + "&sorder=Date\" class=\"w1\">最新专辑</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=TCount\" class=\"w1\">最多主题</a> ";
                    break;
                default:
                    SqlOrder = "Date Desc";
                    lsOrder.Text = "最新专辑";
                    lsLinks.Text = "<a href=\"default.aspx?userid=" + UserID + "&sorder=VCount\" class=\"w1\">最多访问</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=TCount\" class=\"w1\">最多主题</a> ";
                    lsLinks.Text += "<a href=\"default.aspx?userid=" + UserID + "&sorder=Votes\" class=\"w1\">最多投票</a> ";
                    break;
            }
            //主题
            Obnomex.Components.Data.Special special = new Obnomex.Components.Data.Special();
            // RecordCount is filled through ref with the total across all pages, which feeds the
            // count text and the page total below.
            rSpecials.DataSource = special.GetAll(null, UserID, SqlOrder, PageID, PageSize, ref RecordCount);
            rSpecials.DataBind();
            //分页
            int totalPage = (int)Math.Ceiling(Convert.ToDouble(RecordCount) / Convert.ToDouble(PageSize));
			// sorder is URL-encoded as received, so an unknown value is carried into the page
			// links and falls to the newest-first order again on the next page.
			string PageUrl = "default.aspx?userid="	+ UserID + "&sorder=" + HttpUtility.UrlEncode(sOrder)	+ "&pageid=";
			lStats.Text = "共有 <label>" + RecordCount + "</label> 个专辑，每页 <label>" + PageSize + "</label> 个";
			lPages.Text = Common.Output_Pages(PageUrl, PageID, totalPage);
			Common.Output_Meta(luiTitle, "主题专辑", "主题专辑");
			Common.Output_Footer(luiFooter);
		}

		#region Web 窗体设计器生成的代码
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

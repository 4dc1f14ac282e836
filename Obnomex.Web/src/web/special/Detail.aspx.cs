/*
 * Shows one special. It reads specialid, loads the record, counts a visit and fills the header
 * literals. Type 1 specials list every topic without paging, along with the vote total. Other
 * types list topics twelve per page with page links. A missing special sets a message and
 * redirects to the list instead.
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

	public class Detail : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
        protected System.Web.UI.WebControls.Literal lsTitle;
		protected System.Web.UI.WebControls.Literal lStats;
		protected System.Web.UI.WebControls.Literal lsContent;
		protected System.Web.UI.WebControls.Literal lsAuthor;
		protected System.Web.UI.WebControls.Literal lsType;
		protected System.Web.UI.WebControls.Literal lsDate;
		protected System.Web.UI.WebControls.Repeater rTopics1;
		protected System.Web.UI.WebControls.Repeater rTopics2;
		protected System.Web.UI.WebControls.Literal lsVotes;
        protected System.Web.UI.WebControls.Literal lsSpecialPath;
		protected System.Web.UI.WebControls.Literal luiFooter;
        protected System.Web.UI.WebControls.Literal lPages;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int SpecialID	= Base.toInt(Request.Params["specialid"]);

            Obnomex.Components.Data.Special special = new Obnomex.Components.Data.Special();
			// A null record means the special is missing or deleted, and the visitor is sent back
			// to the list with a message.
			Hashtable spec	= special.Detail(SpecialID);
			if ( spec == null )
			{
				Base.setAction(1, "对不起！此专辑不存在或已被删除。");
				Response.Redirect("default.aspx");
				return;
			}
			// The visit is counted only after the record is found, so unknown IDs add no visits.
			special.Visit(SpecialID);
			int type = Base.toInt(spec["Type"]);
			lsSpecialPath.Text	= HttpUtility.HtmlEncode(Base.toString(spec["Name"]));
            lsTitle.Text       = HttpUtility.HtmlEncode(Base.toString(spec["Name"]));
            // The author link opens the member page in a new window and shows or hides the user
            // card on hover, keyed by the author's UserID; only the nickname is HTML-encoded.
            lsAuthor.Text = " <a href=\"../user/user," + spec["UserID"] + ".aspx\" "
				+ "onmouseover=\"show_user_card(this, " + spec["UserID"] + ");\" onmouseout=\"hide_user_card(" + spec["UserID"] + ");\" target=\"_blank\" class=\"g1\">"
				+ HttpUtility.HtmlEncode(Base.toString(spec["Nick"])) + "</a>";
			lsType.Text			= (type == 1) ? "<a class=\"g1\">投票,辩论</a>"	: "<a class=\"g1\">连载,专题</a>";
			lsContent.Text		= Base.toString(spec["Content"]);
			lsDate.Text			= "<a class=\"g1\">" + Base.toString(spec["Date"]) + "</a>";
			//项目
			if ( type == 1 )
			{
				int RecordCount = 0;
				int Votes = Base.toInt(spec["Votes"]);
				lsVotes.Text = "<a class=\"g1\">" + Votes + "</a>";

				// This overload takes no page arguments, so every topic is bound at once;
				// RecordCount comes back through ref for the count line.
				rTopics2.DataSource = special.GetTopics(SpecialID, "RDate Desc", ref RecordCount);
				rTopics2.DataBind();

				lStats.Text = "共有 <label>" + RecordCount + "</label> 个项目";
			}
			else
			{
				int RecordCount = 0;
				int PageSize = 12;
				// PageID values below 1 become 1.
				int PageID = Base.toInt(Request.Params["PageID"]) <= 0 ? 1 : Base.toInt(Request.Params["PageID"]);
				rTopics1.DataSource = special.GetTopics(SpecialID, "RDate Desc", PageID, PageSize, ref RecordCount);
				rTopics1.DataBind();

				// Page counts round up: 25 topics at 12 per page give 3 pages, and 0 topics give 0
				// pages.
				int totalPage = (int)Math.Ceiling(Convert.ToDouble(RecordCount) / Convert.ToDouble(PageSize));
				// Page links keep specialid, and Output_Pages appends the page number after the
				// trailing pageid=.
				string PageUrl = "detail.aspx?specialid=" + SpecialID + "&pageid=";
				lStats.Text = "共有 <label>" + RecordCount + "</label> 个主题，每页 <label>" + PageSize + "</label> 个";
				lPages.Text = Common.Output_Pages(PageUrl, PageID, totalPage);
			}
			Common.Output_Meta(luiTitle, Base.toString(spec["Name"]), Base.toString(spec["Name"]));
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

/*
 * Lists topics posted on the date given by sdate, paged and ordered by the sorder choice. The date
 * is parsed once and shown in long form in headings and meta. It is sent in short form both to
 * Topic.GetDate and in every link, so order and page links rebuild the same query. The switch
 * chooses the SQL ordering, the heading and links to the three other orders. GetDate returns one
 * page and fills the total count for the pager.
 */
namespace Obnomex.Web.Topic{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;

	public class Topic_Date:Page{
		#region 页面对象定义
		protected Literal luiTitle,ldTitle,ldOrder,ldLinks,ldDatePath;
		protected Repeater rTopics;
		protected Literal lStats,lPages;
		protected Literal luiFooter;
		#endregion

		#region 主程序
		private void Page_Load(object sender,EventArgs e){
			int xRecordCount=0;
			string xOrder=Request.Params["sorder"];
			string xUrl=Base.sysPage,xSQLOrder;
			// Both date strings follow the current culture's formats, so the text in links depends
			// on the server culture.
			DateTime xSearch=Base.toDateTime(Request.Params["sdate"]);
			ldDatePath.Text="“"+xSearch.ToLongDateString()+"”发表的主题";
			ldTitle.Text="“"+xSearch.ToLongDateString()+"”发表的主题";
			// Top Desc leads every ordering. Any sorder other than VCount, RCount or JCount,
			// including none, uses RDate.
			switch(xOrder){
				case "VCount":
					xSQLOrder="Top Desc, VCount Desc";
					ldOrder.Text="最多访问主题";
					ldLinks.Text="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
				case "RCount":
					xSQLOrder="Top Desc, RCount Desc";
					ldOrder.Text="最多回复主题";
					ldLinks.Text="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
				case "JCount":
					xSQLOrder="Top Desc, JCount Desc";
					ldOrder.Text="最多推荐主题";
					ldLinks.Text="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					break;
				default:
					xSQLOrder="Top Desc, RDate Desc";
					ldOrder.Text="最新主题";
					ldLinks.Text="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					ldLinks.Text+="<a href=\""+xUrl+"?sdate="+xSearch.ToShortDateString()+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
			}

			Obnomex.Components.Data.Topic topic=new Obnomex.Components.Data.Topic();
			// A PageID at or below zero is read as page 1.
			int xPageID=(Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]));
			int xPageSize=12;
			rTopics.DataSource=topic.GetDate(xSearch.ToShortDateString(),xSQLOrder,xPageID,xPageSize,ref xRecordCount);
			rTopics.DataBind();

			// Rounds up: 24 topics fill exactly 2 pages, and 25 need 3.
			int xPageCount=(int)Math.Ceiling((double)xRecordCount/xPageSize);
			// Keeps the date and the raw sorder in page links so paging does not reset the order.
			xUrl=Base.sysPage+"?sdate="+xSearch.ToShortDateString()+"&sorder="+Server.UrlEncode(xOrder)+"&pageid=";
			lStats.Text="共有 <label>"+xRecordCount+"</label> 个主题，每页 <label>"+xPageSize+"</label> 个";
			lPages.Text=Common.Output_Pages(xUrl,xPageID,xPageCount);

			Common.Output_Meta(luiTitle,xSearch.ToLongDateString()+"发表的主题",xSearch.ToLongDateString()+"发表的主题");
			Common.Output_Footer(luiFooter);
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Attaches Page_Load to Load, then lets the base page initialise.
		/// </summary>
		override protected void OnInit(EventArgs e){
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent(){ 
			this.Load+=new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}

/*
 * Lists topics matching the skey search text, one page at a time, in the order named by sorder.
 * The order switch sets the SQL ordering, the heading and links to the three other orders.
 * Topic.GetSearch then returns the page and fills the total count, from which the pager is built.
 */
namespace Obnomex.Web.Topic{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;

	public class Search:Page{
		#region 页面对象定义
		protected Literal luiTitle,lsTitle,lsOrder,lsLinks;
		protected Repeater rTopics;
		protected Literal lStats,lsSearchPath;
		protected Literal luiFooter,lPages;
		#endregion

		#region 主程序
		private void Page_Load(object sender,EventArgs e){
			int xRecordCount=0;
			string xOrder=Request.Params["sorder"];
			string xUrl=Base.sysPage,xSQLOrder;
			// The key is trimmed once and then kept in two forms: HTML-encoded for headings and
			// URL-encoded for links.
			string xSearch=Base.toString(Request.Params["skey"],"").Trim();
			string xSearchHtml=Server.HtmlEncode(xSearch);
			string xSearchUrl=Server.UrlEncode(xSearch);
			lsSearchPath.Text="搜索“"+xSearchHtml+"”相关主题";
			lsTitle.Text="搜索“"+xSearchHtml+"”相关主题";
			// Each case puts Top Desc first, so that column still ranks ahead of the chosen one. A
			// missing or unknown sorder falls to the RDate default.
			switch(xOrder){
				case "VCount":
					xSQLOrder="Top Desc, VCount Desc";
					lsOrder.Text="最多访问主题";
					lsLinks.Text="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
				case "RCount":
					xSQLOrder="Top Desc, RCount Desc";
					lsOrder.Text="最多回复主题";
					lsLinks.Text="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
				case "JCount":
					xSQLOrder="Top Desc, JCount Desc";
					lsOrder.Text="最多推荐主题";
					lsLinks.Text="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RDate\" class=\"w1\">最新主题</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					break;
				default:
					xSQLOrder="Top Desc, RDate Desc";
					lsOrder.Text="最新主题";
					lsLinks.Text="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=VCount\" class=\"w1\">最多访问</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=RCount\" class=\"w1\">最多回复</a> ";
					lsLinks.Text+="<a href=\""+xUrl+"?skey="+xSearchUrl+"&sorder=JCount\" class=\"w1\">最多推荐</a> ";
					break;
			}

			Obnomex.Components.Data.Topic topic=new Obnomex.Components.Data.Topic();
			// A PageID at or below zero means page 1, and 12 results fit a page.
			int xPageID=(Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]));
			int xPageSize=12;
			rTopics.DataSource=topic.GetSearch(xSearch,xSQLOrder,xPageID,xPageSize,ref xRecordCount);
			rTopics.DataBind();

			// Ceiling keeps a partial page: 13 results give 2 pages.
			int xPageCount=(int)Math.Ceiling((double)xRecordCount/xPageSize);
			// The pager URL repeats the key and the requested sorder, so page links keep both, and
			// it ends in pageid= for the pager to complete.
			xUrl=Base.sysPage+"?skey="+xSearchUrl+"&sorder="+Server.UrlEncode(xOrder)+"&pageid=";
			lStats.Text="搜索到 <label>"+xRecordCount+"</label> 个主题，每页 <label>"+xPageSize+"</label> 个";
			lPages.Text=Common.Output_Pages(xUrl,xPageID,xPageCount);

			Common.Output_Meta(luiTitle,"主题搜索","主题搜索");
			Common.Output_Footer(luiFooter);
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Registers Page_Load for the Load event before base initialisation.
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

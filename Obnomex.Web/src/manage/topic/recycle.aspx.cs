/*
 * Handles the admin page for the topic recycle bin. It checks the same "canTopic" session
 * permission as the pending list and redirects with a message when it is missing. It then binds
 * one page of 12 recycled topics, always sorted by "Date Desc", and writes the count text and
 * pager. The pager URL carries only the page number, because this page has no search or sort
 * input.
 */
namespace Obnomex.Manage.Topic
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	回收站主题管理页面类
	///	</summary>
	public class Recycle : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rTopic;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topicid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;


		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否有权限，如果没权限则转向。
			int cantopic = Base.toInt(Base.getSession("canTopic"));
			// A value of zero or less means no permission; return ends the load after the
			// redirect.
			if(cantopic <= 0)
			{
				Base.setAction(1,"对不起！您不具备主题管理权限");
				Response.Redirect("../default/default.aspx");
				return;
			}

			int Total = 0;
			// A missing or non-positive PageID becomes 1.
			int pageid = ((Base.toInt(Request.Params["PageID"]) <= 0)? 1 : Base.toInt(Request.Params["PageID"]));
			int pagesize = 12;

			// "&" becomes "|" so the return URL survives as a single value.
			returnurl.Value = Base.filterurl("returnurl").Replace("&", "|");
			this.pageid.Value = pageid.ToString();

			Topic xTopic=new Topic();
				
			// Total comes back by ref as the full number of recycled topics and drives the page
			// count below.
			rTopic.DataSource = xTopic.GetRecycle("Date Desc",pageid,pagesize,ref Total);
			rTopic.DataBind();
			
			// For example, 13 topics give ceil(13/12) = 2 pages.
			int PageCount = (int)Math.Ceiling((double)Total / (double)pagesize);
			
			string PageUrl = "recycle.aspx?pageid=";

			lStat.Text = "共有 <label>" + Total + "</label> 个主题，每页 <label>" + pagesize + "</label> 个";
			
			lPage.Text = Common.Output_Pages(PageUrl, pageid, PageCount);

			Common.Output_Meta(luiTitle, "主题回收站", "主题回收站", "manage.js", "");
			
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wiring the Load handler has to happen before base.OnInit runs.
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
			this.Load += new System.EventHandler(Page_Load);
		}
		#endregion
	}
}

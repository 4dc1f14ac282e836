/*
 * Lists complaint records for topics to users whose session grants topic management, twelve per
 * page, newest first. Page_Load checks the session, reads the requested page number, binds one
 * page from Topic.GetComplaint to the repeater, and uses the total count it returns to build the
 * summary text and page links.
 */
namespace Obnomex.Manage.Topic
{
	using System;
	using System.Web.UI;
	using Obnomex.Components.Data;

	public class Complaint : Page
	{
		protected global::System.Web.UI.WebControls.Literal luiTitle;
		protected global::System.Web.UI.WebControls.Repeater rTopic;
		protected global::System.Web.UI.WebControls.Literal lStat;
		protected global::System.Web.UI.WebControls.Literal lPage;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden userid;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden topicid;
		protected global::System.Web.UI.HtmlControls.HtmlInputHidden sortid;

		private void Page_Load(object sender, EventArgs e)
		{
			// Redirect with its default end-response setting stops the request, so nothing below
			// runs for a user without the right.
			if (Base.toInt(Base.getSession("canTopic"))<=0)
			{Base.setAction(1,"对不起！您不具备主题管理权限");Response.Redirect("../default/default.aspx");}
			int totalcount=0;
			// A missing, zero or negative PageID becomes 1, e.g. PageID=0 gives 1 and PageID=3
			// gives 3.
			int pageid=Base.toInt(Request.Params["PageID"])<=0?1:Base.toInt(Request.Params["PageID"]);
			int pagesize=12;
			// Every & in the return URL is stored as | in the hidden field.
			this.returnurl.Value=Base.filterurl("returnurl").Replace("&","|");
			this.pageid.Value=pageid.ToString();
			Obnomex.Components.Data.Topic Topic=new Obnomex.Components.Data.Topic();
			// totalcount is filled through ref here, so the page count below must follow this
			// call.
			this.rTopic.DataSource=Topic.GetComplaint("Date Desc",pageid,pagesize,ref totalcount);
			this.rTopic.DataBind();
			// Rounds up: 25 records at 12 per page give 3 pages; 0 records give 0.
			int pagecount=(int)Math.Ceiling((double)totalcount/(double)pagesize);
			string url="complaint.aspx?pageid=";
			this.lStat.Text="共有 <label>"+totalcount+"</label> 个主题，每页 <label>"+pagesize+"</label> 个";
			this.lPage.Text=Obnomex.Components.Plus.Common.Output_Pages(url,pageid,pagecount);
			Obnomex.Components.Plus.Common.Output_Meta(this.luiTitle,"待处理主题举报记录","待处理主题举报记录","manage.js","");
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

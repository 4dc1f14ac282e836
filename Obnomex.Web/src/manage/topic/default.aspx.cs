/*
 * Lists published topics for managers holding the topic permission, 12 per page. The list can be
 * filtered by optional sortid, userid and search key, and is sorted by sorder, which defaults to
 * "PDate Desc". Page_Load checks the permission, then parses the request parameters and writes
 * them back into hidden fields and inputs so the form resubmits them. It resolves the sortid and
 * userid into heading labels, binds rTopic from Topic.GetPublics, and builds the count line and
 * pager. The total counted by GetPublics drives both the count line and the pager.
 */
namespace Obnomex.Manage.Topic
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	正在发布中的主题管理页面类
	///	</summary>
	public class _Default : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rTopic;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden userid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden sortid;
		protected System.Web.UI.WebControls.Literal ltUser;
		protected System.Web.UI.WebControls.Literal ltSort;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;


		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否有权限，如果没权限则转向。
			int cantopic = Base.toInt(Base.getSession("canTopic"));
			// A canTopic session value that converts to zero or less redirects to the manage home
			// with a message, and the method returns.
			if(cantopic <= 0)
			{
				Base.setAction(1,"对不起！您不具备主题管理权限");
				Response.Redirect("../default/default.aspx");
				return;
			}

			int Total = 0;
			int userid = Base.toInt(Request.Params["userid"]);
			int sortid = Base.toInt(Request.Params["sortid"]);
			// Any PageID that converts to zero or less is treated as page 1.
			int pageid = ((Base.toInt(Request.Params["PageID"]) <= 0)? 1 : Base.toInt(Request.Params["PageID"]));
			int pagesize = 12;
			string searchkey = Base.toString(Request.Params["searchkey"], "").Trim();
			string sorder = Base.toString(Request.Params["sorder"], "PDate Desc");
			
			// Every & in the filtered URL becomes |, so the hidden value carries no ampersands.
			returnurl.Value = Base.filterurl("returnurl").Replace("&", "|");
			this.pageid.Value = pageid.ToString();
			this.userid.Value = userid.ToString();
			this.sortid.Value = sortid.ToString();
			this.searchkey.Value = searchkey;
			this.sorder.Value = sorder;
			
			Topic xTopic = new Topic();
			if (sortid > 0)
			{
				Sort xSort=new Sort();
				Hashtable xSortInfo = xSort.Detail(sortid);
				// The Name from Sort.Detail is inserted as stored. The label stays empty when no
				// record is found.
				if(xSortInfo != null) 	ltSort.Text = "分类“" + xSortInfo["Name"] + "”";
			}
			if (userid > 0)
			{
				User xUser=new User();
				Hashtable xUserInfo = xUser.Detail(userid);
				// The nickname is HTML-encoded before it goes into the literal.
				if(xUserInfo != null) 	ltUser.Text = "会员“" + HttpUtility.HtmlEncode(Base.toString(xUserInfo["Nick"])) + "”";
			}
			// Total is filled through ref by GetPublics and feeds both the count line and the page
			// count.
			rTopic.DataSource = xTopic.GetPublics(sortid, userid, searchkey, sorder, pageid, pagesize, ref Total);
			rTopic.DataBind();
			
			// For example, 25 topics at 12 per page gives Ceiling(2.08) = 3 pages, and 0 topics
			// gives 0 pages.
			int PageCount = (int)Math.Ceiling((double)Total / (double)pagesize);
			
			// Sort and search key are encoded with the request's content encoding, so non-ASCII
			// keys round-trip in the same charset the request used.
			string PageUrl = "default.aspx?sortid=" + sortid + "&userid=" + userid + "&sorder=" + HttpUtility.UrlEncode(sorder, Request.ContentEncoding) + "&searchkey=" + HttpUtility.UrlEncode(searchkey, Request.ContentEncoding) + "&pageid=";
			
			lStat.Text = "共有 <label>" + Total + "</label> 个主题，每页 <label>" + pagesize + "</label> 个";
			
			lPage.Text = Common.Output_Pages(PageUrl, pageid, PageCount);

			
			Common.Output_Meta(luiTitle, "正在发布中的主题管理", "正在发布中的主题管理", "manage.js", "");
			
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
			this.Load += new System.EventHandler(Page_Load);
		}
		#endregion
	}
}

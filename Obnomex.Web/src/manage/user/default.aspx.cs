/*
 * Lists registered members for managers holding the user permission, 12 per page. The list can be
 * filtered by optional GradeID and search key, and is sorted by sorder, which defaults to "U.Last
 * Desc". Page_Load checks the permission, then echoes the parameters into the form fields and
 * labels the heading with the grade name. It fills the togradeid select with every grade, binds
 * rUser from User.GetAll, and finishes with the count line, pager and title.
 */
namespace Obnomex.Manage.User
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
	///	注册会员管理页面类
	///	</summary>
	public class _Default : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Repeater rUser;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden gradeid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.WebControls.Literal luGrade;
		protected System.Web.UI.HtmlControls.HtmlSelect togradeid;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;


		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断是否有权限，如果没权限则转向。
			int canuser = Base.toInt(Base.getSession("canUser"));
			// A canUser session value that converts to zero or less redirects to the manage home
			// with a message, and the method returns.
			if(canuser <= 0)
			{
				Base.setAction(1,"对不起！您不具备会员管理权限");
				Response.Redirect("../default/default.aspx");
				return;
			}

			// Two counters are used so that the grade query and the member query each get their
			// own ref target. Only Record feeds the count line and the pager.
			int Total = 0,Record = 0;
			int gradeid = Base.toInt(Request.Params["GradeID"]);
			// Any PageID that converts to zero or less becomes page 1.
			int pageid = ((Base.toInt(Request.Params["PageID"]) <= 0)? 1 : Base.toInt(Request.Params["PageID"]));
			int pagesize = 12;
			string searchkey = Base.toString(Request.Params["searchkey"], "").Trim();
			string sorder = Base.toString(Request.Params["sorder"], "U.Last Desc");
			

			returnurl.Value = Base.filterurl("returnurl").Replace("&", "|");
			this.pageid.Value = pageid.ToString();
			this.gradeid.Value = gradeid.ToString();
			this.searchkey.Value = searchkey;
			this.sorder.Value = sorder;
			
			User xUser = new User();
			Grade xGrade = new Grade();
			if(gradeid > 0)
			{
				Hashtable xInfo = xGrade.Detail(gradeid);
				// The grade Name is inserted as stored. The label stays empty when Detail returns
				// null.
				if(xInfo != null) luGrade.Text = "分组“" + xInfo["Name"] + "”的会员：";
			}

			// The select shows each grade's Name and posts its ID.
			togradeid.DataSource = xGrade.GetAll(1,ref Total);
			togradeid.DataTextField = "Name";
			togradeid.DataValueField = "ID";
			togradeid.DataBind();
			// The placeholder is inserted after DataBind, because binding rebuilds the item list.
			// Inserted here, the placeholder with its empty value stays first.
			togradeid.Items.Insert(0, new ListItem("--选择分组--",""));
			
			rUser.DataSource = xUser.GetAll(searchkey, gradeid, sorder, pageid, pagesize, ref Record);
			rUser.DataBind();
			
			// For example, 12 members give exactly 1 page, 13 give 2, and 0 give 0.
			int PageCount = (int)Math.Ceiling((double)Record / (double)pagesize);
			
			// Each pager link keeps gradeid, sort and search key, encoded with the request's
			// content encoding.
			string PageUrl = "default.aspx?gradeid=" + gradeid + "&sorder=" + HttpUtility.UrlEncode(sorder, Request.ContentEncoding) + "&searchkey=" + HttpUtility.UrlEncode(searchkey, Request.ContentEncoding) + "&pageid=";

			lStat.Text = "共有 <label>" + Record + "</label> 个注册会员，每页 <label>" + pagesize + "</label> 条";
			
			lPage.Text = Common.Output_Pages(PageUrl, pageid, PageCount);

			Common.Output_Meta(luiTitle, "注册会员管理", "注册会员管理", "manage.js", "");
			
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

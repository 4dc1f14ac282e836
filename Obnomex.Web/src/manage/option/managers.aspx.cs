/*
 * Lists back-office managers alongside two grade drop-downs. Page_Load checks the canConfig right
 * and reads page and sort order from the request. It binds all grades to gradeid and the result of
 * GetAll(2, …) to manage_grade. It then binds one page of managers, sorted by the requested order,
 * to rManager and builds the pager from their total.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Option
{
	/// <summary>
	///组件：后台管理员管理
	///描述：后台管理员管理界面
	/// </summary>
	public class managers : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlSelect sorder;
		protected System.Web.UI.HtmlControls.HtmlInputText searchkey;
		protected System.Web.UI.WebControls.Repeater rManager;
		protected System.Web.UI.HtmlControls.HtmlSelect gradeid;
		protected System.Web.UI.HtmlControls.HtmlInputText email;
		protected System.Web.UI.HtmlControls.HtmlSelect manage_grade;
		protected System.Web.UI.HtmlControls.HtmlInputButton badd;
		protected System.Web.UI.WebControls.Literal luiTitle;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查权限
			int _iCan = Base.toInt(Base.getSession("canConfig"));
			if( _iCan <= 0 ) {
				Base.setAction(1, "对不起！您不具备系统配置权限");
				Response.Redirect("../default/default.aspx");
			}
			
			// 初始化
			int _iTotal = 0;
			// The manager count is kept apart from _iTotal, which both GetAll calls overwrite, so
			// the pager uses the manager total only.
			int _iTotalA = 0;
			int _iPageID = Base.toInt(Request.Params["PageID"])<= 0 ? 1 : Base.toInt( Request.Params["PageID"]  ) ;
			int _iPageSize = 12;
			// The second argument is the default sort order "U.Last Desc"; the value is passed on
			// to GetList and echoed into the sorder select.
			string _sSorder = Base.toString(Request.Params["sorder"], "U.Last Desc");
			returnurl.Value = Base.filterurl(new string[]{"returnurl"}).Replace("&", "|");
			pageid.Value = _iPageID.ToString();
			sorder.Value = _sSorder;
			
			// 时实查询对象
			Obnomex.Components.Data.Grade dGrade = new Obnomex.Components.Data.Grade();
			Obnomex.Components.Data.Manager dManager=new Obnomex.Components.Data.Manager();
			
			// 输出管理员等级表
			GradeResults[] gradelist = dGrade.GetAll(0, ref _iTotal);
			gradeid.DataSource = gradelist;
			gradeid.DataTextField = "Name";
			gradeid.DataValueField = "ID";
			gradeid.DataBind();
			// The prompt entry is inserted after DataBind because binding an HtmlSelect replaces
			// its items; its empty value means no grade is chosen.
			gradeid.Items.Insert(0, new ListItem("--选择分组--", ""));
			manage_grade.DataSource = dGrade.GetAll(2, ref _iTotal);
			manage_grade.DataTextField = "Name";
			manage_grade.DataValueField = "ID";
			manage_grade.DataBind();
			manage_grade.Items.Insert(0, new ListItem("--选择分组--", ""));
			
			// 输出管理员表
			rManager.DataSource = dManager.GetList(_sSorder, _iPageID, _iPageSize, ref _iTotalA);
			rManager.DataBind();
			
			// 输出页码等信息
			int _iPageCount = (int)Math.Ceiling((double)_iTotalA / (double)_iPageSize);
			// The sort order is URL-encoded because it contains a space: "U.Last Desc" becomes
			// "U.Last+Desc".
			string _sUrl = "managers.aspx?sorder=" + HttpUtility.UrlEncode(_sSorder) + "&pageid=";
			
			lStat.Text = "共有 <label>" + _iTotalA + "</label> 个管理员，每页 <label>" + _iPageSize + "</label> 个";
			lPage.Text = Obnomex.Components.Plus.Common.Output_Pages(_sUrl, _iPageID, _iPageCount);
			
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "系统管理员", "系统管理员", "manage.js", "");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "managers";
			this.Load += new System.EventHandler(this.Page_Load);
	}
		#endregion
	}
}
#endregion

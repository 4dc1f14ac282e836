/*
 * Shows the back-office operation log for one manager over a date range, twelve entries per page.
 * Page_Load checks the canConfig right, reads manager id, page and dates from the request, and
 * writes them back into the filter fields. It looks up the manager's nickname and binds one page
 * of Log.GetList to rLogs; the total count returned through ref drives the pager.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Plus;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Option
{
	using User = Obnomex.Components.Data.User;
	/// <summary>
	///组件：后台管理员操作日志
	///描述：后台管理员操作日志的查看
	/// </summary>
	public class Logs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal llNick;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;
		protected System.Web.UI.HtmlControls.HtmlInputHidden pageid;
		protected System.Web.UI.HtmlControls.HtmlInputText fdate;
		protected System.Web.UI.WebControls.Repeater rLogs;
		protected System.Web.UI.HtmlControls.HtmlInputText tdate;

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
			int _iUserID = Base.toInt(Request.Params["managerid"]);
			// A page id of 0 or less becomes 1. Request.Params keys ignore case, so the pager's
			// pageid= parameter is read here as PageID.
			int _iPageID = Base.toInt(Request.Params["PageID"])<= 0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int _iPageSize = 12;
			// The second arguments give the default range: seven days ago up to now.
			DateTime _dFrom = Base.toDateTime(Request.Params["fdate"], DateTime.Now.AddDays(-7));
			DateTime _dTo = Base.toDateTime(Request.Params["tdate"], DateTime.Now);
			
			fdate.Value = _dFrom.ToShortDateString();
			tdate.Value = _dTo.ToShortDateString();
			returnurl.Value = Base.filterurl(new string[]{"returnurl"}).Replace("&", "|");
			pageid.Value = _iPageID.ToString();
			
			// 获取会员信息
			User dUser = new User();
			Hashtable hUser = dUser.Detail(_iUserID);
			Log dLog = new Log();
			
			// 输出结果
			if (hUser == null) llNick.Text = "";
			else llNick.Text = HttpUtility.HtmlEncode(Base.toString(hUser["Nick"]));
			rLogs.DataSource  = dLog.GetList(_iUserID, _dFrom, _dTo, _iPageID, _iPageSize, ref _iTotal);
			rLogs.DataBind();
			// Rounds up: 25 entries at 12 per page give 25/12 = 2.08, so 3 pages; no entries give
			// 0.
			int _iPageCount = (int)Math.Ceiling((double)_iTotal / (double)_iPageSize);
			// The pager address keeps the manager and date filter and ends in pageid= so a page
			// number can follow.
			string _sUrl = "logs.aspx?managerid=" + _iUserID + "&fdate=" + _dFrom.ToShortDateString() + "&tdate=" + _dTo.ToShortDateString() + "&pageid=";
			
			lStat.Text = "共有 <label>" + _iTotal + "</label> 个管理员，每页 <label>" + _iPageSize + "</label> 个";
			lPage.Text = Obnomex.Components.Plus.Common.Output_Pages(_sUrl, _iPageID, _iPageCount);
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "管理日志查看", "管理日志查看", "manage.js,calendar.js", "");
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}

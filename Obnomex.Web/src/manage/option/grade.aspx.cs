/*
 * Lists all member grades for users with the canConfig right. Page_Load keeps the current address
 * in the returnurl hidden field with '&' written as '|'. It binds every grade from Grade.GetAll(0,
 * …) to the rGrade repeater and reports their count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Obnomex.Manage.Option
{
	/// <summary>
	///组件：后台分组管理
	///描述：后台分组管理界面
	/// </summary>
	public class Grade : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lStat;
		protected System.Web.UI.WebControls.Literal lPage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.WebControls.Repeater rGrade;
		protected System.Web.UI.HtmlControls.HtmlInputHidden returnurl;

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
			// '|' stands in for '&' so the address fits in one field value.
			returnurl.Value = Base.filterurl(new string[]{"returnurl"}).Replace("&", "|");
			Obnomex.Components.Data.Grade dGrade = new Obnomex.Components.Data.Grade();
			
			// 输出结果
			rGrade.DataSource = dGrade.GetAll(0, ref _iTotal);
			rGrade.DataBind();
			// _iTotal is filled through the ref argument of GetAll above, so this line must come
			// after that call.
			lStat.Text = "共有 " + _iTotal + " 个会员分组";

			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "会员分组管理", "会员分组管理", "manage.js", "");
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

/*
 * Shows the system configuration home page with the current version and news from an external
 * version-check service. Page_Load requires a positive canConfig session value. It sends site
 * counters from Site.Stat() and the version string as query parameters, and writes the reply to
 * laNews.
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
	///组件：管理首页
	///描述：系统管理首页
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal laVer;
		protected System.Web.UI.WebControls.Literal laNews;
		protected System.Web.UI.WebControls.Literal luiTitle;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查权限
			int _iCan = Base.toInt(Base.getSession("canConfig"));
			// A canConfig value of 0 or less sends the user back to the back-office home with a
			// notice stored by setAction.
			if( _iCan <= 0 ) {
				Base.setAction(1, "对不起！您不具备系统配置权限");
				Response.Redirect("../default/default.aspx");
			}
			
			// 获取统计并查询最新版本信息
			Site dSite = new Site();
			System.Collections.Hashtable _sStat = dSite.Stat();
			string _info = "http://www.vendor-updates.example/system/validate.asp?topics=" + Base.toString(_sStat["Topics"]);
			_info+="&replys="+Base.toString(_sStat["Replys"])+"&specials="+Base.toString(_sStat["specials"]);
			_info+="&members="+Base.toString(_sStat["Members"])+"&files="+Base.toString(_sStat["Files"]);
			_info+="&appver=Ver 1.2.0";
			string _news=Obnomex.Components.Net.Client.Request(_info);
			
			// 输出
			laVer.Text = "Ver 1.2.0";
			// The shown version and the appver parameter both use the literal "Ver 1.2.0" and must
			// change together.
			laNews.Text = _news;
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "系统配置首页", "系统配置首页", "manage.js", "");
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
			this.Load += new System.EventHandler(this.Page_Load);
	}
		#endregion
	}
}
#endregion

/*
 * Code-behind for the page that edits password security information. Page_Load only passes
 * luiTitle, the page title, the description and personal.js to Common.Output_Meta. The oldpass,
 * password and confirm inputs are declared but are not read or written here.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Info
{
	/// <summary>
	/// 个人信息-修改个人密码安全问题
	/// </summary>
	public class Safe : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputText oldpass;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputText confirm;
		protected System.Web.UI.WebControls.Literal luiTitle;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			Common.Output_Meta(luiTitle,"修改密码安全信息","修改密码安全信息","personal.js","");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load; without that call the title setup would
		/// never run.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

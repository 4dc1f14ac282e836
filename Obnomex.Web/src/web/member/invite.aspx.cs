namespace Obnomex.Web.Member
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;

	/// <summary>
	/// Invite 的摘要说明。
	/// </summary>
	public class Invite : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both text arguments carry the same heading, and only member.js is passed as a
			// script.
			Common.Output_Meta(luiTitle,"申请邀请函","申请邀请函","member.js","");
			// The footer is written after the page head.
			Common.Output_Footer(luiFooter);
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

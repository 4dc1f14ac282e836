/*
 * Back-office header user control with no logic of its own; its Page_Load is attached in
 * InitializeComponent but does nothing, so any output comes from its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Obnomex.Manage.Control
{
	/// <summary>
	///组件：头界面
	/// </summary>
	public class suiHeader : System.Web.UI.UserControl
	{
		#region ASP.NET DEFAULT CODE (WEB FORM DESIGNER GENERATE)

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		
		protected override void OnInit(EventArgs e)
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

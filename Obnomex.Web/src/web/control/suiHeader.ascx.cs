/*
 * Code-behind for a header user control that exposes links, two status literals and two panels to
 * its markup but adds no logic of its own. Page_Load is attached to Load in InitializeComponent
 * and is empty, so the control renders as its markup declares it.
 */
namespace Obnomex.Web.Control
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		suiHeader 的摘要说明。
	/// </summary>
	public class suiHeader : System.Web.UI.UserControl
	{
		/// <summary>
		/// ASP.NET assigns each protected field from the markup control whose ID matches its name;
		/// without such a control the field stays null.
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink hDefault;
		protected System.Web.UI.WebControls.HyperLink hTopics;
		protected System.Web.UI.WebControls.HyperLink hUsers;
		protected System.Web.UI.WebControls.HyperLink hPost;
		protected System.Web.UI.WebControls.HyperLink hManage;
		protected System.Web.UI.WebControls.HyperLink sCalendar;
		protected System.Web.UI.WebControls.HyperLink sSorts;
		protected System.Web.UI.WebControls.HyperLink sGrades;
		protected System.Web.UI.WebControls.HyperLink sTags;
		protected System.Web.UI.WebControls.Literal lStatus;
		protected System.Web.UI.WebControls.Literal pNick;
		protected System.Web.UI.WebControls.HyperLink myTopics;
		protected System.Web.UI.WebControls.HyperLink myMessages;
		protected System.Web.UI.WebControls.HyperLink myBase;
		protected System.Web.UI.WebControls.HyperLink myQuit;
		/// <summary>
		/// Neither panel's Visible is set in this class, so both keep the markup's setting.
		/// </summary>
		protected System.Web.UI.WebControls.Panel lPerson;
		protected System.Web.UI.WebControls.HyperLink mLogin;
		protected System.Web.UI.WebControls.HyperLink mJoin;
		protected System.Web.UI.WebControls.Panel lMember;	

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs during Init, which comes before the Load event it subscribes
		/// Page_Load to.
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

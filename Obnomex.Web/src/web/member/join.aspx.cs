/*
 * Prepares the registration form and gates it on invitations when Config.merOnlyInvite is set.
 * Invite is asked whether the email/code pair exists and whether it validates. If invitations are
 * required and a check fails, the page redirects to join_save.aspx with Invite_Not_Exists or
 * Invite_Not_Validate. Otherwise it fills in the email, the hidden code and a nickname from
 * Base.emailToNick.
 */
namespace Obnomex.Web.Member
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;

	/// <summary>
	/// Join 的摘要说明。
	/// </summary>
	public class Join : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Code;
		protected System.Web.UI.HtmlControls.HtmlInputText email;
		protected System.Web.UI.HtmlControls.HtmlInputText nick;
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.HtmlControls.HtmlInputText birthday;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Response.Buffer = true;
			Response.ExpiresAbsolute = DateTime.Now - new TimeSpan(1,0,0); 
			Response.Expires = 0; Response.CacheControl = "no-cache"; // 防止页面被缓存

			string myemail = Request.Params["email"];
			string code = Request.Params["code"];

			Obnomex.Components.Data.Invite aInvt = new Obnomex.Components.Data.Invite();

			// Both checks always run, but when invitations are optional their results do not
			// matter: !Config.merOnlyInvite makes each condition below true.
			bool existInvt = aInvt.Exists(myemail,code);
			bool validateInvt = aInvt.Validate(myemail,code);

			if (existInvt || !Config.merOnlyInvite)
			{
				if (validateInvt || !Config.merOnlyInvite)
				{
					// The email box becomes read-only when invitations are required or any code
					// was given, so the address that went through the invitation check stays as
					// passed in.
					if (Config.merOnlyInvite) email.Attributes.Add("Readonly","true");
					if (!Base.isNull(Request.Params["code"])) email.Attributes.Add("Readonly","true");

					email.Value = Request.Params["email"];
					Code.Value = Request.Params["code"];
					nick.Value = Base.emailToNick(Request.Params["email"]);
				}
				else
					Response.Redirect("join_save.aspx?Result=Invite_Not_Validate");
			}
			else
				Response.Redirect("join_save.aspx?Result=Invite_Not_Exists");

			// Response.Redirect ends the response, so the metadata and footer are written only
			// when the form is shown.
			Common.Output_Meta(luiTitle,"免费注册","免费注册,注册新用户","member.js,calendar.js","");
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

/*
 * Creates a member account from the posted registration fields and reports the outcome. When
 * Config.merOnlyInvite is set, every failed check shows only pValidate, with no reason text. These
 * checks are a missing email, an unknown email/code invitation, an empty or mismatched password,
 * or a false result from User.Join. Otherwise each check sets its own lReason text under pWarning.
 * After a successful User.Join, the mailjoin.inc template is mailed if Config.popJoin is on, and
 * pSuccess shows the HTML-encoded email and nickname.
 */
namespace Obnomex.Web.Member
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Obnomex.Components.Data;
	using Obnomex.Components.Net;
	using Obnomex.Components.Plus;

	/// <summary>
	/// Join_Save 的摘要说明。
	/// </summary>
	public class Join_Save : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal lEmail;
		protected System.Web.UI.WebControls.Literal lNick;
		protected System.Web.UI.WebControls.Panel pSuccess;
		protected System.Web.UI.WebControls.Literal lReason;
		protected System.Web.UI.WebControls.Panel pWarning;
		protected System.Web.UI.WebControls.Panel pValidate;
		protected System.Web.UI.WebControls.Literal luiFooter;

		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Response.Buffer = true;
			Response.ExpiresAbsolute = DateTime.Now - new TimeSpan(1,0,0); 
			Response.Expires = 0; Response.CacheControl = "no-cache"; // 防止页面被缓存

			User usrs = new User();
			Obnomex.Components.Data.Invite invt = new Obnomex.Components.Data.Invite();

			// The invitation is tested before the password, so User.Join is reached only for an
			// email/code pair Invite.Exists accepts; this branch has no nickname or
			// existing-account test of its own.
			if (Config.merOnlyInvite)
			{
				if (Base.isNull(Request.Params["email"]))
				{
					pValidate.Visible = true;
				}
				else
					if (!invt.Exists(Request.Params["email"],Request.Params["code"]))
				{
					pValidate.Visible = true;
				}
				else
					if (Base.isNull(Request.Params["password"]))
				{
					pValidate.Visible = true;
				}
				else
					if (Request.Params["password"] != Request.Params["confirm"])
				{
					pValidate.Visible = true;
				}
				else
					if (usrs.Join(Request.Params["email"],Request.Params["password"],Base.toInt(Request.Params["sex"]),Request.Params["nick"],Base.toDateTime(Request.Params["birthday"]),Request.Params["code"]))
				{
					if (Config.popJoin) Mail.SendMail(Request.Params["email"],"恭喜您！注册成为"+Config.appName + "正式会员",Base.fileRead("/resource/templates/mailjoin.inc"));
					pSuccess.Visible = true;
					lEmail.Text = HttpUtility.HtmlEncode(Request.Params["email"]);
					lNick.Text = HttpUtility.HtmlEncode(Request.Params["nick"]);
							
				}
				else
				{
					pValidate.Visible = true;
				}
			}
			else
				if (Base.isNull(Request.Params["email"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>会员账号不能为空</li>";
			}
			else
				if (Base.isNull(Request.Params["code"]) && usrs.Exists(Request.Params["email"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>会员账号已经被人使用</li>";
			}
			else
				if (!Base.isNull(Request.Params["code"]) && !invt.Exists(Request.Params["email"],Request.Params["code"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>您使用的邀请函无效，您可以点击右上角的“免费注册”链接直接注册</li>";
			}
			else
				if (Base.isNull(Request.Params["nick"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>会员昵称不能为空</li>";
			}
			else
				if (Base.isNull(Request.Params["password"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>登录密码不能为空</li>";
			}
			else
				if (Request.Params["password"] != Request.Params["confirm"])
			{
				pWarning.Visible = true;
				lReason.Text = "<li>两次密码输入不相同</li>";
			}
			else
				if (usrs.Join(Request.Params["email"],Request.Params["password"],Base.toInt(Request.Params["sex"]),Request.Params["nick"],Base.toDateTime(Request.Params["birthday"]),Request.Params["code"]))
			{
				// The welcome mail's return value is ignored, so a failed send still shows the
				// success panel.
				if (Config.popJoin) Mail.SendMail(Request.Params["email"],"恭喜您！注册成为"+Config.appName + "正式会员",Base.fileRead("/resource/templates/mailjoin.inc"));
				pSuccess.Visible = true;
				lEmail.Text = HttpUtility.HtmlEncode(Request.Params["email"]);
				lNick.Text = HttpUtility.HtmlEncode(Request.Params["nick"]);
			}
			else
			{
				pWarning.Visible = true;
				lReason.Text = "<li>发生未知错误</li>";
			}

			Common.Output_Meta(luiTitle,"免费注册","免费注册,注册新用户","member.js","");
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

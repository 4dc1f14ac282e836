/*
 * Handles a password-reminder request for the account in the email parameter. It checks the
 * address in turn: not empty, accepted by User.Exists, then returned by User.Detail. It then
 * decrypts the stored password with Encrypt.DecryptString, puts it in place of {Password} in the
 * mailforget.inc template and sends it with Mail.SendMail. Each path makes exactly one of pSuccess
 * or pWarning visible, and lReason holds the failure text. Metadata and footer are written on
 * every path.
 */
namespace Obnomex.Web.Member
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;

	using Obnomex.Components.Data;
	using Obnomex.Components.Net;
	using Obnomex.Components.Plus;

	/// <summary>
	/// Forget_Send 的摘要说明。
	/// </summary>
	public class Forget_Send : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lEmail;
		protected System.Web.UI.WebControls.Literal lNick;
		protected System.Web.UI.WebControls.Panel pSuccess;
		protected System.Web.UI.WebControls.Literal lReason;
		protected System.Web.UI.WebControls.Panel pWarning;
		protected System.Web.UI.WebControls.Literal luiFooter;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setting the expiry an hour in the past and also to zero makes the response stale on
			// arrival, so revisiting the URL runs the lookup and the mail send again instead of
			// showing a stored copy.
			Response.Buffer = true;
			Response.ExpiresAbsolute = DateTime.Now - new TimeSpan(1,0,0); 
			Response.Expires = 0; Response.CacheControl = "no-cache"; // 防止页面被缓存

			User usrs = new User();

			if (Base.isNull(Request.Params["email"]))
			{
				pWarning.Visible = true;
				lReason.Text = "<li>会员账号不能为空</li>";
			}
			else
				if (usrs.Exists(Request.Params["email"]))
				{
					Hashtable item = usrs.Detail(Request.Params["email"]);
				
					if (item == null)
					{
						pWarning.Visible = true;
						lReason.Text = "<li>您输入的会员帐号不存在或已被删除</li>";					
					}
					else
					{						
						Encrypt cpt = new Encrypt();
						string password = cpt.DecryptString(Base.toString(item["Password"]));
						string mailer = Mail.SendMail(Request.Params["email"],"这是系统为您找回的您在“"+Config.appName+"”的登录密码，请妥善保管",Base.fileRead("/resource/templates/mailforget.inc").Replace("{Password}",password));

						// A null result from SendMail counts as success; any other string is put
						// into lReason as given, with no encoding, like the fixed <li> messages.
						if (mailer == null)
						{
							pSuccess.Visible = true;
							lEmail.Text = Request.Params["email"];
							lNick.Text = HttpUtility.HtmlEncode(Request.Params["nick"]);
						}
						else
						{
							pWarning.Visible = true;
							lReason.Text = mailer;
						}
					}
				}
				else
				{
					pWarning.Visible = true;				
					lReason.Text = "<li>您输入的会员帐号不存在或已被删除</li>";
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

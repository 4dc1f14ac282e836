/*
 * Processes a signed-in member's profile commands: basic profile update, password change, avatar
 * reset and sending invitations. Page_Load turns off caching, redirects members without a sign-in
 * ticket to the sign-in page, then dispatches on Command. Handlers read the member's ID, Email or
 * Header from session and call the User or Invite data classes. They record the outcome through
 * Base.setAction and redirect back to the matching personal page.
 */
using System;
using System.Collections;
using Obnomex.Components.Data;

namespace Obnomex.Web.Service
{
	using User = Obnomex.Components.Data.User;
	public class Personal_Action : System.Web.UI.Page
	{
		#region Event

		private void Page_Load(object sender, EventArgs e)
		{
			Response.Buffer = true;
			Response.ExpiresAbsolute = System.DateTime.Now - new System.TimeSpan(1, 0, 0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";

			if (Base.isNull(Base.getTicket(true)))
			{
				// The '&' to '|' swap keeps the return URL's own parameters inside the single
				// returnurl value of the sign-in link.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&", "|"));
				return;
			}

			switch (Request.Params["Command"])
			{
				case "Base_Update":
					Base_Update();
					break;
				case "Safe_Update":
					Safe_Update();
					break;
				case "Header_Remove":
					Header_Remove();
					break;
				case "Invite_Send":
					Invite_Send();
					break;
				default:
					Default();
					break;
			}
		}

		#endregion

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new EventHandler(this.Page_Load);
		}

		#endregion
		#region Base_Update 方法 // 修改基本资料

		private void Base_Update()
		{
			string returnurl = "";

			if (Base.isNull(Request.Params["nick"]))
			{
				Base.setAction(1, "对不起！修改基本资料失败，会员昵称不能为空。");
				returnurl = "../personal/info/base.aspx";
			}
			else
			{
				User user = new User();
				// The uploaded avatar from Request.Files["header"] is passed along with the text
				// fields. Sex and birthday go through Base.toInt and Base.toDateTime before the
				// call. A true result means the update succeeded.
				bool isTrue = user.Update(Base.toInt(Base.getSession("ID")),
					Base.toInt(Request.Params["sex"]),
					Request.Params["nick"],
					Base.toDateTime(Request.Params["Birthday"]),
					Request.Params["mood"],
					Request.Params["remark"],
					Request.Files["header"]);

				if (isTrue)
				{
					Base.setAction(0, "恭喜您！修改基本资料成功。");
					returnurl = "../personal/default.aspx";
				}
				else
				{
					Base.setAction(1, "对不起！修改基本资料失败。");
					returnurl = "../personal/info/base.aspx";
				}
			}

			Response.Redirect(returnurl);
		}

		#endregion
		#region Safe_Update 方法 // 修改密码安全信息

		private void Safe_Update()
		{
			string returnurl = "";

			// Checks run in a fixed order: new password present, confirmation matches, member
			// record found, then old password correct. The first check that fails decides both the
			// message and the return page.
			if (Base.isNull(Request.Params["password"]))
			{
				Base.setAction(1, "对不起！修改密码安全信息失败，新密码不能为空。");
				returnurl = "../personal/info/safe.aspx";
			}
			else if (Request.Params["password"] == Request.Params["confirm"])
			{
				User user = new User();
				// The member record is looked up by the session Email. A null result means the
				// session no longer names a member, so the member is sent to sign in instead of
				// the safe-info form.
				Hashtable info = user.Detail(Base.toString(Base.getSession("Email")));

				if (info == null)
				{
					Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
					returnurl = "../member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&", "|");
				}
				else
				{
					// The posted old password is run through Base.formatSql and then
					// EncryptString, and compared with the stored Password value. Only an exact
					// match allows the change.
					if (Base.toString(info["Password"]) == new Encrypt().EncryptString(Base.formatSql(Request.Params["oldpass"])))
					{
						// The new password is handed to user.Security as it was posted, keyed by
						// the session ID.
						bool isTrue = user.Security(Base.toInt(Base.getSession("ID")), Request.Params["password"]);

						if (isTrue)
						{
							Base.setAction(0, "恭喜您！修改密码安全信息成功。");
							returnurl = "../personal/default.aspx";
						}
						else
						{
							Base.setAction(1, "对不起！修改密码安全信息失败。");
							returnurl = "../personal/info/safe.aspx";
						}
					}
					else
					{
						Base.setAction(1, "对不起！修改密码安全信息失败，您提供的旧密码不正确。");
						returnurl = "../personal/info/safe.aspx";
					}
				}
			}
			else
			{
				Base.setAction(1, "对不起！修改密码安全信息失败，您两次输入的密码不相同。");
				returnurl = "../personal/info/safe.aspx";
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Header_Remove 方法 // 头像图片复位

		private void Header_Remove()
		{
			string returnurl = "";

			// An empty Header session value means there is no avatar to reset. Otherwise that
			// value is passed to user.Replacement together with the member ID. Every outcome
			// returns to the personal home page.
			if (Base.isNull(Base.getSession("Header")))
			{
				Base.setAction(1, "对不起！重置头像图片失败，您当前并没有头像图片。");
				returnurl = "../personal/default.aspx";
			}
			else
			{
				User user = new User();
				bool isTrue = user.Replacement(Base.toInt(Base.getSession("ID")), Base.toString(Base.getSession("Header")));

				if (isTrue)
				{
					Base.setAction(0, "恭喜您！重置头像图片成功。");
					returnurl = "../personal/default.aspx";
				}
				else
				{
					Base.setAction(1, "对不起！重置头像图片失败。");
					returnurl = "../personal/default.aspx";
				}
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Invite_Send 方法 // 发送邀请函

		private void Invite_Send()
		{
			string returnurl = "";

			if (Base.isNull(Request.Params["title"]))
			{
				Base.setAction(1, "对不起！发送邀请函失败，标题不能为空。");
				returnurl = "../personal/invite/send.aspx";
			}
			else if (Base.isNull(Request.Params["email"]))
			{
				Base.setAction(1, "对不起！发送邀请函失败，请先填写好友的电子信箱。");
				returnurl = "../personal/invite/send.aspx";
			}
			else
			{
				Invite invite = new Invite();
				// Only title and email are required; content may be empty. count is the number
				// Invite.Post reports, and any positive value is treated as success and shown in
				// the message.
				int count = invite.Post(Base.toInt(Base.getSession("ID")), Request.Params["email"], Request.Params["title"], Request.Params["content"]);

				if (count > 0)
				{
					Base.setAction(0, "恭喜您！发送" + count + "个邀请喊成功。");
					returnurl = "../personal/invite/default.aspx";
				}
				else
				{
					Base.setAction(1, "对不起！发送邀请函失败。");
					// On failure the email is sent back in the query string so the send form can
					// show it again.
					returnurl = "../personal/invite/send.aspx?email=" + Request.Params["email"];
				}
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Default 方法 // 未指定命令

		private void Default()
		{
		}
		#endregion
	}
}

/*
 * Handles signed-in members' site-message commands. Page_Load turns off caching and sends anyone
 * without a sign-in ticket to the sign-in page. It then dispatches on the Command parameter to
 * Delete or Post, or to Default for any other value. Each handler checks request parameters and
 * calls the Message data class with the member ID taken from session. It records the outcome
 * through Base.setAction (0 on success, 1 on failure, as used here) and ends with a redirect to a
 * personal message page.
 */
using System;
using Obnomex.Components.Data;

namespace Obnomex.Web.Service
{
	public class Message_Action : System.Web.UI.Page
	{
		#region Event

		private void Page_Load(object sender, EventArgs e)
		{
			Response.Buffer = true;
			// An expiry one hour in the past, together with Expires 0 and no-cache, keeps browsers
			// and proxies from reusing this response, so every command reaches the server.
			Response.ExpiresAbsolute = System.DateTime.Now - new System.TimeSpan(1, 0, 0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";

			if (Base.isNull(Base.getTicket(true)))
			{
				// Ampersands in the return URL become '|' so that its own query separators don't
				// split the outer query string of the sign-in link.
				Response.Redirect(Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl("returnurl").Replace("&", "|"));
				return;
			}

			switch (Request.Params["Command"])
			{
				case "Delete":
					Delete();
					break;
				case "Post":
					Post();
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
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new EventHandler(this.Page_Load);
		}

		#endregion
		#region Delete 方法 // 删除站内消息

		private void Delete()
		{
			string returnurl = "";

			if (Base.isNull(Request.Params["Message"]))
				Base.setAction(1, "对不起！删除站内消息失败，您没有选择任何消息。");
			else
			{
				Message message = new Message();
				int count = message.Delete(Request.Params["Message"], Base.toInt(Base.getSession("ID")));

				if (count > 0)
				{
					// After a successful delete, the Messages session value is rebuilt from
					// message.News for the same member ID, so the session copy matches the store.
					Base.setSession("Messages", message.News(Base.toInt(Base.getSession("ID"))));
					Base.setAction(0, "恭喜您！删除站内消息成功，有 " + count + " 条被删除。");
				}
				else Base.setAction(1, "对不起！删除站内消息失败。");
			}

			returnurl = Base.returnUrl("../personal/message/default.aspx");
			Response.Redirect(returnurl);
		}
		#endregion
		#region Post 方法 // 发送新的站内消息

		private void Post()
		{
			string returnurl = "";

			if (Base.isNull(Request.Params["title"]))
			{
				Base.setAction(1, "对不起！发送新的站内消息失败，标题不能为空。");
				// A failed check returns to the compose form with the title and recipients in the
				// query string so they can be filled in again; the content is not carried back.
				returnurl = "../personal/message/post.aspx?title=" + Request.Params["title"] + "&recvsid=" + Request.Params["recvsid"];
			}
			else if (Base.isNull(Request.Params["recvsid"]))
			{
				Base.setAction(1, "对不起！发送新的站内消息失败，您没有选择收件人。");
				returnurl = "../personal/message/post.aspx?title=" + Request.Params["title"] + "&recvsid=" + Request.Params["recvsid"];
			}
			else if (Base.isNull(Request.Params["content"]))
			{
				Base.setAction(1, "对不起！发送新的站内消息失败，消息内容不能为空。");
				returnurl = "../personal/message/post.aspx?title=" + Request.Params["title"] + "&recvsid=" + Request.Params["recvsid"];
			}
			else
			{
				Message message = new Message();
				int count = message.Post(Base.toInt(Base.getSession("ID")), Request.Params["title"], Request.Params["recvsid"], Request.Params["content"]);

				if (count > 0)
				{
					Base.setAction(0, "恭喜您！发送" + count + "条新的站内消息成功。");
					returnurl = "../personal/message/default.aspx";
				}
				else
				{
					Base.setAction(1, "对不起！发送新的站内消息失败。");
					returnurl = "../personal/message/post.aspx?title=" + Request.Params["title"] + "&recvsid=" + Request.Params["recvsid"];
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

/*
 * An admin service page for batch member actions. Page_Load turns off caching and sends visitors
 * with no ticket to sign-in. It rejects sessions whose canUser is not positive, then dispatches on
 * Command. Both actions pass the raw "User" parameter to the User data class, set a success or
 * failure message, and log on success. Each then redirects to a return URL that GetReturnUrl has
 * checked.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Data;
namespace Obnomex.Manage.Service
{
	using User = Obnomex.Components.Data.User;
	public class User_Action : Page
	{
		private void Page_Load(object sender, EventArgs e)
		{
			// 禁止缓存
			Response.Buffer=true;
			// The expiry is set an hour in the past so a cached copy counts as stale at once.
			Response.ExpiresAbsolute=System.DateTime.Now-new System.TimeSpan(1,0,0);
			Response.Expires=0;
			Response.CacheControl="no-cache";
			// 验证管理员权限
			if(Base.isNull(Base.getTicket(true)))
			{
				// Every & in the return URL becomes |, so the whole URL travels as one query
				// value; GetReturnUrl turns | back into &.
				Response.Redirect(Base.sysLocal+"/web/member/signin.aspx?returnurl="+Base.filterurl("returnurl").Replace("&","|"));
			}
			else if(Base.toInt(Base.getSession("canUser"))<=0)
			{
				Base.setAction(1,"对不起！您不具备会员管理权限");
				Response.Redirect("../default/default.aspx");
			}
			else
			{
				// 判断命令类型
				string Command=Request.Params["Command"];
				// A missing or unknown Command falls through to Default, which does nothing.
				switch(Command)
				{
					case "User_Grade":
						User_Grade();
						break;
					case "User_Deletes":
						User_Deletes();
						break;
					default:
						this.Default();
						break;
				}
			}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void User_Grade()
		{
			string rHref;
			int iGradeID=Base.toInt(Request.Params["togradeid"]);
			if(Base.isNull(Request.Params["User"]))
			{
				Base.setAction(1,"对不起！重设会员分组失败，您没有选择任何管理员。");
			}
			else
			{
				User UserDb = new User();
				// RefreshCount is the count SetGradeID reports; zero is treated as failure and
				// nothing is logged.
				int RefreshCount=UserDb.SetGradeID(Request.Params["User"],iGradeID);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！重设会员分组成功，有 "+RefreshCount+" 个会员分组被重设。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"重设会员分组["+Request.Params["User"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！重设会员分组失败。");
				}
			}
			// The redirect runs on every path, including the no-selection case, so the message set
			// above is shown on the next page.
			rHref=GetReturnUrl("../user/default.aspx");
			Response.Redirect(rHref);
		}

		private void User_Deletes()
		{
			string rHref;
			if(Base.isNull(Request.Params["User"]))
			{
				Base.setAction(1,"对不起！删除会员失败，您没有选择任何会员。");
			}
			else
			{
				User UserDb = new User();
				// Delete gets the same raw "User" value as SetGradeID, and its returned count
				// decides success the same way.
				int RefreshCount=UserDb.Delete(Request.Params["User"]);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！删除会员成功，有 "+RefreshCount+" 个注册会员被删除。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"删除会员["+Request.Params["User"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！删除会员失败。");
				}
			}
			rHref=GetReturnUrl("../user/default.aspx");
			Response.Redirect(rHref);
		}

		private string GetReturnUrl(string defaultUrl)
		{
			if(Base.isNull(Request.Params["returnurl"])) return defaultUrl;
			string url=Request.Params["returnurl"].Replace("|","&");
			// Leading "//", "/\" or "\" is rejected first, since browsers may read such a URL as
			// protocol-relative and send the user to another host.
			if(url.StartsWith("//")||url.StartsWith("/\\")||url.StartsWith("\\")) return defaultUrl;
			Uri uri;
			if(!Uri.TryCreate(url,UriKind.RelativeOrAbsolute,out uri)) return defaultUrl;
			if(!uri.IsAbsoluteUri) return url;
			// The host is compared ignoring case; an absolute URL with any other scheme, such as
			// ftp, falls to the default.
			if((uri.Scheme==Uri.UriSchemeHttp||uri.Scheme==Uri.UriSchemeHttps)&&string.Equals(uri.Host,Request.Url.Host,StringComparison.OrdinalIgnoreCase)) return url;
			return defaultUrl;
		}

		private void Default()
		{
		}
	}
}

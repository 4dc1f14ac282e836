/*
 * Handles account commands, picking a handler from the Command parameter in Page_Load. SignIn and
 * SignOut end in a redirect whose target passes through ReturnUrl. _Validate and Exists write a
 * one-character code straight to the response. Any other Command leaves the body empty.
 */
namespace Obnomex.Web.Service
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using Obnomex.Components.Data;
	
	public class User_Action : Page
	{

		private void Page_Load(object sender, EventArgs e)
		{
            Response.Buffer = true;
            // An expiry an hour in the past, zero expiry and no-cache together keep browsers and
            // proxies from reusing a sign-in redirect or a code answer.
            Response.ExpiresAbsolute = System.DateTime.Now - new TimeSpan(1, 0, 0);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            switch (Request.Params["Command"])
			{
				case "SignIn":
					SignIn();
					break;
				case "SignOut":
					SignOut();
					break;
				case "Validate":
					_Validate();
					break;
				case "Exists":
					this.Exists();
					break;
				default:
					Default();
					break;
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

		private void SignIn()
		{
			string	url;
			string	email		= Request.Params["Email"];
			string	password	= Request.Params["Password"];
			bool	remember	= !Base.isNull(Request.Params["remember"]);

			User user = new User();
			// Existence is checked before the password so the two failures get different messages;
			// both send the user back to the sign-in page.
			if ( user.Exists(email) )
			{
				Hashtable userInfo = user.SignIn(email, password);
				if ( userInfo == null )
				{
					Base.setAction(1, "登录失败，您输入的密码与帐号不匹配。");
					url = "../member/signin.aspx";
				}
				else
				{
					// On a match, this records the last sign-in for the user's ID, issues the
					// ticket with the remember flag and loads the user data into session, then
					// redirects.
					user.Last( Base.toInt(userInfo["ID"]) );
					Base.setTicket( email, remember );
					Base.setSession ( userInfo );
					url = ReturnUrl( "../personal/default.aspx" );
				}
			}
			else
			{
				Base.setAction(1, "登录失败，您输入的会员帐号不存在。");
				url = "../member/signin.aspx";
			}

			Response.Redirect( url );
		}

		private void SignOut()
		{
			Base.signOut();
			Response.Redirect( ReturnUrl( "../../default.aspx" ) );
		}

		private string ReturnUrl(string fallback)
		{
			// "|" stands for "&", so a return target with its own query string fits in one
			// parameter: "detail.aspx?topicid=5|pageid=2" becomes
			// "detail.aspx?topicid=5&pageid=2".
			string url = Base.toString( Request.Params["returnurl"], fallback ).Replace("|", "&");
			foreach (char c in url)
			{
				if (char.IsControl(c)) return fallback;
			}
			string trimmed = url.Trim();
			// Browsers read a leading "//", "/\" or "\" as a link to another host, so these give
			// the fallback.
			if (trimmed.StartsWith("//") || trimmed.StartsWith("/\\") || trimmed.StartsWith("\\")) return fallback;
			Uri uri;
			if (!Uri.TryCreate(trimmed, UriKind.RelativeOrAbsolute, out uri)) return fallback;
			// Absolute URLs pass only with an http or https scheme and the same host as the
			// current request; relative URLs pass unchanged.
			if (uri.IsAbsoluteUri
				&& !((uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
					&& string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)))
			{
				return fallback;
			}
			return url;
		}
        private void _Validate()
        {
            string result;
            string email = Request.Params["Email"];
            string code = Request.Params["Code"];
            // Codes are "0" accepted, "1" invite email and code do not validate, and "2" email
            // already registered. In invite-only mode a valid invite is required; otherwise an
            // empty code means a plain registration check.
            if (Config.merOnlyInvite)
            {
                Invite invite = new Invite();
                if (invite.Validate(email, code)) result = "0";
                else result = "1";
            }
            else if (Base.isNull(Request.Params["Code"]))
            {
                User user = new User();
                if (user.Exists(email)) result = "2";
                else result = "0";
            }
            else
            {
                Invite invite = new Invite();
                if (invite.Validate(email, code)) result = "0";
                else result = "1";
            }
            Response.Write(result);
        }
        private void Exists()
        {
            string r;
            string email = Request.Params["Email"];
            User user = new User();

            // Here "0" means the email exists, the reverse of the "0" from _Validate's existence
            // branch.
            if (user.Exists(email)) r = "0";
            else r = "1";

            Response.Write(r);
        }
		private void Default()
		{
		}
	}
}

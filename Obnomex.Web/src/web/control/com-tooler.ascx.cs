/*
 * Builds the quick toolbar that greets guests or members. It writes the status text, then prepares
 * three HTML templates. Entry 0 offers sign-in with registration, entry 1 offers sign-in with an
 * invitation request, and entry 2 is the member greeting with personal center, messages and
 * sign-out. It hands all three to Common.Output_Person, which fills lPerson. Return URLs are
 * prepared separately for the sign-in and sign-out links.
 */
namespace Obnomex.Web.Control
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	定义用户控件[快捷工具条]
	///	</summary>
	public class comTooler : System.Web.UI.UserControl
	{
		
		//** @Fields						定义控件变量开始 **\\
		protected System.Web.UI.WebControls.Literal lStatus;
		protected System.Web.UI.WebControls.Literal lPerson;
		//** @Fields						定义控件变量结束 **\\



		///	<summary>当页面载入时</summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//状态显示
			Common.Output_Status(lStatus);

			// The three entries are indexed in a fixed order: 0 default guest, 1 invite-only
			// guest, 2 member.
			string[] mStatus = new string[3];
			
			//Default 显示
			string returnurl = Base.filterurl("returnurl");
			string _returnurl ;
			// When the current return URL already points at signin.aspx, the raw "returnurl"
			// request value is used instead of the filtered URL.
			if(returnurl.ToLower().IndexOf("signin.aspx") >= 0)
				_returnurl = Request.Params["returnurl"];
			else
				_returnurl = returnurl.Replace("&" , "|");
			// The return URL is HTML-attribute-encoded because it is placed inside an href
			// attribute.
			_returnurl = HttpUtility.HtmlAttributeEncode(_returnurl);
			
			string _returnurl2 ;
			// Sign-out from a manage or personal page returns to the site default page, for
			// example "/web/personal/..." becomes "../../default.aspx".
			if(returnurl.ToLower().IndexOf("/manage/") >= 0 || returnurl.ToLower().IndexOf("/personal/") >= 0)
				_returnurl2 = "../../default.aspx";
			else
				_returnurl2 = returnurl.Replace("&" , "|");
			_returnurl2 = HttpUtility.HtmlAttributeEncode(_returnurl2);
			
			// Placeholders such as {0}, {1}, {3} and {4} stay in these strings as they are passed
			// to Common.Output_Person.
			mStatus[0] = "<span> 您好，如果已是会员，请 <a href=\"{0}/web/member/signin.aspx?returnurl=" +_returnurl+ "\" class=\"w2\">登录</a>， 不是请 <a href=\"{0}/web/member/join.aspx\" class=\"w2\">免费注册</a> </span>";
			
			//InviteOnly 显示
			mStatus[1] = "<span> 您好，如果已是会员，请 <a href=\"{0}/web/member/signin.aspx?returnurl=" +_returnurl+ "\" class=\"w2\">登录</a>， 不是请 <a href=\"{0}/web/member/invite.aspx\" class=\"w2\">申请邀请函</a> </span>";

			//会员 显示
			mStatus[2] = "<span> 欢迎您，{1} <a href=\"{0}/web/personal/default.aspx\" class=\"w2\">我的个人中心</a> <a href=\"{0}/web/personal/message/default.aspx\" class=\"w2\">站内消息{3}</a> {4} <a href=\"{0}/web/service/user_action.aspx?Command=SignOut&returnurl=" + _returnurl2 + "\" class=\"w2\">退出</a> </span>";

			//会员信息
			Common.Output_Person(lPerson,mStatus);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load and must precede base.OnInit.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
	}
}

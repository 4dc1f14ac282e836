/*
 * Shows one private message to its recipient. Page_Load loads the message by messageid and shows
 * it only if its RecvID equals the session ID. It then copies the sender, title and ID into hidden
 * fields for a reply, marks the message read and stores a new message count in session. Any other
 * case, including another user's message, shows a not-found title.
 */
using System;
using System.Collections;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Obnomex.Components.Data;
using Obnomex.Components.Plus;

namespace Obnomex.Web.Personal.Message
{
	using Data = Obnomex.Components.Data;
	/// <summary>
	/// 个人消息-站内消息详细
	/// </summary>
	public class Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal ldTitle;
		protected System.Web.UI.WebControls.Literal ldSend;
		protected System.Web.UI.WebControls.Literal ldContent;
		protected System.Web.UI.WebControls.Literal ldDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden messageid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden sendid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden title;
		protected System.Web.UI.WebControls.Literal lTitle;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			string mtitle;
			
			//根据 ID 读取相关信息
			int mid = Base.toInt(Base.Request.Params["messageid"]);
			
			Data.Message message = new Data.Message();
			Hashtable messageinfo = message.Detail(mid);
			
			// A message addressed to someone else is handled exactly like a missing one.
			if(messageinfo != null && Base.toInt(messageinfo["RecvID"]) == Base.toInt(Base.getSession("ID")))
			{
				mtitle = Base.toString(messageinfo["Title"]);
				// The hidden title, sendid and messageid carry what a reply form needs.
				title.Value = mtitle;
				sendid.Value = Base.toString(messageinfo["SendID"]);
				messageid.Value = Base.toString(messageinfo["ID"]);

				// The title and sender are HTML-encoded for display; the hidden field keeps the
				// raw title.
				lTitle.Text = HttpUtility.HtmlEncode(mtitle);
				ldTitle.Text = HttpUtility.HtmlEncode(mtitle);
				ldSend.Text = HttpUtility.HtmlEncode(Base.toString(messageinfo["Sender"]));
				ldContent.Text = Base.toString(messageinfo["Content"]);
				ldDate.Text = Base.toString(messageinfo["PDate"]);
				
				//设置消息阅读
				message.Read(mid);
				//重新设定站内消息统计
				Base.setSession("Messages",message.News(Base.toInt(Base.getSession("ID"))));
			}
			else
			{
				mtitle = "站内消息不存在";
			}

			// The page title is the message title, or the not-found text when nothing was shown.
			Common.Output_Meta(luiTitle,mtitle,mtitle,"personal.js","");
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
	}
}

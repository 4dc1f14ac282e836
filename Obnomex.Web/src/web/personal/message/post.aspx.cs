/*
 * Prepares the form for sending a new site message. When the recvsid parameter names an existing
 * member, that member's nickname fills the visible recipient box and the hidden nickname field,
 * and the ID fills the hidden ID field. A title parameter, when present, pre-fills the subject
 * box.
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
	using User = Obnomex.Components.Data.User;
	/// <summary>
	/// 个人消息-发送新的消息
	/// </summary>
	public class Post : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden recvsid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden recvsnick;
		protected System.Web.UI.HtmlControls.HtmlInputText title;
		protected System.Web.UI.HtmlControls.HtmlInputText recvs;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			int recvid = Base.toInt(Base.Request.Params["recvsid"]);
			User user = new User();
			// The recipient ID taken from the request is looked up in every case, including when
			// it converts to 0.
			Hashtable userinfo = user.Detail(recvid);
			
			// When Detail returns null, the three recipient fields keep whatever value the page
			// markup gives them.
			if(userinfo != null)
			{
				recvs.Value = Base.toString(userinfo["Nick"]);
				// An ID of 0 is written as an empty string rather than "0".
				recvsid.Value = (recvid==0? "": recvid.ToString());
				recvsnick.Value = Base.toString(userinfo["Nick"]);
			}
			
			// The title box is filled only when Base.isNull rejects the parameter as empty.
			if(!Base.isNull(Base.Request.Params["title"]))
				title.Value = Base.Request.Params["title"];
			
			Common.Output_Meta(luiTitle,"发送新的站内消息","发送新的站内消息","personal.js","");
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

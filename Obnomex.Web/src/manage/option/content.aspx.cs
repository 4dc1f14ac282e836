/*
 * Admin page for choosing one of the fixed-content template files and loading its text into an
 * editor box. Page_Load redirects callers without the canConfig session right and builds the
 * drop-down from two parallel arrays. It then reselects the requested file and reads it only when
 * its name is in the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Plus;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Option
{
	/// <summary>
	///组件：固定信息管理
	///描述：编辑系统模板中的固定信息内容
	/// </summary>
	public class Content : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlSelect lcFile;
		protected System.Web.UI.HtmlControls.HtmlTextArea lcContent;
		protected System.Web.UI.WebControls.Literal luiTitle;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查权限
			int _iCan = Base.toInt(Base.getSession("canConfig"));
			if( _iCan <= 0 ) {
				Base.setAction(1, "对不起！您不具备系统配置权限");
				Response.Redirect("../default/default.aspx");
			}
			
			string _file = Request.Params["lcFile"];
			// _value and _name are paired by index and must stay the same length; index 0 is the
			// prompt entry with an empty value.
			string[] _value = new string[]{"", "comguider.inc", "deffocuer.inc", "mailforget.inc", "mailinvite.inc", "mailjoin.inc", "getinvite.inc"};
			string[] _name = new string[]{"--请选择要编辑的内容--", "友情链接，联系方式内容", "首页焦点公告内容", "找回密码邮件模板", "发送邀请函邮件模板", "新会员注册成功邮件模板", "如果获取邀请函"};
			
			
			for (int i = 0; i < _value.Length; i++)
			{
				lcFile.Items.Add(new ListItem(_name[i], _value[i]));
			};
			
			lcFile.Value = _file;
			// Only names from _value reach fileRead, so a null or unlisted lcFile leaves the
			// editor empty.
			if (Array.IndexOf(_value, _file) >= 0) lcContent.Value = Base.fileRead("/resource/templates/" + _file);
			
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, "固定信息修改", "固定信息修改", "manage.js", "");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "lcContent";
			this.Load += new System.EventHandler(this.Page_Load);
	}
		#endregion
	}
}
#endregion

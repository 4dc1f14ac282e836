/*
 * One form page that serves both for creating a special and for editing one. With a positive
 * specialid that Detail finds, it fills the form from the record and sets Command to
 * Special_Modify. Otherwise it clears the form, sets specialid to 0 and Command to Special_Create.
 * The hidden Command and specialid fields tell whatever handles the post which action to take.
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

namespace Obnomex.Web.Personal.Special
{
	using Data = Obnomex.Components.Data;
	/// <summary>
	/// 个人专辑-专辑详细
	/// </summary>
	public class Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lsTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlInputButton bok;
		protected System.Web.UI.HtmlControls.HtmlInputHidden specialid;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton type0;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton type1;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			int sid = Base.toInt(Base.Request.Params["specialid"]);
			
			// A missing, zero or negative specialid goes straight to create mode.
			if(sid>0)
			{
				Data.Special special = new Data.Special();
				Hashtable specialinfo = special.Detail(sid);
				
				// An ID with no record also drops to create mode, with specialid reset to 0
				// instead of the requested ID.
				if(specialinfo == null)
				{
					lsTitle.Text = "创建新专辑";
					specialid.Value = "0";
					name.Value = "";
					content.Value = "";
					bok.Value = "创建新专辑";
					// Command and the button text change together, so the button label always
					// matches the action posted.
					Command.Value = "Special_Create";
					Common.Output_Meta(luiTitle,"创建新专辑","创建新专辑","personal.js","");
				}
				else
				{
					// The name is HTML-encoded in the heading but put unencoded into the text box
					// value.
					lsTitle.Text = "修改专辑“"+HttpUtility.HtmlEncode(Base.toString(specialinfo["Name"]))+"”信息";
					specialid.Value = sid.ToString();
					name.Value = Base.toString(specialinfo["Name"]);
					// Type 1 checks type1 and every other value checks type0, so exactly one radio
					// is on.
					type0.Checked = (Base.toInt(specialinfo["Type"])!=1);
					type1.Checked = (Base.toInt(specialinfo["Type"])==1);
					content.Value = Base.toString(specialinfo["Content"]);
					Command.Value = "Special_Modify";
					bok.Value = "修改专辑信息";

					Common.Output_Meta(luiTitle,"修改专辑信息","修改专辑信息","personal.js","");
				}
			}
			else
			{
				// This branch sets the same values as the not-found branch above, so the two must
				// be kept in step.
				lsTitle.Text = "创建新专辑";
				specialid.Value = "0";
				name.Value = "";
				content.Value = "";
				bok.Value = "创建新专辑";
				Command.Value = "Special_Create";

				Common.Output_Meta(luiTitle,"创建新专辑","创建新专辑","personal.js","");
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
	}
}

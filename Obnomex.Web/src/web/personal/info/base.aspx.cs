/*
 * Fills the basic-profile edit form with the current user's stored values. The user is looked up
 * by the Email session value. When a record is found, nick, sex, birthday, mood, remark and the
 * header preview are set from it; when none is found, the inputs keep their markup values. The
 * page metadata is written in both cases.
 */
namespace Obnomex.Web.Personal.Info
{
	using System;

	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;
	using Obnomex.Components.Data;

	/// <summary>
	/// base 的摘要说明。
	/// </summary>
	public class _Base : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputText nick;
		protected System.Web.UI.HtmlControls.HtmlImage preview;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton sex0;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton sex1;
		protected System.Web.UI.HtmlControls.HtmlInputText birthday;
		protected System.Web.UI.HtmlControls.HtmlInputFile header;
		protected System.Web.UI.HtmlControls.HtmlInputText mood;
		protected System.Web.UI.HtmlControls.HtmlTextArea remark;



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

		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			User usr = new User();

			Hashtable user = usr.Detail(Base.toString(Base.getSession("Email")));

			if (user != null)
			{				
				this.nick.Value = Base.toString(user["Nick"]);
				// Only the values 0 and 1 check a radio; any other Sex leaves both unchecked.
				this.sex0.Checked = Base.toInt(user["Sex"]) == 0;
				this.sex1.Checked = Base.toInt(user["Sex"]) == 1;
				this.birthday.Value = Base.toDateTime(user["Birthday"]).ToShortDateString();
				this.mood.Value = Base.toString(user["Mood"]);
				this.remark.Value = Base.toString(user["Remark"]);
				// The second argument names a fallback image built from the raw Sex value; for
				// example, Sex 1 gives noheader_1.gif.
				this.preview.Src = Base.toString(user["Header"],"../../../resource/skins/default/noheader_" + user["Sex"] + ".gif");
		
			}

			Common.Output_Meta(luiTitle,"修改基本资料","修改基本资料","personal.js,calendar.js","");
		}
	}
}

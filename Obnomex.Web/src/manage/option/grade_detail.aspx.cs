/*
 * Form page for adding or editing a member grade. Page_Load checks the canConfig right, then picks
 * a mode from the gradeid parameter. A positive id whose record Grade.Detail finds puts the page
 * in edit mode: the form is filled from that record and Command is set to Grade_Edit. Any other id
 * gives an empty form in add mode, with gradeid "0" and Command Grade_Add. The hidden Command and
 * gradeid fields carry the chosen operation and target in the posted form, and the chosen title
 * also becomes the page title.
 */
using System;
using System.Drawing;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Data;

namespace Obnomex.Manage.Option
{
	/// <summary>
	///组件：会员分组资料管理
	///描述：会员分组资料保存与修改
	/// </summary>
	public class Grade_Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lgName;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Web.UI.HtmlControls.HtmlTextArea remark;
		protected System.Web.UI.HtmlControls.HtmlInputFile icon;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canpost;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox caninvite;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canupload;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox cantopic;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canspecial;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canuser;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canfile;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canconfig;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton isdefault1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton isdefault2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden gradeid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden iconurl;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canattention;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox canstyle;
		protected System.Web.UI.HtmlControls.HtmlInputButton bok;

		#region Event Handler

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 检查权限
			int _iCan = Base.toInt(Base.getSession("canConfig"));
			if( _iCan <= 0 ) {
				Base.setAction(1, "对不起！您不具备系统配置权限");
				Response.Redirect("../default/default.aspx");
			}
			
			// 获取参数
			int _iGradeID = Base.toInt(Request.Params["gradeid"]);
			string _title;
			
			// 是否作修改
			if (_iGradeID > 0) 
			{
				Obnomex.Components.Data.Grade dGrade = new Obnomex.Components.Data.Grade();
				Hashtable _thGrade = dGrade.Detail(_iGradeID);
				
				// An id with no record falls back to add mode; this branch and the one for ids of
				// 0 or less set the same four values and should stay alike.
				if (_thGrade == null)
				{
					_title = "增加新会员分组";
				
					gradeid.Value = "0";
					lgName.Text = "增加新会员分组";
					Command.Value = "Grade_Add";
					bok.Value = "确定增加";
				} else {
					_title = "修改分组" + _thGrade["Name"] + "信息";
					gradeid.Value = _iGradeID.ToString();
					// The old icon path is kept in a hidden field, since a file input cannot be
					// pre-filled with the current icon.
					iconurl.Value = Base.toString(_thGrade["Icon"]);
					lgName.Text = _title;
					
					name.Value = Base.toString(_thGrade["Name"]);
					remark.Value = Base.toString(_thGrade["Remark"]);
					
					// A permission counts as granted only when its stored value converts to
					// exactly 1; 0 or 2 leave the box unchecked.
					canpost.Checked = Base.toInt(_thGrade["canPost"]) == 1;
					caninvite.Checked = Base.toInt(_thGrade["canInvite"]) == 1;
					canupload.Checked = Base.toInt(_thGrade["canUpload"]) == 1;
					canattention.Checked = Base.toInt(_thGrade["canAttention"]) == 1;
					cantopic.Checked = Base.toInt(_thGrade["canTopic"]) == 1;
					canspecial.Checked = Base.toInt(_thGrade["canSpecial"]) == 1;
					canuser.Checked = Base.toInt(_thGrade["canUser"]) == 1;
					canfile.Checked = Base.toInt(_thGrade["canFile"]) == 1;
					canstyle.Checked = Base.toInt(_thGrade["canStyle"]) == 1;
					canconfig.Checked = Base.toInt(_thGrade["canConfig"]) == 1;
					// The two radios are complementary: isDefault 1 checks the first, any other
					// value checks the second, so exactly one is set.
					isdefault1.Checked = Base.toInt(_thGrade["isDefault"]) == 1;
					isdefault2.Checked = Base.toInt(_thGrade["isDefault"]) != 1;
					
					Command.Value = "Grade_Edit";
					bok.Value = "确定修改";
				}
			} else {
				_title = "增加新会员分组";
				gradeid.Value = "0";
				lgName.Text = "增加新会员分组";
				Command.Value = "Grade_Add";
				bok.Value = "确定增加";
			}
			
			
			
			Obnomex.Components.Plus.Common.Output_Meta(luiTitle, _title, _title, "manage.js", "");
	}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}

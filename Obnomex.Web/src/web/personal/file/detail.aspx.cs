/*
 * Loads one file record to fill an edit form for its name, remark and share setting. Page_Load
 * reads fileid and handles non-positive ids and missing records alike: it passes a message to
 * Base.setAction and redirects to default.aspx. Otherwise it copies the Name, Share and Remark
 * fields into the inputs, sets the hidden Command to File_Modify and writes page metadata.
 */
namespace Obnomex.Web.Personal.File
{
	using System;

	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;

	/// <summary>
	/// Detail 的摘要说明。
	/// </summary>
	public class Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lfTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden fileid;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Web.UI.HtmlControls.HtmlTextArea content;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton share1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton share0;
		protected System.Web.UI.HtmlControls.HtmlInputButton bok;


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

		private void Page_Load(object sender, System.EventArgs e)
		{
			int aFileID = Base.toInt(Request.Params["fileid"]);

			// Ids of zero or below skip the lookup and take the same not-found path as a missing
			// record.
			if (aFileID > 0)
			{
				_File aFile = new _File();

				Hashtable item = aFile.Detail(aFileID);

				if (item == null)
				{
					Base.setAction(1,"您选择的文件不存在或已被删除");
					Response.Redirect("default.aspx");
					return;
				}	
				else
				{
					lfTitle.Text = "修改文件“" + item["Name"] + "”信息";
					fileid.Value = aFileID.ToString();
					name.Value = Base.toString(item["Name"]);
					// The two radios are set as a pair: Share equal to 1 checks share1, and any
					// other value, such as 0 or 2, checks share0, so exactly one is checked.
					share0.Checked = Base.toInt(item["Share"]) != 1;
					share1.Checked = Base.toInt(item["Share"]) == 1;
					content.Value = Base.toString(item["Remark"]);
					Command.Value = "File_Modify";
					bok.Value = "修改文件信息";

					Common.Output_Meta(luiTitle,"修改文件信息","修改文件信息","personal.js","");
				}			
			}
			else
			{
				Base.setAction(1,"您选择的文件不存在或已被删除");
				Response.Redirect("default.aspx");
				return;
			}
		}
	}
}

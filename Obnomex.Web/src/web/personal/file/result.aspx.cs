/*
 * Shows the outcome of an upload, chosen by the Command parameter. For Upload_Finshed it reads the
 * Hashtable kept in Application under upload_result_ plus the session ID. It calls _File.SetMini
 * for each key, lists each value, calls Refrished once and then removes the entry. Upload_Maxout
 * shows the posted size against Config.uodMaxSize(). Any other command redirects to default.aspx.
 */
namespace Obnomex.Web.Personal.File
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
	/// Result 的摘要说明。
	/// </summary>
	public class Result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal tfTitle;
		protected System.Web.UI.WebControls.Literal tfMessage;
		protected System.Web.UI.HtmlControls.HtmlImage tfIcon;

		protected System.Web.UI.WebControls.Literal luiTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			switch(Request.Params["Command"])
			{
				case "Upload_Finshed":
				{	
					tfIcon.Src = "../../../resource/skins/default/pic_success.gif";
					tfTitle.Text  = "恭喜您！上传 " + HttpUtility.HtmlEncode(Request.Params["filecount"]) + " 个新文件成功。";

					// Application state is shared by all sessions, so the entry is keyed per
					// session ID and removed after listing; a second visit then shows only the
					// filecount text.
					if (Application["upload_result_" + Base.getSession("ID")] != null)
					{
						_File fls = new _File();

						Hashtable list = (Hashtable)Application["upload_result_" + Base.getSession("ID")];

						foreach (object key in list.Keys)
						{
							string val = list[key].ToString();

							fls.SetMini(Base.toInt(key));
							tfMessage.Text += "<li>文件[" + list[key] + "]上传成功</li>";
						}
						
						fls.Refrished();

						Application.Remove("upload_result_" + Base.getSession("ID")); // 置空
					}
					
					break;
				}
				case "Upload_Maxout":
				{
					tfIcon.Src = "../../../resource/skins/default/pic_warning.gif";
					tfTitle.Text  = "对不起！上传文件失败，文件超过限制尺寸。";
					tfMessage.Text = "<li>您上传的文件(" + Base.formatSize(Base.toLong(Request.Params["size"])) + ")超过了最大可上传尺寸(" + Base.formatSize(Config.uodMaxSize()) + ")。</li>";
					break;
				}
				// Response.Redirect ends the response, so neither the break nor the metadata call
				// after the switch runs on this path.
				default	 :
				{
					Response.Redirect("default.aspx");
					break;
				}
			}

			Common.Output_Meta(luiTitle,"文件上传操作提示","文件上传操作提示","personal.js","");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

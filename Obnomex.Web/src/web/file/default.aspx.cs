/*
 * Shows the public list of shared files, either for every member or, when userid is positive, for
 * one member, whose nickname then prefixes the heading. Files come 12 per page. The sorder
 * parameter "DCount" lists the most downloaded first, and any other value lists the latest uploads
 * first. A link offers whichever order is not shown. Page_Load binds rFiles from _File.GetShare
 * and fills the count line, pager, title and footer.
 */
namespace Obnomex.Web.File
{
	using System;

	using System.IO;
	using System.Collections;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;

	/// <summary>
	/// _Default 的摘要说明。
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Literal lsOrder;
		protected System.Web.UI.WebControls.Literal lsLinks;
		protected System.Web.UI.WebControls.Literal lStats;
		protected System.Web.UI.WebControls.Repeater rFiles;
		protected System.Web.UI.WebControls.Literal lsTitle;
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.WebControls.Literal lPages;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int iCount = 0,iSize = 12;

			int userid = Base.toInt(Request.Params["userid"]);
			int pageid = Base.toInt(Request.Params["PageID"]) <=0?1:Base.toInt(Request.Params["PageID"]);

			string myUrl,myStat = "";
			string mySort,sOrder = Request.Params["sorder"];

			if (userid > 0)
			{
				User usr = new User(); Hashtable user = usr.Detail(userid);

				// The nickname is HTML-encoded. When no member is found, the heading shows only
				// the generic text.
				if (user != null) {myStat = "会员“" + HttpUtility.HtmlEncode(Base.toString(user["Nick"])) + "”的";}
			}
			
			lsTitle.Text  = myStat + "全部共享文件";

			// Only the exact value "DCount" selects download order. Any other value, including a
			// missing parameter, falls to the default branch. Each branch writes the sort
			// expression, the label and a link to the other order that keeps userid.
			switch (sOrder)
			{
					case "DCount" :
					{
						mySort = "DCount Desc"; lsOrder.Text = "最多下载";
						lsLinks.Text = "<a href=\"default.aspx?userid=" + userid + "&sorder=Date\" class=\"w1\">最近上传</a> ";
						break;
					}
					default :
					{
						mySort = "Date Desc"; lsOrder.Text = "最近上传";
						lsLinks.Text = "<a href=\"default.aspx?userid=" + userid + "&sorder=DCount\" class=\"w1\">最多下载</a> ";
						break;
				}
			}

			_File aFile = new _File();
			
			// iCount is filled through ref and drives both the count line and the pager.
			rFiles.DataSource = aFile.GetShare(userid,mySort,pageid,iSize, ref iCount); rFiles.DataBind();

			// For example, 20 files give Ceiling(20 / 12.0) = 2 pages.
			int iPageCount = (int)Math.Ceiling((double)iCount/(double)iSize);

			// The pager links carry the raw sOrder rather than mySort, so following a link goes
			// through the same switch again.
			myUrl = "default.aspx?userid=" + userid + "&sorder=" + HttpUtility.UrlEncode(sOrder) + "&pageid=";

			lStats.Text = "共有 <label>"+iCount+"</label> 个文件，每页 <label>"+iSize+"</label> 个";
			lPages.Text = Common.Output_Pages(myUrl,pageid,iPageCount);

			Common.Output_Meta(luiTitle,"共享文件","共享文件");
			Common.Output_Footer(luiFooter);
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

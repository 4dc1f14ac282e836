/*
 * Fills a sort control: it lists the child sorts of the sort named by the "sortid" request value,
 * and binds three side lists from XML include files. These are vouched tags, hot topics and new
 * topics. Only the sub-sort list depends on the request; the other three come from shared files
 * under the site root.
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
	///	定义用户控件[分类]
	///	</summary>
	public class comSorter : System.Web.UI.UserControl
	{
		
		//** @Fields						定义控件变量开始 **\\
		protected System.Web.UI.WebControls.Repeater rVouchTags;
		protected System.Web.UI.WebControls.Repeater rHotTopics;
		protected System.Web.UI.WebControls.Repeater rSubSort;
		protected System.Web.UI.WebControls.Repeater rNewTopics;
		//** @Fields						定义控件变量结束 **\\



		///	<summary>当页面载入时</summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string sysLocal = Base.sysLocal;
			// A missing or unreadable sortid is passed on as whatever Base.toInt returns for it.
			int sortid = Base.toInt(Request.Params["sortid"]);
			int Total = 0;
			Sort xSort = new Sort();

			// Sort.GetAll fills Total by ref; this control binds only the returned list and makes
			// no further use of Total.
			rSubSort.DataSource = xSort.GetAll(sortid,ref Total);
			rSubSort.DataBind();
			
			//======:Vouches
			Common.Output_Xml(rVouchTags,sysLocal + "/resource/includes/xmls/tag_vouch.xml");
			//======:Hots
			Common.Output_Xml(rHotTopics,sysLocal + "/resource/includes/xmls/topic_hots.xml");
			//======:News
			Common.Output_Xml(rNewTopics,sysLocal + "/resource/includes/xmls/topic_news.xml");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The Load handler is attached in InitializeComponent, before base.OnInit runs.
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

/*
 * Fills a guide control with four lists read from XML include files under the site root. These are
 * locked specials, root sorts, all grades and site statistics. Each repeater is bound by
 * Common.Output_Xml from its own file, and there is no database call or request input. The lists
 * change only when those XML files are rewritten.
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
	///	定义用户控件[用户控件导向]
	///	</summary>
	public class comGuider : System.Web.UI.UserControl
	{
		
		//** @Fields						定义控件变量开始 **\\
		protected System.Web.UI.WebControls.Repeater rSorts;	//分类导向Repeater
		protected System.Web.UI.WebControls.Repeater rGrades;	//会员导向Repeater
		protected System.Web.UI.WebControls.Repeater rStat;		//统计导向Repeater
		protected System.Web.UI.WebControls.Repeater rSpecialLocks;		//锁定专辑导向Repeater
		//** @Fields						定义控件变量结束 **\\



		///	<summary>当页面载入时</summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Every XML path is built from the site root prefix, so the control works the same
			// from any page depth.
			string sysLocal = Base.sysLocal;
			//锁定专辑XML
			Common.Output_Xml(rSpecialLocks,sysLocal + "/resource/includes/xmls/special_locks.xml");
			Common.Output_Xml(rSorts,sysLocal + "/resource/includes/xmls/sort_roots.xml");
			Common.Output_Xml(rGrades,sysLocal + "/resource/includes/xmls/grade_all.xml");
			Common.Output_Xml(rStat,sysLocal + "/resource/includes/xmls/stat_site.xml");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load; it must come before base.OnInit for the Load
		/// event to reach it.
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

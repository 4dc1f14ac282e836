/*
 * Shows the category browsing page. Sort.GetAll, called with 0 and a record counter, supplies the
 * rows bound to the rSorts repeater, and then the shared title, meta and footer are written.
 */
namespace Obnomex.Web.Topic{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;

	public class Sorts:Page{
		#region 页面对象定义
		protected Repeater rSorts;
		protected Literal luiFooter,luiTitle;
		#endregion

		#region 主程序
		private void Page_Load(object sender,EventArgs e){
			Obnomex.Components.Data.Sort sort=new Obnomex.Components.Data.Sort();
			int xRecordCount=0;
			rSorts.DataSource=sort.GetAll(0,ref xRecordCount);
			rSorts.DataBind();
			Common.Output_Meta(luiTitle,"分类浏览","分类浏览");
			Common.Output_Footer(luiFooter);
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Wires Page_Load to the Load event.
		/// </summary>
		override protected void OnInit(EventArgs e){
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent(){ 
			this.Load+=new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}

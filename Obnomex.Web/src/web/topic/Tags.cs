/*
 * Shows the popular-tags page by binding the rTags repeater to Tag.GetAll, then writing the shared
 * meta and footer.
 */
namespace Obnomex.Web.Topic{
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Plus;

	public class Tags:Page{
		#region 页面对象定义
		protected Literal luiTitle,luiFooter;
		protected Repeater rTags;
		#endregion

		#region 主程序
		private void Page_Load(object sender,EventArgs e){
			Obnomex.Components.Data.Tag tag=new Obnomex.Components.Data.Tag();
			// Rows come sorted by Vouch, then TCount, then ID, all descending, and 270 is passed
			// unchanged to GetAll.
			rTags.DataSource=tag.GetAll(270,"Vouch Desc, TCount Desc, ID Desc");
			rTags.DataBind();
			Common.Output_Meta(luiTitle,"热门标签","热门标签");
			Common.Output_Footer(luiFooter);
		}
		#endregion

		#region Web 窗体设计器生成的代码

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

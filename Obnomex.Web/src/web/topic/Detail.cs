/*
 * Renders one topic's detail page. It checks that the requested topic exists, that guests may see
 * it and that the user's grade may read its category. It then fills the header literals, binds one
 * page of replies and sets up the reply area. Every failed check records a message through
 * Base.setAction and redirects to the topic list. Topic and Sort data objects supply the topic and
 * category rows as Hashtables, and Common builds the links, pager, meta tags and footer.
 */
namespace Obnomex.Web.Topic{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using Obnomex.Components.Plus;

	public class Detail:Page{
		#region 页面对象定义
		protected Literal luiTitle,ltTitle,ltSortPath,ltTopicName,ltAuthor,ltPDate,ltSort,ltContent,ltTags,ltVisit,ltReply,ltJugde;
		protected Repeater rReplys;
		protected Literal lStats,lPages;
		protected HtmlGenericControl pReply;
		protected HtmlInputHidden topicid,quiteid;
		protected Literal luiFooter;
		protected Literal ltManage;
		#endregion

		#region 主程序
		private void Page_Load(object sender,EventArgs e){
			// A user ID at or below zero is treated below as a guest.
			int xUserID=Base.toInt(Base.getSession("ID"));
			int xTopicID=Base.toInt(Request.Params["TopicID"],0);
			if(xTopicID>0){
				Obnomex.Components.Data.Topic topic=new Obnomex.Components.Data.Topic();
				// The visit is recorded before the topic is loaded, so it is counted even when a
				// later check redirects away.
				topic.Visit(xTopicID);
				Hashtable xTopicInfo=topic.Detail(xTopicID);
				if(xTopicInfo==null){
					Base.setAction(1,"对不起！未找到此主题，或者主题已被删除。");
					Response.Redirect("../../web/topic/default.aspx");
				}
				else{
					Obnomex.Components.Data.Sort sort=new Obnomex.Components.Data.Sort();
					Hashtable xSortInfo=sort.Detail(Base.toInt(xTopicInfo["SortID"]));
					int xJLogin=Base.toInt(xTopicInfo["JLogin"]);
					if(xJLogin==1 && xUserID<=0){
						Base.setAction(1,"对不起！此主题必须登录后才可浏览，您还没有登录。");
						Response.Redirect("../../web/topic/default.aspx");
					}
					else{
						if(sort.ReadPopem(Base.toInt(xTopicInfo["SortID"]),Base.toInt(Base.getSession("GradeID")))){
							// A missing category row yields empty paths instead of a null
							// dereference.
							string xIDPath=(xSortInfo==null ? "" : Base.toString(xSortInfo["IDPath"]));
							string xNamePath=(xSortInfo==null ? "" : Base.toString(xSortInfo["NamePath"]));
							ltSortPath.Text=Common.Sort_Path_Link_Topic(xIDPath,xNamePath);
							ltTopicName.Text=HttpUtility.HtmlEncode(Base.toString(xTopicInfo["Title"]));
							ltTitle.Text=HttpUtility.HtmlEncode(Base.toString(xTopicInfo["Title"]));
							// The author link uses the user ID for the profile URL and for both
							// user-card script calls, and the nick is HTML-encoded.
							ltAuthor.Text="<a href=\"../../web/user/user,"+xTopicInfo["UserID"]+".aspx\" class=\"g1\" target=\"_blank\" onmouseover=\"show_user_card(this, "+xTopicInfo["UserID"]+");\" onmouseout=\"hide_user_card("+xTopicInfo["UserID"]+");\">"+HttpUtility.HtmlEncode(Base.toString(xTopicInfo["Nick"]))+"</a>";
							ltSort.Text="<a href=\"../../web/topic/sort,"+xTopicInfo["SortID"]+".aspx\" class=\"g1\" target=\"_blank\">"+xTopicInfo["Sort"]+"</a>";
							ltPDate.Text="<label>"+xTopicInfo["PDate"]+"</label>";
							ltContent.Text=Base.toString(xTopicInfo["Content"]);
							ltTags.Text=Common.Topic_Tags_Link(Base.toString(xTopicInfo["Tags"]));
							ltVisit.Text="<a class=\"g1\">"+xTopicInfo["VCount"]+"</a>";
							ltReply.Text="<a href=\"#reply\" class=\"w1\">我要回复("+xTopicInfo["RCount"]+")</a>";
							ltJugde.Text="<a href=\"javascript:do_topic_judge("+xTopicID+");\" class=\"w1\">我要推荐("+xTopicInfo["JCount"]+")</a>";
							ltManage.Text=Common.Topic_Manage_Link(xTopicInfo["UserID"],xTopicInfo["ParentID"],xTopicID);

							int xRecordCount=0;
							// A PageID that is missing, zero or negative falls back to page 1, and
							// GetReply also fills xRecordCount with the total reply count.
							int xPageID=(Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]));
							int xPageSize=12;
							rReplys.DataSource=topic.GetReply(xTopicID,xPageID,xPageSize,ref xRecordCount);
							rReplys.DataBind();

							// Rounds up so a partial last page counts: 25 replies at 12 per page
							// give 2.08, hence 3 pages.
							int xPageCount=(int)Math.Ceiling((double)xRecordCount/xPageSize);
							string xUrl="detail.aspx?topicid="+xTopicID+"&pageid=";
							lStats.Text="共有 <label>"+xRecordCount+"</label> 个回复，每页 <label>"+xPageSize+"</label> 个";
							lPages.Text=Common.Output_Pages(xUrl,xPageID,xPageCount);

							// JVisit equal to 1 closes replies for everyone. Otherwise logged-in
							// users get the hidden topicid set for the reply form, and guests get
							// a sign-in link.
							if(Base.toInt(xTopicInfo["JVisit"])==1){
								pReply.InnerHtml="<div class=\"cls_hint\"> 此主题禁止回复！</div>";
							}
							else if(xUserID>0){
								topicid.Value=xTopicID.ToString();
							}
							else{
								// Ampersands in the current URL become | so the whole address
								// stays a single returnurl value.
								pReply.InnerHtml="<div class=\"cls_hint\"> 回复主题之前，请先<a href=\"../../web/member/signin.aspx?returnurl="+Base.sysUrl.Replace("&","|")+"\">登录</a><a name=\"reply\">&nbsp;</a> </div>";
							}
							Common.Output_Meta(luiTitle,Base.toString(xTopicInfo["Title"]),Base.toString(xTopicInfo["Title"]),"editor.js","editor.css");
							Common.Output_Footer(luiFooter);
						}
						else{
							Base.setAction(1,"对不起！您没有阅读此主题的权限。");
							Response.Redirect("../../web/topic/default.aspx");
						}
					}
				}
			}
			else{
				Base.setAction(1,"对不起！未找到此主题，或者主题已被删除。");
				Response.Redirect("../../web/topic/default.aspx");
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Hooks Page_Load onto Load before the base initialisation runs.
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

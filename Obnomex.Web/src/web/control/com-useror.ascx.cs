/*
 * Shows a member's profile card for the "userid" in the request. It loads the member's details as
 * a Hashtable and fills the nickname, avatar, sex, age, birthday, grade, post counts, last visit,
 * mood and remark. It also adds a message link and binds the member's first ten specials and
 * shared files, newest first, each with a "more" link. If no details come back, the method returns
 * early and the controls keep their markup defaults.
 */
namespace Obnomex.Web.Control
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Obnomex.Components.Data;
	using Obnomex.Components.Plus;
	///	<summary>
	///	定义用户控件[会员信息]
	///	</summary>
	public class comUseror : System.Web.UI.UserControl
	{
		
		//** @Fields						定义控件变量开始 **\\
		protected System.Web.UI.WebControls.Literal luNick;
		protected System.Web.UI.WebControls.Repeater rSpecials;
		protected System.Web.UI.HtmlControls.HtmlImage luHeader;
		protected System.Web.UI.WebControls.Literal luSex;
		protected System.Web.UI.WebControls.Literal luAge;
		protected System.Web.UI.WebControls.Literal luBirthday;
		protected System.Web.UI.WebControls.Literal luGrade;
		protected System.Web.UI.WebControls.Literal luTopics;
		protected System.Web.UI.WebControls.Literal luReplys;
		protected System.Web.UI.WebControls.Literal luLast;
		protected System.Web.UI.WebControls.Literal luMood;
		protected System.Web.UI.WebControls.Literal luRemark;
		protected System.Web.UI.WebControls.Literal luSend;
		protected System.Web.UI.WebControls.Literal luSpecial;
		protected System.Web.UI.WebControls.Literal luFile;
		protected System.Web.UI.WebControls.Repeater rFiles;
		//** @Fields						定义控件变量结束 **\\



		///	<summary>当页面载入时</summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int userid = Base.toInt(Request.Params["userid"]);
			User xUser = new User();
			// The rest of the load depends on this lookup; a null result skips all binding,
			// including the specials and files.
			Hashtable hInfo = xUser.Detail(userid);
			if (hInfo == null)
				return;
			
			// Nickname, mood and remark are member-entered text and are HTML-encoded before going
			// into Literals.
			luNick.Text = HttpUtility.HtmlEncode(Base.toString(hInfo["Nick"]));
			// Without a header image, a default image is picked by the Sex value, for example Sex
			// 1 gives noheader_1.gif.
			luHeader.Src = ((Base.isNull(hInfo["Header"]))? Base.sysLocal + "/resource/skins/default/noheader_" + hInfo["Sex"] + ".gif" : Base.toString(hInfo["Header"]));
			// Only Sex 1 shows female; any other value shows male.
			luSex.Text = ((Base.toInt(hInfo["Sex"]) == 1)? "女" : "男");
			DateTime birthday = Base.toDateTime(hInfo["Birthday"]);
			// Age is the year difference minus one if this year's birthday has not come yet. For
			// example, 30 years apart with the birthday still ahead gives 29.
			luAge.Text = Base.toString(DateTime.Now.Year - birthday.Year - (DateTime.Now < birthday.AddYears(DateTime.Now.Year - birthday.Year) ? 1 : 0));
			luBirthday.Text = Base.toDateTime(hInfo["Birthday"]).ToLongDateString();
			luGrade.Text = Base.toString(hInfo["GradeName"]);
			luLast.Text = Base.toDateTime(hInfo["Last"]).ToString();
			luTopics.Text = Base.toString(hInfo["Post"]);
			luReplys.Text = Base.toString(hInfo["Reply"]);
			luSend.Text = "<a href='../../web/personal/message/post.aspx?recvsid=" + userid + "' class='w1' target='_blank'>发送站内消息</a>";
			luMood.Text = HttpUtility.HtmlEncode(Base.toString(hInfo["Mood"]));
			luRemark.Text = HttpUtility.HtmlEncode(Base.toString(hInfo["Remark"]));

			//赋值专辑
			int Total = 0;
			Special xSpecial = new Special();
			// Fetches page 1 with 10 items, newest first; the Total filled by ref is not shown.
			rSpecials.DataSource = xSpecial.GetAll(null,userid,"Date Desc" , 1,10,ref Total);
			rSpecials.DataBind();
			luSpecial.Text = "<a href='../special/default.aspx?userid=" + userid + "'>&gt;&gt;更多专辑</a> &nbsp; ";


			//赋值文件
			int FileTotal = 0;
			Obnomex.Components.Data._File xFile = new Obnomex.Components.Data._File();
			// Only the member's shared files are listed, as the first 10 sorted by "Date Desc".
			rFiles.DataSource = xFile.GetShare(userid,"Date Desc", 1, 10, ref FileTotal);
			rFiles.DataBind();
			// The userid in these links is the parsed integer, not the raw request text.
			luFile.Text = "<a href='../file/default.aspx?userid=" + userid + "'>&gt;&gt;更多文件</a> &nbsp; ";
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

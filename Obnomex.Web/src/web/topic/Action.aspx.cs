/*
 * Prepares the confirmation form for reporting or deleting a topic. Page_Load loads the topic
 * named by TopicID, then uses Command to fill the path, heading and title. It stores the action
 * name and topic ID in hidden inputs for the form post. If the topic is missing, the user lacks
 * rights or the command is unknown, it records a message and redirects to the topic's detail page
 * instead.
 */
namespace Obnomex.Web.Topic
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using Obnomex.Components.Data;
    using Obnomex.Components.Plus;
	
	public class Action : Page
	{
		protected System.Web.UI.WebControls.Literal luiTitle;
		protected System.Web.UI.WebControls.Label ltActionPath;
		protected System.Web.UI.WebControls.Label laTitle;
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Command;
		protected System.Web.UI.WebControls.Literal luiFooter;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topicid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bool	is_goback;
			string	message = "";
            // A UserID above 0 marks a signed-in user. A canTopic above 0 allows deleting other
            // users' topics.
            int UserID = Base.toInt(Base.getSession("ID"));
            int canTopic = Base.toInt(Base.getSession("canTopic"));
            int TopicID = Base.toInt(Request.Params["TopicID"], 0);
            // ParentID stays 0 unless the topic loads; it decides where a failed request is sent.
            int ParentID = 0;

            //主题
			Obnomex.Components.Data.Topic topic;	Hashtable info;
            if (TopicID > 0)
            {
                topic = new Obnomex.Components.Data.Topic(); info = topic.Detail(TopicID);
                if (info == null) { is_goback = true; message = "此主题不存在或已被删除，无法继续。"; }
                else
                {
                    ParentID = Base.toInt(info["ParentID"]);
                    if (Request.Params["Command"] == "Complaint")
                    {
                        ltActionPath.Text = "<a href='detail.aspx?topicid=" + TopicID + "' class='b1'>" + HttpUtility.HtmlEncode(Base.toString(info["Title"])) + "</a> -&gt; 主题举报";
                        laTitle.Text = "主题举报";

                        // The hidden Command and topicid values tell the form's handler which
                        // action to run and on which topic.
                        Command.Value = "Topic_Complaint"; topicid.Value = TopicID.ToString();
                        title.Text = HttpUtility.HtmlEncode(Base.toString(info["Title"]));
                        if (UserID > 0) 
                        {
                            // Reporting needs a signed-in user. It is refused once a Topic_Remove
                            // action is recorded for the topic, which the message calls being in
                            // the recycle bin.
                            if (topic.isAction(TopicID, UserID, Obnomex.Web.Service.Actions.Topic_Remove))
                            {
                                is_goback = true; message = "对不起，此主题已被放入回收站，无法执行举报操作。";
                            }
                            else is_goback = false;
                        }
                        else { is_goback = true; message = "对不起，请先登录再举报主题。"; }

                        Common.Output_Meta(luiTitle, "主题举报", "主题举报");
                    }
                    else if (Request.Params["Command"] == "Delete")
                    {
                        ltActionPath.Text = "<a href='detail.aspx?topicid=" + TopicID + "' class='b1'>" + HttpUtility.HtmlEncode(Base.toString(info["Title"])) + "</a> -&gt; 删除主题";
                        laTitle.Text = "删除主题";

                        Command.Value = "Topic_Delete"; topicid.Value = TopicID.ToString();
                        title.Text = HttpUtility.HtmlEncode(Base.toString(info["Title"]));
                        // Deleting is allowed for the topic's author, or for anyone whose canTopic
                        // is above 0.
                        if ((UserID != Base.toInt(info["UserID"])) && (canTopic <= 0)) { is_goback = true; message = "对不起，您没有权限执行此操作。"; }
                        else is_goback = false;

                        Common.Output_Meta(luiTitle, "删除主题", "删除主题");
                    }
                    else
                    {
                        is_goback = true; message = "未知操作符号，无法继续。";

                        Common.Output_Meta(luiTitle, "未知操作", "未知操作");
                        Common.Output_Footer(luiFooter);
                    }
                }
            }
            else
            {
                is_goback = true; message = "此主题不存在或已被删除，无法继续。";
            }

			if (is_goback)
			{
                // A reply redirects to its parent topic: TopicID 57 with ParentID 12 goes to
                // topicid=12. Without a TopicID both values stay 0, so the redirect goes to
                // topicid=0.
                int TopTopicID = ParentID == 0 ? TopicID : ParentID;
				Base.setAction(1, message);
				Response.Redirect ("../../web/topic/detail.aspx?topicid=" + TopTopicID);
			}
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

/*
 * Handles forum topic and album (Special) commands from members: new topics, replies, deletions,
 * complaints, and creating, changing or deleting albums and the topics they hold. Page_Load turns
 * off caching and dispatches on Command. Unlike the other action pages it does no ticket check, so
 * each handler reads the session ID itself and treats 0 or less as not signed in. Handlers call
 * Topic, Special, User and Grade, report through Base.setAction and end with one
 * Response.Redirect. Ownership rules compare stored UserID fields with the session ID, and a
 * canTopic session value above 0 lets a member act on other members' topics.
 */
using System;
using System.Collections;
using Obnomex.Components.Data;

namespace Obnomex.Web.Service
{
	using Special = Obnomex.Components.Data.Special;
	using Topic = Obnomex.Components.Data.Topic;
	using User = Obnomex.Components.Data.User;
	public class Topic_Action : System.Web.UI.Page
	{
		#region Event

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Expiry one hour in the past, Expires 0 and no-cache keep these command responses out
			// of browser and proxy caches.
			Response.Buffer = true;
			Response.ExpiresAbsolute = System.DateTime.Now - new System.TimeSpan(1, 0, 0);
			Response.Expires = 0;
			Response.CacheControl = "no-cache";

			// Each matched case returns, so Default runs only when Command is missing or not one
			// of the listed names.
			switch (this.Request.Params["Command"])
			{
				case "Topic_Post":
					Topic_Post();
					return;
				case "Topic_Reply":
					Topic_Reply();
					return;
				case "Topic_Delete":
					Topic_Delete();
					return;
				case "Topic_Complaint":
					Topic_Complaint();
					return;
				case "Topic_Deletes":
					Topic_Deletes();
					return;
				case "Special_Create":
					Special_Create();
					return;
				case "Special_Modify":
					Special_Modify();
					return;
				case "Special_Delete":
					Special_Delete();
					return;
				case "Special_Topic_Entry":
					Special_Topic_Entry();
					return;
				case "Special_Topic_Delete":
					Special_Topic_Delete();
					return;
			}
			Default();
		}
        
		#endregion

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		#region Topic_Post 方法 // 发表（创建）新主题

		private void Topic_Post()
		{
			string returnurl = "";
            // The "> 0" tests on puserid and sortid below serve as the signed-in check and the
            // category-chosen check.
            int    puserid   = Base.toInt(Base.getSession("ID"));
            int    sortid    = Base.toInt(Request.Params["sortid"]);
            
            // The title is checked before sign-in, so a missing title is reported even to a member
            // who is not signed in.
            if (Base.isNull(Request.Params["title"]))
            {
                Base.setAction(1, "对不起！发表新主题失败，标题不能为空。");
                returnurl = Base.sysLocal + "/web/personal/topic/post.aspx";
            }
            else if (puserid > 0)
            {
                if (sortid > 0)
                {
                    if (Base.isNull(Request.Params["content"]))
                    {
                        Base.setAction(1, "对不起！发表新主题失败，主题正文不能为空。");
                        returnurl = Base.sysLocal + "/web/personal/topic/post.aspx";
                    }
                    else
                    {
                    // 判断会员是否还存在，如果存在的话获取会员的分组，然后判断会员所在的分组是否允许发贴
                    User member = new User();
                    // Re-reading the member record confirms that the session ID still names a
                    // member. Its GradeID then selects a group record, and only an existing group
                    // record lets posting go on.
                    Hashtable minfo = member.Detail(puserid);
                    if (minfo == null)
                    {
                        Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
                        returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/topic/post.aspx";
                    }
                    else
                    {
                    // 判断分组是否设置了发贴权限
				    Grade   grade = new Grade();
                    Hashtable ginfo = grade.Detail(Base.toInt(minfo["GradeID"]));
                    if (ginfo == null)
                    {
                        Base.setAction(1, "对不起！您所在的分组没有发贴权限。");
                        returnurl = Base.sysLocal + "/web/personal/default.aspx";
                    }
                    else
                    {
                    // Flood control applies only when Config.topTimeSpan is positive;
                    // topic.isJust(puserid) then decides whether the member posted too recently.
                    // In the Post call that follows, the body counts as HTML only when ishtml is
                    // exactly "1".
                    Topic topic = new Topic();
                    // 判断是否发贴速度过快
                    if (Config.topTimeSpan > 0 && topic.isJust(puserid))
                    {
                        Base.setAction(1, "对不起！您发表主题的速度太快了，请稍等片刻再继续。");
                        returnurl = Base.sysLocal + "/web/personal/default.aspx";
                    }
                    else if (topic.Post(Base.toInt(Base.getSession("ID")),
                                                Request.Params["title"],
                                                Request.Params["content"],
                                                Request.Params["ishtml"] == "1",
                                                sortid,
                                                Base.toInt(Request.Params["acount"]),
                                                Request.Params["miniurl"],
                                                Base.toInt(Request.Params["jlogin"]),
                                                Base.toInt(Request.Params["jvisit"]),
												Request.Params["tags"]))
                    if (Config.topAuditing)
                    {
                        // Reached when topic.Post returned true. With Config.topAuditing on, the
                        // message says the topic waits for administrator approval. The brace-less
                        // else just after belongs to this auditing test, and the last else handles
                        // a false result from topic.Post.
                        Base.setAction(0, "恭喜您！发表新主题成功，但需管理员审核通过后才可浏览。");
                        returnurl = Base.sysLocal + "/web/personal/topic/default.aspx";
                    }
                    else
                    {
                        Base.setAction(0, "恭喜您！发表新主题成功。");
                        returnurl = Base.sysLocal + "/web/personal/topic/default.aspx";
                    }
                    else
                    {
                        Base.setAction(1, "对不起！发表新主题失败。");
                        returnurl = Base.sysLocal + "/web/personal/topic/post.aspx";
                    }
                    }
                    }
                    }
                }
                else
                {
                    Base.setAction(1, "对不起！发表新主题失败，请选择主题所属的分类。");
                    returnurl = Base.sysLocal + "/web/personal/topic/post.aspx";
                }
            }
            else
            {
                Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
                returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/topic/post.aspx";
            }

            Response.Redirect(returnurl);
		}
		#endregion
		#region Topic_Reply 方法 // 发表（创建）主题回复

		private void Topic_Reply()
		{
			string returnurl = "";
            int    puserid   = Base.toInt(Base.getSession("ID"));
            int    topicid   = Base.toInt(Request.Params["topicid"]);
            // quiteid names the post being quoted; the two-argument Base.toInt is given 0 for it.
            int    quiteid   = Base.toInt(Request.Params["quiteid"],0);

            if (puserid > 0)
            {
                if (topicid > 0)
                {
                    if (Base.isNull(Request.Params["content"]))
                    {
                        Base.setAction(1, "对不起！发表主题回复失败，主题正文不能为空。");
                        returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
                    }
                    else
                    {
                    // Replies share the flood check with new topics. After it, the parent topic
                    // supplies the reply title, and the quoted post's Content is wrapped in a
                    // quote div placed before the new text. For example, a parent titled Hello
                    // gives "Re:Hello". A missing parent gives an empty title, and a missing
                    // quoted post gives no quote. Here any non-empty ishtml marks the body as
                    // HTML.
                    Topic topic = new Topic();
                    // 判断是否发贴速度过快
                    if (Config.topTimeSpan > 0 && topic.isJust(puserid))
                    {
                        Base.setAction(1, "对不起！您发表主题的速度太快了，请稍等片刻再继续。");
                        returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
                    }
                    else
                    {
                    // 读取主题的基本信息———目的是为了获取标题
                    Hashtable tinfo = topic.Detail(topicid);
                    // 读取被引用的主题的基本信息
                    Hashtable quite = topic.Detail(quiteid);
                    // 构建主题标题
                    string    title = tinfo == null ? "" : "Re:" + tinfo["Title"];
                    // 构建引用主题
                    string    rebody = quite == null ? "" : "<div class=\"quite\">" + quite["Content"] + "</div>&nbsp; <br>";

                    // 开始发布新的主题回复
				    if (topic.Reply(Base.toInt(Base.getSession("ID")),
								    topicid,
								    title,
                                    rebody + Request.Params["content"],
								    !Base.isNull(Request.Params["ishtml"])))
                    {
                        Base.setAction(0, "恭喜您！发表主题回复成功。");
                        returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
                    }
                    else
                    {
                        Base.setAction(1, "对不起！发表主题回复失败。");
                        returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
                    }
                    }
                    }
                }
                else
                {
                    Base.setAction(1, "对不起！此主题不存在或已被删除。");
                    returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
                }
            }
            else
            {
                // Both the not-signed-in case and the missing-topic case return to the topic
                // detail page, not to the sign-in page.
                Base.setAction(1, "对不起！您还没有登录不能执行此操作，请先登录。");
                returnurl = Base.sysLocal + "/web/topic/detail.aspx?topicid=" + topicid;
            }

            Response.Redirect(returnurl);
		}
		#endregion
		#region Topic_Deletes 方法 // 删除选定的主题

		private void Topic_Deletes()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));

			// The return address is fixed first, so every branch except the not-signed-in one
			// redirects through it.
			returnurl = Base.returnUrl("../personal/topic/default.aspx");

			if (Base.isNull(Request.Params["Topic"]))
				Base.setAction(1, "对不起！永久删除主题失败，您没有选择任何主题。");
			else if (puserid > 0)
			{
				Topic topic = new Topic();
				// 没有主题管理权限的会员只能删除自己发表的主题
				bool popem = true;
				// Members with canTopic of 0 or less must own every listed ID. The comma-separated
				// list is checked one ID at a time, and one missing or foreign topic makes popem
				// false, so nothing is deleted. For example, with "12,15" where topic 15 belongs
				// to another member, count stays 0.
				if (Base.toInt(Base.getSession("canTopic")) <= 0)
					foreach (string id in Request.Params["Topic"].Split(','))
					{
						Hashtable info = topic.Detail(Base.toInt(id));
						popem = popem && info != null && Base.toInt(info["UserID"]) == puserid;
					}
				// Members with canTopic above 0 skip the ownership loop, and the whole list string
				// goes to topic.Delete. Its return value is the deleted count.
				int count = popem ? topic.Delete(Request.Params["Topic"]) : 0;

				if (count > 0)
					Base.setAction(0, "恭喜您！永久删除主题成功，有 " + count + " 个主题被删除。");
				else
					Base.setAction(1, "对不起！永久删除主题失败。");
			}
			else
			{
				Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
				returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/topic/default.aspx";
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Topic_Delete 方法 // 临时删除主题

		private void Topic_Delete()
		{
            string returnurl = "";
            int    puserid   = Base.toInt(Base.getSession("ID"));
            // This handles one topic or reply at a time. It passes topic.Delete a grey marker text
            // and the request's remark rather than a list of IDs.
            int    topicid   = Base.toInt(Request.Params["TopicID"], 0);

            if (puserid > 0)
            {
                Topic topic = new Topic();
                // 检查要被删除的目标主题
                Hashtable info = topic.Detail(topicid);
                if (info == null)
                {
                    Base.setAction(1, "对不起！临时删除主题失败，所选主题不存在或已删除。");
                    returnurl = "../../web/topic/default.aspx";
                }
                else
                {
                // 检查当前的主题是主题回复还是一个主题
                int     parentid = Base.toInt(info["ParentID"]);
                // A ParentID of 0 marks a top-level topic. A reply redirects to its parent thread,
                // so reply 57 with ParentID 12 returns to detail.aspx?topicid=12.
                int     formtopicid = parentid == 0 ? topicid : parentid;

                // 检查操作会员是不是作者或者管理员
                if (puserid != Base.toInt(info["UserID"]) && Base.toInt(Base.getSession("canTopic")) <= 0)
                {
                    // Reached when the member is neither the topic's author nor holds canTopic
                    // above 0.
                    Base.setAction(1, "对不起！您没有权限执行此操作。");
                    returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                }
                // 检查操作会员是不是执行过同样的操作
                else if (topic.isAction(topicid, puserid, Actions.Topic_Remove)) 
                {
                    // isAction found an earlier Topic_Remove by this member on this topic, so the
                    // repeat is refused.
                    Base.setAction(1, "对不起！您不能对同一主题执行多次删除操作。");
                    returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                }
                else
                {
                // The marker names who removed the post: the author label when the session member
                // wrote it, otherwise the administrator label, which here means a canTopic holder.
                // typename picks the word for topic or reply.
                string  operater = puserid == Base.toInt(info["UserID"]) ? "作者" : "管理员";
                string  typename = parentid == 0 ? "主题" : "回复";

                if (topic.Delete(topicid, "<font color=\"#969696\"> ===== 此" + typename + "已被[" + operater + "]删除 ===== </font>", Request.Params["remark"]))
                {
                    Base.setAction(0, "恭喜您！删除" + (parentid == 0 ? "主题" : "回复") + "成功。");
                    returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                }
                else
                {
                    Base.setAction(1, "对不起！删除" + (parentid == 0 ? "主题" : "回复") + "失败。");
                    returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                }
                }
                }
            }
            else
            {
                Base.setAction(1, "对不起！您还没有登录不能执行此操作，请先登录。");
                returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/topic/default.aspx";
            }

            Response.Redirect(returnurl);
		}
		#endregion
		#region Topic_Complaint 方法 // 举报主题

		private void Topic_Complaint()
		{
            string returnurl = "";
            int    puserid   = Base.toInt(Base.getSession("ID"));
            int    topicid   = Base.toInt(Request.Params["TopicID"], 0);

            if (puserid > 0)
            {
                // Any signed-in member may complain about any topic or reply; there is no author
                // or canTopic check here.
                Topic topic = new Topic();
                // 检查要被举报的目标主题
                Hashtable info = topic.Detail(topicid);
                if (info == null)
                {
                    Base.setAction(1, "对不起！临时删除主题失败，所选主题不存在或已删除。");
                    returnurl = "../../web/topic/default.aspx";
                }
                else
                {
                    // 检查当前的主题是主题回复还是一个主题
                    int     parentid = Base.toInt(info["ParentID"]);
                    // formtopicid follows the same rule as in Topic_Delete, so a complaint about a
                    // reply returns to its parent thread.
                    int     formtopicid = parentid == 0 ? topicid : parentid;

                    // 检查操作会员是不是执行过同样的操作
                    if (topic.isAction(topicid, puserid, Actions.Topic_Complaint)) 
                    {
                        // Reached when isAction reports an earlier Topic_Complaint by this member
                        // on this topic, so the repeat complaint is refused.
                        Base.setAction(1, "对不起！您不能对同一主题执行多次举报操作。");
                        returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                    }
                    else if (topic.Complaint(topicid, Request.Params["remark"]))
                    {
                        Base.setAction(0, "恭喜您！举报" + (parentid == 0 ? "主题" : "主题回复") + "成功。");
                        returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                    }
                    else
                    {
                        Base.setAction(1, "对不起！举报" + (parentid == 0 ? "主题" : "主题回复") + "失败。");
                        returnurl = "../../web/topic/detail.aspx?topicid=" + formtopicid;
                    }
                }
            }
            else
            {
                Base.setAction(1, "对不起！您还没有登录不能执行此操作，请先登录。");
                returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/topic/default.aspx";
            }

            Response.Redirect(returnurl);
		}
		#endregion

		#region Special_Create 方法 // 创建新的专辑
		private void Special_Create()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));

			if (Base.isNull(Request.Params["name"]))
			{
				Base.setAction(1, "对不起！创建新专辑失败，标题不能为空。");
				returnurl = Base.sysLocal + "/web/personal/special/detail.aspx";
			}
			else if (puserid > 0)
			{
				User user = new User();
				// The member record is loaded to confirm that the session ID still names a member
				// before the album is created under that ID.
				Hashtable info = user.Detail(puserid);

				if (info == null)
				{
					Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
					returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/special/detail.aspx";
				}
				else
				{
					Special special = new Special();
					// type goes through Base.toInt and content may be empty. Create returns true
					// on success, which leads to the album list.
					bool isTrue = special.Create(puserid, Request.Params["name"], Base.toInt(Request.Params["type"]), Request.Params["content"]);

					if (isTrue)
					{
						Base.setAction(0, "恭喜您！创建新专辑成功。");
						returnurl = Base.sysLocal + "/web/personal/special/default.aspx";
					}
					else
					{
						Base.setAction(1, "对不起！创建新专辑失败。");
						returnurl = Base.sysLocal + "/web/personal/special/detail.aspx";
					}
				}
			}
			else
			{
				Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
				returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/special/detail.aspx";
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Special_Modify 方法 // 修改专辑信息
		private void Special_Modify()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));
			int specialid = Base.toInt(Request.Params["specialid"]);

			if (Base.isNull(Request.Params["name"]))
			{
				Base.setAction(1, "对不起！修改专辑信息失败，标题不能为空。");
				returnurl = Base.sysLocal + "/web/personal/special/detail.aspx?specialid=" + specialid;
			}
			else if (puserid > 0)
			{
				User user = new User();
				Hashtable info = user.Detail(puserid);

				if (info == null)
				{
					Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
					returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/special/detail.aspx?specialid=" + specialid;
				}
				else
				{
					// The && chain calls special.Modify only when the album exists and its UserID
					// equals the session ID. A missing album, another member's album and a failed
					// update all give the same failure message.
					Special special = new Special();
					Hashtable sinfo = special.Detail(specialid);
					// 只能修改自己创建的专辑
					bool isTrue = sinfo != null && Base.toInt(sinfo["UserID"]) == puserid && special.Modify(specialid, Request.Params["name"], Base.toInt(Request.Params["type"]), Request.Params["content"]);

					if (isTrue)
					{
						Base.setAction(0, "恭喜您！修改专辑信息成功。");
						returnurl = Base.sysLocal + "/web/personal/special/default.aspx";
					}
					else
					{
						Base.setAction(1, "对不起！修改专辑信息失败。");
						returnurl = Base.sysLocal + "/web/personal/special/detail.aspx?specialid=" + specialid;
					}
				}
			}
			else
			{
				Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
				returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/special/detail.aspx?specialid=" + specialid;
			}

			Response.Redirect(returnurl);
		}
		#endregion
		#region Special_Delete 方法 // 删除专辑
		private void Special_Delete()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));
			int specialid = Base.toInt(Request.Params["specialid"]);

			if (specialid > 0)
			{
				Special special = new Special();
				// Deletion runs only for a signed-in member who owns the album. Otherwise count
				// stays 0 and the generic failure is shown; there is no separate sign-in redirect
				// here.
				Hashtable info = special.Detail(specialid);
				// 只能删除自己创建的专辑
				int count = puserid > 0 && info != null && Base.toInt(info["UserID"]) == puserid ? special.Delete(specialid) : 0;

				if (count > 0)
					Base.setAction(0, "恭喜您！删除专辑成功。");
				else
					Base.setAction(1, "对不起！删除专辑失败。");
			}
			else
				Base.setAction(1, "对不起！删除专辑失败，您没有选择专辑。");

			// Every outcome returns through Base.returnUrl, with the album list as the fallback
			// path.
			returnurl = Base.returnUrl("../personal/special/default.aspx");
			Response.Redirect(returnurl);
		}
		#endregion
		#region Special_Topic_Entry 方法 // 将主题添加进专辑中
		private void Special_Topic_Entry()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));
			int specialid = Base.toInt(Request.Params["specialid"]);

			// The default return is the album's manage page; only the not-signed-in branch
			// replaces it with the sign-in link.
			returnurl = Base.returnUrl("../personal/special/manage.aspx?specialid=" + specialid);

			if (Base.isNull(Request.Params["TopicsID"]))
				Base.setAction(1, "对不起！为专辑添加主题失败，您没有选择任何主题。");
			else if (specialid > 0)
			{
				if (puserid > 0)
				{
					Special special = new Special();
					// The TopicsID string is handed whole to Add_Topics, and only for the album's
					// owner. count is the number of topics it reports as added.
					Hashtable info = special.Detail(specialid);
					// 只能为自己创建的专辑添加主题
					int count = info != null && Base.toInt(info["UserID"]) == puserid ? special.Add_Topics(specialid, Request.Params["TopicsID"]) : 0;
					if (count > 0)
						Base.setAction(0, "恭喜您！为专辑添加主题成功，添加了 " + count + " 个主题。");
					else
						Base.setAction(1, "对不起！为专辑添加主题失败。");
				}
				else
				{
					Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
					returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/topic/default.aspx";
				}
			}
			else
				Base.setAction(1, "对不起！为专辑添加主题失败，您没有选择专辑。");

			Response.Redirect(returnurl);
		}
		#endregion
		#region Special_Topic_Delete 方法 // 将主题从专辑中删除
		private void Special_Topic_Delete()
		{
			string returnurl = "";
			int puserid = Base.toInt(Base.getSession("ID"));
			int specialid = Base.toInt(Request.Params["specialid"]);

			// This reads its topic list from the Topic parameter, while adding reads TopicsID, so
			// each form must post the matching name.
			returnurl = Base.returnUrl("../personal/special/manage.aspx?specialid=" + specialid);

			if (Base.isNull(Request.Params["Topic"]))
				Base.setAction(1, "对不起！从专辑中删除主题失败，您没有选择任何主题。");
			else if (specialid > 0)
			{
				if (puserid > 0)
				{
					Special special = new Special();
					// The same ownership test as adding applies: Remove_Topics runs only when the
					// album exists and belongs to the session member. count is the number of
					// topics it reports as removed.
					Hashtable info = special.Detail(specialid);
					// 只能从自己创建的专辑中删除主题
					int count = info != null && Base.toInt(info["UserID"]) == puserid ? special.Remove_Topics(specialid, Request.Params["Topic"]) : 0;

					if (count > 0)
						Base.setAction(0, "恭喜您！从专辑中删除主题成功，删除了 " + count + " 个主题。");
					else
						Base.setAction(1, "对不起！从专辑中删除主题失败。");
				}
				else
				{
					Base.setAction(1, "对不起！您还没有登录或者离开太久，请先登录。");
					// Not-signed-in members are sent to sign in with the personal topic list as
					// the return page, not the album's manage page.
					returnurl = Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.sysLocal + "/web/personal/topic/default.aspx";
				}
			}
			else
				Base.setAction(1, "对不起！从专辑中删除主题失败，您没有选择专辑。");

			Response.Redirect(returnurl);
		}
		#endregion
		#region Default 方法 // 未指定命令
		private void Default()
		{
		}
		#endregion
	}
}

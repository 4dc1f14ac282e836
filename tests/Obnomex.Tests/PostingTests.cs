/*
 * Integration tests for topics, covering posting, replies, recommending, reporting, deleting, the
 * personal topic lists and the editor's picker dialogs. Helpers create members and sign them in,
 * insert topics and replies straight into DB_TOPIC, and edit topSettings in the web root's
 * Ini.config. Every config change is restored in a finally block so later tests see the default
 * settings. Handler responses redirect, so Message looks for the notice on the redirected page or
 * on the page after it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Obnomex.Tests
{
	[Collection("site")]
	public class PostingTests
	{
		/// <summary>
		/// The fixture is shared across the "site" collection, so titles and names come from
		/// SiteFixture.Unique and assertions filter on IDs or titles.
		/// </summary>
		readonly SiteFixture site;
		public PostingTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// All topic commands are posted or sent here, with the Command field choosing the action.
		/// </summary>
		const string Handler = "/web/service/topic_action.aspx";

		/// <summary>建一个会员并登录，返回会话；id 为其会员 ID</summary>
		Session Signed(string nick, out int id, int grade = 1)
		{
			id = site.Member(nick + "@x.test", "pass1234", grade);
			var s = new Session(site);
			s.SignIn(nick + "@x.test", "pass1234");
			return s;
		}

		/// <summary>
		/// Creates a member without signing in and returns its ID; used for topic authors other
		/// than the acting member.
		/// </summary>
		int Member(string prefix)
		{
			return site.Member(SiteFixture.Unique(prefix) + "@x.test", "pass1234");
		}

		/// <summary>
		/// Inserts into category 1, uses the title for both Title and Title_Html, and builds the
		/// content as a prefix plus the title. PDate is set an hour back. A parentid of 0 makes a
		/// top-level topic, and any other value makes a reply under that topic. Shared titles such
		/// as "Re:" resolve to the newest row through MAX(ID).
		/// </summary>
		int Topic(int userid, string title, int parentid = 0)
		{
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID, ParentID, PDate) VALUES (@p0, @p0, @p1, @p2, 1, @p3, datetime('now','localtime','-1 hour'))",
				title, "正文：" + title, userid, parentid);
			return Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_TOPIC WHERE Title=@p0", title));
		}

		/// <summary>处理程序转向的页面显示的提示；转向的页面不显示提示时，取下一页的提示</summary>
		string Message(Session s, string html)
		{
			return html.Contains("cls_success") || html.Contains("cls_error") ? html : s.Get("/web/personal/topic/myreply.aspx");
		}

		/// <summary>在 web 根副本的 Ini.config 中改一项 topSettings，返回原文以便还原</summary>
		string SetTop(string key, string value)
		{
			var ini = Path.Combine(site.WebRoot, "resource", "configs", "Ini.config");
			var text = File.ReadAllText(ini);
			// Replaces only the value attribute of the entry with the given key. The text read
			// before the change is returned, so a second SetTop in the same test still leaves the
			// first call's result as the true original for Restore.
			File.WriteAllText(ini, Regex.Replace(text, "key=\"" + key + "\" value=\"[^\"]*\"", "key=\"" + key + "\" value=\"" + value + "\""));
			return text;
		}

		void Restore(string text)
		{
			// Writes back the whole saved file, which also undoes any later SetTop calls made in
			// between.
			File.WriteAllText(Path.Combine(site.WebRoot, "resource", "configs", "Ini.config"), text);
		}

		[Fact]
		public void PostFormPostsATopicWithTags()
		{
			string nick = SiteFixture.Unique("pa"), title = SiteFixture.Unique("新主题");
			int uid;
			var s = Signed(nick, out uid);
			var form = s.Get("/web/personal/topic/post.aspx");
			Assert.Contains("name=\"Command\" value=\"Topic_Post\"", form);
			Assert.Contains("<option value=\"1\">", form);
			Assert.Contains("editor.js", form);

			// The tags field is space-separated, and ishtml 1 keeps the markup in the content.
			var html = s.Post(Handler, "Command", "Topic_Post", "title", title + "<i>斜</i>", "sortid", "1", "tags", "甲标签 乙标签", "content", "<b>正文</b>", "ishtml", "1");
			Assert.EndsWith("/web/personal/topic/default.aspx", s.LastUrl);
			Assert.Contains("恭喜您！发表新主题成功", html);
			// The listing shows the title HTML-escaped, while the row at the next line stores it
			// raw.
			Assert.Contains(title + "&lt;i&gt;斜&lt;/i&gt;", html);
			int id = Convert.ToInt32(site.Sql("SELECT ID FROM DB_TOPIC WHERE Title=@p0 AND UserID=@p1 AND Content='<b>正文</b>'", title + "<i>斜</i>", uid));
			// The two space-separated tags become two DB_TOPIC_TAG rows, read back here as one
			// comma-joined string.
			Assert.Equal("甲标签,乙标签", site.Sql("SELECT group_concat(TagName) FROM DB_TOPIC_TAG WHERE TopicID=@p0", id));
		}

		[Fact]
		public void AuditingOnMakesATopicWaitAndOffPublishesIt()
		{
			string waiting = SiteFixture.Unique("待审主题"), open = SiteFixture.Unique("公开主题");
			int a, b;
			var sa = Signed(SiteFixture.Unique("au"), out a);
			var sb = Signed(SiteFixture.Unique("ao"), out b);
			// The original text is kept and restored in finally, even if an assertion fails.
			var ini = SetTop("auditing", "true");
			try
			{
				var html = sa.Post(Handler, "Command", "Topic_Post", "title", waiting, "sortid", "1", "content", "正文");
				Assert.Contains("但需管理员审核通过后才可浏览", html);
				Assert.Contains("待审", html);
				Assert.Equal(0L, site.Sql("SELECT State FROM DB_TOPIC WHERE Title=@p0", waiting));

				SetTop("auditing", "false");
				html = sb.Post(Handler, "Command", "Topic_Post", "title", open, "sortid", "1", "content", "正文");
				Assert.Contains("恭喜您！发表新主题成功。", html);
				Assert.Equal(1L, site.Sql("SELECT State FROM DB_TOPIC WHERE Title=@p0", open));
			}
			finally { Restore(ini); }
			// An anonymous visitor sees only the published topic on the home page.
			var home = new Session(site).Get("/");
			Assert.Contains(open, home);
			Assert.DoesNotContain(waiting, home);
		}

		[Fact]
		public void PostWithoutTitleContentOrCategoryOrSignInIsRefused()
		{
			string title = SiteFixture.Unique("缺项");
			int uid;
			var s = Signed(SiteFixture.Unique("pv"), out uid);
			// Each single missing field is refused, and Message fetches the notice if the redirect
			// target does not show it.
			Assert.Contains("标题不能为空", Message(s, s.Post(Handler, "Command", "Topic_Post", "title", "", "sortid", "1", "content", "正文")));
			Assert.Contains("主题正文不能为空", Message(s, s.Post(Handler, "Command", "Topic_Post", "title", title, "sortid", "1", "content", "")));
			Assert.Contains("请选择主题所属的分类", Message(s, s.Post(Handler, "Command", "Topic_Post", "title", title, "sortid", "", "content", "正文")));
			Assert.EndsWith("/web/personal/topic/post.aspx", s.LastUrl);

			var anonymous = new Session(site);
			anonymous.Post(Handler, "Command", "Topic_Post", "title", title, "sortid", "1", "content", "正文");
			Assert.Contains("/web/member/signin.aspx", anonymous.LastUrl);
			// The sign-in redirect stored nothing, and neither did any of the refused posts above,
			// since uid has no topics at all.
			Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE Title=@p0 OR UserID=@p1", title, uid));
		}

		[Fact]
		public void PostingAgainWithinTheTimeSpanIsRefused()
		{
			int uid;
			var s = Signed(SiteFixture.Unique("pt"), out uid);
			int topic = Topic(Member("po"), SiteFixture.Unique("别人的主题"));
			// With timeSpan 2, the second post right after the first is refused, and so is a
			// reply, with the same notice.
			var ini = SetTop("timeSpan", "2");
			try
			{
				s.Post(Handler, "Command", "Topic_Post", "title", SiteFixture.Unique("第一篇"), "sortid", "1", "content", "正文");
				var html = s.Post(Handler, "Command", "Topic_Post", "title", SiteFixture.Unique("第二篇"), "sortid", "1", "content", "正文");
				Assert.Contains("您发表主题的速度太快了", Message(s, html));
				html = s.Post(Handler, "Command", "Topic_Reply", "topicid", topic.ToString(), "content", "太快的回复");
				Assert.Contains("您发表主题的速度太快了", Message(s, html));
				Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE UserID=@p0", uid));

				// A value of 0 lifts the limit, so the third post goes through and the count moves
				// from 1 to 2.
				SetTop("timeSpan", "0");
				s.Post(Handler, "Command", "Topic_Post", "title", SiteFixture.Unique("第三篇"), "sortid", "1", "content", "正文");
				Assert.Equal(2L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE UserID=@p0", uid));
			}
			finally { Restore(ini); }
		}

		[Fact]
		public void ReplyGoesUnderTheTopic()
		{
			int b;
			int a = Member("ra");
			var s = Signed(SiteFixture.Unique("rb"), out b);
			string title = SiteFixture.Unique("被回复");
			int topic = Topic(a, title);
			// An empty quiteid means no quote; the handler redirects to the topic's detail page.
			s.Post(Handler, "Command", "Topic_Reply", "topicid", topic.ToString(), "quiteid", "", "content", "我的回复", "ishtml", "");
			Assert.Contains("/web/topic/detail.aspx?topicid=" + topic, s.LastUrl);
			Assert.Equal("Re:" + title, site.Sql("SELECT Title FROM DB_TOPIC WHERE ParentID=@p0 AND UserID=@p1 AND Content='我的回复'", topic, b));
			// Posting the reply raises the parent's RCount from 0 to 1.
			Assert.Equal(1L, site.Sql("SELECT RCount FROM DB_TOPIC WHERE ID=@p0", topic));
		}

		[Fact]
		public void ReplyWithAQuoteCarriesTheQuotedReply()
		{
			int c;
			int a = Member("qa");
			int b = Member("qb");
			var s = Signed(SiteFixture.Unique("qc"), out c);
			int topic = Topic(a, SiteFixture.Unique("引用主题"));
			// This reply's content, from the Topic helper, is the prefix plus "Re:", which is the
			// text expected inside the quote block.
			int quoted = Topic(b, "Re:", topic);
			s.Post(Handler, "Command", "Topic_Reply", "topicid", topic.ToString(), "quiteid", quoted.ToString(), "content", "同意", "ishtml", "1");
			// The stored content is the quote div, then the &nbsp; <br> separator, then the new
			// text.
			Assert.Equal("<div class=\"quite\">正文：Re:</div>&nbsp; <br>同意", site.Sql("SELECT Content FROM DB_TOPIC WHERE ParentID=@p0 AND UserID=@p1", topic, c));
		}

		[Fact]
		public void RecommendThroughAjaxCountsOnce()
		{
			int b;
			int a = Member("ja");
			var s = Signed(SiteFixture.Unique("jb"), out b);
			int topic = Topic(a, SiteFixture.Unique("推荐主题"));
			// The ajax call answers "0" on success, adds one to JCount and records an attention
			// row of Type 2 for the recommending member.
			Assert.Equal("0", s.Get("/web/service/ajax_action.aspx?Command=Topic_Jugde&topicid=" + topic).Trim());
			Assert.Equal(1L, site.Sql("SELECT JCount FROM DB_TOPIC WHERE ID=@p0", topic));
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC_ATTENTION WHERE TopicID=@p0 AND UserID=@p1 AND Type=2", topic, b));
			// common.js carries the client function that calls this ajax command.
			var js = s.Get("/resource/skins/default/common.js");
			Assert.Contains("function do_topic_judge(topicid)", js);
			Assert.Contains("Command=Topic_Jugde&topicid=", js);
		}

		[Fact]
		public void RecommendTwiceOwnMissingOrSignedOutIsRefused()
		{
			int a, b;
			var sa = Signed(SiteFixture.Unique("ka"), out a);
			var sb = Signed(SiteFixture.Unique("kb"), out b);
			int topic = Topic(a, SiteFixture.Unique("推荐规则"));
			string url = "/web/service/ajax_action.aspx?Command=Topic_Jugde&topicid=";
			// Result codes traced: 0 for the first recommend, 2 for a repeat, 3 for the author's
			// own topic, 4 for a topic ID that does not exist, and 5 for a signed-out session.
			// JCount stays at 1 through all of them.
			Assert.Equal("0", sb.Get(url + topic).Trim());
			Assert.Equal("2", sb.Get(url + topic).Trim());
			Assert.Equal("3", sa.Get(url + topic).Trim());
			Assert.Equal("4", sb.Get(url + "99999999").Trim());
			Assert.Equal("5", new Session(site).Get(url + topic).Trim());
			Assert.Equal(1L, site.Sql("SELECT JCount FROM DB_TOPIC WHERE ID=@p0", topic));
		}

		[Fact]
		public void ReportThroughTheActionPage()
		{
			int b;
			int a = Member("ca");
			var s = Signed(SiteFixture.Unique("cb"), out b);
			int topic = Topic(a, SiteFixture.Unique("被举报"));
			// The Complaint action page builds a form that posts Topic_Complaint with the topic ID
			// and a remark.
			var page = s.Get("/web/topic/action.aspx?Command=Complaint&topicid=" + topic);
			Assert.Contains("value=\"Topic_Complaint\"", page);
			Assert.Contains("name=\"topicid\" id=\"topicid\" type=\"hidden\" value=\"" + topic + "\"", page);
			Assert.Contains("name=\"remark\"", page);

			s.Post(Handler, "Command", "Topic_Complaint", "topicid", topic.ToString(), "remark", "广告内容");
			// A report is stored in DB_TOPIC_MANAGE with Action 1, the reporter as ManageID and
			// the posted remark.
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC_MANAGE WHERE TopicID=@p0 AND Action=1 AND ManageID=@p1 AND Remark='广告内容'", topic, b));
			var html = s.Post(Handler, "Command", "Topic_Complaint", "topicid", topic.ToString(), "remark", "再次");
			Assert.Contains("您不能对同一主题执行多次举报操作", Message(s, html));

			// The report page shows the topic title HTML-escaped.
			var marked = s.Get("/web/topic/action.aspx?Command=Complaint&topicid=" + Topic(a, "<b>举报标题</b>"));
			Assert.Contains("&lt;b&gt;举报标题&lt;/b&gt;", marked);
			Assert.DoesNotContain("<b>举报标题</b>", marked);
		}

		[Fact]
		public void AuthorDeletesOwnReplyOnceAndOthersMayNot()
		{
			int b, c;
			int a = Member("da");
			var sb = Signed(SiteFixture.Unique("db"), out b);
			var sc = Signed(SiteFixture.Unique("dc"), out c);
			int topic = Topic(a, SiteFixture.Unique("删除回复"));
			int reply = Topic(b, "Re:", topic);
			Assert.Contains("function do_topic_delete(parentid, topicid)", sb.Get("/resource/skins/default/common.js"));

			// c is not the author, and both the action page and the handler refuse the delete.
			Assert.Contains("您没有权限执行此操作", Message(sc, sc.Get("/web/topic/action.aspx?Command=Delete&topicid=" + reply)));
			Assert.Contains("您没有权限执行此操作", Message(sc, sc.Get(Handler + "?Command=Topic_Delete&TopicID=" + reply)));

			sb.Get(Handler + "?Command=Topic_Delete&TopicID=" + reply);
			Assert.Contains("/web/topic/detail.aspx?topicid=" + topic, sb.LastUrl);
			// An author's delete keeps the row but replaces its content with a grey notice naming
			// the author. The old content is saved in DB_TOPIC_MANAGE with Action 0.
			Assert.Equal("<font color=\"#969696\"> ===== 此回复已被[作者]删除 ===== </font>", site.Sql("SELECT Content FROM DB_TOPIC WHERE ID=@p0", reply));
			Assert.Equal("正文：Re:", site.Sql("SELECT Content FROM DB_TOPIC_MANAGE WHERE TopicID=@p0 AND Action=0", reply));
			// A second delete of the same reply is refused.
			Assert.Contains("您不能对同一主题执行多次删除操作", Message(sb, sb.Get(Handler + "?Command=Topic_Delete&TopicID=" + reply)));

			// An administrator's delete of the topic itself puts the administrator wording into
			// the notice.
			var admin = new Session(site);
			admin.SignIn("admin@obnomex.local", "admin888");
			admin.Get(Handler + "?Command=Topic_Delete&TopicID=" + topic);
			Assert.Equal("<font color=\"#969696\"> ===== 此主题已被[管理员]删除 ===== </font>", site.Sql("SELECT Content FROM DB_TOPIC WHERE ID=@p0", topic));
		}

		[Fact]
		public void MyTopicsSearchOrderPageAndDeleteTheChecked()
		{
			int uid;
			var s = Signed(SiteFixture.Unique("mt"), out uid);
			int first = 0, second = 0;
			for (int i = 1; i <= 13; i++)
			{
				int id = Topic(uid, SiteFixture.Unique("我的主题" + i.ToString("00") + "-"));
				// PDate is set to i - 80 minutes, so topic 1 is the oldest at 79 minutes ago and
				// topic 13 the newest at 67 minutes ago.
				site.Sql("UPDATE DB_TOPIC SET PDate=datetime('now','localtime',@p1) WHERE ID=@p0", id, (i - 80) + " minutes");
				if (i == 1) first = id;
				if (i == 2) second = id;
			}
			var list = s.Get("/web/personal/topic/default.aspx");
			Assert.Contains("共有 <label>13</label> 个主题", list);
			// Thirteen topics fill two pages, so page 2 of the newest-first order holds the oldest
			// topic.
			Assert.Contains("[第1页/共2页]", list);
			Assert.Contains("name=\"Topic\" value=\"" + first + "\"", s.Get("/web/personal/topic/default.aspx?sorder=PDate%20Desc&searchkey=&pageid=2"));
			// Only the fifth title contains "我的主题05"; the chosen sort order is echoed as the
			// selected option.
			var found = s.Get("/web/personal/topic/default.aspx?searchkey=" + Uri.EscapeDataString("我的主题05") + "&sorder=" + Uri.EscapeDataString("PDate Asc"));
			Assert.Contains("共有 <label>1</label> 个主题", found);
			Assert.Contains("<option selected=\"selected\" value=\"PDate Asc\">", found);

			int other = Topic(Member("mo"), SiteFixture.Unique("别人的主题"));
			// Including another member's topic makes the whole batch fail, and neither ID is
			// deleted. The next batch therefore still removes first and second, taking 13 down to
			// 11.
			Assert.Contains("对不起！永久删除主题失败。", s.Post(Handler, "Command", "Topic_Deletes", "Topic", first.ToString(), "Topic", other.ToString()));
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ID=@p0", other));

			var after = s.Post(Handler, "Command", "Topic_Deletes", "Topic", first.ToString(), "Topic", second.ToString(),
				"returnurl", site.BaseUrl + "/web/personal/topic/default.aspx");
			Assert.Contains("有 2 个主题被删除", after);
			Assert.Contains("共有 <label>11</label> 个主题", after);
		}

		[Fact]
		public void MyRepliesListTheTopicsIRepliedTo()
		{
			int b;
			int a = Member("ya");
			var s = Signed(SiteFixture.Unique("yb"), out b);
			string title = SiteFixture.Unique("回复过的");
			int topic = Topic(a, title);
			// Only the first topic gets a reply from b, so the count is 1 even though a owns two
			// topics.
			Topic(b, "Re:", topic);
			Topic(a, SiteFixture.Unique("没回复的"));
			var html = s.Get("/web/personal/topic/myreply.aspx");
			Assert.Contains("共回复过 <label>1</label> 个主题", html);
			Assert.Contains(title, html);
		}

		[Fact]
		public void WhoRecommendedMeByDateAndOnlyWithCanAttention()
		{
			string fan = SiteFixture.Unique("wf");
			int a, b, c;
			var sa = Signed(SiteFixture.Unique("wa"), out a);
			var sb = Signed(fan, out b);
			int topic = Topic(a, SiteFixture.Unique("有人推荐"));
			// b recommends a's topic, so a's attention page lists b's name.
			sb.Get("/web/service/ajax_action.aspx?Command=Topic_Jugde&topicid=" + topic);
			var html = sa.Get("/web/personal/topic/attention.aspx");
			Assert.Contains("calendar.js", html);
			Assert.Contains("onclick=\"calendar(this);\"", html);
			Assert.Contains(fan, html);
			// A date range long before the recommendation leaves it out.
			Assert.DoesNotContain(fan, sa.Get("/web/personal/topic/attention.aspx?fdate=2000-1-1&tdate=2000-1-31"));

			string grade = SiteFixture.Unique("无关注");
			// A grade with canAttention 0 keeps its member off the attention page, and the request
			// is redirected elsewhere.
			site.Sql("INSERT INTO DB_GRADE (Name, canPost, canAttention) VALUES (@p0, 1, 0)", grade);
			var sc = Signed(SiteFixture.Unique("wc"), out c, Convert.ToInt32(site.Sql("SELECT ID FROM DB_GRADE WHERE Name=@p0", grade)));
			sc.Get("/web/personal/topic/attention.aspx");
			Assert.DoesNotContain("attention.aspx", sc.LastUrl);
		}

		[Fact]
		public void EditorDialogsListImagesFilesTopicsAndMedia()
		{
			int uid;
			var s = Signed(SiteFixture.Unique("ea"), out uid);
			// Three files with jpg, zip and mp3 extensions, one for each dialog type.
			site.Sql("INSERT INTO DB_USER_FILE (UserID, Name, Normal, Extension) VALUES (@p0, '图一', '/Resources/uploads/e1.jpg', 'jpg'), (@p0, '压缩包', '/Resources/uploads/e2.zip', 'zip'), (@p0, '歌', '/Resources/uploads/e3.mp3', 'mp3')", uid);
			int zip = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER_FILE WHERE UserID=@p0 AND Name='压缩包'", uid));
			int mp3 = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER_FILE WHERE UserID=@p0 AND Name='歌'", uid));
			int topic = Topic(uid, SiteFixture.Unique("可链接"));
			foreach (var page in new[] { "getimage", "getlink", "getmedia" })
			{
				var dialog = s.Get("/web/personal/topic/" + page + ".aspx");
				Assert.Contains("editor.js", dialog);
				Assert.Contains("id=\"_pageid\"", dialog);
				Assert.Contains("id=\"_list\"", dialog);
			}
			string ajax = "/web/service/ajax_action.aspx?searchkey=&PageID=1&Command=";
			// Images are listed by their stored path, while files, topics and media are listed by
			// ID; editor.js turns those IDs into download or detail links.
			Assert.Contains("name=\"Image\" value=\"/Resources/uploads/e1.jpg\"", s.Get(ajax + "Editor_Images"));
			Assert.Contains("name=\"Link\" value=\"" + zip + "\"", s.Get(ajax + "Editor_Files"));
			Assert.Contains("name=\"Link\" value=\"" + topic + "\"", s.Get(ajax + "Editor_Topics"));
			Assert.Contains("name=\"Media\" value=\"" + mp3 + "\"", s.Get(ajax + "Editor_Medias"));
			var js = s.Get("/resource/skins/default/editor.js");
			Assert.Contains("/web/file/download.aspx?fileid=", js);
			Assert.Contains("/web/topic/detail.aspx?topicid=", js);
		}

		[Fact]
		public void MediaDialogPagerReloadsTheMediaList()
		{
			int uid;
			var s = Signed(SiteFixture.Unique("em"), out uid);
			// Eleven media files are more than one page, so the list gets a pager link to page 2.
			for (int i = 0; i < 11; i++)
				site.Sql("INSERT INTO DB_USER_FILE (UserID, Name, Normal, Extension) VALUES (@p0, @p1, '/Resources/uploads/m.mp3', 'mp3')", uid, "曲" + i);
			var html = s.Get("/web/service/ajax_action.aspx?Command=Editor_Medias&searchkey=&PageID=1");
			// The pager link sets _pageid to 2 and reloads the media list, not the link list.
			Assert.Contains("$('_pageid').value='2';IWE_Media_Get_Files();", html);
			Assert.DoesNotContain("IWE_Link_Get_Files", html);
			Assert.Contains("function IWE_Media_Get_Files()", s.Get("/resource/skins/default/editor.js"));
		}
	}
}

/*
 * Exercises the admin back end over HTTP: each test seeds rows straight into the database with
 * site.Sql, signs in through a Session, posts commands to the manage service pages, and then
 * checks both the returned HTML and the rows or files left behind. All tests share one
 * SiteFixture, injected through the xUnit "site" collection, so they share one site and one
 * database. Names made with SiteFixture.Unique keep one test's rows from matching another test's
 * text. Besides the normal paths, several tests store nicks and titles that contain markup and
 * assert that they come back HTML-encoded. Others check that visitors and plain members are
 * refused and that nothing changes.
 */
using System;
using System.IO;
using System.Net.Http;
using Xunit;

namespace Obnomex.Tests
{
	/// <summary>后台第二部分：主题（编辑、审核、举报、回收站）、会员、专辑、文件、界面风格</summary>
	[Collection("site")]
	public class AdminContentTests
	{
		readonly SiteFixture site;
		public AdminContentTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// Every call makes a new Session and signs in again as the administrator, so no two
		/// callers share cookies.
		/// </summary>
		Session Admin()
		{
			var s = new Session(site);
			s.SignIn("admin@obnomex.local", "admin888");
			return s;
		}

		int Topic(string title, int state, int userId = 1)
		{
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID, State) VALUES (@p0, @p0, @p1, @p2, 1, @p3)", title, "正文：" + title, userId, state);
			return Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_TOPIC"));
		}

		/// <summary>
		/// Inserts a special of Type 0 for the given owner and returns its ID, read back as MAX(ID)
		/// in the same way as Topic.
		/// </summary>
		int Special(string name, int userId)
		{
			site.Sql("INSERT INTO DB_SPECIAL (Name, Content, Type, UserID) VALUES (@p0, '说明', 0, @p1)", name, userId);
			return Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_SPECIAL"));
		}

		/// <summary>
		/// Builds an absolute address for the returnurl fields; after a command, the tests check
		/// the page that this address names.
		/// </summary>
		string Url(string path)
		{
			return site.BaseUrl + path;
		}

		[Fact]
		public void TopicsAreListedEditedAndPinned()
		{
			string title = SiteFixture.Unique("管理主题");
			int id = Topic(title, 1);
			// A fresh sort with a known name: after the edit, filtering the list by this sortid
			// must show that name.
			site.Sql("INSERT INTO DB_SORT (Name, Remark, ParentID, IDPath, NamePath) VALUES ('编辑后分类', '', 0, '-9', '-编辑后分类')");
			int sortId = Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_SORT"));
			var admin = Admin();

			var page = admin.Get("/manage/topic/default.aspx?searchkey=" + Uri.EscapeDataString(title));
			Assert.Contains(title, page);
			// The checkbox value ties the listed row to this topic's ID.
			Assert.Contains("name=\"Topic\" value=\"" + id + "\"", page);
			var form = admin.Get("/manage/topic/detail.aspx?topicid=" + id);
			Assert.Contains("value=\"" + title + "\"", form);
			Assert.Contains("正文：" + title, form);

			string edited = SiteFixture.Unique("改后标题");
			// Topic_Modify answers with the topic list, where the colour is applied to the new
			// title as a font tag.
			var list = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Modify", "topicid", id.ToString(), "title", edited,
				"color", "#FF0000", "sortid", sortId.ToString(), "tags", "甲,乙", "content", "<p>新的正文</p>");
			Assert.Contains("恭喜您！编辑主题信息成功。", list);
			Assert.Contains("<font color=\"#FF0000\">" + edited + "</font>", list);
			Assert.Contains("编辑后分类", admin.Get("/manage/topic/default.aspx?sortid=" + sortId));
			// A colour that holds markup must be stored HTML-encoded inside the attribute in
			// Title_Html, not as raw tags.
			admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Modify", "topicid", id.ToString(), "title", edited,
				"color", "<b>x</b>", "sortid", sortId.ToString(), "content", "<p>新的正文</p>");
			Assert.Equal("<font color=\"&lt;b&gt;x&lt;/b&gt;\">" + edited + "</font>", site.Sql("SELECT Title_Html FROM DB_TOPIC WHERE ID=@p0", id));

			// Topic_Setop is sent with the Topic field, like the list's checkboxes, rather than
			// topicid; the page it returns marks the topic as pinned.
			var pinned = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Setop", "Topic", id.ToString(), "returnurl", Url("/manage/topic/default.aspx?sortid=" + sortId));
			Assert.Contains("[置顶] <a href=\"../../web/topic/detail.aspx?topicid=" + id + "\"", pinned);

			// The author's nick and a new topic's title both hold markup, and the edit form and
			// the by-author list must show them encoded, never as raw tags.
			string nick = SiteFixture.Unique("tn");
			int author = site.Member(nick + "@x.test", "pass1234");
			site.Sql("UPDATE DB_USER SET Nick=@p0 WHERE ID=@p1", "<b>" + nick + "</b>", author);
			var marked = admin.Get("/manage/topic/detail.aspx?topicid=" + Topic("<b>后台标题</b>", 1, author));
			Assert.Contains("编辑主题“&lt;b&gt;后台标题&lt;/b&gt;”", marked);
			Assert.DoesNotContain("<b>后台标题</b>", marked);
			var byAuthor = admin.Get("/manage/topic/default.aspx?userid=" + author);
			Assert.Contains("会员“&lt;b&gt;" + nick + "&lt;/b&gt;”", byAuthor);
			Assert.DoesNotContain("<b>" + nick, byAuthor);
		}

		[Fact]
		public void AuditQueueApprovesOneTopicToThePublicListAndDeletesAnother()
		{
			// Both topics start in state 0, so neither is on the public home page before the
			// audit.
			string waiting = SiteFixture.Unique("待审核"), spam = SiteFixture.Unique("待删除");
			int id = Topic(waiting, 0), spamId = Topic(spam, 0);
			var admin = Admin();
			Assert.DoesNotContain(waiting, new Session(site).Get("/default.aspx"));

			var queue = admin.Get("/manage/topic/ready.aspx");
			Assert.Contains("name=\"Topic\" value=\"" + id + "\"", queue);
			Assert.Contains(spam, queue);

			// Approving takes the topic off the queue and puts it on the home page that a visitor
			// sees.
			var after = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Public", "Topic", id.ToString(), "returnurl", Url("/manage/topic/ready.aspx"));
			Assert.Contains("1 个主题通过审核", after);
			Assert.DoesNotContain(waiting, after);
			Assert.Contains(waiting, new Session(site).Get("/default.aspx"));

			// Topic_Deletes removes the row itself. COUNT is compared with 0L because Assert.Equal
			// on objects matches the type as well as the value, so the result must arrive as
			// Int64.
			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Deletes", "Topic", spamId.ToString(), "returnurl", Url("/manage/topic/ready.aspx"));
			Assert.Contains("有 1 个主题被删除", after);
			Assert.DoesNotContain(spam, after);
			Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ID=@p0", spamId));
		}

		[Fact]
		public void ReportedTopicIsRecycledRestoredAndRemoved()
		{
			string title = SiteFixture.Unique("被举报"), reason = SiteFixture.Unique("理由");
			int id = Topic(title, 1);
			// An Action 1 row in DB_TOPIC_MANAGE, with the reason in Remark, is what the complaint
			// page lists as a report.
			site.Sql("INSERT INTO DB_TOPIC_MANAGE (ParentID, TopicID, ManageID, Action, Content, Remark, Ip) VALUES (0, @p0, 1, 1, '', @p1, '127.0.0.1')", id, reason);
			var admin = Admin();

			var reports = admin.Get("/manage/topic/complaint.aspx");
			Assert.Contains(title, reports);
			Assert.Contains(reason, reports);
			Assert.Contains("'Topic_Recycle', 'topicid', " + id, reports);

			// Recycling replaces the topic's content with a deleted notice and moves the report
			// from the complaint page to the recycle bin.
			var after = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Recycle", "topicid", id.ToString(), "returnurl", Url("/manage/topic/complaint.aspx"));
			Assert.Contains("恭喜您！回收举报主题成功。", after);
			Assert.DoesNotContain(reason, after);
			Assert.Contains("此主题已被[管理员]删除", (string)site.Sql("SELECT Content FROM DB_TOPIC WHERE ID=@p0", id));
			Assert.Contains(reason, admin.Get("/manage/topic/recycle.aspx"));

			// Unrecycling puts the original content back, and the topic leaves the recycle list.
			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Unrecycle", "topicid", id.ToString(), "returnurl", Url("/manage/topic/recycle.aspx"));
			Assert.Contains("恭喜您！还原回收站主题成功。", after);
			Assert.DoesNotContain(title, after);
			Assert.Equal("正文：" + title, site.Sql("SELECT Content FROM DB_TOPIC WHERE ID=@p0", id));

			// The topic is recycled again first, so that Topic_Remove acts on a topic in the
			// recycle bin; the response to this call is not checked.
			admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Recycle", "topicid", id.ToString());
			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Topic_Remove", "topicid", id.ToString(), "returnurl", Url("/manage/topic/recycle.aspx"));
			Assert.Contains("恭喜您！彻底删除主题成功。", after);
			Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ID=@p0", id));
		}

		[Fact]
		public void DismissingAReportKeepsTheTopic()
		{
			string title = SiteFixture.Unique("误报"), reason = SiteFixture.Unique("误报理由");
			int id = Topic(title, 1);
			site.Sql("INSERT INTO DB_TOPIC_MANAGE (ParentID, TopicID, ManageID, Action, Content, Remark, Ip) VALUES (0, @p0, 1, 1, '', @p1, '127.0.0.1')", id, reason);

			// Dismissing a report only drops the report: the reason leaves the complaint page,
			// while the topic's content stays as written.
			var after = Admin().Post("/manage/service/topic_action.aspx", "Command", "Topic_Uncomplaint", "topicid", id.ToString(), "returnurl", Url("/manage/topic/complaint.aspx"));
			Assert.Contains("恭喜您！取消举报记录成功。", after);
			Assert.DoesNotContain(reason, after);
			Assert.Equal("正文：" + title, site.Sql("SELECT Content FROM DB_TOPIC WHERE ID=@p0", id));
		}

		[Fact]
		public void MembersAreFoundMovedToAGradeAndDeleted()
		{
			string a = SiteFixture.Unique("ua"), b = SiteFixture.Unique("ub");
			int aid = site.Member(a + "@x.test", "pass1234"), bid = site.Member(b + "@x.test", "pass1234");
			// One topic for member a, so the topic-count link in the member list reads 1.
			Topic(SiteFixture.Unique("会员主题"), 1, aid);
			var admin = Admin();

			// Searches by the whole email within grade 1, the grade in which a new member starts.
			var found = admin.Get("/manage/user/default.aspx?gradeid=1&searchkey=" + a + "@x.test");
			Assert.Contains("共有 <label>1</label> 个注册会员", found);
			Assert.Contains("name=\"User\" value=\"" + aid + "\"", found);
			Assert.Contains("<a href=\"../topic/default.aspx?userid=" + aid + "\">1</a>", found);
			Assert.Contains("共有 <label>1</label> 个注册会员", admin.Get("/manage/user/default.aspx?searchkey=" + b));

			// While in grade 1, the member may not open the topic manager and ends up on the
			// manage home page.
			var member = new Session(site);
			member.SignIn(a + "@x.test", "pass1234");
			member.Get("/manage/topic/default.aspx");
			Assert.EndsWith("/manage/default/default.aspx", member.LastUrl);

			// Moving a to grade 2 changes GradeID and takes a out of the default member search;
			// after a fresh sign-in, a can open the topic manager.
			var after = admin.Post("/manage/service/user_action.aspx", "Command", "User_Grade", "User", aid.ToString(), "togradeid", "2", "returnurl", Url("/manage/user/default.aspx"));
			Assert.Contains("有 1 个会员分组被重设", after);
			Assert.Equal(2L, site.Sql("SELECT GradeID FROM DB_USER WHERE ID=@p0", aid));
			Assert.Contains("共有 <label>0</label> 个注册会员", admin.Get("/manage/user/default.aspx?searchkey=" + a));
			member = new Session(site);
			member.SignIn(a + "@x.test", "pass1234");
			Assert.Contains("正在发布中的主题", member.Get("/manage/topic/default.aspx"));

			// User_Deletes removes the member row itself.
			after = admin.Post("/manage/service/user_action.aspx", "Command", "User_Deletes", "User", bid.ToString(), "returnurl", Url("/manage/user/default.aspx"));
			Assert.Contains("有 1 个注册会员被删除", after);
			Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM DB_USER WHERE ID=@p0", bid));
		}

		[Fact]
		public void SpecialsAreLockedUnlockedEditedAndDeleted()
		{
			int owner = site.Member(SiteFixture.Unique("sp") + "@x.test", "pass1234");
			string name = SiteFixture.Unique("专辑"), other = SiteFixture.Unique("另一专辑");
			int id = Special(name, owner), otherId = Special(other, owner);
			var admin = Admin();
			var list = admin.Get("/manage/special/default.aspx?userid=" + owner);
			Assert.Contains("name=\"Special\" value=\"" + id + "\"", list);
			// The list offers a lock action for each special and names it by specialid.
			Assert.Contains("'Special_Lock', 'specialid', " + id, list);

			// A locked special leaves the owner's list, is offered for unlocking on the locks
			// page, and appears on the public home page. Unlocking takes it off both the locks
			// page and the home page.
			var after = admin.Post("/manage/service/topic_action.aspx", "Command", "Special_Lock", "specialid", id.ToString(), "returnurl", Url("/manage/special/default.aspx?userid=" + owner));
			Assert.Contains("恭喜您！锁定专辑成功。", after);
			Assert.DoesNotContain(name, after);
			Assert.Contains("'Special_Unlock', 'specialid', " + id, admin.Get("/manage/special/locks.aspx"));
			Assert.Contains(name, new Session(site).Get("/default.aspx"));

			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Special_Unlock", "specialid", id.ToString(), "returnurl", Url("/manage/special/locks.aspx"));
			Assert.Contains("恭喜您！取消锁定专辑成功。", after);
			Assert.DoesNotContain(name, after);
			Assert.DoesNotContain(name, new Session(site).Get("/default.aspx"));

			Assert.Contains("value=\"" + name + "\"", admin.Get("/manage/special/detail.aspx?specialid=" + id));
			string renamed = SiteFixture.Unique("改名专辑");
			// Type 1 shows on the edit form as the checked radio for the vote and debate kind.
			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Special_Modify", "specialid", id.ToString(), "name", renamed, "type", "1", "content", "<b>新说明</b>");
			Assert.Contains("恭喜您！修改专辑信息成功。", after);
			Assert.Equal(1L, site.Sql("SELECT Type FROM DB_SPECIAL WHERE ID=@p0", id));
			Assert.Contains("checked=\"checked\" /> 投票,辩论", admin.Get("/manage/special/detail.aspx?specialid=" + id));

			// Deleting the other special leaves the renamed one in the owner's list.
			after = admin.Post("/manage/service/topic_action.aspx", "Command", "Special_Deletes", "Special", otherId.ToString(), "returnurl", Url("/manage/special/default.aspx?userid=" + owner));
			Assert.Contains("有 1 个专辑被删除", after);
			Assert.DoesNotContain(other, after);
			Assert.Contains(renamed, after);

			// As with topics, a nick and a special name that hold markup must be encoded on both
			// the owner list and the edit form.
			string nick = SiteFixture.Unique("sn");
			int marker = site.Member(nick + "@x.test", "pass1234");
			site.Sql("UPDATE DB_USER SET Nick=@p0 WHERE ID=@p1", "<b>" + nick + "</b>", marker);
			int marked = Special("<b>后台专辑</b>", marker);
			var byOwner = admin.Get("/manage/special/default.aspx?userid=" + marker);
			Assert.Contains("会员“&lt;b&gt;" + nick + "&lt;/b&gt;”的专辑：", byOwner);
			var form = admin.Get("/manage/special/detail.aspx?specialid=" + marked);
			Assert.Contains("修改专辑“&lt;b&gt;后台专辑&lt;/b&gt;”信息", form);
			foreach (var html in new[] { byOwner, form })
			{
				Assert.DoesNotContain("<b>后台专辑</b>", html);
				Assert.DoesNotContain("<b>" + nick, html);
			}
		}

		[Fact]
		public void FilesAreListedAndDeletedWithTheirFileOnDisk()
		{
			int owner = site.Member(SiteFixture.Unique("fo") + "@x.test", "pass1234");
			// The Normal column of the DB_USER_FILE row points at this file under the web root,
			// and deleting the row must remove the file from disk.
			string dir = Path.Combine(site.WebRoot, "Resources", "uploads", "user_" + owner), name = SiteFixture.Unique("文件") + ".txt";
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "saved.txt"), "hello");
			site.Sql("INSERT INTO DB_USER_FILE (UserID, Name, Normal, Length, Extension) VALUES (@p0, @p1, @p2, 5, 'txt')", owner, name, "/Resources/uploads/user_" + owner + "/saved.txt");
			int id = Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_USER_FILE"));
			// A nick with markup, checked for encoding in the list heading.
			site.Sql("UPDATE DB_USER SET Nick='<b>fo</b>' WHERE ID=@p0", owner);
			var admin = Admin();
			var list = admin.Get("/manage/file/default.aspx?userid=" + owner);
			Assert.Contains(name, list);
			Assert.Contains("name=\"File\" value=\"" + id + "\"", list);
			Assert.Contains("会员“&lt;b&gt;fo&lt;/b&gt;”的文件：", list);

			var member = new Session(site);
			member.SignIn((string)site.Sql("SELECT Email FROM DB_USER WHERE ID=@p0", owner), "pass1234");
			// A plain member is refused, and the file on disk survives.
			Assert.Contains("您不具备文件管理权限", member.Post("/manage/service/file_action.aspx", "Command", "File_Deletes", "File", id.ToString()));
			Assert.True(File.Exists(Path.Combine(dir, "saved.txt")));

			var after = admin.Post("/manage/service/file_action.aspx", "Command", "File_Deletes", "File", id.ToString(), "returnurl", Url("/manage/file/default.aspx?userid=" + owner));
			Assert.Contains("有 1 个文件被删除", after);
			Assert.DoesNotContain(name, after);
			Assert.False(File.Exists(Path.Combine(dir, "saved.txt")));
		}

		[Fact]
		public void StyleSettingsRewriteTheStylesheets()
		{
			var admin = Admin();
			Assert.Contains("value=\"100%\"", admin.Get("/manage/style/default.aspx"));

			// Multipart, because the logo travels as an uploaded file; the fields array holds name
			// and value pairs, hence the step of 2.
			var form = new MultipartFormDataContent();
			string[] fields = { "Command", "Style_Common", "WIDTH_PAGE", "960px", "ALIGN_PAGE", "left", "BACKGROUND", "1", "HEADER_LAYOUT", "0", "CENTER_LAYOUT", "2" };
			for (int i = 0; i < fields.Length; i += 2) form.Add(new StringContent(fields[i + 1]), fields[i]);
			// Bytes uploaded as LOGO_IMAGE under the name mylogo.gif; the stylesheet must then
			// reference that name and the skin folder must hold the file.
			form.Add(new ByteArrayContent(Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")), "LOGO_IMAGE", "mylogo.gif");
			var page = admin.Post("/manage/service/style_action.aspx", form);
			Assert.Contains("恭喜您！修改界面风格成功", page);
			Assert.Contains("value=\"960px\"", page);
			Assert.Contains("value=\"2\" id=\"CENTER_LAYOUT_2\" type=\"radio\" name=\"CENTER_LAYOUT\" checked=\"checked\"", page);
			var css = admin.Get("/resource/skins/default/base.css");
			Assert.Contains("width: 960px;", css);
			Assert.Contains("text-align: left;", css);
			Assert.Contains("opacity: 1;", css);
			css = admin.Get("/resource/skins/default/common.css");
			Assert.Contains("float:left; background: url(mylogo.gif) left 5px no-repeat;", css);
			Assert.Contains(".main { margin-right:385px", css);
			Assert.True(File.Exists(Path.Combine(site.WebRoot, "resource", "skins", "default", "mylogo.gif")));
			// Posting again without a file keeps the stored logo, while HEADER_LAYOUT 1 moves it
			// from the left to the right.
			admin.Post("/manage/service/style_action.aspx", "Command", "Style_Common", "WIDTH_PAGE", "960px", "ALIGN_PAGE", "left", "HEADER_LAYOUT", "1", "CENTER_LAYOUT", "2");
			Assert.Contains("float:right; background: url(mylogo.gif) right 5px no-repeat;", admin.Get("/resource/skins/default/common.css"));

			// The colour page shows the current header colour before Style_Color writes a new one
			// into common.css.
			page = admin.Get("/manage/style/style_color.aspx");
			Assert.Contains("id=\"COLOR_BG_HEADER\" type=\"text\" onclick=\"do_open_color(this)\" value=\"#47A4BE\"", page);
			Assert.Contains("do_select_color('FF0000')", admin.Get("/manage/style/dialog.color.aspx"));
			page = admin.Post("/manage/service/style_action.aspx", "Command", "Style_Color", "COLOR_BG_HEADER", "#FF0000", "COLOR_BG_PAGE", "#215963");
			Assert.Contains("恭喜您！修改主题色彩成功", page);
			Assert.Contains("value=\"#FF0000\"", page);
			Assert.Contains(".header { padding: 6px; overflow: hidden; background: #FF0000; }", admin.Get("/resource/skins/default/common.css"));

			page = admin.Post("/manage/service/style_action.aspx", "Command", "Style_Font", "FONT_PAGE_DEFAULT", "14px 黑体", "COLOR_FONT_A", "#123456");
			Assert.Contains("恭喜您！修改主题字体成功", page);
			css = admin.Get("/resource/skins/default/base.css");
			Assert.Contains("font: 14px 黑体;", css);
			Assert.Contains("a { color: #123456; }", css);

			string member = SiteFixture.Unique("st") + "@x.test";
			site.Member(member, "pass1234");
			var s = new Session(site);
			s.SignIn(member, "pass1234");
			// A member without style rights is refused, and base.css keeps the admin's link
			// colour.
			Assert.Contains("您不具备风格管理权限", s.Post("/manage/service/style_action.aspx", "Command", "Style_Font", "FONT_PAGE_DEFAULT", "12px 宋体", "COLOR_FONT_A", "#654321"));
			Assert.Contains("a { color: #123456; }", admin.Get("/resource/skins/default/base.css"));
		}

		[Fact]
		public void ActionsRefuseMissingInputAndVisitors()
		{
			int id = Topic(SiteFixture.Unique("不可改"), 1);
			var admin = Admin();
			// Each row holds field name and value pairs followed by the expected refusal message;
			// the loop posts every element except the last.
			string[][] refused =
			{
				new[] { "Command", "Topic_Modify", "topicid", id.ToString(), "title", "", "sortid", "1", "content", "x", "对不起！编辑主题信息失败，标题不能为空。" },
				new[] { "Command", "Topic_Modify", "topicid", id.ToString(), "title", "新", "sortid", "0", "content", "x", "对不起！编辑主题信息失败，请选择主题所属的分类。" },
				new[] { "Command", "Topic_Modify", "topicid", id.ToString(), "title", "新", "sortid", "1", "content", "", "对不起！编辑主题信息失败，主题正文不能为空。" },
				new[] { "Command", "Topic_Public", "对不起！发布选中的主题失败，您没有选择任何主题。" },
				new[] { "Command", "Topic_Recycle", "topicid", "0", "对不起！回收举报主题失败，无此举报记录或已被取消。" },
				new[] { "Command", "Special_Lock", "specialid", "0", "对不起！锁定专辑失败，您选择的专辑不存在或已被删除。" },
			};
			foreach (var r in refused)
			{
				var fields = new string[r.Length - 1];
				Array.Copy(r, fields, fields.Length);
				Assert.Contains(r[r.Length - 1], admin.Post("/manage/service/topic_action.aspx", fields));
			}
			// The rows that set the title to 新 fail on the sort check or the content check, so the
			// stored title never becomes 新.
			Assert.NotEqual("新", site.Sql("SELECT Title FROM DB_TOPIC WHERE ID=@p0", id));
			Assert.Contains("对不起！删除会员失败，您没有选择任何会员。", admin.Post("/manage/service/user_action.aspx", "Command", "User_Deletes"));
			Assert.Contains("对不起！删除文件失败，您没有选择任何文件。", admin.Post("/manage/service/file_action.aspx", "Command", "File_Deletes"));

			// A visitor who is not signed in is sent to the sign-in page, both when posting a
			// command and when opening a manage page, and the topic remains.
			var visitor = new Session(site);
			visitor.Post("/manage/service/topic_action.aspx", "Command", "Topic_Deletes", "Topic", id.ToString());
			Assert.Contains("/web/member/signin.aspx", visitor.LastUrl);
			visitor.Get("/manage/style/style_color.aspx");
			Assert.Contains("/web/member/signin.aspx", visitor.LastUrl);
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ID=@p0", id));

			string email = SiteFixture.Unique("nm") + "@x.test";
			int member = site.Member(email, "pass1234");
			var s = new Session(site);
			s.SignIn(email, "pass1234");
			// A signed-in member without management rights gets a refusal for each kind of
			// command, and neither the topic nor the member's grade 1 changes.
			Assert.Contains("您不具备主题管理权限", s.Post("/manage/service/topic_action.aspx", "Command", "Topic_Deletes", "Topic", id.ToString()));
			Assert.Contains("您不具备专辑管理权限", s.Post("/manage/service/topic_action.aspx", "Command", "Special_Lock", "specialid", "1"));
			Assert.Contains("您不具备会员管理权限", s.Post("/manage/service/user_action.aspx", "Command", "User_Grade", "User", member.ToString(), "togradeid", "2"));
			Assert.Equal(1L, site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ID=@p0", id));
			Assert.Equal(1L, site.Sql("SELECT GradeID FROM DB_USER WHERE ID=@p0", member));
		}
	}
}

/*
 * Exercises the site's option administration over HTTP: each test signs in through a Session,
 * sends a command to the shared option action page, then checks the returned HTML, the database
 * through site.Sql and files under site.WebRoot. Every class in the "site" collection shares one
 * SiteFixture, so rows and files persist between tests. Tests that change shared configuration,
 * templates or grade defaults put them back in finally blocks. Rows added under the "九号" prefix
 * are left in place, so assertions look rows up by name or compare against counts read at run
 * time.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Obnomex.Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one at a time against a single SiteFixture, which
	/// lets these tests edit shared files and tables without racing each other.
	/// </summary>
	[Collection("site")]
	public class AdminOptionTests
	{
		/// <summary>
		/// Every admin command here goes to this one page, with a Command field that selects the
		/// operation.
		/// </summary>
		const string Action = "/manage/service/option_action.aspx";
		const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAADwyuo0AAAAEElEQVR4nGP4z8AARwzIHABvqgf5gNwAKAAAAABJRU5ErkJggg==";
		readonly SiteFixture site;
		public AdminOptionTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// Returns a fresh cookie session that is already signed in; each call logs in again, so
		/// sessions never share cookies.
		/// </summary>
		Session SignedIn(string email, string password)
		{
			var session = new Session(site);
			session.SignIn(email, password);
			return session;
		}

		Session Admin() { return SignedIn("admin@obnomex.local", "admin888"); }

		/// <summary>
		/// Returns the ID of the row whose Name matches; the table name is spliced into the SQL
		/// while the name is a parameter. With no match, Convert.ToInt32 turns the null result into
		/// 0.
		/// </summary>
		int Id(string table, string name)
		{
			return Convert.ToInt32(site.Sql("SELECT ID FROM " + table + " WHERE Name=@p0", name));
		}

		[Fact]
		public void DashboardShowsCountsAndRefreshSummaryRebuildsThem()
		{
			var admin = Admin();
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID) VALUES (@p0, @p0, 'c', 1, 1)", "九号仪表盘主题");
			// Read after the insert so it matches the top-level topic count that the rebuilt
			// summary should report.
			var topics = site.Sql("SELECT Count(*) FROM DB_TOPIC WHERE ParentID=0");

			// The command redirects to the dashboard, and that page carries the success text and
			// the rebuilt counts.
			var html = admin.Get(Action + "?Command=Refirshed_Summary");
			Assert.EndsWith("/manage/default/default.aspx", admin.LastUrl);
			Assert.Contains("刷新摘要统计信息成功", html);
			Assert.Contains("<li>主题: " + topics + " (公开:", html);
			Assert.Contains("<li>名称: ", html);
			// The dashboard is expected to show the latest-version fetch failure, here and on the
			// option home page.
			Assert.Contains("获取最新版本失败", html);
			// Refreshing also rewrites topic_news.xml, so the topic inserted above must appear in
			// it.
			Assert.Contains("九号仪表盘主题", File.ReadAllText(Path.Combine(site.WebRoot, "resource", "includes", "xmls", "topic_news.xml")));

			var home = admin.Get("/manage/option/default.aspx");
			Assert.Contains("获取最新版本失败", home);
			Assert.Contains("href=\"sort.aspx\"", home);
		}

		[Fact]
		public void OptionUpdateChangesSiteNameAndInviteOnly()
		{
			var ini = Path.Combine(site.WebRoot, "resource", "configs", "Ini.config");
			// The whole file is kept as text and written back in finally, because other tests in
			// the collection read the same settings.
			var saved = File.ReadAllText(ini);
			// Pulls a key's value attribute out of the saved text; a missing key gives an empty
			// string, since a failed Match has an empty group.
			Func<string, string> value = key => Regex.Match(saved, "key=\"" + key + "\" value=\"([^\"]*)\"").Groups[1].Value;
			// Posts a complete Option_Update form from a new admin session. Database, password,
			// extensions, SMTP server and email are copied from the saved file, so only the name,
			// invite flag, upload path and literal fields change.
			Func<string, string, string> update = (invite, path) => Admin().Post(Action, "Command", "Option_Update", "name", "九号改名站点", "keys", "k", "introduce", "i",
				"datapath", value("database"), "datapass", value("password"), "onlyinvite", invite, "auditing", "0", "timespan", "2",
				"uodpath", path, "uodblock", "1024", "uodextension", value("extensions"), "smtpserver", value("server"),
				"smtpemail", value("email"), "smtpaccount", "system", "smtppassword", "1234", "smtpvalidate", "1", "smtpjoin", "0");
			try
			{
				// With onlyinvite 1, the public home page is expected to link to join.aspx and not
				// invite.aspx, and the form marks onlyinvite2 and smtpjoin1 as checked.
				Assert.Contains("设置系统参数信息成功", update("1", value("path")));
				var home = new Session(site).Get("/default.aspx");
				Assert.Contains("<title>九号改名站点</title>", home);
				Assert.Contains("/web/member/join.aspx", home);
				Assert.DoesNotContain("/web/member/invite.aspx", home);
				var form = Admin().Get("/manage/option/option.aspx");
				Assert.Matches("id=\"onlyinvite2\"[^>]*checked", form);
				Assert.Matches("id=\"smtpjoin1\"[^>]*checked", form);

				// onlyinvite 0 with an empty upload path switches the home page to the invite
				// link, and the form still renders its uodpath field.
				update("0", "");
				Assert.Contains("/web/member/invite.aspx", new Session(site).Get("/default.aspx"));
				Assert.Contains("name=\"uodpath\"", Admin().Get("/manage/option/option.aspx"));
			}
			finally
			{
				File.WriteAllText(ini, saved);
			}
		}

		[Fact]
		public void ContentUpdateSavesTemplateThatHomePageShows()
		{
			var admin = Admin();
			// Each fixed-content file opens selected in the editor, with a textarea holding at
			// least one non-space character.
			foreach (var name in new[] { "comguider.inc", "deffocuer.inc", "mailforget.inc", "mailinvite.inc", "mailjoin.inc", "getinvite.inc" })
			{
				var page = admin.Get("/manage/option/content.aspx?lcFile=" + name);
				Assert.Contains("selected=\"selected\" value=\"" + name + "\"", page);
				Assert.Matches("<textarea name=\"lcContent\"[^>]*>\\s*\\S", page);
			}
			// Each pair is a template file and the public page that renders it.
			foreach (var shown in new[] { new[] { "deffocuer.inc", "/default.aspx" }, new[] { "getinvite.inc", "/web/member/invite.aspx" } })
			{
				var file = Path.Combine(site.WebRoot, "resource", "templates", shown[0]);
				var saved = File.ReadAllText(file);
				try
				{
					var html = admin.Post(Action, "Command", "Content_Update", "lcFile", shown[0], "lcContent", "<p>九号<b>公告</b></p>");
					Assert.Contains("修改固定信息内容成功", html);
					// The editor echoes the saved content HTML-escaped, while the public page
					// renders it raw.
					Assert.Contains("&lt;p&gt;九号&lt;b&gt;公告", html);
					Assert.Contains("<p>九号<b>公告</b></p>", new Session(site).Get(shown[1]));
				}
				finally
				{
					File.WriteAllText(file, saved);
				}
			}
			// 文件名只取名称部分，模板目录外的文件不会被改写
			var outside = Path.Combine(site.WebRoot, "resource", "outside.inc");
			// Known content, so an unchanged file after the post shows the relative path was not
			// followed.
			File.WriteAllText(outside, "原样");
			admin.Post(Action, "Command", "Content_Update", "lcFile", "../outside.inc", "lcContent", "改写");
			Assert.Equal("原样", File.ReadAllText(outside));
		}

		[Fact]
		public void GradeAddWithIconEditListAndDelete()
		{
			var admin = Admin();
			// A multipart form lets the icon upload travel with the text fields; fields holds
			// name/value pairs read two at a time.
			var form = new MultipartFormDataContent();
			string[] fields = { "Command", "Grade_Add", "gradeid", "0", "iconurl", "", "name", "九号分组", "remark", "备注", "canpost", "1", "cantopic", "1", "isdefault", "0" };
			for (int i = 0; i < fields.Length; i += 2) form.Add(new StringContent(fields[i + 1]), fields[i]);
			form.Add(new ByteArrayContent(Convert.FromBase64String(Png)), "icon", "icon.png");
			var html = admin.Post(Action, form);
			Assert.Contains("增加新会员分组成功", html);
			int id = Id("DB_GRADE", "九号分组");
			// Icon holds a site-relative path, which is appended directly to WebRoot below.
			var icon = (string)site.Sql("SELECT Icon FROM DB_GRADE WHERE ID=@p0", id);
			Assert.Contains("<img src=\"" + icon + "\"", html);
			var jpeg = File.ReadAllBytes(site.WebRoot + icon);
			// Takes the first 0xC0 byte after the JPEG start marker as the start-of-frame marker.
			// Bytes sof+4..5 are the height and sof+6..7 the width, big-endian, so 0,96,0,96 means
			// a 96 by 96 image.
			int sof = Array.FindIndex(jpeg, 2, b => b == 0xC0);
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
			Assert.Equal(new byte[] { 0, 96, 0, 96 }, new[] { jpeg[sof + 4], jpeg[sof + 5], jpeg[sof + 6], jpeg[sof + 7] });

			// One member in the new grade makes the grade list show a count of 1, linked to the
			// user list filtered by gradeid.
			site.Member("grade9@obnomex.local", "pass9", id);
			Assert.Contains("../user/default.aspx?gradeid=" + id + "\">1</a>", admin.Get("/manage/option/grade.aspx"));

			// The edit passes the stored icon path back as iconurl and turns canconfig on, which
			// the detail page then shows checked.
			html = admin.Post(Action, "Command", "Grade_Edit", "gradeid", id.ToString(), "iconurl", icon, "name", "九号分组改", "remark", "r", "canconfig", "1", "isdefault", "0");
			Assert.Contains("修改会员分组信息成功", html);
			Assert.Matches("id=\"canconfig\"[^>]*checked", admin.Get("/manage/option/grade_detail.aspx?gradeid=" + id));

			// Deleting by GET removes the grade from the list and its icon file from disk.
			html = admin.Get(Action + "?Command=Grade_Delete&gradeid=" + id);
			Assert.Contains("删除会员分组信息成功", html);
			Assert.DoesNotContain("九号分组改", html);
			Assert.False(File.Exists(site.WebRoot + icon));
		}

		[Fact]
		public void GradeDefaultMovesTheDefaultFlag()
		{
			var admin = Admin();
			try
			{
				// Adding with isdefault 1 takes the flag from all other grades, leaving exactly
				// one default row.
				admin.Post(Action, "Command", "Grade_Add", "gradeid", "0", "name", "九号默认分组", "isdefault", "1");
				int id = Id("DB_GRADE", "九号默认分组");
				Assert.Equal(id, Convert.ToInt32(site.Sql("SELECT ID FROM DB_GRADE WHERE isDefault=1")));
				Assert.Equal(1L, site.Sql("SELECT Count(*) FROM DB_GRADE WHERE isDefault=1"));

				// Moving the default back to grade 1 leaves one default again, and the list now
				// offers a Grade_Default link for the added grade.
				var html = admin.Get(Action + "?Command=Grade_Default&gradeid=1");
				Assert.Contains("设置此项为默认分组成功", html);
				Assert.Contains("Command=Grade_Default&gradeid=" + id + "\"", html);
				Assert.Equal(1, Convert.ToInt32(site.Sql("SELECT ID FROM DB_GRADE WHERE isDefault=1")));
				Assert.Equal(1L, site.Sql("SELECT Count(*) FROM DB_GRADE WHERE isDefault=1"));

				Assert.Contains("选中的分组不存在", admin.Get(Action + "?Command=Grade_Default&gradeid=9999"));
				Assert.Equal(1, Convert.ToInt32(site.Sql("SELECT ID FROM DB_GRADE WHERE isDefault=1")));
			}
			finally
			{
				// Makes grade 1 the sole default even if an assert failed midway; the added grade
				// stays in the table.
				site.Sql("UPDATE DB_GRADE SET isDefault=CASE WHEN ID=1 THEN 1 ELSE 0 END");
			}
		}

		[Fact]
		public void OnlyGradeAddedAndEditedAsDefaultShowsOnHomePage()
		{
			var admin = Admin();
			// Copies all grades into a scratch table and empties DB_GRADE, so the added grade is
			// the only one and must be the default shown on the home page.
			site.Sql("CREATE TABLE GRADE9 AS SELECT * FROM DB_GRADE; DELETE FROM DB_GRADE");
			try
			{
				Assert.Contains("增加新会员分组成功", admin.Post(Action, "Command", "Grade_Add", "gradeid", "0", "name", "九号唯一分组", "isdefault", "1"));
				Assert.Contains("九号唯一分组</a>", new Session(site).Get("/default.aspx"));
				int id = Id("DB_GRADE", "九号唯一分组");
				Assert.Contains("修改会员分组信息成功", admin.Post(Action, "Command", "Grade_Edit", "gradeid", id.ToString(), "name", "九号唯一分组改", "isdefault", "1"));
				Assert.Contains("九号唯一分组改</a>", new Session(site).Get("/default.aspx"));
			}
			finally
			{
				// Restores the copied rows, drops the scratch table, then reruns the summary
				// refresh against the restored grades.
				site.Sql("DELETE FROM DB_GRADE; INSERT INTO DB_GRADE SELECT * FROM GRADE9; DROP TABLE GRADE9");
				admin.Get(Action + "?Command=Refirshed_Summary");
			}
		}

		[Fact]
		public void ManagerAddedByEmailIsListedWithLogsAndMovedBack()
		{
			var admin = Admin();
			int id = site.Member("mgr9@obnomex.local", "pass9", 1);
			// Promoting by email to manage_grade 2 redirects to the manager list, which links the
			// new manager to their log page.
			var html = admin.Post(Action, "Command", "Manager_Add", "email", "mgr9@obnomex.local", "manage_grade", "2");
			Assert.EndsWith("/manage/option/managers.aspx", admin.LastUrl);
			Assert.Contains("添加新的管理员成功", html);
			Assert.Contains("logs.aspx?managerid=" + id + "\"", html);

			// The logs of manager 1, the signed-in admin, record the promotion.
			var logs = admin.Get("/manage/option/logs.aspx?managerid=1");
			Assert.Contains("添加新的管理员[mgr9@obnomex.local]", logs);
			// A date range two days ahead excludes today's entry, and the filter form keeps the
			// managerid value.
			var later = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
			logs = admin.Get("/manage/option/logs.aspx?managerid=1&fdate=" + later + "&tdate=" + later);
			Assert.DoesNotContain("添加新的管理员[mgr9@obnomex.local]", logs);
			Assert.Contains("name=\"managerid\" value=\"1\"", logs);

			// Resetting the manager to grade 1 reports one reset and drops them from the manager
			// list.
			html = admin.Post(Action, "Command", "Manager_Grade", "Manager", id.ToString(), "gradeid", "1");
			Assert.EndsWith("/manage/option/managers.aspx", admin.LastUrl);
			Assert.Contains("有 1 个管理员分组被重设", html);
			Assert.DoesNotContain("mgr9@obnomex.local", html);
		}

		[Fact]
		public void MemberMadeManagerSeesAdminLink()
		{
			site.Member("mgrlink9@obnomex.local", "pass9", 1);
			// Each check signs in anew, so the home page reflects the member's current grade.
			Assert.DoesNotContain("<b>后台管理</b>", SignedIn("mgrlink9@obnomex.local", "pass9").Get("/default.aspx"));
			Admin().Post(Action, "Command", "Manager_Add", "email", "mgrlink9@obnomex.local", "manage_grade", "2");
			Assert.Contains("<b>后台管理</b>", SignedIn("mgrlink9@obnomex.local", "pass9").Get("/default.aspx"));
		}

		[Fact]
		public void MemberWithoutCanConfigIsSentToDashboard()
		{
			// Grade 1 lacks configuration rights. Option pages redirect to the dashboard with a
			// notice, and a command post is refused without changing the member's grade.
			site.Member("nocfg9@obnomex.local", "pass9", 1);
			var member = SignedIn("nocfg9@obnomex.local", "pass9");
			var html = member.Get("/manage/option/tags.aspx");
			Assert.EndsWith("/manage/default/default.aspx", member.LastUrl);
			Assert.Contains("您不具备系统配置权限", html);
			Assert.Contains("您不具备系统配置权限", member.Post(Action, "Command", "Manager_Add", "email", "nocfg9@obnomex.local", "manage_grade", "2"));
			Assert.Equal(1L, site.Sql("SELECT GradeID FROM DB_USER WHERE Email='nocfg9@obnomex.local'"));

			var anonymous = new Session(site);
			anonymous.Get("/manage/option/option.aspx");
			Assert.Contains("/web/member/signin.aspx", anonymous.LastUrl);
		}

		[Fact]
		public void CategoryTreeAddPathEditAndDelete()
		{
			var admin = Admin();
			Assert.Contains("增加新主题分类成功", admin.Post(Action, "Command", "Sort_Add", "parentid", "0", "name", "九号顶级", "tags", "甲 乙", "remark", "r"));
			int top = Id("DB_SORT", "九号顶级");
			Assert.Contains("do_sort_add_ready(this, " + top + ")", admin.Get("/manage/option/sort.aspx?parentid=" + top));
			Assert.Contains("sort_detail.aspx?parentid=", admin.Get("/resource/skins/default/manage.js"));

			// The child's response shows a breadcrumb back to its parent's list and a detail link
			// carrying both IDs.
			var html = admin.Post(Action, "Command", "Sort_Add", "parentid", top.ToString(), "name", "九号子类", "tags", "", "remark", "");
			Assert.Contains("sort.aspx?parentid=" + top + "'>九号顶级</a>", html);
			int child = Id("DB_SORT", "九号子类");
			Assert.Contains("sort_detail.aspx?sortid=" + child + "&parentid=" + top, html);
			// IDPath is each ancestor ID followed by the own ID, each preceded by a dash: parent 5
			// and child 6 give -5-6.
			Assert.Equal("-" + top + "-" + child, site.Sql("SELECT IDPath FROM DB_SORT WHERE ID=@p0", child));

			html = admin.Post(Action, "Command", "Sort_Edit", "sortid", child.ToString(), "parentid", top.ToString(), "name", "九号子类改", "tags", "t", "remark", "x", "iconurl", "");
			Assert.Contains("修改主题分类信息成功", html);
			Assert.Contains("value=\"九号子类改\"", admin.Get("/manage/option/sort_detail.aspx?sortid=" + child + "&parentid=" + top));

			html = admin.Get(Action + "?Command=Sort_Delete&sortid=" + child + "&parentid=" + top);
			Assert.Contains("删除主题分类信息成功", html);
			Assert.DoesNotContain("九号子类改", html);
		}

		[Fact]
		public void CategoryReadPermissionHidesTopicsFromOtherGrades()
		{
			var admin = Admin();
			admin.Post(Action, "Command", "Sort_Add", "parentid", "0", "name", "九号限读");
			int sort = Id("DB_SORT", "九号限读");
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID) VALUES (@p0, @p0, 'c', 1, @p1)", "九号限读主题", sort);
			site.Member("reader9@obnomex.local", "pass9", 1);
			site.Member("reader9b@obnomex.local", "pass9", 2);

			// ReadGrade 2 limits reading to that grade, so the grade 1 member's home page hides
			// the topic while the grade 2 member still sees it.
			admin.Post(Action, "Command", "Sort_Popem", "sortid", sort.ToString(), "parentid", "0", "ReadGrade", "2");
			Assert.Matches("name=\"ReadGrade\" value=\"2\" checked", admin.Get("/manage/option/sort_popem.aspx?sortid=" + sort + "&parentid=0"));
			Assert.DoesNotContain("九号限读主题", SignedIn("reader9@obnomex.local", "pass9").Get("/default.aspx"));
			Assert.Contains("九号限读主题", SignedIn("reader9b@obnomex.local", "pass9").Get("/default.aspx"));

			// Posting without any ReadGrade clears the limit.
			admin.Post(Action, "Command", "Sort_Popem", "sortid", sort.ToString(), "parentid", "0");
			Assert.Contains("九号限读主题", SignedIn("reader9@obnomex.local", "pass9").Get("/default.aspx"));
		}

		[Fact]
		public void TagsVouchStyleAndUnvouchShowInSidebar()
		{
			site.Sql("INSERT INTO DB_TAG (Name, TCount) VALUES ('九号标签', 3), ('九号另一个', 1)");
			var admin = Admin();
			// The reported total counts every vouched tag in the table, including those left by
			// earlier tests.
			var html = admin.Post(Action, "Command", "Tag_Vouch", "newtags", "九号标签 九号另一个");
			Assert.Contains("推荐输入的标签成功", html);
			Assert.Contains("共推荐了 " + site.Sql("SELECT Count(*) FROM DB_TAG WHERE Vouch=1") + " 个标签", html);
			int id = Id("DB_TAG", "九号标签"), other = Id("DB_TAG", "九号另一个");

			// Bold, color and size become font and b markup around the tag, both in the response
			// and on the public sidebar.
			html = admin.Post(Action, "Command", "Tag_Style", "Tag", id.ToString(), "bold", "1", "color", "red", "size", "3");
			Assert.Contains("<font size=3 color=\"red\"><b>九号标签", html);
			Assert.Contains("<font size=3 color=\"red\"><b>九号标签", new Session(site).Get("/default.aspx"));

			Assert.Contains("取消推荐标签成功", admin.Post(Action, "Command", "Tag_Unvouch", "Tag", other.ToString()));
			var home = new Session(site).Get("/default.aspx");
			Assert.DoesNotContain("九号另一个", home);
			Assert.Contains("九号标签", home);
		}
	}
}

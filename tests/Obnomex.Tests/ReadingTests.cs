/*
 * Tests the public reading pages of a running site: each test seeds rows straight into the
 * database through SiteFixture.Sql, then fetches pages with new Session objects and checks
 * fragments of the returned HTML. Sort and Topic return a new row's ID by reading MAX(ID) right
 * after the insert, so they assume that insert is the newest row in its table. All tests share one
 * server and one database through the "site" collection. Each test therefore creates its own
 * categories, topics and members, and checks their titles, or counts taken from the database,
 * rather than fixed table totals. Guest views use a new Session, and signed-in views call SignIn
 * first.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Obnomex.Tests
{
	/// <summary>公开阅读页面：主题列表、分类、标签、日历、搜索、主题详情、会员</summary>
	[Collection("site")]
	public class ReadingTests
	{
		/// <summary>
		/// The fixture xUnit injects for the "site" collection; every test class in that collection
		/// talks to the same server and database through it.
		/// </summary>
		readonly SiteFixture site;
		public ReadingTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// Inserts a category, takes the largest ID as its own, then writes IDPath and NamePath as
		/// one "-" prefixed segment. For example, ID 42 named X gets "-42" and "-X", even when
		/// parentId is set. A readPopem of 1 makes the category restricted, as
		/// TopicDetailRefusesMissingLoginOnlyAndUnreadableTopics relies on.
		/// </summary>
		int Sort(string name, int parentId = 0, int readPopem = 0)
		{
			site.Sql("INSERT INTO DB_SORT (Name, ParentID, ReadPopem) VALUES (@p0, @p1, @p2)", name, parentId, readPopem);
			int id = Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_SORT"));
			site.Sql("UPDATE DB_SORT SET IDPath=@p0, NamePath=@p1 WHERE ID=@p2", "-" + id, "-" + name, id);
			return id;
		}

		/// <summary>
		/// Inserts a topic, or a reply when parentId is non-zero, with Title_Html equal to the raw
		/// title and both dates set to one fixed old timestamp. A test can then reorder a single
		/// row by moving its dates. The row just inserted is found as the largest topic ID.
		/// </summary>
		int Topic(string title, int sortId, string content = "内容", int userId = 1, int parentId = 0)
		{
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID, ParentID, PDate, RDate) VALUES (@p0, @p0, @p1, @p2, @p3, @p4, '2001-01-01 00:00:00', '2001-01-01 00:00:00')", title, content, userId, sortId, parentId);
			return Convert.ToInt32(site.Sql("SELECT MAX(ID) FROM DB_TOPIC"));
		}

		/// <summary>
		/// Returns the ordinal position of text and fails the test, naming the text, when it is
		/// absent. Because -1 is never returned, the ordering comparisons in callers cannot pass on
		/// a missing fragment.
		/// </summary>
		static int Index(string html, string text)
		{
			int i = html.IndexOf(text, StringComparison.Ordinal);
			Assert.True(i >= 0, "missing: " + text);
			return i;
		}

		[Fact]
		public void AllTopicsHasFourOrdersAndPagesOfTwelve()
		{
			int sort = Sort("列表分类");
			// Thirteen plain topics plus the most-visited and the pinned one put at least 15
			// topics in this category, which is more than one page of 12.
			for (int i = 0; i < 13; i++) Topic("列表主题" + i, sort);
			int most = Topic("访问最多的主题", sort);
			site.Sql("UPDATE DB_TOPIC SET VCount=99999 WHERE ID=@p0", most);
			int top = Topic("置顶的主题", sort);
			// The pinned topic is given an older reply date than every other row, so finding it
			// first proves Top outranks the reply-date order.
			site.Sql("UPDATE DB_TOPIC SET Top=1, RDate='2000-01-01 00:00:00' WHERE ID=@p0", top);
			var s = new Session(site);

			var html = s.Get("/web/topic/default.aspx");
			var titles = Regex.Matches(html, "<h3>(.*?)</h3>");
			Assert.Contains("[置顶] <a href=\"/web/topic/detail.aspx?topicid=" + top + "\"", titles[0].Value);
			foreach (var order in new[] { "VCount", "RCount", "JCount" }) Assert.Contains("default.aspx?sorder=" + order, html);
			// The first page shows exactly 12 topic blocks.
			Assert.Equal(12, Regex.Matches(html, "class=\"topic\"").Count);

			html = s.Get("/web/topic/default.aspx?sorder=VCount");
			// The second heading is checked: the first slot still holds a pinned topic under the
			// VCount order.
			Assert.Contains("访问最多的主题", Regex.Matches(html, "<h3>(.*?)</h3>")[1].Value);
			Assert.Contains("default.aspx?sorder=RDate", html);
			// An sorder value containing quotes is echoed into the paging link in URL-encoded form
			// (%22), not raw.
			Assert.Contains("default.aspx?sorder=%22x%22&pageid=2", s.Get("/web/topic/default.aspx?sorder=" + Uri.EscapeDataString("\"x\"")));

			// Counts visible root topics across the whole shared database: not replies, State 1,
			// and only in categories with ReadPopem 0. The expected numbers therefore include rows
			// from other tests.
			int count = Convert.ToInt32(site.Sql("SELECT COUNT(*) FROM DB_TOPIC WHERE ParentID=0 AND State=1 AND SortID IN (SELECT ID FROM DB_SORT WHERE ReadPopem=0)"));
			// Ceiling division by the page size. For example, 27 topics give (27 + 11) / 12 = 3
			// pages.
			int pages = (count + 11) / 12;
			html = s.Get("/web/topic/default.aspx?sorder=VCount&pageid=" + pages);
			Assert.Contains("共有 <label>" + count + "</label> 个主题", html);
			Assert.Contains("[第" + pages + "页/共" + pages + "页]", html);
			// The last page holds the remainder. With 27 topics that is 27 - 2 * 12 = 3 blocks;
			// with 24 it is 24 - 12 = 12.
			Assert.Equal(count - (pages - 1) * 12, Regex.Matches(html, "class=\"topic\"").Count);
			// Unpins the topic so later tests that list topics do not find it ahead of their own.
			site.Sql("UPDATE DB_TOPIC SET Top=0 WHERE ID=@p0", top);
		}

		[Fact]
		public void CategoriesListRootsWithCountsLinkedToTheirTopics()
		{
			int root = Sort("根分类甲");
			int sub = Sort("子分类乙", root);
			Topic("根分类甲的主题", root);
			Topic("根分类甲的第二个主题", root);
			var html = new Session(site).Get("/web/topic/sorts.aspx");
			// Root categories are listed with their topic count in parentheses; here two topics
			// give "(2)". The sub-category must not appear in the list at all.
			Assert.Contains("<a href=\"/web/topic/sort," + root + ".aspx\">根分类甲</a> (2)", html);
			Assert.DoesNotContain("子分类乙", html);
		}

		[Fact]
		public void CategoryTopicsReachedByCommaLinkWithSubCategories()
		{
			int root = Sort("分类页丙");
			int sub = Sort("分类页子丁", root);
			Topic("分类页丙的主题", root);
			Topic("别处的主题", sub);
			// Requests the comma-style category URL. It must list only this category's own topics,
			// link the sub-category the same comma way, and build order links in the query-string
			// form.
			var html = new Session(site).Get("/web/topic/sort," + root + ".aspx");
			Assert.Contains("分类“分类页丙”全部主题", html);
			Assert.Contains("分类页丙的主题", html);
			Assert.DoesNotContain("别处的主题", html);
			Assert.Contains("<a href=\"/web/topic/sort," + sub + ".aspx\">分类页子丁</a>", html);
			Assert.Contains("/web/topic/sort.aspx?sortid=" + root + "&sorder=VCount", html);
		}

		[Fact]
		public void TagCloudLinksToTopicsOfAChineseTag()
		{
			int sort = Sort("标签分类");
			int id = Topic("带中文标签的主题", sort);
			// The tag is written in three places: the topic's Tags column, a DB_TAG row with
			// TCount 1 for the cloud, and the DB_TOPIC_TAG link row.
			site.Sql("UPDATE DB_TOPIC SET Tags=@p0 WHERE ID=@p1", "中文 标签", id);
			site.Sql("INSERT INTO DB_TAG (Name, Name_Html, TCount) VALUES (@p0, @p0, 1)", "中文 标签");
			site.Sql("INSERT INTO DB_TOPIC_TAG (TopicID, TagName) VALUES (@p0, @p1)", id, "中文 标签");
			var s = new Session(site);

			var cloud = s.Get("/web/topic/tags.aspx");
			// Captures whatever href the cloud uses for the tag shown with count (1), space and
			// encoding included, and follows it.
			var link = Regex.Match(cloud, "href=\"([^\"]*)\">中文 标签</a>\\(1\\)").Groups[1].Value;
			Assert.Contains("带中文标签的主题", s.Get(link));

			var detail = s.Get("/web/topic/detail.aspx?topicid=" + id);
			// Tag links on the detail page start with the capitalised "/web/Topic/Tag,"; this
			// regex is case-sensitive on that prefix.
			link = Regex.Match(detail, "href=\"(/web/Topic/Tag,[^\"]*)\"").Groups[1].Value;
			var html = s.Get(link);
			Assert.Contains("标签“中文 标签”相关主题", html);
			Assert.Contains("带中文标签的主题", html);
		}

		[Fact]
		public void CalendarDayLinkReachesTopicsOfThatDay()
		{
			int sort = Sort("日历分类");
			int id = Topic("二〇二〇年三月五日的主题", sort);
			site.Sql("UPDATE DB_TOPIC SET PDate='2020-03-05 10:00:00' WHERE ID=@p0", id);
			var s = new Session(site);

			var html = s.Get("/web/topic/calendar.aspx?syear=2020&smonth=3");
			// The month view must link the previous month and the same month one year later.
			Assert.Contains("calendar.aspx?syear=2020&smonth=2", html);
			Assert.Contains("calendar.aspx?syear=2021&smonth=3", html);
			// The day cell link is relative ("../../") and shows day 5 with one topic. The group
			// captures the path after the dots so it can be requested from the site root.
			var day = Regex.Match(html, "href=\"../../(web/topic/date,[^\"]*\\.aspx)\"> <font>5 日</font> <br> 主题\\(1\\)");
			Assert.True(day.Success);

			html = s.Get("/" + day.Groups[1].Value);
			Assert.Contains("二〇二〇年三月五日的主题", html);
			Assert.Contains("共有 <label>1</label> 个主题", html);
		}

		[Fact]
		public void SearchHighlightsMatchesAndOrders()
		{
			int sort = Sort("搜索分类");
			// This topic matches the search term only in its title; the next one matches only in
			// its content.
			Topic("榴莲甲", sort, "没有");
			int replied = Topic("第二个", sort, "这里有榴莲的内容");
			// Five replies and an older reply date make this topic last by default order but first
			// when ordered by RCount.
			site.Sql("UPDATE DB_TOPIC SET RCount=5, RDate='2000-01-01 00:00:00' WHERE ID=@p0", replied);
			var s = new Session(site);

			var html = s.Get("/web/topic/search.aspx?skey=" + Uri.EscapeDataString("榴莲"));
			Assert.Contains("搜索到 <label>2</label> 个主题", html);
			// Each match is wrapped in red bold markup, in titles and in content excerpts alike.
			Assert.Contains("<font color=#ff0000><b>榴莲</b></font>甲", html);
			Assert.Contains("这里有<font color=#ff0000><b>榴莲</b></font>的内容", html);
			Assert.True(Index(html, "榴莲</b></font>甲") < Index(html, "topicid=" + replied));

			html = s.Get("/web/topic/search.aspx?skey=" + Uri.EscapeDataString("榴莲") + "&sorder=RCount");
			Assert.True(Index(html, "topicid=" + replied) < Index(html, "榴莲</b></font>甲"));
		}

		[Fact]
		public void TopicDetailCountsVisitShowsRepliesAndReplyForm()
		{
			int sort = Sort("详情分类");
			int id = Topic("详情主题", sort, "<p>详情正文</p>");
			site.Sql("UPDATE DB_TOPIC SET Tags='详情标签' WHERE ID=@p0", id);
			// Adds one reply, by user 1, under the topic.
			Topic("Re:详情主题", sort, "第一条回复", 1, id);

			// A guest sees the raw HTML content, tag and category links, floor 1 with a user card
			// call, and a sign-in prompt instead of the reply form.
			var guest = new Session(site).Get("/web/topic/detail.aspx?topicid=" + id);
			Assert.Contains("<p>详情正文</p>", guest);
			Assert.Contains("/web/Topic/Tag,", guest);
			Assert.Contains("/web/topic/sort," + sort + ".aspx' class='b1'>详情分类</a>", guest);
			Assert.Contains("1 楼", guest);
			Assert.Contains("第一条回复", guest);
			Assert.Contains("show_user_card(this, 1);", guest);
			Assert.Contains("回复主题之前，请先", guest);
			Assert.DoesNotContain("name=\"content\"", guest);
			// Every view adds one to VCount, so the guest's view makes it 1. SQLite returns
			// integers as long, hence 1L.
			Assert.Equal(1L, site.Sql("SELECT VCount FROM DB_TOPIC WHERE ID=@p0", id));

			var s = new Session(site);
			s.SignIn("admin@obnomex.local", "admin888");
			// The seeded administrator account gets the reply form: it posts Topic_Reply with a
			// hidden topicid, a quote field, a content textarea and an HTML switch, plus a delete
			// link.
			var html = s.Get("/web/topic/detail.aspx?topicid=" + id);
			Assert.Equal(2L, site.Sql("SELECT VCount FROM DB_TOPIC WHERE ID=@p0", id));
			Assert.Contains("action=\"/web/service/topic_action.aspx\"", html);
			Assert.Contains("name=\"Command\" value=\"Topic_Reply\"", html);
			Assert.Contains("name=\"topicid\" id=\"topicid\" type=\"hidden\" value=\"" + id + "\"", html);
			Assert.Contains("name=\"quiteid\"", html);
			Assert.Contains("<textarea name=\"content\"", html);
			Assert.Contains("name=\"ishtml\" value=\"1\"", html);
			Assert.Contains("javascript:do_topic_delete(0, " + id + ");", html);

			string nick = SiteFixture.Unique("da");
			int author = site.Member(nick + "@x.test", "pass1234");
			// Member derives the nick from the e-mail local part, so the markup nick is set
			// afterwards. The detail page, the category list and the member page must all
			// HTML-encode it, and the marked-up title as well.
			site.Sql("UPDATE DB_USER SET Nick=@p0 WHERE ID=@p1", "<b>" + nick + "</b>", author);
			int marked = Topic("<b>标记标题</b>", sort, "内容", author);
			Topic("Re:", sort, "回复", author, marked);
			var page = new Session(site).Get("/web/topic/detail.aspx?topicid=" + marked);
			Assert.Contains("<h2>&lt;b&gt;标记标题&lt;/b&gt;</h2>", page);
			Assert.Contains("&lt;b&gt;" + nick + "&lt;/b&gt;</a>", page);
			Assert.DoesNotContain("<b>标记标题</b>", page);
			Assert.DoesNotContain("<b>" + nick, page);
			Assert.Contains("&lt;b&gt;" + nick + "&lt;/b&gt;</a>", new Session(site).Get("/web/topic/sort," + sort + ".aspx"));
			Assert.Contains("<h2>会员“&lt;b&gt;" + nick + "&lt;/b&gt;”全部主题</h2>", new Session(site).Get("/web/user/user," + author + ".aspx"));
		}

		[Fact]
		public void TopicDetailRefusesMissingLoginOnlyAndUnreadableTopics()
		{
			int open = Sort("公开分类");
			int closed = Sort("限读分类", 0, 1);
			int login = Topic("须登录的主题", open);
			site.Sql("UPDATE DB_TOPIC SET JLogin=1 WHERE ID=@p0", login);
			int hidden = Topic("限读主题", closed);
			var guest = new Session(site);

			// An unknown topic ID shows the not-found message, and the browser ends up on the
			// topic list; a request with no topicid shows the same message.
			Assert.Contains("对不起！未找到此主题，或者主题已被删除。", guest.Get("/web/topic/detail.aspx?topicid=987654"));
			Assert.EndsWith("/web/topic/default.aspx", guest.LastUrl);
			Assert.Contains("对不起！未找到此主题，或者主题已被删除。", guest.Get("/web/topic/detail.aspx"));
			// JLogin=1 refuses guests, and ReadPopem 1 on the category refuses them too.
			Assert.Contains("对不起！此主题必须登录后才可浏览，您还没有登录。", guest.Get("/web/topic/detail.aspx?topicid=" + login));
			Assert.Contains("对不起！您没有阅读此主题的权限。", guest.Get("/web/topic/detail.aspx?topicid=" + hidden));

			var member = new Session(site);
			// The reader is created with the default grade 1 before signing in.
			site.Member("reader@obnomex.local", "reader123");
			member.SignIn("reader@obnomex.local", "reader123");
			Assert.Contains("<h2>须登录的主题</h2>", member.Get("/web/topic/detail.aspx?topicid=" + login));
			Assert.Contains("对不起！您没有阅读此主题的权限。", member.Get("/web/topic/detail.aspx?topicid=" + hidden));
			// A DB_SORT_GRADE row for grade 1 with Action 1 still refuses. Only after a second row
			// with Action 0 is added can the member read the topic.
			site.Sql("INSERT INTO DB_SORT_GRADE (GradeID, SortID, Action) VALUES (1, @p0, 1)", closed);
			Assert.Contains("对不起！您没有阅读此主题的权限。", member.Get("/web/topic/detail.aspx?topicid=" + hidden));
			site.Sql("INSERT INTO DB_SORT_GRADE (GradeID, SortID, Action) VALUES (1, @p0, 0)", closed);
			Assert.Contains("<h2>限读主题</h2>", member.Get("/web/topic/detail.aspx?topicid=" + hidden));
		}

		[Fact]
		public void RepliesArePagedByTwelveWithFloorNumbers()
		{
			int sort = Sort("楼层分类");
			int id = Topic("楼层主题", sort);
			for (int i = 1; i <= 13; i++)
			{
				Topic("Re:楼层主题", sort, "回复内容" + i, 1, id);
				// Gives each reply a distinct second (01 to 13) so floors follow insert order. The
				// subquery targets the reply just inserted.
				site.Sql("UPDATE DB_TOPIC SET PDate=@p0 WHERE ID=(SELECT MAX(ID) FROM DB_TOPIC)", "2021-01-01 00:00:" + i.ToString("00"));
			}
			var s = new Session(site);
			var html = s.Get("/web/topic/detail.aspx?topicid=" + id);
			Assert.Contains("共有 <label>13</label> 个回复，每页 <label>12</label> 个", html);
			Assert.Contains("[第1页/共2页]", html);
			// Page 1 holds floors 1 to 12, and the 13th reply only appears on page 2.
			Assert.Contains("12 楼", html);
			Assert.DoesNotContain("回复内容13", html);

			html = s.Get("/web/topic/detail.aspx?topicid=" + id + "&pageid=2");
			Assert.Contains("13 楼", html);
			Assert.Contains("回复内容13", html);
			Assert.DoesNotContain("回复内容12<", html);
			Assert.Contains("[第2页/共2页]", html);
		}

		[Fact]
		public void CommaUrlsAreRewrittenIgnoringCaseAndKeepingTheQuery()
		{
			int sort = Sort("改写分类");
			int id = Topic("改写主题", sort);
			site.Sql("UPDATE DB_TOPIC SET VCount=5, PDate='2019-07-08 09:00:00' WHERE ID=@p0", id);
			site.Sql("INSERT INTO DB_TOPIC_TAG (TopicID, TagName) VALUES (@p0, @p1)", id, "a+b c&d");
			var s = new Session(site);

			// An upper-case comma URL still resolves, and its query string survives the rewrite:
			// the VCount heading shows and the link back to RDate is offered.
			var html = s.Get("/WEB/TOPIC/SORT," + sort + ".ASPX?sorder=VCount");
			Assert.Contains("最多访问主题", html);
			Assert.Contains("改写主题", html);
			Assert.Contains("sort.aspx?sortid=" + sort + "&sorder=RDate", html);

			// The tag contains a plus, a space and an ampersand. The space is sent as "+" and the
			// real plus as %2B, and the heading must show the name with & entity-encoded.
			html = s.Get("/web/topic/tag," + Uri.EscapeDataString("a+b c&d").Replace("%20", "+") + ".aspx");
			Assert.Contains("标签“a+b c&amp;d”相关主题", html);
			Assert.Contains("改写主题", html);

			// A date URL whose segment contains slashes also resolves and keeps its sorder.
			html = s.Get("/web/topic/date,07/08/2019.aspx?sorder=VCount");
			Assert.Contains("改写主题", html);
			Assert.Contains("最多访问主题", html);

			Assert.Contains("会员“admin”全部主题", s.Get("/web/User/User,1.aspx"));
		}

		[Fact]
		public void MembersByGradeAndAMemberPage()
		{
			int uid = site.Member("memberpage@obnomex.local", "member123");
			// Mood, Remark and the special name below contain markup that the member page must
			// show encoded.
			site.Sql("UPDATE DB_USER SET Mood=@p0, Remark=@p1, First='2099-01-01 00:00:00' WHERE ID=@p2", "<i>今天很好</i>", "<b>简介</b>", uid);
			int sort = Sort("会员分类");
			int id = Topic("会员的主题", sort, "内容", uid);
			site.Sql("INSERT INTO DB_SPECIAL (Name, UserID) VALUES (@p0, @p1)", "<b>会员的专辑</b>", uid);
			site.Sql("INSERT INTO DB_USER_FILE (Name, UserID, Share, Length) VALUES (@p0, @p1, 1, 2048)", "共享的文件.txt", uid);
			var s = new Session(site);

			var list = s.Get("/web/user/default.aspx?gradeid=1&sorder=First");
			Assert.Contains("分组“会员”的注册会员", list);
			Assert.Contains("<a href=\"/web/user/user," + uid + ".aspx\">memberpage</a>", list);
			Assert.Contains("default.aspx?gradeid=1&sorder=Last", list);
			// A grade-1 member must not appear in the list for grade 2.
			Assert.DoesNotContain("memberpage", s.Get("/web/user/default.aspx?gradeid=2"));

			var detail = s.Get("/web/topic/detail.aspx?topicid=" + id);
			// The author link on the detail page is relative, so its path is captured and
			// requested from the site root.
			var author = Regex.Match(detail, "href=\"../../(web/user/user," + uid + ".aspx)\"").Groups[1].Value;
			var html = s.Get("/" + author);
			Assert.Contains("会员“memberpage”全部主题", html);
			Assert.Contains("会员的主题", html);
			Assert.Contains("&lt;i&gt;今天很好&lt;/i&gt;", html);
			Assert.Contains("&lt;b&gt;简介&lt;/b&gt;", html);
			Assert.Contains("&lt;b&gt;会员的专辑&lt;/b&gt;", html);
			Assert.Contains("共享的文件.txt", html);
			// The member page links to sending this member a message (recvsid).
			Assert.Contains("post.aspx?recvsid=" + uid, html);
		}

		[Fact]
		public void MemberCardFetchesTheUserDetailHtml()
		{
			int uid = site.Member("card@obnomex.local", "card1234");
			var s = new Session(site);
			// The ajax User_Detail command returns the card fragment: the nick in bold and a
			// message link.
			var html = s.Get("/web/service/ajax_action.aspx?Command=User_Detail&userid=" + uid);
			Assert.Contains("<span class=\"bold\">card</span>", html);
			Assert.Contains("recvsid=" + uid, html);
			site.Sql("UPDATE DB_USER SET Nick='<b>card</b>', Mood='<i>晴</i>' WHERE ID=@p0", uid);
			html = s.Get("/web/service/ajax_action.aspx?Command=User_Detail&userid=" + uid);
			// After Nick and Mood are given markup, the card must show both encoded.
			Assert.Contains("<span class=\"bold\">&lt;b&gt;card&lt;/b&gt;</span>", html);
			Assert.Contains("<div class=\"mood\">&lt;i&gt;晴&lt;/i&gt;</div>", html);
			// The default skin's script must define the show/hide card functions and call the same
			// ajax URL.
			var js = s.Get("/resource/skins/default/common.js");
			Assert.Contains("function show_user_card(el, uid)", js);
			Assert.Contains("function hide_user_card(uid)", js);
			Assert.Contains("/web/service/ajax_action.aspx?Command=User_Detail&userid=", js);
		}
	}
}

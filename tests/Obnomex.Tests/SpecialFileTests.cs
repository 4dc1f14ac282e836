/*
 * Tests specials (member collections of topics) and member file uploads through pages and through
 * the topic_action, ajax_action and file_action endpoints, with rows seeded straight into the
 * database. Topic inserts a bare topic in category 1 owned by user 1. Special inserts a special
 * whose TCount equals the number of topics given, plus one DB_SPECIAL_TOPIC row for each. SignedIn
 * creates a member with a shared password and returns a session already signed in. Upload posts
 * the same multipart form the upload page builds. Session.LastUrl then shows which result command
 * the server redirected to, and the body is the page reached.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Xml;
using Xunit;

namespace Obnomex.Tests
{
	[Collection("site")]
	public class SpecialFileTests
	{
		readonly SiteFixture site;
		public SpecialFileTests(SiteFixture site) { this.site = site; }

		/// <summary>
		/// All members created here share one password; gradeId is passed through to Member.
		/// </summary>
		Session SignedIn(string email, int gradeId = 1)
		{
			site.Member(email, "secret1", gradeId);
			var s = new Session(site);
			s.SignIn(email, "secret1");
			return s;
		}

		int Topic(string title)
		{
			// The title also serves as Title_Html and as Content. The new row is found as the
			// largest topic ID.
			site.Sql("INSERT INTO DB_TOPIC (Title, Title_Html, Content, UserID, SortID) VALUES (@p0, @p0, @p0, 1, 1)", title);
			return Convert.ToInt32(site.Sql("SELECT Max(ID) FROM DB_TOPIC"));
		}

		int Special(string name, int type, int userId, params int[] topics)
		{
			// TCount is set to the number of topics given, matching the link rows inserted next.
			site.Sql("INSERT INTO DB_SPECIAL (Name, Content, Type, UserID, TCount) VALUES (@p0, @p0, @p1, @p2, @p3)", name, type, userId, topics.Length);
			int id = Convert.ToInt32(site.Sql("SELECT Max(ID) FROM DB_SPECIAL"));
			foreach (int t in topics) site.Sql("INSERT INTO DB_SPECIAL_TOPIC (SpecialID, TopicID) VALUES (@p0, @p1)", id, t);
			return id;
		}

		static ByteArrayContent Part(byte[] data) { return new ByteArrayContent(data); }

		static byte[] Jpeg()
		{
			// A solid-colour 120x80 JPEG, so the server receives a real decodable image.
			using (var bitmap = new Bitmap(120, 80))
			using (var stream = new MemoryStream())
			{
				using (var g = Graphics.FromImage(bitmap)) g.Clear(Color.SteelBlue);
				bitmap.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		/// <summary>像上传表单那样把文件以 multipart 提交到 uploadid.aspx</summary>
		string Upload(Session s, params Tuple<string, byte[]>[] files)
		{
			var form = new MultipartFormDataContent();
			// Fields are named file1, file2 and so on in argument order, and Item1 is sent as the
			// file name.
			for (int i = 0; i < files.Length; i++) form.Add(Part(files[i].Item2), "file" + (i + 1), files[i].Item1);
			return s.Post("/web/personal/file/uploadid.aspx", form);
		}

		static Tuple<string, byte[]> F(string name, byte[] data) { return Tuple.Create(name, data); }

		[Fact]
		public void PublicSpecialsListByMemberAndDetailShowsTopicsOrVoteItems()
		{
			int owner = site.Member("sp-owner@obnomex.local", "secret1");
			int t1 = Topic("连载第一篇"), t2 = Topic("投票选项甲");
			int series = Special("公开连载专辑", 0, owner, t1);
			int vote = Special("公开投票专辑", 1, owner, t2);
			// A special owned by user 1 with no topics, which must appear in the full list but not
			// in the owner's filtered list.
			Special("别人的专辑", 0, 1);

			var all = new Session(site).Get("/web/special/default.aspx");
			Assert.Contains("公开连载专辑", all);
			Assert.Contains("别人的专辑", all);
			var mine = new Session(site).Get("/web/special/default.aspx?userid=" + owner + "&sorder=TCount");
			// The heading uses the owner's nick, which Member took from the e-mail local part.
			Assert.Contains("会员“sp-owner”的全部专辑", mine);
			Assert.Contains("公开投票专辑", mine);
			Assert.DoesNotContain("别人的专辑", mine);

			var detail = new Session(site).Get("/web/special/detail.aspx?specialid=" + series);
			Assert.Contains("连载第一篇", detail);
			// A guest view of the detail page raises the special's VCount to 1.
			Assert.Equal(1L, site.Sql("SELECT VCount FROM DB_SPECIAL WHERE ID=@p0", series));
			var items = new Session(site).Get("/web/special/detail.aspx?specialid=" + vote);
			Assert.Contains("投票选项甲", items);
			// A type 1 special shows each topic with a vote call that carries the special ID and
			// the topic ID.
			Assert.Contains("do_special_judge(" + vote + ", " + t2 + ")", items);

			string nick = SiteFixture.Unique("sn");
			int marker = site.Member(nick + "@x.test", "secret1");
			// Nick and special name carry markup that both the list and the detail page must
			// encode.
			site.Sql("UPDATE DB_USER SET Nick=@p0 WHERE ID=@p1", "<b>" + nick + "</b>", marker);
			site.Sql("INSERT INTO DB_SPECIAL (Name, Content, Type, UserID) VALUES ('<b>标记专辑</b>', '说明', 0, @p0)", marker);
			var list = new Session(site).Get("/web/special/default.aspx?userid=" + marker);
			Assert.Contains("会员“&lt;b&gt;" + nick + "&lt;/b&gt;”的全部专辑", list);
			var page = new Session(site).Get("/web/special/detail.aspx?specialid=" + site.Sql("SELECT MAX(ID) FROM DB_SPECIAL"));
			Assert.Contains("<h2>&lt;b&gt;标记专辑&lt;/b&gt;</h2>", page);
			Assert.Contains("&lt;b&gt;" + nick + "&lt;/b&gt;</a>", page);
			foreach (var html in new[] { list, page })
			{
				Assert.DoesNotContain("<b>标记专辑</b>", html);
				Assert.DoesNotContain("<b>" + nick, html);
			}
		}

		[Fact]
		public void VotingCountsOnceAndNeedsSignInAndAnItemOfTheSpecial()
		{
			int t = Topic("可投票的项目"), other = Topic("不在专辑里的主题");
			int vote = Special("投票专辑", 1, 1, t);
			string url = "/web/service/ajax_action.aspx?Command=Special_Topic_Jugde&specialid=" + vote + "&topicid=";

			// Each vote call answers with a bare code: a guest gets "3", a first vote "0", a
			// repeated vote "2", and a topic outside the special "1". Only the first vote reaches
			// Votes.
			Assert.Equal("3", new Session(site).Get(url + t).Trim());
			var s = SignedIn("voter@obnomex.local");
			Assert.Equal("0", s.Get(url + t).Trim());
			Assert.Equal("2", s.Get(url + t).Trim());
			Assert.Equal("1", s.Get(url + other).Trim());
			Assert.Equal(1L, site.Sql("SELECT Votes FROM DB_SPECIAL_TOPIC WHERE SpecialID=@p0 AND TopicID=@p1", vote, t));
			Assert.Contains("总票数 <a class=\"g1\">1</a>", s.Get("/web/special/detail.aspx?specialid=" + vote));
		}

		[Fact]
		public void MySpecialsCreateEditManageTopicsAndDelete()
		{
			var s = SignedIn("sp-mine@obnomex.local");
			int t1 = Topic("待加入一"), t2 = Topic("待加入二"), t3 = Topic("待加入三");
			// specialid 0 asks for a new special. Type 1 is stored, and the edit page checks the
			// matching radio button.
			var created = s.Post("/web/service/topic_action.aspx", "Command", "Special_Create", "specialid", "0", "name", "我的新专辑", "type", "1", "content", "介绍");
			Assert.Contains("恭喜您！创建新专辑成功。", created);
			Assert.Contains("我的新专辑", created);
			int id = Convert.ToInt32(site.Sql("SELECT ID FROM DB_SPECIAL WHERE Name='我的新专辑'"));
			Assert.Equal(1L, site.Sql("SELECT Type FROM DB_SPECIAL WHERE ID=@p0", id));
			Assert.Contains("value=\"1\" id=\"type1\" type=\"radio\" name=\"type\" checked", s.Get("/web/personal/special/detail.aspx?specialid=" + id));

			s.Post("/web/service/topic_action.aspx", "Command", "Special_Modify", "specialid", id.ToString(), "name", "改过的专辑", "type", "0", "content", "新介绍");
			// After the rename, the personal list searched by "改过" must find the special.
			Assert.Contains("改过的专辑", s.Get("/web/personal/special/default.aspx?searchkey=" + Uri.EscapeDataString("改过")));

			var manage = s.Get("/web/personal/special/manage.aspx?specialid=" + id);
			Assert.Contains("do_special_mytopic()", manage);
			// Topic_Find on page 1 offers the newest topics as "Topic" choices, and t3 is the
			// newest here.
			Assert.Contains("name=\"Topic\" value=\"" + t3 + "\"", s.Get("/web/service/ajax_action.aspx?Command=Topic_Find&PageID=1"));
			// Entry takes a comma-separated list of topic IDs; deletion takes the "Topic" field.
			// Each answers with the manage page, which shows the remaining topics.
			var added = s.Post("/web/service/topic_action.aspx", "Command", "Special_Topic_Entry", "specialid", id.ToString(), "topicsid", t1 + "," + t2 + "," + t3);
			Assert.Contains("添加了 3 个主题", added);
			var removed = s.Post("/web/service/topic_action.aspx", "Command", "Special_Topic_Delete", "specialid", id.ToString(), "Topic", t2.ToString());
			Assert.Contains("删除了 1 个主题", removed);
			Assert.Contains("待加入三", removed);
			Assert.DoesNotContain("待加入二", removed);
			// TCount follows the link rows: three added and one removed leaves 2.
			Assert.Equal(2L, site.Sql("SELECT TCount FROM DB_SPECIAL WHERE ID=@p0", id));

			var deleted = s.Post("/web/service/topic_action.aspx", "Command", "Special_Delete", "specialid", id.ToString());
			Assert.Contains("恭喜您！删除专辑成功。", deleted);
			Assert.DoesNotContain("改过的专辑", deleted);
			// Deleting the special also removes its link rows, and its manage page then reports it
			// missing.
			Assert.Equal(0L, site.Sql("SELECT Count(*) FROM DB_SPECIAL_TOPIC WHERE SpecialID=@p0", id));
			Assert.Contains("对不起！此专辑不存在或已被删除。", s.Get("/web/personal/special/manage.aspx?specialid=" + id));
		}

		[Fact]
		public void OnlyTheOwnerChangesFillsEmptiesOrDeletesASpecial()
		{
			int owner = site.Member("sp-guarded@obnomex.local", "secret1");
			int t1 = Topic("守护主题一"), t2 = Topic("守护主题二");
			string id = Special("守护专辑", 0, owner, t1).ToString(), handler = "/web/service/topic_action.aspx";
			var other = SignedIn("sp-other@obnomex.local");
			// Another member's attempts to modify, add, remove or delete each show a failure
			// message. A guest's delete changes nothing either.
			Assert.Contains("对不起！修改专辑信息失败。", other.Post(handler, "Command", "Special_Modify", "specialid", id, "name", "被改的专辑", "type", "1", "content", "x"));
			Assert.Contains("对不起！为专辑添加主题失败。", other.Post(handler, "Command", "Special_Topic_Entry", "specialid", id, "topicsid", t2.ToString()));
			Assert.Contains("对不起！从专辑中删除主题失败。", other.Post(handler, "Command", "Special_Topic_Delete", "specialid", id, "Topic", t1.ToString()));
			Assert.Contains("对不起！删除专辑失败。", other.Post(handler, "Command", "Special_Delete", "specialid", id));
			new Session(site).Post(handler, "Command", "Special_Delete", "specialid", id);

			Assert.Equal("守护专辑", site.Sql("SELECT Name FROM DB_SPECIAL WHERE ID=@p0", id));
			// Group_Concat of the single remaining link returns its ID as text, so it is compared
			// with t1 as a string.
			Assert.Equal(t1.ToString(), Convert.ToString(site.Sql("SELECT Group_Concat(TopicID) FROM DB_SPECIAL_TOPIC WHERE SpecialID=@p0", id)));
		}

		[Fact]
		public void AddingATopicTwiceToASpecialAddsItOnce()
		{
			var s = SignedIn("sp-twice@obnomex.local");
			int t = Topic("重复加入的主题");
			int id = Special("重复专辑", 0, Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER WHERE Email='sp-twice@obnomex.local'")));
			s.Post("/web/service/topic_action.aspx", "Command", "Special_Topic_Entry", "specialid", id.ToString(), "topicsid", t.ToString());
			// The second add of the same topic fails, and neither the link rows nor TCount grow.
			var again = s.Post("/web/service/topic_action.aspx", "Command", "Special_Topic_Entry", "specialid", id.ToString(), "topicsid", t.ToString());
			Assert.Contains("对不起！为专辑添加主题失败。", again);
			Assert.Equal(1L, site.Sql("SELECT Count(*) FROM DB_SPECIAL_TOPIC WHERE SpecialID=@p0", id));
			Assert.Equal(1L, site.Sql("SELECT TCount FROM DB_SPECIAL WHERE ID=@p0", id));
		}

		[Fact]
		public void UploadFormNeedsCanUploadAndShowsExtensions()
		{
			var form = SignedIn("up-form@obnomex.local").Get("/web/personal/file/uploadid.aspx");
			Assert.Contains("enctype=\"multipart/form-data\"", form);
			Assert.Contains("type=\"file\"", form);
			// The form lists the allowed extensions run together, and choosing a file submits the
			// form.
			Assert.Contains(".jpeg.jpg.gif.bmp.rar.zip", form);
			Assert.Contains("this.form.submit()", form);

			// A grade with canUpload 0 is created, and its ID is taken as the largest grade ID.
			site.Sql("INSERT INTO DB_GRADE (Name, canUpload) VALUES ('不能上传', 0)");
			int grade = Convert.ToInt32(site.Sql("SELECT Max(ID) FROM DB_GRADE"));
			var s = SignedIn("up-no@obnomex.local", grade);
			Assert.DoesNotContain("type=\"file\"", s.Get("/web/personal/file/uploadid.aspx"));
			// That member is sent to the personal home page; a guest is sent to the sign-in page.
			Assert.EndsWith("/web/personal/default.aspx", s.LastUrl);
			var anonymous = new Session(site);
			anonymous.Get("/web/personal/file/uploadid.aspx");
			Assert.Contains("/web/member/signin.aspx", anonymous.LastUrl);
		}

		[Fact]
		public void UploadKeepsAllowedExtensionsAndMakesThumbnailsForImagesOnly()
		{
			var s = SignedIn("up-mix@obnomex.local");
			int user = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER WHERE Email='up-mix@obnomex.local'"));
			var image = Jpeg();
			// Of five files, only the upper-case .JPG and the .zip are accepted. The .exe, the
			// one-letter extension and the name without an extension are dropped, so filecount is
			// 2.
			var result = Upload(s, F("photo.JPG", image), F("pack.zip", Encoding.ASCII.GetBytes("PK zip")),
				F("tool.exe", new byte[] { 1 }), F("short.r", new byte[] { 2 }), F("noext", new byte[] { 3 }));

			Assert.Contains("result.aspx?Command=Upload_Finshed&filecount=2", s.LastUrl);
			Assert.Contains("文件[photo.JPG]上传成功", result);
			Assert.Contains("文件[pack.zip]上传成功", result);
			Assert.Equal(2L, site.Sql("SELECT Count(*) FROM DB_USER_FILE WHERE UserID=@p0", user));
			string normal = (string)site.Sql("SELECT Normal FROM DB_USER_FILE WHERE UserID=@p0 AND Name='photo.JPG'", user);
			string mini = (string)site.Sql("SELECT Mini FROM DB_USER_FILE WHERE UserID=@p0 AND Name='photo.JPG'", user);
			// The stored image path lies in the member's own uploads folder, and its thumbnail
			// file exists on disk.
			Assert.StartsWith("/Resources/uploads/user_" + user + "/", normal);
			Assert.True(File.Exists(site.WebRoot + mini));
			Assert.Equal(image.Length, Convert.ToInt32(site.Sql("SELECT Length FROM DB_USER_FILE WHERE Normal=@p0", normal)));
			// The zip has no thumbnail, so the folder holds three files: the image, its thumbnail
			// and the zip.
			Assert.True(site.Sql("SELECT Mini FROM DB_USER_FILE WHERE UserID=@p0 AND Name='pack.zip'", user) is DBNull);
			Assert.Equal(3, Directory.GetFiles(site.WebRoot + "/Resources/uploads/user_" + user).Length);
		}

		[Fact]
		public void UploadOverTheLimitGoesToMaxoutAndSavesNothing()
		{
			var config = new XmlDocument();
			config.Load(Path.Combine(site.WebRoot, "web.config"));
			// maxRequestLength is in kilobytes, so it is multiplied by 1024; for example, 4096
			// gives 4194304 bytes. The file is then 1024 bytes larger than that.
			int limit = int.Parse(config.SelectSingleNode("configuration/system.web/httpRuntime/@maxRequestLength").Value) * 1024;
			var s = SignedIn("up-big@obnomex.local");
			int user = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER WHERE Email='up-big@obnomex.local'"));

			var result = Upload(s, F("big.zip", new byte[limit + 1024]));
			Assert.Contains("result.aspx?Command=Upload_Maxout&size=", s.LastUrl);
			Assert.Contains("对不起！上传文件失败，文件超过限制尺寸。", result);
			// The oversized upload redirects to Upload_Maxout, and no file row is saved.
			Assert.Equal(0L, site.Sql("SELECT Count(*) FROM DB_USER_FILE WHERE UserID=@p0", user));
		}

		[Fact]
		public void MyFilesRenameShareUnshareAndDelete()
		{
			var s = SignedIn("my-files@obnomex.local");
			int user = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER WHERE Email='my-files@obnomex.local'"));
			Upload(s, F("a.zip", new byte[] { 1 }), F("b.rar", new byte[] { 2 }));
			int a = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER_FILE WHERE UserID=@p0 AND Name='a.zip'", user));
			int b = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER_FILE WHERE UserID=@p0 AND Name='b.rar'", user));
			Assert.Contains("name=\"File\" value=\"" + a + "\"", s.Get("/web/personal/file/default.aspx"));

			Assert.Contains("value=\"a.zip\"", s.Get("/web/personal/file/detail.aspx?fileid=" + a));
			// File_Modify answers with the file list and here also turns sharing on.
			var list = s.Post("/web/service/file_action.aspx", "Command", "File_Modify", "fileid", a.ToString(), "name", "改名.zip", "share", "1", "content", "说明");
			Assert.Contains("恭喜您！修改文件信息成功。", list);
			Assert.Contains("改名.zip", list);
			Assert.Equal(1L, site.Sql("SELECT Share FROM DB_USER_FILE WHERE ID=@p0", a));

			s.Post("/web/service/file_action.aspx", "Command", "File_Share", "File", b.ToString());
			Assert.Equal(1L, site.Sql("SELECT Share FROM DB_USER_FILE WHERE ID=@p0", b));
			// File_Noshare takes a comma-separated list and clears both files, so the sum of Share
			// is 0.
			s.Post("/web/service/file_action.aspx", "Command", "File_Noshare", "File", a + "," + b);
			Assert.Equal(0L, site.Sql("SELECT Sum(Share) FROM DB_USER_FILE WHERE UserID=@p0", user));

			// 别的会员改不了、共享不了、删不掉这些文件；站外的返回地址换成“我的文件”
			var other = SignedIn("not-my-files@obnomex.local");
			Assert.Contains("对不起！修改文件信息失败。", other.Post("/web/service/file_action.aspx", "Command", "File_Modify", "fileid", a.ToString(), "name", "别人改的.zip"));
			// An off-site returnurl is not followed; the member lands on their own file list
			// instead.
			other.Post("/web/service/file_action.aspx", "Command", "File_Share", "File", a.ToString(), "returnurl", "http://127.0.0.2:1/");
			Assert.EndsWith("/web/personal/file/default.aspx", other.LastUrl);
			Assert.Contains("对不起！删除文件失败。", other.Post("/web/service/file_action.aspx", "Command", "File_Delete", "File", a.ToString()));
			// File a keeps its new name and stays unshared after the other member's attempts.
			Assert.Equal(0L, site.Sql("SELECT Share FROM DB_USER_FILE WHERE ID=@p0 AND Name='改名.zip'", a));

			var left = s.Post("/web/service/file_action.aspx", "Command", "File_Delete", "File", b.ToString());
			Assert.Contains("有 1 个文件被删除", left);
			Assert.DoesNotContain("b.rar", left);
			// Only a.zip is left in the folder, since zip files get no thumbnail.
			Assert.Single(Directory.GetFiles(site.WebRoot + "/Resources/uploads/user_" + user));

			// result.aspx with no command redirects to the file list.
			s.Get("/web/personal/file/result.aspx");
			Assert.EndsWith("/web/personal/file/default.aspx", s.LastUrl);
			// The filecount value "1&2" is echoed HTML-encoded.
			Assert.Contains("上传 1&amp;2 个新文件成功", s.Get("/web/personal/file/result.aspx?Command=Upload_Finshed&filecount=1%262"));
		}

		[Fact]
		public void SharedFilesListWithThumbnailsAndDownloadCounts()
		{
			var s = SignedIn("shared@obnomex.local");
			int user = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER WHERE Email='shared@obnomex.local'"));
			var image = Jpeg();
			Upload(s, F("shared.jpg", image), F("private.zip", new byte[] { 9 }));
			int shared = Convert.ToInt32(site.Sql("SELECT ID FROM DB_USER_FILE WHERE UserID=@p0 AND Name='shared.jpg'", user));
			s.Post("/web/service/file_action.aspx", "Command", "File_Share", "File", shared.ToString());

			// The public list shows only shared files. The per-member list, ordered by DCount,
			// uses the stored Mini path as the thumbnail src.
			var all = new Session(site).Get("/web/file/default.aspx");
			Assert.Contains("shared.jpg", all);
			Assert.DoesNotContain("private.zip", all);
			var mine = new Session(site).Get("/web/file/default.aspx?userid=" + user + "&sorder=DCount");
			Assert.Contains("会员“shared”的全部共享文件", mine);
			Assert.Contains("<img src=\"" + site.Sql("SELECT Mini FROM DB_USER_FILE WHERE ID=@p0", shared) + "\"", mine);

			var download = new Session(site);
			// The download page redirects to the stored Normal path and adds one to DCount.
			download.Get("/web/file/download.aspx?fileid=" + shared);
			Assert.EndsWith((string)site.Sql("SELECT Normal FROM DB_USER_FILE WHERE ID=@p0", shared), download.LastUrl);
			Assert.Equal(1L, site.Sql("SELECT DCount FROM DB_USER_FILE WHERE ID=@p0", shared));
		}
	}
}

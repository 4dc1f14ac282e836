/*
 * Starts the whole site once for the "site" test collection and gives tests two ways in: SQL run
 * directly on its SQLite database file, and HTTP sessions that keep cookies. The constructor
 * climbs from the test binary folder to the one holding run.sh and copies the web source into a
 * new temp folder. It points the SMTP server in Ini.config at a random loopback address and runs
 * the start script, passing free ports and paths as environment variables. It then polls the home
 * page until a full document comes back. Dispose stops the script process and deletes the temp
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace Obnomex.Tests
{
	/// <summary>
	/// 用 README 的启动命令（run.sh start）在一份 web 根目录的副本上启动整个站点：新的数据库、空闲端口、自己的邮件接收器。
	/// </summary>
	public class SiteFixture : IDisposable
	{
		/// <summary>
		/// Root is the folder holding run.sh. WebRoot and VarDir are sibling folders under one temp
		/// folder, and BaseUrl targets the HTTP port.
		/// </summary>
		public readonly string Root, WebRoot, VarDir, BaseUrl;
		readonly Process server;

		public SiteFixture()
		{
			Root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(Root, "run.sh"))) Root = Path.GetDirectoryName(Root);
			var temp = Path.Combine(Path.GetTempPath(), "obnomex-test-" + Guid.NewGuid().ToString("N"));
			WebRoot = Path.Combine(temp, "web");
			VarDir = Path.Combine(temp, "var");
			Copy(Path.Combine(Root, "Obnomex.Web", "src"), WebRoot);
			int port = FreePort(), fcgi = FreePort();
			string smtp = "127.0.0." + new Random().Next(2, 250);
			var ini = Path.Combine(WebRoot, "resource", "configs", "Ini.config");
			File.WriteAllText(ini, File.ReadAllText(ini).Replace("key=\"server\" value=\"127.0.0.1\"", "key=\"server\" value=\"" + smtp + "\""));
			BaseUrl = "http://127.0.0.1:" + port;
			var info = new ProcessStartInfo("bash", "run.sh start") { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			info.EnvironmentVariables["WEBROOT"] = WebRoot;
			info.EnvironmentVariables["VAR_DIR"] = VarDir;
			info.EnvironmentVariables["PORT"] = port.ToString();
			info.EnvironmentVariables["FCGI_PORT"] = fcgi.ToString();
			info.EnvironmentVariables["SMTP_HOST"] = smtp;
			info.EnvironmentVariables["SKIP_BUILD"] = "1";
			server = Process.Start(info);
			// Output is read asynchronously and thrown away, so the redirected pipes keep draining
			// while the server runs.
			server.OutputDataReceived += (s, e) => { };
			server.ErrorDataReceived += (s, e) => { };
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			// Errors are swallowed and retried once a second until 180 seconds pass or the server
			// process exits; then the last error is rethrown.
			var until = DateTime.Now.AddSeconds(180);
			while (true)
			{
				try { if (new Session(this).Get("/default.aspx").Contains("</html>")) break; }
				catch (Exception) { if (DateTime.Now > until || server.HasExited) throw; }
				Thread.Sleep(1000);
			}
		}

		/// <summary>在测试数据库上执行 SQL（值以 @p0、@p1 ... 传入），返回第一行第一列</summary>
		public object Sql(string sql, params object[] values)
		{
			// Finds the single *.mdb under Resources/Datas on every call; Single throws if there
			// are none or several. A new connection is opened each time, and it waits up to 30
			// seconds on a lock.
			var db = Directory.GetFiles(Path.Combine(WebRoot, "Resources", "Datas"), "*.mdb").Single();
			using (var con = new SqliteConnection("Data Source=" + db + ";Default Timeout=30"))
			{
				con.Open();
				using (var cmd = new SqliteCommand(sql, con))
				{
					// Values bind by position: values[0] becomes @p0, and so on. One name may
					// appear several times in the SQL, as Topic does with @p0.
					for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
					return cmd.ExecuteScalar();
				}
			}
		}

		/// <summary>建一个会员（密码按 Encrypt 的方式保存），返回其 ID</summary>
		public int Member(string email, string password, int gradeId = 1)
		{
			// The nick is the e-mail's local part; Substring throws if there is no '@'.
			var nick = email.Substring(0, email.IndexOf('@'));
			Sql("INSERT INTO DB_USER (Email, Password, Member, Nick, Sex, Birthday, GradeID) VALUES (@p0, @p1, @p2, @p2, 0, '1990-01-01 00:00:00', @p3)",
				email, new Encrypt().EncryptString(Base.formatSql(password)), nick, gradeId);
			return Convert.ToInt32(Sql("SELECT ID FROM DB_USER WHERE Email=@p0", email));
		}

		/// <summary>名称加上随机后缀，测试之间互不干扰</summary>
		public static string Unique(string name)
		{
			// Appends the first 8 hex digits of a new GUID.
			return name + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>邮件接收器收到的全部邮件</summary>
		public string[] Mails()
		{
			var dir = Path.Combine(VarDir, "mail", "new");
			// Returns the mail files in write-time order, or an empty array while the folder does
			// not yet exist.
			return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(File.GetLastWriteTime).Select(File.ReadAllText).ToArray() : new string[0];
		}

		public void Dispose()
		{
			try { Process.Start("kill", "-TERM " + server.Id).WaitForExit(); server.WaitForExit(20000); } catch (Exception) { }
			// Deletes WebRoot's parent, which also holds VarDir. Failures are ignored.
			try { Directory.Delete(Path.GetDirectoryName(WebRoot), true); } catch (Exception) { }
		}

		static int FreePort()
		{
			// Port 0 lets the OS pick an unused port, which is released once read.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		static void Copy(string from, string to)
		{
			// Mirrors every directory. Files under /Resources/ or /includes/xmls/ are not copied,
			// although their directories are still created.
			foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
				Directory.CreateDirectory(dir.Replace(from, to));
			Directory.CreateDirectory(to);
			foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
				if (file.IndexOf("/Resources/", StringComparison.Ordinal) < 0 && file.IndexOf("/includes/xmls/", StringComparison.Ordinal) < 0)
					File.Copy(file, file.Replace(from, to));
		}
	}

	/// <summary>一个浏览器会话：保存 cookie，跟随跳转</summary>
	public class Session
	{
		readonly SiteFixture site;
		public readonly CookieContainer Cookies = new CookieContainer();
		readonly HttpClient client;
		public string LastUrl;

		public Session(SiteFixture site)
		{
			this.site = site;
			// Each Session has its own cookie container, so separate instances act as separate
			// browsers. Redirects are followed automatically.
			client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromSeconds(120) };
		}

		public string Get(string path)
		{
			return Read(client.GetAsync(site.BaseUrl + path).Result);
		}

		public string Post(string path, params string[] fields)
		{
			var form = new List<KeyValuePair<string, string>>();
			// Fields are read as name/value pairs; an odd trailing name is ignored.
			for (int i = 0; i + 1 < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
			return Read(client.PostAsync(site.BaseUrl + path, new FormUrlEncodedContent(form)).Result);
		}

		public string Post(string path, HttpContent content)
		{
			return Read(client.PostAsync(site.BaseUrl + path, content).Result);
		}

		/// <summary>以指定的账号登录（表单提交到 user_action.aspx）</summary>
		public string SignIn(string email, string password)
		{
			return Post("/web/service/user_action.aspx", "Command", "SignIn", "Email", email, "Password", password, "returnurl", "/default.aspx");
		}

		string Read(HttpResponseMessage response)
		{
			// After redirects, RequestMessage is the last request sent, so LastUrl is the final
			// URL.
			LastUrl = response.RequestMessage.RequestUri.ToString();
			var body = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
			// Status 500 and above throws with the URL, the status and the body. Other statuses,
			// 4xx included, return the body.
			if ((int)response.StatusCode >= 500) throw new Exception(LastUrl + " " + (int)response.StatusCode + "\n" + body);
			return body;
		}
	}

	/// <summary>
	/// Binds SiteFixture to the "site" collection so every class marked [Collection("site")] shares
	/// one instance.
	/// </summary>
	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }
}

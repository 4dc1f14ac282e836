/*
 * An HTTP module and page helper for file uploads. On every request it redirects an over-size POST
 * to the upload page to a result page, passing the request size. Separately, a page hands its
 * upload button to RegisterProgressBar. On a POST, that calls Save, which keeps files whose
 * extension is in the configured list and writes them under a per-user folder with a generated
 * name. Save records each file through _File, leaves an id-to-name map in application state, and
 * redirects to the result page with the saved count.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;
using Obnomex.Components.Data;

namespace Obnomex.Components.Module
{
	/// <summary>
	/// 文件上传：超过尺寸的请求在页面运行前转向提示页，上传页的按钮提交后保存文件
	/// </summary>
	public class Upload : IHttpModule
	{
		public Upload() {}

		public void Init(HttpApplication app)
		{
			// BeginRequest runs before the page handler, so the size check happens before the
			// posted body reaches the page.
			app.BeginRequest += new EventHandler(this.Check_Size);
		}

		public void Dispose() {}

		/// <summary>
		/// 超过最大尺寸的上传（ASP.NET 会在页面运行前拒绝）转向结果页
		/// </summary>
		private void Check_Size(object sender, EventArgs e)
		{
			HttpRequest Request = ((HttpApplication)sender).Request;
			// The path is lower-cased before matching, so any letter case of the upload page hits;
			// ContentLength is the whole request in bytes, compared with Config.uodMaxSize().
			if (Request.HttpMethod == "POST" && Request.Path.ToLower().EndsWith("/web/personal/file/uploadid.aspx") && Request.ContentLength > Config.uodMaxSize())
				((HttpApplication)sender).Response.Redirect(Base.sysLocal + "/web/personal/file/result.aspx?Command=Upload_Maxout&size=" + Request.ContentLength);
		}

		/// <summary>
		/// 注册上传按钮（上传中提示并提交），表单提交后保存上传的文件
		/// </summary>
		public void RegisterProgressBar(HtmlInputButton button)
		{
			// The button disables itself and then submits the form from script, which stops a
			// second click while the upload is in flight.
			button.Attributes["onclick"] = "this.value='正在上传，请稍候...';this.disabled=true;this.form.submit();";
			// Save ends with a redirect, so on a POST the page that called this does not go on to
			// render.
			if (Base.Request.HttpMethod == "POST") Save();
		}

		/// <summary>
		/// 保存允许类型的文件并记录，结果交给 result.aspx
		/// </summary>
		private void Save()
		{
			int userid = Base.toInt(Base.getSession("ID"));
			// Every user gets a folder named user_ plus the session ID, below Config.uodPath.
			String folder = Base.mapPath(Base.sysLocal + Config.uodPath + "user_" + userid + "/");
			// The list is wrapped in dots so a lookup of "." + ext + "." matches whole entries
			// only; with a list "jpg.gif" the search string is ".jpg.gif.", so "gif" matches and
			// "if" does not.
			String extensions = "." + Config.uodExtensions.ToLower() + ".";
			Hashtable result = new Hashtable();
			_File aFile = new _File();

			for (int i = 0; i < Base.Request.Files.Count; i++)
			{
				HttpPostedFile file = Base.Request.Files[i];
				String name = Base.fileName(file.FileName);
				// The extension is the text after the last dot, so "a.tar.gz" gives "gz"; a name
				// with no dot gives "" and is skipped on the next line.
				String ext = name.LastIndexOf(".") >= 0 ? name.Substring(name.LastIndexOf(".") + 1) : "";
				if (ext == "" || extensions.IndexOf("." + ext.ToLower() + ".") < 0) continue;

				// The folder is created only once a file has passed the extension check, so a post
				// with no accepted files creates no folder.
				if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
				String normal = Base.markFilename(ext);
				file.SaveAs(Path.Combine(folder, normal));
				// The ID is looked up and Update is called only when Upload reports success; a
				// saved file whose record fails is left out of the result map.
				if (aFile.Upload(name, normal, userid))
				{
					int fileid = aFile.LastID(userid);
					aFile.Update(fileid, normal, userid);
					result[fileid] = name;
				}
			}

			// The map of new file ID to original name is stored in application state under a key
			// holding the session ID, so result.aspx can read it after the redirect.
			HttpContext.Current.Application["upload_result_" + Base.getSession("ID")] = result;
			Base.Response.Redirect(Base.sysLocal + "/web/personal/file/result.aspx?Command=Upload_Finshed&filecount=" + result.Count);
		}
	}
}

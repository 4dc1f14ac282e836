/*
 * Handles administrator commands on topics and specials posted to this page. Page_Load disables
 * caching, sends users without a ticket to sign in, checks the session permission that matches the
 * Command prefix, and dispatches to one handler per command. Each handler reads ids from request
 * parameters and calls the Topic or Special data class. It stores a success or failure message
 * with Base.setAction, writes a Log entry only on success, and ends with Response.Redirect. Return
 * targets come from GetReturnUrl, which falls back to each handler's own list page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Obnomex.Components.Data;
namespace Obnomex.Manage.Service
{
	using Topic = Obnomex.Components.Data.Topic;
	public class Topic_Action : Page
	{
		private void Page_Load(object sender, EventArgs e)
		{
			// 禁止缓存
			Response.Buffer=true;
			// An absolute expiry one hour in the past, together with Expires=0 and no-cache, keeps
			// browsers and proxies from serving a repeated command from a cache.
			Response.ExpiresAbsolute=System.DateTime.Now-new System.TimeSpan(1,0,0);
			Response.Expires=0;
			Response.CacheControl="no-cache";
			// 验证管理员权限
			if(Base.isNull(Base.getTicket(true)))
			{
				// Ampersands in the return URL become '|' so the whole URL travels as one query
				// value, the same convention GetReturnUrl reverses. The single-argument
				// Response.Redirect ends the request, so the dispatch below never runs.
				Response.Redirect(Base.sysLocal+"/web/member/signin.aspx?returnurl="+Base.filterurl("returnurl").Replace("&","|"));
			}
			else
			{
				// 判断命令类型
				string Command=Request.Params["Command"];
				// Commands prefixed "Special_" are gated by the canSpecial session value. All
				// others, including a missing command, are gated by canTopic. A value of zero or
				// less denies access, and the redirect ends the request before the switch.
				bool isSpecial=Base.toString(Command,"").StartsWith("Special_");
				if(Base.toInt(Base.getSession(isSpecial?"canSpecial":"canTopic"))<=0)
				{
					Base.setAction(1,isSpecial?"对不起！您不具备专辑管理权限":"对不起！您不具备主题管理权限");
					Response.Redirect("../default/default.aspx");
				}
				// A null or unrecognized Command falls to Default, which does nothing, so the page
				// returns an empty response instead of redirecting.
				switch(Command)
				{
					case "Topic_Modify":
						Topic_Modify();
						break;
					case "Topic_Public":
						Topic_Public();
						break;
					case "Topic_Setop":
						Topic_Setop();
						break;
					case "Topic_Unsetop":
						Topic_Unsetop();
						break;
					case "Topic_Deletes":
						Topic_Deletes();
						break;
					case "Topic_Recycle":
						Topic_Recycle();
						break;
					case "Topic_Uncomplaint":
						Topic_Uncomplaint();
						break;
					case "Topic_Unrecycle":
						Topic_Unrecycle();
						break;
					case "Topic_Remove":
						Topic_Remove();
						break;
					case "Special_Modify":
						Special_Modify();
						break;
					case "Special_Deletes":
						Special_Deletes();
						break;
					case "Special_Lock":
						Special_Lock();
						break;
					case "Special_Unlock":
						Special_Unlock();
						break;
					default:
						this.Default();
						break;
				}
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

		/// <summary>
		/// Checks run in order: a non-empty title, then a sort id above zero, then non-empty
		/// content. Any failure, including a failed Modify, returns to this topic's detail page.
		/// Success goes to the return URL or the topic list.
		/// </summary>
		private void Topic_Modify()
		{
			string rHref;
			int TopicID=Base.toInt(Request.Params["topicid"]);
			int sortID=Base.toInt(Request.Params["sortid"]);
			if(Base.isNull(Request.Params["title"]))
			{
				Base.setAction(1,"对不起！编辑主题信息失败，标题不能为空。");
				rHref=Base.sysLocal+"/manage/topic/detail.aspx?topicid="+TopicID;
			}
			else if(sortID>0)
			{
				if(Base.isNull(Request.Params["content"]))
				{
					Base.setAction(1,"对不起！编辑主题信息失败，主题正文不能为空。");
					rHref=Base.sysLocal+"/manage/topic/detail.aspx?topicid="+TopicID;
				}
				else
				{
					Topic myTopic=new Topic();
					// ishtml counts as true only when it is exactly "1". Numeric fields go through
					// Base.toInt, and text fields are passed as posted.
					if(myTopic.Modify(TopicID,Request.Params["title"],Base.toInt(Request.Params["bold"]),Request.Params["color"],Request.Params["content"],Request.Params["ishtml"]=="1",sortID,Base.toInt(Request.Params["account"]),Request.Params["miniurl"],Base.toInt(Request.Params["jlogin"]),Base.toInt(Request.Params["jvisit"]),Request.Params["tags"]))
					{
						Base.setAction(0,"恭喜您！编辑主题信息成功。");
						rHref=GetReturnUrl("../topic/default.aspx");
					}
					else
					{
						Base.setAction(1,"对不起！编辑主题信息失败。");
						rHref=Base.sysLocal+"/manage/topic/detail.aspx?topicid="+TopicID;
					}
				}
			}
			else
			{
				Base.setAction(1,"对不起！编辑主题信息失败，请选择主题所属的分类。");
				rHref=Base.sysLocal+"/manage/topic/detail.aspx?topicid="+TopicID;
			}
			Response.Redirect(rHref);
		}

		/// <summary>
		/// Request.Params joins several same-named fields with commas, so selected ids arrive as
		/// one string such as "3,7,9". That string goes to Public in a single call.
		/// </summary>
		private void Topic_Public()
		{
			string rHref=GetReturnUrl("../topic/default.aspx");
			if(Base.isNull(Request.Params["Topic"]))
			{
				Base.setAction(1,"对不起！发布选中的主题失败，您没有选择任何主题。");
			}
			else
			{
				Topic TopicDb = new Topic();
				int RefreshCount=TopicDb.Public(Request.Params["Topic"]);
				// The count returned by Public is shown in the message. Zero or less counts as
				// failure, and no log entry is written.
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！发布选中的主题成功，"+RefreshCount+" 个主题通过审核。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"发布选中的主题["+Request.Params["Topic"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！发布选中的主题失败。");
				}
			}
			Response.Redirect(rHref);
		}

		/// <summary>
		/// Topic_Setop and Topic_Unsetop follow the same shape as Topic_Public: reject an empty
		/// selection, make one call with the raw id list, and log only when the returned count is
		/// positive.
		/// </summary>
		private void Topic_Setop()
		{
			string rHref=GetReturnUrl("../topic/default.aspx");
			if(Base.isNull(Request.Params["Topic"]))
			{
				Base.setAction(1,"对不起！主题置顶失败，您没有选择任何主题。");
			}
			else
			{
				Topic TopicDb = new Topic();
				int RefreshCount=TopicDb.Setop(Request.Params["Topic"]);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！主题置顶成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"主题置顶["+Request.Params["Topic"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！主题置顶失败。");
				}
			}
			Response.Redirect(rHref);
		}

		private void Topic_Unsetop()
		{
			string rHref=GetReturnUrl("../topic/default.aspx");
			if(Base.isNull(Request.Params["Topic"]))
			{
				Base.setAction(1,"对不起！取消主题置顶失败，您没有选择任何主题。");
			}
			else
			{
				Topic TopicDb = new Topic();
				int RefreshCount=TopicDb.Unsetop(Request.Params["Topic"]);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！取消主题置顶成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"取消主题置顶["+Request.Params["Topic"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！取消主题置顶失败。");
				}
			}
			Response.Redirect(rHref);
		}

		/// <summary>
		/// Topic.Delete also serves Topic_Remove for a single id. The message reports how many
		/// topics the call returned as deleted.
		/// </summary>
		private void Topic_Deletes()
		{
			string rHref=GetReturnUrl("../topic/default.aspx");
			if(Base.isNull(Request.Params["Topic"]))
			{
				Base.setAction(1,"对不起！永久删除主题失败，您没有选择任何主题。");
			}
			else
			{
				Topic TopicDb = new Topic();
				int RefreshCount=TopicDb.Delete(Request.Params["Topic"]);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！永久删除主题成功，有 "+RefreshCount+" 个主题被删除。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"永久删除主题["+Request.Params["Topic"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！永久删除主题失败。");
				}
			}
			Response.Redirect(rHref);
		}

		/// <summary>
		/// Topic_Recycle, Topic_Uncomplaint and Topic_Unrecycle each act on one topic id. An id of
		/// zero or less is rejected before any data call.
		/// </summary>
		private void Topic_Recycle()
		{
			string rHref=GetReturnUrl("../topic/complaint.aspx");
			int TopicID=Base.toInt(Request.Params["topicid"],0);
			if(TopicID>0)
			{
				Topic myService=new Topic();
				if(myService.Recycle(TopicID))
				{
					// Detail is read after the action only to name the topic in the log. When it
					// returns null, the numeric id is logged instead.
					Hashtable htb=myService.Detail(TopicID);
					Base.setAction(0,"恭喜您！回收举报主题成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"回收举报主题["+(htb==null?TopicID:htb["Title"])+"]");
				}
				else
				{
					Base.setAction(1,"对不起！回收举报主题失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！回收举报主题失败，无此举报记录或已被取消。");
			}
			Response.Redirect(rHref);
		}

		private void Topic_Uncomplaint()
		{
			string rHref=GetReturnUrl("../topic/complaint.aspx");
			int TopicID=Base.toInt(Request.Params["topicid"],0);
			if(TopicID>0)
			{
				Topic myService=new Topic();
				if(myService.Uncomplaint(TopicID))
				{
					Hashtable htb=myService.Detail(TopicID);
					Base.setAction(0,"恭喜您！取消举报记录成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"取消举报记录["+(htb==null?TopicID:htb["Title"])+"]");
				}
				else
				{
					Base.setAction(1,"对不起！取消举报记录失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！取消举报记录失败，无此举报记录或已被取消。");
			}
			Response.Redirect(rHref);
		}

		private void Topic_Unrecycle()
		{
			string rHref=GetReturnUrl("../topic/recycle.aspx");
			int TopicID=Base.toInt(Request.Params["topicid"]);
			if(TopicID>0)
			{
				Topic myService=new Topic();
				if(myService.Unrecycle(TopicID))
				{
					Hashtable htb=myService.Detail(TopicID);
					Base.setAction(0,"恭喜您！还原回收站主题成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"还原回收站主题["+(htb==null?TopicID:htb["Title"])+"]");
				}
				else
				{
					Base.setAction(1,"对不起！还原回收站主题失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！还原回收站主题失败，无此主题或已被删除。");
			}
			Response.Redirect(rHref);
		}

		private void Topic_Remove()
		{
			string rHref=GetReturnUrl("../topic/recycle.aspx");
			int TopicID=Base.toInt(Request.Params["topicid"],0);
			if(TopicID>0)
			{
				Topic myService=new Topic();
				// The details are read before Delete so the log can still name the topic after its
				// record is removed. The id is passed as a string because Delete takes the same id
				// list as Topic_Deletes.
				Hashtable htb=myService.Detail(TopicID);
				int iReturn=myService.Delete(TopicID.ToString());
				if(iReturn>0)
				{
					Base.setAction(0,"恭喜您！彻底删除主题成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"彻底删除主题["+(htb==null?TopicID:htb["Title"])+"]");
				}
				else
				{
					Base.setAction(1,"对不起！彻底删除主题失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！彻底删除主题失败，无此主题或已被删除。");
			}
			Response.Redirect(rHref);
		}

		/// <summary>
		/// These redirects are relative to this page rather than built from Base.sysLocal. Success
		/// always goes to the special list, not to a caller-supplied return URL.
		/// </summary>
		private void Special_Modify()
		{
			string rHref;
			int SpecialID=Base.toInt(Request.Params["specialid"]);
			if(Base.isNull(Request.Params["name"]))
			{
				Base.setAction(1,"对不起！修改专辑信息失败，标题不能为空。");
				rHref="../special/detail.aspx?specialid="+SpecialID;
			}
			else
			{
				Obnomex.Components.Data.Special SpecialDal=new Obnomex.Components.Data.Special();
				if(SpecialDal.Modify(SpecialID,Request.Params["name"],Base.toInt(Request.Params["type"]),Request.Params["content"]))
				{
					Base.setAction(0,"恭喜您！修改专辑信息成功。");
					rHref="../special/default.aspx";
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"修改专辑信息["+Request.Params["name"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！修改专辑信息失败。");
					rHref="../special/detail.aspx?specialid="+SpecialID;
				}
			}
			Response.Redirect(rHref);
		}

		private void Special_Deletes()
		{
			string rHref;
			if(Base.isNull(Request.Params["Special"]))
			{
				Base.setAction(1,"对不起！删除专辑失败，您没有选择专辑。");
			}
			else
			{
				Obnomex.Components.Data.Special SpecialDal = new Obnomex.Components.Data.Special();
				// Special holds the posted id list. Deletes returns the number of specials
				// removed, and the message reports that number.
				int RefreshCount=SpecialDal.Deletes(Request.Params["Special"]);
				if(RefreshCount>0)
				{
					Base.setAction(0,"恭喜您！删除专辑成功，有 "+RefreshCount+" 个专辑被删除。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"删除专辑["+Request.Params["Special"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！删除专辑失败。");
				}
			}
			// The return URL is resolved after the work whatever the outcome, so success and
			// failure land on the same page.
			rHref=GetReturnUrl("../special/default.aspx");
			Response.Redirect(rHref);
		}

		private void Special_Lock()
		{
			string rHref;
			int SpecialID=Base.toInt(Request.Params["specialid"]);
			if(SpecialID>0)
			{
				Obnomex.Components.Data.Special SpecialDal=new Obnomex.Components.Data.Special();
				// The record is read before Lock (and before Unlock in Special_Unlock) so its Name
				// can go into the log entry.
				Hashtable Special=SpecialDal.Detail(SpecialID);
				if(SpecialDal.Lock(SpecialID))
				{
					Base.setAction(0,"恭喜您！锁定专辑成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"锁定专辑["+Special["Name"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！锁定专辑失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！锁定专辑失败，您选择的专辑不存在或已被删除。");
			}
			rHref=GetReturnUrl("../special/default.aspx");
			Response.Redirect(rHref);
		}

		private void Special_Unlock()
		{
			string rHref;
			int SpecialID=Base.toInt(Request.Params["specialid"]);
			if(SpecialID>0)
			{
				Obnomex.Components.Data.Special SpecialDal=new Obnomex.Components.Data.Special();
				Hashtable Special=SpecialDal.Detail(SpecialID);
				if(SpecialDal.Unlock(SpecialID))
				{
					Base.setAction(0,"恭喜您！取消锁定专辑成功。");
					Log myLog=new Log();
					myLog.Add(Base.toInt(Base.getSession("ID")),"取消锁定专辑["+Special["Name"]+"]");
				}
				else
				{
					Base.setAction(1,"对不起！取消锁定专辑失败。");
				}
			}
			else
			{
				Base.setAction(1,"对不起！取消锁定专辑失败，您选择的专辑不存在或已被删除。");
			}
			rHref=GetReturnUrl("../special/default.aspx");
			Response.Redirect(rHref);
		}

		/// <summary>
		/// Returns the decoded returnurl when it is relative, or when it is absolute http or https
		/// on the current host. Otherwise it returns defaultUrl.
		/// </summary>
		private string GetReturnUrl(string defaultUrl)
		{
			if(Base.isNull(Request.Params["returnurl"])) return defaultUrl;
			// '|' turns back into '&'. For example, "default.aspx?page=2|sortid=3" becomes
			// "default.aspx?page=2&sortid=3".
			string url=Request.Params["returnurl"].Replace("|","&");
			// A leading "//" names another host, and browsers may read backslashes as slashes.
			// These prefixes are refused before Uri parsing could accept them as relative paths.
			if(url.StartsWith("//")||url.StartsWith("/\\")||url.StartsWith("\\")) return defaultUrl;
			Uri uri;
			if(!Uri.TryCreate(url,UriKind.RelativeOrAbsolute,out uri)) return defaultUrl;
			if(!uri.IsAbsoluteUri) return url;
			// Hosts are compared case-insensitively and ports are ignored. Any other scheme or
			// host falls back to defaultUrl.
			if((uri.Scheme==Uri.UriSchemeHttp||uri.Scheme==Uri.UriSchemeHttps)&&string.Equals(uri.Host,Request.Url.Host,StringComparison.OrdinalIgnoreCase)) return url;
			return defaultUrl;
		}

		private void Default()
		{
		}
	}
}

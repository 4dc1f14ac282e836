/*
 * Serves AJAX requests from the site's pages: Page_Load reads the Command parameter and calls at
 * most one of ten handlers, and an absent or unlisted command calls none. Four handlers
 * (User_Detail, Sort_Grade, Topic_Jugde, Special_Topic_Jugde) write an HTML fragment or a
 * one-digit status straight to the response. The other six build an HTML table in a StringBuilder
 * and assign it to the lHtml literal. Those list handlers share one pattern: read the member from
 * session, clamp PageID to at least 1, fetch one page with the total count returned by ref, lay
 * out rows, then append a pager whose links store the target page in the client field _pageid and
 * call a page-specific script function to reload.
 */
using System;
using System.Web.UI;
using Obnomex.Components.Data;
using System.Collections;
using System.Text;


namespace Obnomex.Web.Service
{
	using Special = Obnomex.Components.Data.Special;
	using Topic = Obnomex.Components.Data.Topic;
	using User = Obnomex.Components.Data.User;
	/// <summary>
	/// Ajax_Action 的摘要说明。
	/// </summary>
	public class Ajax_Action : System.Web.UI.Page
	{
		/// <summary>
		/// Receives the finished HTML of the six list handlers; the direct-write handlers leave it
		/// unset.
		/// </summary>
		protected System.Web.UI.WebControls.Literal lHtml;

		private void Page_Load(object sender, System.EventArgs e)
		{
		    Response.Buffer=true;
			// Together with Expires=0 and no-cache, an absolute expiry an hour in the past stops
			// browsers and proxies from reusing an earlier reply, so repeated AJAX calls to the
			// same URL reach this page each time.
			Response.ExpiresAbsolute = System.DateTime.Now.AddHours(-1);
			Response.Expires=0;
			Response.CacheControl = "no-cache";
			// Request.Params searches query string, form, cookies and server variables, so the
			// command may arrive by GET or POST.
			string Cmd=Request.Params["Command"];
			if(Cmd!=null)
			{
				// Matching is exact and case-sensitive; a command not listed here calls no
				// handler.
				switch(Cmd)
				{
					case "User_Detail":User_Detail();break;
					case "User_Find":User_Find();break;
					case "Sort_Grade":Sort_Grade();break;
					case "Topic_Find":Topic_Find();break;
					case "Topic_Jugde":Topic_Jugde();break;
					case "Special_Topic_Jugde":Special_Topic_Jugde();break;
					case "Editor_Files":Editor_Files();break;
					case "Editor_Images":Editor_Images();break;
					case "Editor_Medias":Editor_Medias();break;
					case "Editor_Topics":Editor_Topics();break;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load to the Load event before base initialisation, so the dispatch runs on
		/// each request to this page.
		/// </summary>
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
		/// Writes a profile card for the user given by the userid parameter; when Detail returns
		/// null nothing is written.
		/// </summary>
		private void User_Detail()
		{
			#region "获取资料"
			int UserID=Base.toInt(Request.Params["userid"]);
			User objUser=new User();
			Hashtable __User=objUser.Detail(UserID);
			#endregion

			if(__User!=null)
			{
				// Sex 0 selects the male label and any other value the female one.
				string sexDesc=Base.toInt(__User["Sex"])==0 ? "男" : "女";
				System.DateTime birthday=Base.toDateTime(__User["Birthday"]);
				// Age is the difference in years, minus one when today falls before this year's
				// anniversary of the birthday, so a member whose birthday month has not yet come
				// this year is counted one year younger than the plain difference.
				string ageDesc=Base.toString(System.DateTime.Now.Year - birthday.Year - (System.DateTime.Now < birthday.AddYears(System.DateTime.Now.Year - birthday.Year) ? 1 : 0));
				// With no stored header image, falls back to the default skin's placeholder whose
				// file name ends in the raw Sex value, e.g. noheader_0.gif or noheader_1.gif.
				string Header=Base.isNull(__User["Header"])==false ? __User["Header"].ToString() : Base.sysLocal + "/resource/skins/default/noheader_" + __User["Sex"] + ".gif";

				string Result;
				// Nick and Mood pass through HtmlEncode before insertion.
				Result=" <div class=\"nick\">·<span class=\"bold\">" + Server.HtmlEncode(Base.toString(__User["Nick"])) + "</span>( " + sexDesc + " / " + ageDesc + " 岁)</div>";
				Result+="\t<div class=\"detail\"> ";
				Result+="\t\t<div class=\"face\"><img src=\"" + Header + "\" width=\"64\" height=\"64\"></div> ";
				Result+="\t\t<div class=\"info\"> ";
				Result+="\t\t\t<div><label>登录：</label>" + __User["Last"] + "</div> ";
				Result+="\t\t\t<div><label>分组：</label>" + __User["GradeName"] + "</div> ";
				Result+="\t\t\t<div><label>发表：</label>" + __User["Post"] + " <label>回复：</label>" + __User["Reply"] + "</div> ";
				// The message link passes this record's ID as recvsid to the message post page.
				Result+="\t\t\t<div align=\"center\">[<a href=\"" + Base.sysLocal + "/web/personal/message/post.aspx?recvsid=" + __User["ID"] + "\" target=\"_blank\">发送站内消息</a>]</div> ";
				Result+="\t\t</div> ";
				Result+="\t</div> ";
				Result+="\t<div class=\"mood\">" + Server.HtmlEncode(Base.toString(__User["Mood"])) + "</div> ";

                #region "返回结果"
				Response.Write(Result);
                #endregion
			}
		}

		/// <summary>
		/// Lists candidate message recipients, 30 per page, as a five-column grid of checkboxes;
		/// the session ID and GradeID and the method parameter are handed to FindRecvs, which also
		/// fills Records with the total match count.
		/// </summary>
		private void User_Find()
		{
			int Records=0;
			int UserID=Base.toInt(Base.getSession("ID"));
			int GradeID=Base.toInt(Base.getSession("GradeID"));
			// Any PageID that Base.toInt turns into zero or less becomes page 1.
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=30;
			string SearchMethod=Request.Params["method"];
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

			#region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

			#region "获取会员列表"
			Message objMessage=new Message();
			UserResults[] __Users=objMessage.FindRecvs(SearchMethod,UserID,GradeID,SearchKey,PageID,PageSize,ref Records);
			#endregion
		
			// Rows rounds up so a partial last row still appears: 7 users give Rows = 2 and cells
			// k = 0..9, of which k = 7, 8, 9 become empty cells that keep the table five columns
			// wide.
			int Rows=(int)System.Math.Ceiling((double)__Users.Length / 5);
			// Total pages round up: Records = 61 with PageSize 30 gives 3 pages, while Records = 0
			// gives 0 pages.
			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			for(int n=0;n<Rows;n++)
			{
				strBuilder.Append("<tr>");
				for(int m=0;m<5;m++)
				{
					int k=n*5+m;
					if(k<__Users.Length)
					{
						#region "获取会员"
						strBuilder.Append("<td width=\"20%\" class=\"item\">");
						// The checkbox id and value both carry the user ID, and the label's for
						// attribute points at that id so clicking the nick toggles the box.
						strBuilder.Append(string.Format("<table width=\"100%\"><tr><td class=\"item\"><input type=\"checkbox\" id=\"Recv{0}\" name=\"Recv\" value=\"{0}\" title=\"{1}\" onclick=\"javascript:sc_select_state(this);\"><label for=\"Recv{0}\">{1}</label></td></tr></table>",__Users[k].ID,Server.HtmlEncode(__Users[k].Nick)));
						strBuilder.Append("</td>");
						#endregion
					}
					else
					{
						#region "empty cell"
						strBuilder.Append("<td width=\"20%\"> &nbsp; </td>");
						#endregion
					}
				}
				strBuilder.Append("</tr>");
			}

			#region "PreviousPage NextPage Desc"
			// Previous is a live link only beyond page 1; it writes PageID - 1 into _pageid and
			// calls get_user_list to reload.
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';get_user_list();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			// Next is live only while PageID < Pages, so with no matches (0 pages) page 1 shows
			// both links greyed out.
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';get_user_list();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion

			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个会员，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			// The grid and pager reach the client through lHtml rather than Response.Write.
			lHtml.Text=strBuilder.ToString();


			
		}

		/// <summary>
		/// Writes a text message stating which member grades may read topics in the sortid
		/// category.
		/// </summary>
		private void Sort_Grade()
		{
			int SortID=Base.toInt(Request.Params["sortid"]);
			Sort objSort=new Sort();

			#region "读取属于此分类的分组"
			// Grades with Checked == 1 are the ones named in the restriction message below.
			GradeResults[] Grades=objSort.ReadGrade(SortID);
			#endregion
		
			// A sortid of zero or less means no category was chosen, so a prompt is written
			// instead; ReadGrade has still run above.
			if(SortID>0)
			{
				int j=0;
				string AllowedRead="";
				for(int i=0;i<Grades.Length;i++)
				{
					// j counts checked grades and AllowedRead collects their names each followed
					// by a comma, e.g. checked A and C give j = 2 and "A,C,".
					if(Grades[i].Checked==1)
					{
						j++;
						AllowedRead+=Grades[i].Name + ",";
					}
				}
				// No checked grade produces the message that all members may read the category.
				if(j==0)
				{
					Response.Write("此分类中的主题所有会员都可阅读");
				}
				else
				{
					// Strips the trailing comma, turning "A,C," into "A,C"; j > 0 guarantees the
					// string is not empty here.
					if(AllowedRead.Substring(AllowedRead.Length-1)==",")
					AllowedRead=AllowedRead.Substring(0,AllowedRead.Length-1);

					Response.Write("此分类中的主题仅可被“" + AllowedRead + "”分组用户阅读");
				}
			}
			else
			{
				Response.Write("请选择主题所属的分类");
			}
		}

		/// <summary>
		/// Pages through public topics matching searchkey, 10 per page, newest PDate first, one
		/// checkbox row per topic; the pager reloads through do_special_mytopic.
		/// </summary>
		private void Topic_Find()
		{
			int Records=0;
			int UserID=Base.toInt(Base.getSession("ID"));
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=10;
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

			#region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

			#region "获取主题列表"
			Topic objTopic=new Topic();
			TopicResults[] __Topics=objTopic.GetPublics(0,0,SearchKey,"PDate Desc",PageID,PageSize,ref Records);
			#endregion

			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			for(int i=0;i<__Topics.Length;i++)
			{
				strBuilder.Append("<tr>");
					strBuilder.Append("<td><div class=\"t_450\">");
					// The title is HTML-encoded both in the title attribute and in the label.
					strBuilder.Append("<input type=\"checkbox\" id=\"Topic" + __Topics[i].ID + "\" name=\"Topic\" value=\"" + __Topics[i].ID + "\" title=\"" + Server.HtmlEncode(__Topics[i].Title) + "\" onpropertychange=\"javascript:sc_select_state(this);\"><label for=\"Topic" + __Topics[i].ID + "\">" + Server.HtmlEncode(__Topics[i].Title) + "</label>");
					strBuilder.Append("</div></td>");
					strBuilder.Append("<td width=\"120\">");
					strBuilder.Append(__Topics[i].PDate);
					strBuilder.Append("</td>");
				strBuilder.Append("</tr>");
			}
			#region "PreviousPage NextPage Desc"
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';do_special_mytopic();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';do_special_mytopic();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion
			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个主题，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			lHtml.Text=strBuilder.ToString();
		}

		/// <summary>
		/// Records the signed-in member's judgement on the topicid topic and writes one status
		/// digit: 5 not signed in, 4 topic not found, 3 own topic, 2 already judged, 0 Judge
		/// returned true, 1 Judge returned false.
		/// </summary>
		private void Topic_Jugde()
		{
			int UserID=Base.toInt(Base.getSession("ID"));
			int TopicID=Base.toInt(Request.Params["topicid"],0);
			// A session ID of zero or less is treated as not signed in.
			if(UserID>0)
			{
				Topic Instance=new Topic();
				Hashtable htb=Instance.Detail(TopicID);
				if(htb==null)
				{
					Response.Write("4");
				}
				else
				{
					#region "不能顶自己发表的帖子"
					// The own-topic check comes first and returns at once, so neither isJudge nor
					// Judge is called for the topic's author.
					if(Base.toInt(htb["UserID"])==UserID)
					{
						Response.Write("3");
						return;
					}
					#endregion

					#region "检查是否已经顶过此帖"
					// isJudge is consulted before Judge, so a repeat request answers 2 without
					// calling Judge again.
					if(Instance.isJudge(TopicID,UserID))
					{
						Response.Write("2");
					}
					else
					{
						if(Instance.Judge(TopicID,UserID,Base.toString(Base.getSession("Nick"))))
						{
							Response.Write("0");
						}
						else
						{
							Response.Write("1");
						}
					}
					#endregion
				}
			}
			else
			{
				Response.Write("5");
			}
		}

		/// <summary>
		/// Same flow as Topic_Jugde for a topic paired with specialid, but with no existence or
		/// author check, and the codes shift: 3 means not signed in, 2 already judged, 0 Judge
		/// returned true, 1 Judge returned false.
		/// </summary>
		private void Special_Topic_Jugde()
		{
			int UserID=Base.toInt(Base.getSession("ID"));
			int SpecialID=Base.toInt(Request.Params["specialid"],0);//专辑ID
			int TopicID=Base.toInt(Request.Params["topicid"],0);//主题ID
			if(UserID>0)
			{
				Special objSpecial=new Special();

                #region "检查是否已经顶过此帖"
				if(objSpecial.isJudge(SpecialID,TopicID,UserID))
				{
					Response.Write("2");
				}
				else
				{
					if(objSpecial.Judge(SpecialID,TopicID,UserID,Base.toString(Base.getSession("Nick"))))
					{
						Response.Write("0");
					}
					else
					{
						Response.Write("1");
					}
				}
				#endregion
			}
			else
			{
				Response.Write("3");
			}
		}

		/// <summary>
		/// Pages through the member's files from GetMy, which receives the search key and the
		/// session member ID, newest Date first, 10 per page.
		/// </summary>
		private void Editor_Files()
		{
			int Records=0;
			int iMemberID=Base.toInt(Base.getSession("ID"));
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=10;
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

			#region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

			#region "获取附件列表"
			_File Instance=new _File();
			FileResults[] __Files=Instance.GetMy(SearchKey,iMemberID,"Date Desc",PageID,PageSize,ref Records);
			#endregion

			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			for(int i=0;i<__Files.Length;i++)
			{
				strBuilder.Append("<tr>");
				strBuilder.Append("<td><div class=\"t_450\">");
				// The checkbox id and value carry the file ID; the pager below reloads through
				// IWE_Link_Get_Files.
				strBuilder.Append("<input type=\"checkbox\" id=\"Link" + __Files[i].ID + "\" name=\"Link\" value=\"" + __Files[i].ID + "\" title=\"" + __Files[i].Name + "\" onclick=\"javascript:sc_select_state(this);\"><label for=\"Link" + __Files[i].ID + "\">" + __Files[i].Name + "</label>");
				strBuilder.Append("</div></td>");
				strBuilder.Append("<td width=\"120\">");
				strBuilder.Append(__Files[i].Date);
				strBuilder.Append("</td>");
				strBuilder.Append("</tr>");
			}
			#region "PreviousPage NextPage Desc"
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';IWE_Link_Get_Files();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';IWE_Link_Get_Files();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion
			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个文件，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			lHtml.Text=strBuilder.ToString();
		}

		/// <summary>
		/// Same paging as Editor_Files over GetMyImage results, laid out five per row like
		/// User_Find: 12 images give 3 rows, the last with three empty cells.
		/// </summary>
		private void Editor_Images()
		{
			int Records=0;
			int iMemberID=Base.toInt(Base.getSession("ID"));
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=10;
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

			#region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

			#region "获取图片列表"
			_File Instance=new _File();
			FileResults[] __Files=Instance.GetMyImage(SearchKey,iMemberID,"Date Desc",PageID,PageSize,ref Records);
			#endregion
		
			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			int Rows=(int)System.Math.Ceiling((double)__Files.Length / 5);
			for(int n=0;n<Rows;n++)
			{
				strBuilder.Append("<tr>");
				for(int m=0;m<5;m++)
				{
					int k=n*5+m;
					if(k<__Files.Length)
					{
						#region "取图片"
						strBuilder.Append("<td width=\"20%\" class=\"item\">");
						// The grid shows the Mini image, while the checkbox value and title carry
						// Normal rather than the ID, so a selection yields the Normal value.
						strBuilder.Append("<table width=\"100%\"><tr><td class=\"item\" align=\"center\"><img src=\"" + __Files[k].Mini + "\"></td></tr>");
						strBuilder.Append("<tr><td class=\"item\" height=\"22\"><div class=\"t_120\"><input type=\"checkbox\" id=\"Image" + __Files[k].ID + "\" name=\"Image\" value=\"" + __Files[k].Normal + "\" title=\"" + __Files[k].Normal + "\" onclick=\"javascript:sc_select_state(this);\">");
						strBuilder.Append("<label for=\"Image" + __Files[k].ID + "\">" + __Files[k].Name + "</label></div></td></tr>");
						strBuilder.Append("</table>");
						strBuilder.Append("</td>");
						#endregion
					}
					else
					{
						#region "empty cell"
						strBuilder.Append("<td width=\"20%\"> &nbsp; </td>");
						#endregion
					}
				}
				strBuilder.Append("</tr>");
			}

			#region "PreviousPage NextPage Desc"
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';IWE_Image_Get_Files();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';IWE_Image_Get_Files();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion

			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个图片，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			lHtml.Text=strBuilder.ToString();
		}

		/// <summary>
		/// Lists the member's media files from GetMyMedia, one row per file like Editor_Files, with
		/// checkboxes named Media and a pager calling IWE_Media_Get_Files.
		/// </summary>
		private void Editor_Medias()
		{
			int Records=0;
			int iMemberID=Base.toInt(Base.getSession("ID"));
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=10;
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

            #region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

            #region "获取音乐列表"
			_File Instance=new _File();
			FileResults[] __Files=Instance.GetMyMedia(SearchKey,iMemberID,"Date Desc",PageID,PageSize,ref Records);
			#endregion

			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			for(int i=0;i<__Files.Length;i++)
			{
				strBuilder.Append("<tr>");
					strBuilder.Append("<td><div class=\"t_450\">");
					strBuilder.Append("<input type=\"checkbox\" id=\"Media" + __Files[i].ID + "\" name=\"Media\" value=\"" + __Files[i].ID + "\" title=\"" + __Files[i].Name + "\" onclick=\"javascript:sc_select_state(this);\"><label for=\"Media" + __Files[i].ID + "\">" + __Files[i].Name + "</label>");
					strBuilder.Append("</div></td>");
					strBuilder.Append("<td width=\"120\">");
					strBuilder.Append(__Files[i].Date);
					strBuilder.Append("</td>");
				strBuilder.Append("</tr>");
			}
			#region "PreviousPage NextPage Desc"
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';IWE_Media_Get_Files();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';IWE_Media_Get_Files();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion
			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个文件，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			lHtml.Text=strBuilder.ToString();
		}

		/// <summary>
		/// Lists the member's own topics from GetMyTopic, newest PDate first; checkboxes use the
		/// Link name and id prefix with the topic ID as value, and titles are HTML-encoded.
		/// </summary>
		private void Editor_Topics()
		{
			int Records=0;
			int UserID=Base.toInt(Base.getSession("ID"));
			int PageID=Base.toInt(Request.Params["PageID"])<=0 ? 1 : Base.toInt(Request.Params["PageID"]);
			int PageSize=10;
			string SearchKey=Base.toString(Request.Params["searchkey"],"").Trim();

			#region "获取 HTML 表格头"
			StringBuilder strBuilder=new StringBuilder();
			strBuilder.Append("<table class=\"table_grid\">");
			#endregion

			#region "获取主题列表"
			Topic Instance=new Topic();
			TopicResults[] __Topics=Instance.GetMyTopic(UserID,SearchKey,"PDate Desc",PageID,PageSize,ref Records);
			#endregion

			int Pages=(int)System.Math.Ceiling((double)Records / (double)PageSize);
			for(int i=0;i<__Topics.Length;i++)
			{
				strBuilder.Append("<tr>");
					strBuilder.Append("<td><div class=\"t_450\">");
					strBuilder.Append("<input type=\"checkbox\" id=\"Link" + __Topics[i].ID + "\" name=\"Link\" value=\"" + __Topics[i].ID + "\" title=\"" + Server.HtmlEncode(__Topics[i].Title) + "\" onclick=\"javascript:sc_select_state(this);\"><label for=\"Link" + __Topics[i].ID + "\">" + Server.HtmlEncode(__Topics[i].Title) + "</label>");
					strBuilder.Append("</div></td>");
					strBuilder.Append("<td width=\"120\">");
					strBuilder.Append(__Topics[i].PDate);
					strBuilder.Append("</td>");
				strBuilder.Append("</tr>");
			}
			#region "PreviousPage NextPage Desc"
			string PreviousPage=PageID>1 ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID - 1) + "';IWE_Link_Get_Topics();\" style=\"cursor:pointer;\">上一页</a>" : "<font color=\"#969696\" disabled>上一页</font>";
			string NextPage=PageID<Pages ? "<a onclick=\"javascript:$('_pageid').value='" + (PageID + 1) + "';IWE_Link_Get_Topics();\" style=\"cursor:pointer;\">下一页</a>" : "<font color=\"#969696\" disabled>下一页</font>";
			#endregion
			strBuilder.Append("</table>");
			strBuilder.Append("<table class=\"table_page\"><tr>");
			strBuilder.Append("	<td class=\"stats\">找到 <label>" + Records + "</label> 个主题，每页 <label>" + PageSize + "</label> 个，共 <label>" + Pages + "</label> 页</td>");
			strBuilder.Append("	<td class=\"pages\">" + PreviousPage + " [" + PageID + "] " + NextPage + "</td>");
			strBuilder.Append("</tr></table>");
			lHtml.Text=strBuilder.ToString();
		}
	}
}

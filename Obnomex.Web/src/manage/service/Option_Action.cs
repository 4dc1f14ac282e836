/*
 * Handles commands from the configuration area. Page_Load reads the Command request value and
 * routes it to one private handler. A typical handler reads request parameters, calls a data
 * object (Site, Grade, Manager, Tag or Sort), adds a Log entry on success, stores a status message
 * with Base.setAction and redirects to a list or form page. Handlers share no fields; their common
 * state is the session ID used for logging and the status message passed through setAction. Before
 * any handler runs, Page_Load requires a signed-in ticket, and every command except
 * Refirshed_Summary also needs a positive canConfig session value.
 */
using System;
using System.Web;

using Obnomex.Components.Data;

namespace Obnomex.Manage.Service
{
	/// <summary>
	/// Option Action 的摘要说明。
	/// </summary>
	public class Option_Action : System.Web.UI.Page
	{
		
		#region "页面事件"
		
		/// <summary>
		/// Runs on every request: it disables caching, then checks sign-in, then checks
		/// configuration rights, then dispatches. A request that fails a check is redirected before
		/// any command runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Sets the absolute expiry one hour in the past and marks the response no-cache, so
			// each command request reaches the server rather than being answered from a cache.
			Response.Buffer = true; 
            Response.ExpiresAbsolute = System.DateTime.Now - new System.TimeSpan(1, 0, 0) ;
            Response.Expires = 0; 
            Response.CacheControl = "no-cache" ;

			// With no ticket the visitor is sent to sign-in. The current address comes from
			// Base.filterurl (given returnurl) and every & in it becomes |, so the whole query
			// fits into one returnurl value instead of splitting into extra parameters.
			if ( Base.isNull( Base.getTicket( true ) ) )
			{
				Response.Redirect( Base.sysLocal + "/web/member/signin.aspx?returnurl=" + Base.filterurl( new string[]{ "returnurl" } ).Replace( "&" , "|" ));
			}
			else if ( Request.Params[ "Command" ] != "Refirshed_Summary" && Base.toInt( Base.getSession( "canConfig" ) ) <= 0 )
			{
				// Reached when the command is not Refirshed_Summary and canConfig, converted by
				// Base.toInt, is zero or less. Refirshed_Summary bypasses this test, so any
				// signed-in user can run it.
				Base.setAction( 1 , "对不起！您不具备系统配置权限" );
				Response.Redirect( "../default/default.aspx" );
			}
			else
			{
				// Command names are matched exactly, including case. A missing or unrecognised
				// Command falls to Default, which does nothing and issues no redirect.
				switch ( Request.Params[ "Command" ] )
				{
					case "Refirshed_Summary" : Refirshed_Summary(); break;
					case "Option_Update" : Option_Update(); break;
					case "Content_Update" : Content_Update(); break;
					case "Grade_Add" : Grade_Add(); break;
					case "Grade_Edit" : Grade_Edit(); break;
					case "Grade_Delete" : Grade_Delete(); break;
					case "Grade_Default" : Grade_Default(); break;
					case "Manager_Grade" : Manager_Grade(); break;
					case "Manager_Add" : Manager_Add(); break;
					case "Tag_Style" : Tag_Style(); break;
					case "Tag_Vouch" : Tag_Vouch(); break;
					case "Tag_Unvouch" : Tag_Unvouch(); break;
					case "Sort_Add" : Sort_Add(); break;
					case "Sort_Edit" : Sort_Edit(); break;
					case "Sort_Delete" : Sort_Delete(); break;
					case "Sort_Popem" : Sort_Popem(); break;
					default : Default(); break;
				}
			}
		}

		#region Web Form 设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, so the handler
		/// is in place before the Load event fires.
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

		#endregion
		
		# region "方法定义"
		
		/// <summary>
		/// 刷新摘要统计信息
		/// </summary>
		private void Refirshed_Summary()
		{
			// Rebuilds the summary statistics through Site, then logs the action under the session
			// user ID and returns to the default page.
			Site site = new Site();
			site.Refirshed_Summary();

			Log log = new Log();
			log.Add( Base.toInt( Base.getSession( "ID" ) ) , "刷新摘要统计信息" );

			Base.setAction( 0 , "恭喜您！刷新摘要统计信息成功" );
			Response.Redirect( "../default/default.aspx" );
		}

		/// <summary>
		/// 设置系统参数信息
		/// </summary>
		private void Option_Update()
		{
			// Each posted field is assigned to a Config member with no checks in this method, so a
			// missing field is passed on as it arrives.
			Config.appName = Request.Params[ "name" ] ;
			Config.appKeys = Request.Params[ "keys" ] ;
			Config.appIntro = Request.Params[ "introduce" ] ;
			Config.adoDatabase = Request.Params[ "datapath" ] ;
			Config.adoPassword = Request.Params[ "datapass" ] ;
			// The flags become true only when the posted value is exactly "0": onlyinvite=0 gives
			// merOnlyInvite true, while onlyinvite=1 or a missing field gives false. The auditing
			// and smtp flags below follow the same rule.
			Config.merOnlyInvite = Request.Params[ "onlyinvite" ] == "0" ;
			// The numeric fields timespan and uodblock are converted with Base.toInt before
			// assignment.
			Config.topTimeSpan = Base.toInt( Request.Params[ "timespan" ] );
			Config.topAuditing = Request.Params[ "auditing" ] == "0";
			Config.uodPath = Request.Params[ "uodpath" ] ;
			Config.uodBlock = Base.toInt( Request.Params[ "uodblock" ] );
			Config.uodExtensions = Request.Params[ "uodextension" ];
			Config.popServer = Request.Params[ "smtpserver" ];
			Config.popEmail = Request.Params[ "smtpemail" ];
			Config.popAccount = Request.Params[ "smtpaccount" ];
			Config.popPassword = Request.Params[ "smtppassword" ];
			Config.popValidate = Request.Params[ "smtpvalidate" ] == "0" ;
			Config.popJoin = Request.Params[ "smtpjoin" ] == "0";

			// This method has no failure branch, so the log entry and success message are written
			// after every call that gets this far.
			Log log = new Log();
			log.Add( Base.toInt( Base.getSession( "ID" ) ) , "设置系统参数信息" );

			Base.setAction( 0 , "设置系统参数信息成功。" );
			Response.Redirect( "../option/default.aspx" );
		}

		/// <summary>
		/// 修改固定信息内容
		/// </summary>
		private void Content_Update()
		{
			// The lcFile value goes through Base.toString with an empty default and then
			// Base.fileName. The result is both the target under /resource/templates/ and the
			// lcfile value in the redirect, so the editor reopens the same file.
			string lcFile	= Base.fileName( Base.toString( Request.Params[ "lcFile" ] , "" ) ) ;
			string lcContent = Request.Params[ "lcContent" ] ;

			// The posted lcContent is written as the file's full content.
			Base.fileWrite( "/resource/templates/" + lcFile , lcContent );

			Log log = new Log();
			log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改固定信息内容" );

			Base.setAction( 0 , "修改固定信息内容成功。" );
			Response.Redirect( "../option/content.aspx?lcfile=" + lcFile );
		}

		/// <summary>
		/// 增加会员分组信息
		/// </summary>
		private void Grade_Add()
		{
			// Every branch assigns goUrl, and a single Response.Redirect at the end uses it.
			string goUrl ;
			if ( Base.isNull( Request.Params[ "name" ]))
			{
				Base.setAction( 1 , "对不起！增加新会员分组失败，名称不能为空。" );
				goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
			}
			else
			{
				Grade grade = new Grade();
				// A null result from Detail(name) means no grade has this name. Any other result
				// blocks the add as a duplicate.
				System.Collections.Hashtable gradeHash = grade.Detail( Request.Params[ "name" ] );
				if ( gradeHash == null )
				{
					// Arguments are positional: name, remark, icon URL and the uploaded icon file,
					// then eleven values from the can* fields and isdefault, each converted with
					// Base.toInt. The boolean result of Add selects success or failure.
					if ( grade.Add
						(Request.Params[ "name" ] , Request.Params[ "remark" ] , Request.Params[ "iconurl" ] , Request.Files["icon"] , Base.toInt( Request.Params[ "canpost" ] ), 
						 Base.toInt( Request.Params[ "caninvite" ] ), Base.toInt( Request.Params[ "canupload" ] ), Base.toInt( Request.Params[ "canattention" ] ), Base.toInt( Request.Params[ "cantopic" ] ),
						 Base.toInt( Request.Params[ "canspecial" ] ), Base.toInt( Request.Params[ "canuser" ] ), Base.toInt( Request.Params[ "canfile" ] ), Base.toInt( Request.Params[ "canstyle" ] ),
						 Base.toInt( Request.Params[ "canconfig" ] ), Base.toInt( Request.Params[ "isdefault" ] ) ) == true )
					{
						Base.setAction( 0 , "恭喜您！增加新会员分组成功。" );

						Log log = new Log();
						// The grade name goes through Base.formatSql before it is placed in the
						// log text.
						log.Add( Base.toInt( Base.getSession( "ID" ) ) , "增加新会员分组[" + Base.formatSql( Request.Params[ "name" ] ) + "]" );

						goUrl = "../option/grade.aspx";
					}
					else
					{
						Base.setAction( 1 , "对不起！增加新会员分组失败。" );
						// On failure the user returns to the detail form, carrying whatever
						// gradeid was posted.
						goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
					}
				}
				else
				{
					Base.setAction( 1 , "对不起！增加新会员分组失败，此会员分组已经存在。" );
					goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 修改会员分组信息
		/// </summary>
		private void Grade_Edit()
		{
			string goUrl ;
			// The grade to edit is looked up by ID first, and the edit stops if it does not exist.
			int iGradeID = Base.toInt( Request.Params[ "gradeid" ] );

			if ( Base.isNull( Request.Params[ "name" ]))
			{
				Base.setAction( 1 , "对不起！修改会员分组信息失败，名称不能为空。" );
				goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
			}
			else
			{
				Grade grade = new Grade();
				System.Collections.Hashtable gradeHash = grade.Detail( iGradeID );

				if ( gradeHash == null )
				{
					Base.setAction( 1 , "对不起！修改会员分组信息失败，选中的分组不存在。" );
					goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
				}
				else
				{
					System.Collections.Hashtable gradeHash1 = grade.Detail( Request.Params[ "name" ] );
					// A clash counts only when some grade has the posted name and the edited
					// grade's stored Name is different. For example, renaming "A" to "B" fails if
					// "B" exists, but saving "A" unchanged passes even though Detail("A") finds
					// the grade itself.
					if ( gradeHash1 != null && Base.toString( gradeHash[ "Name" ] ) != Request.Params[ "name" ] )
					{
						Base.setAction( 1 , "对不起！修改会员分组信息失败，此会员分组已经存在。" );
						goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
					}
					else
					{
						// Takes the same argument order as Grade.Add, with the grade ID placed
						// first.
						if ( grade.Edit ( iGradeID , Request.Params[ "name" ] , Request.Params[ "remark" ] , Request.Params[ "iconurl" ] , Request.Files["icon"] , Base.toInt( Request.Params[ "canpost" ] ), 
							Base.toInt( Request.Params[ "caninvite" ] ), Base.toInt( Request.Params[ "canupload" ] ), Base.toInt( Request.Params[ "canattention" ] ), Base.toInt( Request.Params[ "cantopic" ] ),
							Base.toInt( Request.Params[ "canspecial" ] ), Base.toInt( Request.Params[ "canuser" ] ), Base.toInt( Request.Params[ "canfile" ] ), Base.toInt( Request.Params[ "canstyle" ] ),
							Base.toInt( Request.Params[ "canconfig" ] ), Base.toInt( Request.Params[ "isdefault" ] ) ) == true )
						{
							Base.setAction( 0 , "恭喜您！修改会员分组信息成功。" );

							Log log = new Log();
							log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改会员分组信息[" + Base.formatSql( Request.Params[ "name" ] ) + "]" );

							goUrl = "../option/grade.aspx";

						}
						else
						{
							Base.setAction( 1 , "对不起！修改会员分组信息失败。" );
							goUrl = "../option/grade_detail.aspx?gradeid=" + Request.Params[ "gradeid" ];
						}
					}
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 删除会员分组信息
		/// </summary>
		private void Grade_Delete()
		{
			string goUrl ;
			// The stored record is read before deleting, to check the grade exists and to supply
			// its Icon value and name.
			int iGradeID = Base.toInt( Request.Params[ "gradeid" ] );

			Grade grade = new Grade();
			System.Collections.Hashtable gradeHash = grade.Detail( iGradeID );

			if ( gradeHash == null )
			{
				Base.setAction( 1 , "对不起！删除会员分组信息失败，选中的分组不存在。" );
				goUrl = "../option/grade.aspx";
			}
			else
			{
				// Delete receives the ID together with the Icon value stored in the record, not a
				// posted one.
				if ( grade.Delete ( iGradeID , Base.toString( gradeHash[ "Icon" ] ) ) == true )
				{
					Base.setAction( 0 , "恭喜您！删除会员分组信息成功。" );

					Log log = new Log();
					// The log uses the stored Name, because this request carries only the grade
					// ID.
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "删除会员分组信息[" + Base.toString( gradeHash[ "Name" ] ) + "]" );

					goUrl = "../option/grade.aspx";

				}
				else
				{
					Base.setAction( 1 , "对不起！删除会员分组信息失败。" );
					goUrl = "../option/grade.aspx";
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 设置此项为默认分组
		/// </summary>
		private void Grade_Default()
		{
			string goUrl ;
			// Only an existing grade can be made default; Grade.Default reports success or failure
			// as a boolean.
			int iGradeID = Base.toInt( Request.Params[ "gradeid" ] );

			Grade grade = new Grade();
			System.Collections.Hashtable gradeHash = grade.Detail( iGradeID );

			if ( gradeHash == null )
			{
				Base.setAction( 1 , "对不起！设置此项为默认分组失败，选中的分组不存在。" );
				goUrl = "../option/grade.aspx";
			}
			else
			{
				if ( grade.Default ( iGradeID ) == true )
				{
					Base.setAction( 0 , "恭喜您！设置此项为默认分组成功。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "设置此项为默认分组[" + Base.toString( gradeHash[ "Name" ] ) + "]" );

					goUrl = "../option/grade.aspx";

				}
				else
				{
					Base.setAction( 1 , "对不起！设置此项为默认分组失败。" );
					goUrl = "../option/grade.aspx";
				}
			}
			Response.Redirect( goUrl );
		}
		/// <summary>
		/// 重设管理员分组
		/// </summary>
		private void Manager_Grade()
		{
			string goUrl ;
			
			// Every outcome, including an empty selection, redirects to the address Base.returnUrl
			// gives for ../option/managers.aspx.
			int iGradeID = Base.toInt( Request.Params[ "gradeid" ] );

			// When several fields named Manager are posted, Request.Params joins their values with
			// commas, and that single string goes to SetGradeID.
			if ( Base.isNull( Request.Params[ "Manager" ] ) )
				Base.setAction( 1 , "对不起！重设管理员分组失败，您没有选择任何管理员。" );
			else
			{
				Manager mgr = new Manager();
				int rst = mgr.SetGradeID ( Request.Params[ "Manager" ] , iGradeID );

				// SetGradeID returns a count. Any value above zero counts as success, and the
				// number appears in both the message and the log.
				if ( rst > 0 )
				{
					Base.setAction( 0 , "恭喜您！重设管理员分组成功，有 " + rst + " 个管理员分组被重设。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "重设管理员分组[" + rst + "个管理员被重设]" );
				}
				else
					Base.setAction( 1 , "对不起！重设管理员分组失败。" );
			}
			goUrl = Base.returnUrl( "../option/managers.aspx" );
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 添加新的管理员
		/// </summary>
		private void Manager_Add()
		{
			string goUrl ;
			
			// The target grade comes from manage_grade, not gradeid.
			int iGradeID = Base.toInt( Request.Params[ "manage_grade" ] );

			if ( Base.isNull( Request.Params[ "email" ] ) )
				Base.setAction( 1 , "对不起！添加新的管理员失败，您没有输入会员帐号。" );
			else
			{
				// Only a positive grade ID proceeds; otherwise the message asking for a manager
				// grade is set and nothing is added.
				if ( iGradeID > 0 )
				{
					Manager mgr = new Manager();
					// The account is identified by the email field. A result above zero from Add
					// counts as success.
					int rst = mgr.Add( Request.Params[ "email" ] , iGradeID );
					if ( rst > 0 )
					{
						Base.setAction( 0 , "恭喜您！添加新的管理员成功。" );

						Log log = new Log();
						log.Add( Base.toInt( Base.getSession( "ID" ) ) , "添加新的管理员[" + Request.Params[ "email" ] + "]" );
					}
					else
						Base.setAction( 1 , "对不起！添加新的管理员失败。" );
				}
				else
					Base.setAction( 1 , "对不起！添加新的管理员失败，您选择管理员分组。" );
			}
			goUrl = Base.returnUrl( "../option/managers.aspx" );
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 修改标签样式
		/// </summary>
		private void Tag_Style()
		{
			string goUrl ;
			
			if ( Base.isNull( Request.Params[ "Tag" ])  )
				Base.setAction( 1 , "对不起！修改标签样式失败，您没有选择任何标签。" );
			else
			{
				Tag tag = new Tag();
				// The Tag value, a comma-joined list when several are selected, is passed with
				// bold and size converted by Base.toInt and color as the raw string. The return
				// value is the number of tags changed.
				int rst = tag.SetStyle ( Request.Params[ "Tag" ] , Base.toInt( Request.Params[ "bold" ] ) , Request.Params[ "color" ] , Base.toInt( Request.Params[ "size" ] ));
				if ( rst > 0 )
				{
					Base.setAction( 0 , "恭喜您！修改标签样式成功，有 " + rst + " 个标签样式被修改。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改标签样式[" + Base.formatSql( Request.Params[ "Tag" ] ) + "]" );
				}
				else
					Base.setAction( 1 , "对不起！修改标签样式失败。" );
			}
			goUrl = "../option/tags.aspx" ;
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 推荐标签内容
		/// </summary>
		private void Tag_Vouch()
		{
			string goUrl ;
			
			// Works on the typed-in newtags text rather than on selected Tag values.
			if ( Base.isNull( Request.Params[ "newtags" ])  )
				Base.setAction( 1 , "对不起！推荐输入的标签失败，推荐标签不能为空。" );
			else
			{
				Tag tag = new Tag();
				int rst = tag.Vouch ( Request.Params[ "newtags" ] );
				if ( rst > 0 )
				{
					Base.setAction( 0 , "恭喜您！推荐输入的标签成功。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改标签样式[" + Base.formatSql( Request.Params[ "newtags" ] ) + "]" );
				}
				else
					Base.setAction( 1 , "对不起！推荐输入的标签失败。" );
			}
			goUrl = "../option/tags.aspx" ;
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 取消推荐标签内容
		/// </summary>
		private void Tag_Unvouch()
		{
			string goUrl ;
			
			// Works on the selected Tag values, passed to UnVouch as one string. A result above
			// zero counts as success.
			if ( Base.isNull( Request.Params[ "Tag" ])  )
				Base.setAction( 1 , "对不起！取消推荐标签失败，您没有选择任何标签。" );
			else
			{
				Tag tag = new Tag();
				int rst = tag.UnVouch ( Request.Params[ "Tag" ] );
				if ( rst > 0 )
				{
					Base.setAction( 0 , "恭喜您！取消推荐标签成功。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "取消推荐标签[" + Base.formatSql( Request.Params[ "Tag" ] ) + "]" );
				}
				else
					Base.setAction( 1 , "对不起！取消推荐标签失败。" );
			}
			goUrl = "../option/tags.aspx" ;
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 增加主题分类信息
		/// </summary>
		private void Sort_Add()
		{
			string goUrl ;
			// The posted parentid sets the scope of the duplicate check and is used in every
			// redirect.
			int iParentID = Base.toInt( Request.Params[ "parentid" ] );

			if ( Base.isNull( Request.Params[ "name" ]))
			{
				Base.setAction( 1 , "对不起！增加新主题分类失败，名称不能为空。" );
				goUrl = "../option/sort_detail.aspx?parentid=" + iParentID;
			}
			else
			{
				Sort sort = new Sort();
				// Duplicates are checked within one parent: Detail(name, parentId) returns null
				// when no category under that parent has the name, so the same name may exist
				// under a different parent.
				System.Collections.Hashtable sortHash = sort.Detail( Request.Params[ "name" ] , iParentID );
				if ( sortHash == null )
				{
					if ( sort.Add
						(Request.Params[ "name" ] , Request.Params[ "remark" ] , Request.Params[ "iconurl" ] , Request.Files["icon"] , iParentID , Request.Params[ "tags" ] ) == true )
					{
						Base.setAction( 0 , "恭喜您！增加新主题分类成功。" );

						Log log = new Log();
						log.Add( Base.toInt( Base.getSession( "ID" ) ) , "增加新主题分类[" + Base.formatSql( Request.Params[ "name" ] ) + "]" );

						// Success goes to that parent's list; each failure returns to the detail
						// form with the same parentid.
						goUrl = "../option/sort.aspx?parentid=" + iParentID;
					}
					else
					{
						Base.setAction( 1 , "对不起！增加新主题分类失败。" );
						goUrl = "../option/sort_detail.aspx?parentid=" + iParentID;
					}
				}
				else
				{
					Base.setAction( 1 , "对不起！增加新主题分类失败，此主题分类已经存在。" );
					goUrl = "../option/sort_detail.aspx?parentid=" + iParentID;
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 修改主题分类信息
		/// </summary>
		private void Sort_Edit()
		{
			string goUrl ;
			// Both IDs are kept so every redirect returns to the same category under the same
			// parent.
			int iSortID = Base.toInt( Request.Params[ "sortid" ] );
			int iParentID = Base.toInt( Request.Params[ "parentid" ] );

			if ( Base.isNull( Request.Params[ "name" ]))
			{
				Base.setAction( 1 , "对不起！修改主题分类信息失败，名称不能为空。" );
				goUrl = "../option/sort_detail.aspx?sortid=" + iSortID + "&parentid=" + iParentID ;
			}
			else
			{
				Sort sort = new Sort();
				System.Collections.Hashtable sortHash = sort.Detail( iSortID );

				if ( sortHash == null )
				{
					Base.setAction( 1 , "对不起！修改主题分类信息失败，选中的分类不存在。" );
					goUrl = "../option/sort_detail.aspx?sortid=" + iSortID + "&parentid=" + iParentID ;
				}
				else
				{
					System.Collections.Hashtable sortHash1 = sort.Detail( Request.Params[ "name" ] , iParentID );
					// Applies the same rule as Grade_Edit, scoped to the posted parent: the edit
					// is blocked only when another category there has the posted name and the
					// stored Name differs.
					if ( sortHash1 != null && Base.toString( sortHash[ "Name" ] ) != Request.Params[ "name" ] )
					{
						Base.setAction( 1 , "对不起！修改会员分组信息失败，此会员分组已经存在。" );
						goUrl = "../option/sort_detail.aspx?sortid=" + iSortID + "&parentid=" + iParentID ;
					}
					else
					{
						// The parent record, not its ID, is passed to Edit. It is null when Detail
						// finds nothing for iParentID, as in the other lookups here.
						System.Collections.Hashtable parentsort = sort.Detail( iParentID );
						if ( sort.Edit ( iSortID , Request.Params[ "name" ] , Request.Params[ "remark" ] , Request.Params[ "iconurl" ] , Request.Files["icon"] , parentsort , Request.Params[ "tags" ] ) == true )
						{
							Base.setAction( 0 , "恭喜您！修改主题分类信息成功。" );

							Log log = new Log();
							log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改会员分组信息[" + Base.formatSql( Request.Params[ "name" ] ) + "]" );

							goUrl = "../option/sort.aspx?parentid=" + iParentID;

						}
						else
						{
							Base.setAction( 1 , "对不起！修改会员分组信息失败。" );
							goUrl = "../option/sort_detail.aspx?sortid=" + iSortID + "&parentid=" + iParentID ;
						}
					}
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 删除主题分类信息
		/// </summary>
		private void Sort_Delete()
		{
			string goUrl ;
			int iSortID = Base.toInt( Request.Params[ "sortid" ] );
			int iParentID = Base.toInt( Request.Params[ "parentid" ] );

			Sort sort = new Sort();
			System.Collections.Hashtable sortHash = sort.Detail( iSortID );

			if ( sortHash == null )
			{
				Base.setAction( 1 , "对不起！删除主题分类信息失败，选中的分组不存在。" );
				goUrl = "../option/sort.aspx?parentid=" + iParentID ;
			}
			else
			{
				// As with grades, the stored Icon value is passed to Delete together with the ID.
				if ( sort.Delete( iSortID , Base.toString( sortHash[ "Icon" ] ) ) == true )
				{
					Base.setAction( 0 , "恭喜您！删除主题分类信息成功。" );

					Log log = new Log();
					log.Add( Base.toInt( Base.getSession( "ID" ) ) , "删除主题分类信息[" + Base.toString( sortHash[ "Name" ] ) + "]" );

					goUrl = "../option/sort.aspx?parentid=" + iParentID ;

				}
				else
				{
					Base.setAction( 1 , "对不起！删除会员分组信息失败。" );
					goUrl = "../option/sort.aspx?parentid=" + iParentID ;
				}
			}
			Response.Redirect( goUrl );
		}

		/// <summary>
		/// 设置主题分类的权限
		/// </summary>
		private void Sort_Popem()
		{
			string goUrl ;
			// Unlike the other category actions, nothing is looked up before Popem runs; its
			// boolean result alone decides the message.
			int iSortID = Base.toInt( Request.Params[ "sortid" ] );
			int iParentID = Base.toInt( Request.Params[ "parentid" ] );

			Sort sort = new Sort();
			// ReadGrade and PostGrade are passed as raw strings, comma-joined when several values
			// are posted under one name.
			if ( sort.Popem ( iSortID , Request.Params[ "ReadGrade" ] , Request.Params[ "PostGrade" ] ) == true )
			{
				Base.setAction( 0 , "恭喜您！设置分类主题权限成功。" );

				Log log = new Log();
				log.Add( Base.toInt( Base.getSession( "ID" ) ) , "修改标签样式[" + Base.formatSql( Request.Params[ "Tag" ] ) + "]" );

			}
			else
				Base.setAction( 1 , "对不起！设置分类主题权限失败。" );

			// Every outcome redirects to the list for the posted parent.
			goUrl = "../option/sort.aspx?parentid=" + iParentID ;
			Response.Redirect( goUrl );
		}
		
		
		/// <summary>
		/// 未定义的 Command
		/// </summary>
		private void Default()
		{

		}
		
		#endregion
	}
}

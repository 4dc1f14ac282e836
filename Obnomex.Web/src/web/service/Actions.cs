/*
 * Integer action codes for topic management, 0 and 1.
 */
using System;

namespace Obnomex.Web.Service
{
	/// <summary>
	/// 主题管理操作代码（DB_TOPIC_MANAGE.Action）
	/// </summary>
	public static class Actions
	{
		public const int Topic_Remove = 0;
		public const int Topic_Complaint = 1;
	}
}

/*
 * Plain holders for query results: TopicResults carries one topic's columns and DateResults
 * carries one date with a count, each filled through setters and read back through getters. Most
 * getters return their field unchanged, but TopicResults.Summary and TopicResults.Mini build their
 * value on read, and DateResults.Text is rebuilt from Date on every read.
 */
using System;
using System.Data.OleDb;

using Obnomex.Components.Plus;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// Summary description for TopicResults.
	/// </summary>
	public class TopicResults
	{
		private int m_id;
		private string m_title;
		private string m_title_html;
		private string m_content;
		private string m_summary;
		private int m_userid;
		private string m_nick;
		private int m_sortid;
		private string m_sort;
		private int m_parentid;
		private string m_parent_title;
		private int m_vcount;
		private int m_rcount;
		private int m_jcount;
		private int m_acount;
		private int m_state;
		private int m_istop;
		private string m_mini;
		private string m_tags;
		private	DateTime m_pdate;
		private	DateTime m_rdate;
		private int m_votes;

		public int ID {get{return m_id;} set{m_id = value;}}
		public string Title {get{return m_title;} set{m_title = value;}}
		public string Title_Html {get{return m_title_html;} set{m_title_html = value;}}
		public string Content {get{return m_content;} set{m_content = value;}}
		/// <summary>
		/// When Base.isNull holds for the stored summary, this falls back to the content passed
		/// through Base.formatText and cut by Base.getSubString at 220. Setting Summary to null
		/// therefore brings back the value derived from Content.
		/// </summary>
		public string Summary {get{return Base.isNull(m_summary) ? Base.getSubString(Base.formatText(m_content), 220) : m_summary;} set{m_summary = value;}}
		public int UserID {get{return m_userid;} set{m_userid = value;}}
		public string Nick {get{return m_nick;} set{m_nick = value;}}
		public int SortID {get{return m_sortid;} set{m_sortid = value;}}
		public string Sort {get{return m_sort;} set{m_sort = value;}}
		public int ParentID {get{return m_parentid;} set{m_parentid = value;}}
		public string Parent_Title {get{return m_parent_title;} set{m_parent_title = value;}}
		public int VCount {get{return m_vcount;} set{m_vcount = value;}}
		public int RCount {get{return m_rcount;} set{m_rcount = value;}}
		public int JCount {get{return m_jcount;} set{m_jcount = value;}}
		public int ACount {get{return m_acount;} set{m_acount = value;}}
		public int State {get{return m_state;} set{m_state = value;}}
		public int isTop {get{return m_istop;} set{m_istop = value;}}
		/// <summary>
		/// Returns markup, not the stored path: an img element 64 pixels wide, aligned left with
		/// class mini. When Base.isNull holds for the path it returns an empty string instead,
		/// while the setter takes the bare path.
		/// </summary>
		public string Mini {get{return Base.isNull(m_mini) ? "" : "<img src='" + m_mini + "' width='64' align='left' class='mini'>";} set{m_mini = value;}}
		public string Tags {get{return m_tags;} set{m_tags = value;}}
		public DateTime PDate {get{return m_pdate;} set{m_pdate = value;}}
		public DateTime RDate {get{return m_rdate;} set{m_rdate = value;}}
		public int Votes {get{return m_votes;} set{m_votes = value;}}

		public TopicResults()
		{
		}
	}

	/// <summary>
	/// Summary description for DateResults.
	/// </summary>
	public class DateResults
	{
		private int m_tcount;
		private DateTime m_date;
		private string m_text;

		public int TCount {get{return m_tcount;} set{m_tcount = value;}}
		public DateTime Date {get{return m_date;} set{m_date = value;}}
		public string Text
		{
			get
			{
				string wstr;
				// Picks a weekday label from the DayOfWeek of Date. The default branch runs only
				// for values outside the seven named days and reuses the Monday label.
				switch (m_date.DayOfWeek)
				{
					case DayOfWeek.Friday:
						wstr = "星期五";
						break;
					case DayOfWeek.Monday:
						wstr = "星期一";
						break;
					case DayOfWeek.Saturday:
						wstr = "星期六";
						break;
					case DayOfWeek.Sunday:
						wstr = "星期日";
						break;
					case DayOfWeek.Thursday:
						wstr = "星期四";
						break;
					case DayOfWeek.Tuesday:
						wstr = "星期二";
						break;
					case DayOfWeek.Wednesday:
						wstr = "星期三";
						break;
					default:
						wstr = "星期一";
						break;
				}

				// The result is the long date string of Date for the current culture, followed by
				// a space and that label.
				return m_date.ToLongDateString() + " " + wstr;
			}
			set{m_text = value;}
		}

		public DateResults()
		{
		}
	}
}

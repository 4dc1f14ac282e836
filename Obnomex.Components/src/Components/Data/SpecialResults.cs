using System;

namespace Obnomex.Components.Data
{
	/// <summary>
	/// The class act to table 'Special' a simple-class.
	/// </summary>
	public class SpecialResults
	{
		public SpecialResults()
		{}

		#region Attribute
		/// <summary>
		/// The ID.
		/// </summary>
		private int m_id;
		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// The name.
		/// </summary>
		private string m_name;
		public string Name
		{
			get { return m_name; }
			set	{ m_name = value; }
		}

		/// <summary>
		/// The summary.
		/// </summary>
		private string m_summary;
		public string Summary
		{
			// The summary is always derived from Content, formatted as text and cut to 240, and
			// ignores any value that was set.
			get { return Base.getSubString(Base.formatText(m_content), 240); }
			set { m_summary = value; }
		}

		/// <summary>
		/// The content.
		/// </summary>
		private string m_content;
		public string Content
		{
			get { return m_content; }
			set { m_content = value; }
		}

		/// <summary>
		/// The author'id.
		/// </summary>
		private int m_userid;
		public int UserID
		{
			get { return m_userid; }
			set { m_userid = value; }
		}

		/// <summary>
		/// The author's name.
		/// </summary>
		private string m_nick;
		public string Nick
		{
			get { return m_nick; }
			set { m_nick = value; }
		}

		/// <summary>
		/// The visits.
		/// </summary>
		private int m_vcount;
		public int VCount
		{
			get { return m_vcount; }
			set { m_vcount = value; }
		}

		private int m_tcount;
		public int TCount
		{
			get { return m_tcount; }
			set { m_tcount = value; }
		}

		/// <summary>
		/// The voted.
		/// </summary>
		private int m_votes;
		public int Votes
		{
			get { return m_votes; }
			set { m_votes = value; }
		}

		/// <summary>
		/// The type.
		/// </summary>
		private int m_type;
		public int Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// The type name.
		/// </summary>
		private string m_typename;
		public string Type_Name
		{
			// Type 1 gets one fixed label and every other value gets the second one; any value set
			// here is ignored.
			get { return m_type == 1 ? "投票,辩论" : "连载,专题"; }
			set { m_typename = value; }
		}


		/// <summary>
		/// The mini.
		/// </summary>
		private string m_mini;
		public string Mini
		{
			get { return m_mini; }
			set { m_mini = value; }
		}

		/// <summary>
		/// The date.
		/// </summary>
		private DateTime m_date;
		public DateTime Date
		{
			get { return m_date; }
			set { m_date = value; }
		}
		#endregion
	}
}

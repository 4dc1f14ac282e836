/*
 * Holds one user's profile and activity counts as a plain mutable data object, with each property
 * reading and writing its own private field. SexName, Age and Header instead compute their values
 * when read, so what is assigned to them is not what is returned.
 */
using System;

namespace Obnomex.Components.Data
{
	public class UserResults
	{
		private int m_id;
		private string m_email;
		private string m_member;
		private string m_code;
		private string m_nick;
		private string m_sex_name;
		private int m_sex;
		private int m_age;
		private System.DateTime m_birthday;
		private string m_grade_name;
		private int m_gradeid;
		private System.DateTime m_first;
		private System.DateTime m_last;
		private string m_mood;
		private string m_remark;
		private string m_header;
		private int m_topics;
		private int m_specials;
		private int m_files;
		public int ID{ get{ return m_id; } set{ m_id = value; } }
		public string Email{ get{ return m_email; } set{ m_email = value; } }
		public string Member{ get{ return m_member; } set{ m_member = value; } }
		public string Code{ get{ return m_code; } set{ m_code = value; } }
		public string Nick{ get{ return m_nick; } set{ m_nick = value; } }
		/// <summary>
		/// The getter ignores the value assigned here and m_sex_name: it returns the first fixed
		/// label when Sex is 0 and the second for any other value.
		/// </summary>
		public string SexName{ get{ return m_sex==0?"男":"女"; } set{ m_sex_name = value; } }
		public int Sex{ get{ return m_sex; } set{ m_sex = value; } }
		/// <summary>
		/// Age is recomputed on every read as the current year minus the birth year, so month and
		/// day are ignored; the value assigned is stored but never read back.
		/// </summary>
		public int Age{ get{ return System.DateTime.Now.Year - m_birthday.Year; } set{ m_age = value; } }
		public System.DateTime Birthday{ get{ return m_birthday; } set{ m_birthday = value; } }
		public string GradeName{ get{ return m_grade_name; } set{ m_grade_name = value; } }
		public int GradeID{ get{ return m_gradeid; } set{ m_gradeid = value; } }
		public System.DateTime First{ get{ return m_first; } set{ m_first = value; } }
		public System.DateTime Last{ get{ return m_last; } set{ m_last = value; } }
		public string Mood{ get{ return m_mood; } set{ m_mood = value; } }
		public string Remark{ get{ return m_remark; } set{ m_remark = value; } }
		/// <summary>
		/// When Base.isNull reports the stored header as null, a default image path is built from
		/// Base.sysLocal and Sex, so Sex 1 yields a path ending in "noheader_1.gif".
		/// </summary>
		public string Header{ get{ return Base.isNull(m_header)?Base.sysLocal+"/resource/skins/default/noheader_"+Sex+".gif":m_header; } set{ m_header = value; 	} }
		public int Topics{ get{ return m_topics; } set{ m_topics = value; } }
		public int Specials{ get{ return m_specials; } set{ m_specials = value; } }
		public int Files{ get{ return m_files; } set{ m_files = value; } }
	}
}

/*
 * Holds one DB_SORT row as filled by Sort's list methods, through plain get/set properties; only
 * Icon and NamePath transform their stored values when read.
 */
using System;

namespace Obnomex.Components.Data
{
	public class SortResults
	{
		private int m_id;
		private string m_name;
		private string m_remark;
		private string m_icon;
		private string m_tags;
		private int m_parentid;
		private int m_readpopem;
		private int m_postpopem;
		private int m_tcount;
		private string m_id_path;
		private string m_name_path;

		public SortResults()
		{
		}

		public int ID
		{
			get{ return m_id;}
			set{m_id=value;}
		}
		public string Name
		{
			get{ return m_name;}
			set{m_name=value;}
		}
		public string Remark
		{
			get{ return m_remark;}
			set{m_remark=value;}
		}
		public string Icon
		{
			// An empty stored icon reads as the default skin image under Base.sysLocal, so callers
			// get a path even when none was stored.
			get{ return Base.isNull(m_icon)?Base.sysLocal+"/resource/skins/default/icon_sort_big.gif":m_icon;}
			set{m_icon=value;}
		}
		public string Tags
		{
			get{ return m_tags;}
			set{m_tags=value;}
		}
		public int ParentID
		{
			get{ return m_parentid;}
			set{m_parentid=value;}
		}
		public int ReadPopem
		{
			get{ return m_readpopem;}
			set{m_readpopem=value;}
		}
		public int PostPopem
		{
			get{ return m_postpopem;}
			set{m_postpopem=value;}
		}
		public int TCount
		{
			get{ return m_tcount;}
			set{m_tcount=value;}
		}
		public string IDPath
		{
			get{ return m_id_path;}
			set{m_id_path=value;}
		}
		public string NamePath
		{
			// Turns a stored "-Books-Novels" into " --> Books --> Novels"; a hyphen inside a name
			// is replaced too.
			get{ return Base.toString(m_name_path, "").Replace("-", " --> ");}
			set{m_name_path=value;}
		}
	}
}

/*
 * Builds and caches site-wide statistics and summary lists. Refrished_Stat recomputes the single
 * DB_STAT row from counts over topics, specials, users and files and exports it to XML.
 * Refirshed_Summary runs that first and then exports several lists (locked specials, root sorts,
 * grades, tags, hot and new topics, new members) to XML files under Base.sysLocal. Refirshed_Today
 * keeps a date log file and runs the statistics refresh only when today's key is missing. Stat
 * reads the newest DB_STAT row back as a name-to-value table.
 */
using System;
using System.Data;
using System.Data.OleDb;

using System.IO;
using System.Xml;
using System.Collections;
using System.Globalization;

namespace Obnomex.Components.Data
{
	public class Site
	{
		public Site()
		{
		}

		public Hashtable Stat()
		{
			Hashtable rtn = new Hashtable();

			string SQLString;

			DbProvider db = new DbProvider();

			SQLString =  "Select Top 1 * From DB_STAT Order By ID Desc";

			OleDbDataReader r;
			db.RunProc(SQLString,out r);

			// Only the first row is read; an empty table yields an empty Hashtable rather than
			// null.
			if (r.Read()) {
				for (int i=0; i<r.FieldCount; i++)
					rtn.Add(r.GetName(i),r.GetValue(i));
			}
			r.Close();
			db.Dispose();

			return rtn;
		}

		public void Refrished_Stat()
		{
			string SQLString;

			DbProvider db = new DbProvider();

			// The table is emptied first so it holds only the row inserted next.
			SQLString = "Delete From DB_STAT";
			db.RunProc(SQLString);

			SQLString =  "Insert Into DB_STAT ([All], [Topics], [Replys], [Specials], [Members], [Files], [Files_Length], [Topics_Public], [Topics_Ready], [Today_Topics], [Today_Replys], [Today_Specials], [Today_Members], [Today_Files]) ";
			// Count(*) over DB_TOPIC with no grouping collapses to one row, so exactly one row is
			// inserted even when DB_TOPIC is empty; every other column is a scalar subquery. The
			// Today_ columns compare against Jet's Date(), today with no time part.
			SQLString += "Select Count(*), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID=0), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID>0), ";
			SQLString += "(Select Count(*) From DB_SPECIAL), ";
			SQLString += "(Select Count(*) From DB_USER Where Member is not null And Member<>''), ";
			SQLString += "(Select Count(*) From DB_USER_FILE), ";
			SQLString += "(Select Sum(Length) From DB_USER_FILE), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID=0 And State=1), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID=0 And State=0), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID=0 And PDate>Date() And State=1), ";
			SQLString += "(Select Count(*) From DB_TOPIC Where ParentID>0 And PDate>Date()), ";
			SQLString += "(Select Count(*) From DB_SPECIAL Where Date>Date()), ";
			SQLString += "(Select Count(*) From DB_USER Where First>Date() And (Member is not null And Member<>'')), ";
			SQLString += "(Select Count(*) From DB_USER_FILE Where [Date]>Date()) From DB_TOPIC ";

			int i = db.RunProc(SQLString);
			// The XML snapshot is written only when the insert reports a row.
			if (i > 0) {
				SQLString =  "Select * From DB_STAT";
				db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/stat_site.xml");
			}

			db.Dispose();
		}

		public void Refirshed_Summary()
		{
			string SQLString;

			DbProvider db = new DbProvider();

			// Runs on its own connection before the exports below, so stat_site.xml reflects the
			// fresh row.
			Refrished_Stat();

			SQLString =  "Select ID, Name, TCount From DB_SPECIAL Where Exists(Select * From DB_SPECIAL_LOCK Where SpecialID=DB_SPECIAL.ID) Order By Date";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/special_locks.xml");

			SQLString =  "Select ID, Name, (Select Count(*) From DB_TOPIC Where ParentID=0 And SortID=DB_SORT.ID And State=1) As TCount From DB_SORT Where ParentID=0 Order By ID";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/sort_roots.xml");

			SQLString =  "Select ID, Name, Icon, (Select Count(*) From DB_USER Where GradeID=DB_GRADE.ID And (Member is not null And Member<>'')) As UCount From DB_GRADE Order By ID";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/grade_all.xml");

			SQLString =  "Select * From DB_STAT";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/stat_site.xml");

			SQLString =  "Select ID, Name, Name_Html, Vouch, TCount From DB_TAG Where Vouch=1";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/tag_vouch.xml");

			// The cut-off is formatted in invariant culture inside # delimiters, Jet's date
			// literal form. Hot topics are the top 10 by reply count from the last 90 days; new
			// topics below are the latest 10 from the last 30.
			SQLString =  "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And State=1 And PDate>#" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# Order By RCount Desc, ID Desc";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/topic_hots.xml");

			SQLString =  "Select Top 10 ID, Title, Title_Html, RCount, ACount From DB_TOPIC Where ParentID=0 And PDate>#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "# And State=1 Order By PDate Desc, ID Desc ";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/topic_news.xml");

			SQLString =  "Select Top 10 ID, Email, Nick, Sex, Birthday, Mood, Header From DB_USER Where (Member is not null And Member<>'') Order By First Desc, ID Desc";
			db.RunProc(SQLString,Base.sysLocal + "/resource/includes/xmls/user_news.xml");

			db.Dispose();
		}
		public void Refirshed_Today()
		{
			string key = "/date/add[@key='?']";
			string path = Base.realPath("resource/includes/xmls/topic_date.xml");
			if (!File.Exists(path)) {
				// A missing log file is created with an empty date root so the load below
				// succeeds.
				string docNull = "<?xml version='1.0' encoding='utf-8'?>\r\n\t\t\t\t\t\t\t\t<date>\r\n\t\t\t\t\t\t\t\t</date>";
				XmlDocument docNew = new XmlDocument();
				docNew.LoadXml(docNull);
				docNew.Save(path);
				docNew = null;
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			
			// The ? in the XPath is replaced with today's short date in the current culture.
			XmlNode nd = doc.SelectSingleNode(key.Replace("?",DateTime.Now.ToShortDateString()));

			// No entry for today means the statistics are refreshed and today's key is saved, so
			// later calls on the same day skip the refresh.
			if (nd == null) {
				this.Refrished_Stat();

				XmlNode root = doc.DocumentElement.FirstChild;

				XmlNode newEle = doc.CreateNode(XmlNodeType.Element,"add","");
				XmlAttribute newAttr = doc.CreateAttribute("key");
				newAttr.Value = DateTime.Now.ToShortDateString();
				newEle.Attributes.Append(newAttr);
				doc.DocumentElement.AppendChild(newEle);
				doc.Save(path);
			}
			doc = null;
		}
	}
}

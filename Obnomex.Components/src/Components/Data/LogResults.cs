/*
 * Holds one logged management action: the acting administrator's nickname, sex and avatar path,
 * plus the IP, log text and time. Every property is a plain field accessor except Header.
 */
using System;

namespace Obnomex.Components.Data
{
    /// <summary>
    /// 管理动态结果集属性
    /// </summary>
    public class LogResults
    {

        #region ** 数据属性 **

        private int m_id;
        private string m_nick;
        private int m_sex;
        private string m_header;
        private string m_ip;
        private string m_log;
        private DateTime m_date;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

        /// <summary>
        /// 管理员昵称
        /// </summary>
        public string Nick
		{
			get { return m_nick; }
			set { m_nick = value; }
		}

        /// <summary>
        /// 管理员性别
        /// </summary>
        public int Sex
		{
			get { return m_sex; }
			set { m_sex = value; }
		}

        /// <summary>
        /// 管理员头像
        /// </summary>
        public string Header
		{
			// With no stored avatar, the path is built from Sex; for example, Sex 1 gives
			// noheader_1.gif under resource/skins/default. The setter keeps the raw value.
			get { return (!Base.isNull(m_header) ? m_header : Base.sysLocal+"/resource/skins/default/noheader_"+Sex+".gif"); }
			set { m_header = value; }
		}

        /// <summary>
        /// 管理操作记录的IP
        /// </summary>
        public string Ip
		{
			get { return m_ip; }
			set { m_ip = value; }
		}

        /// <summary>
        /// 管理操作记录
        /// </summary>
        public string Log
		{
			get { return m_log; }
			set { m_log = value; }
		}

        /// <summary>
        /// 管理操作时间
        /// </summary>
        public DateTime Date
		{
			get { return m_date; }
			set { m_date = value; }
		}
		#endregion
    }
}

/*
 * Holds one grade row. Every property except Icon is a plain get and set over its own private
 * field, and Grade.GetAll fills ID through UCount by column position. Icon substitutes a default
 * image when no icon path is stored.
 */
namespace Obnomex.Components.Data
{
    /// <summary>
    /// 会员级别结果集属性
    /// </summary>
    public class GradeResults
    {
        private int m_id;
        private string m_name;
        private string m_remark;
        /// <summary>
        /// This field holds the path exactly as set, possibly empty. The Icon getter supplies the
        /// fallback, so Icon alone cannot tell whether a custom icon exists.
        /// </summary>
        private string m_icon;
        /// <summary>
        /// The can* fields hold flags that Grade.GetAll tests as 1 for set and 0 for clear when it
        /// splits grades by type.
        /// </summary>
        private int m_canpost;
        private int m_caninvite;
        private int m_canupload;
        private int m_canattention;
        private int m_cantopic;
        private int m_canspecial;
        private int m_canuser;
        private int m_canfile;
        private int m_canstyle;
        private int m_canconfig;
        private int m_isdefault;
        /// <summary>
        /// This field is filled from a subquery that counts DB_USER rows whose GradeID matches this
        /// grade.
        /// </summary>
        private int m_ucount;
        private int m_checked;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

        /// <summary>
        /// 会员级别名称
        /// </summary>
        public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

        /// <summary>
        /// 会员级别简介
        /// </summary>
        public string Remark
		{
			get { return m_remark; }
			set { m_remark = value; }
		}

        /// <summary>
        /// 会员级别图片地址
        /// </summary>
        public string Icon
		{
			// An empty stored path yields the default grade image under resource/skins/default, so
			// display code always gets a path; the setter stores whatever it is given.
			get { return Base.isNull(m_icon) ? Base.sysLocal+"/resource/skins/default/icon_grade_big.gif" : m_icon; }
			set { m_icon = value; }
		}

        /// <summary>
        /// 是否允许发表评论
        /// </summary>
        public int canPost
		{
			get { return m_canpost; }
			set { m_canpost = value; }
		}

        /// <summary>
        /// 是否允许使用邀请系统
        /// </summary>
        public int canInvite
		{
			get { return m_caninvite; }
			set { m_caninvite = value; }
		}

        /// <summary>
        /// 是否允许上传
        /// </summary>
        public int canUpload
		{
			get { return m_canupload; }
			set { m_canupload = value; }
		}

        /// <summary>
        /// 是否允许关注
        /// </summary>
        public int canAttention
		{
			get { return m_canattention; }
			set { m_canattention = value; }
		}

        /// <summary>
        /// 是否允许管理系列话题
        /// </summary>
        public int canTopic
		{
			get { return m_cantopic; }
			set { m_cantopic = value; }
		}

        /// <summary>
        /// 是否允许管理系列话题的专辑
        /// </summary>
        public int canSpecial
		{
			get { return m_canspecial; }
			set { m_canspecial = value; }
		}

        /// <summary>
        /// 是否允许管理会员级别
        /// </summary>
        public int canUser
		{
			get { return m_canuser; }
			set { m_canuser = value; }
		}

        /// <summary>
        /// 是否允许管理文件
        /// </summary>
        public int canFile
		{
            get { return m_canfile; }
			set { m_canfile = value; }
		}

        /// <summary>
        /// 是否允许管理页面风格
        /// </summary>
        public int canStyle
		{
            get { return m_canstyle; }
			set { m_canstyle = value; }
		}

        /// <summary>
        /// 是否允许管理系统设置
        /// </summary>
        public int canConfig
		{
            get { return m_canconfig; }
			set { m_canconfig = value; }
		}

        /// <summary>
        /// 是否默认会员级别
        /// </summary>
        public int isDefault
		{
			get { return m_isdefault; }
			set { m_isdefault = value; }
		}

        /// <summary>
        /// 拥有该会员级别的会员总数
        /// </summary>
        public int UCount
		{
			get { return m_ucount; }
			set { m_ucount = value; }
		}

        /// <summary>
        /// 设定设计
        /// </summary>
        public int Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }
	}
}

/*
 * Typed static properties over an XML settings file at resource/configs/Ini.config under the
 * application root. Each get and set reopens and parses the file: GetValue reads the value
 * attribute of the add element chosen by section and key, and SetValue changes it and saves the
 * whole file. Both first recreate the file from built-in defaults when it is missing. Numeric and
 * boolean settings go through Base's lenient converters, so unreadable text falls back to a
 * default.
 */
using System;
using System.IO;
using System.Xml;

#pragma warning disable 1591 // XML Document

namespace Obnomex
{
	public class Config
	{
		///
		/// 系统数据库文件
		///
		public static String adoDatabase
		{
			get { return GetValue("adoSettings", "database"); }
			set { SetValue("adoSettings", "database", value); }
		}
		///
		/// 系统数据库密码
		///
		public static String adoPassword
		{
			get { return GetValue("adoSettings", "password"); }
			set { SetValue("adoSettings", "password", value); }
		}

		///
		/// 系统名称
		///
		public static String appName
		{
			get { return GetValue("appSettings", "name"); }
			set { SetValue("appSettings", "name", value); }
		}
		///
		/// 系统关键字
		///
		public static String appKeys
		{
			get { return GetValue("appSettings", "keys"); }
			set { SetValue("appSettings", "keys", value); }
		}
		public static String appIntro
		{
			get { return GetValue("appSettings", "intro"); }
			set { SetValue("appSettings", "intro", value); }
		}

		///
		/// 系统版本
		///
		public static String appVer
		{
			get { return GetValue("appSettings", "ver"); }
			set { SetValue("appSettings", "ver", value); }
		}

		///
		/// 资源物理路径
		///
		public static String uodPath
		{
			// Guarantees a trailing slash, e.g. "/files" becomes "/files/".
			get { var _uodPath = GetValue("uodSettings", "path"); return (_uodPath.EndsWith("/")) ? _uodPath : _uodPath + "/"; }
			set { SetValue("uodSettings", "path", value); }
		}
		///
		/// 每次读取记录数
		///
		public static int uodBlock
		{
			// 1024 when the key is absent or not an integer.
			get { return Base.toInt(GetValue("uodSettings", "block"), 1024); }
			set { SetValue("uodSettings", "block", value.ToString()); }
		}
		///
		/// 允许上传的文件类型
		///
		public static String uodExtensions
		{
			get { return GetValue("uodSettings", "extensions"); }
			set { SetValue("uodSettings", "extensions", value); }
		}
		///
		/// 获取允许上传的最大文件大小
		///
		public static long uodMaxSize()
		{
			// web.config states maxRequestLength in kilobytes, so it is multiplied by 1024 to get
			// bytes; with no attribute the 1024 KB fallback gives 1048576. The product is formed
			// in int, so settings up to 2097151 KB fit.
			int _maxSize = 0;
			var _xmlDoc = new XmlDocument();
			_xmlDoc.Load(Base.realPath(@"web.config"));
			XmlNode _xmlNode = _xmlDoc.SelectSingleNode("configuration/system.web/httpRuntime/@maxRequestLength");
			if (_xmlNode != null) _maxSize = System.Convert.ToInt32(_xmlNode.Value); else _maxSize = 1024;
			_xmlDoc = null;
			return _maxSize * 1024;
		}

		///
		/// Community 新成员注册
		///
		public static bool merOnlyInvite
		{
			get { return Base.toBool(GetValue("merSettings", "onlyInvite")); }
			set { SetValue("merSettings", "onlyInvite", value.ToString()); }
		}

		///
		/// Community 信息更新条目
		///
		public static int topTimeSpan
		{
			// Missing or unreadable text gives 0.
			get { return Base.toInt(GetValue("topSettings", "timeSpan")); }
			set { SetValue("topSettings", "timeSpan", value.ToString()); }
		}
		public static bool topAuditing
		{
			// Defaults to true when missing or unreadable, unlike popValidate and popJoin, which
			// default to false.
			get { return Base.toBool(GetValue("topSettings", "auditing"), true); }
			set { SetValue("topSettings", "auditing", value.ToString()); }
		}

		///
		/// Community 电子邮件
		///
		public static String popServer
		{
			get { return GetValue("popSettings", "server"); }
			set { SetValue("popSettings", "server", value); }
		}
		public static String popEmail
		{
			get { return GetValue("popSettings", "email"); }
			set { SetValue("popSettings", "email", value); }
		}
		public static bool popValidate
		{
			get { return Base.toBool(GetValue("popSettings", "validate")); }
			set { SetValue("popSettings", "validate", value.ToString()); }
		}
		public static String popAccount
		{
			get { return GetValue("popSettings", "account"); }
			set { SetValue("popSettings", "account", value); }
		}
		public static String popPassword
		{
			get { return GetValue("popSettings", "password"); }
			set { SetValue("popSettings", "password", value); }
		}
		public static bool popJoin
		{
			get { return Base.toBool(GetValue("popSettings", "join")); }
			set { SetValue("popSettings", "join", value.ToString()); }
		}

		#region 配置信息
		///
		/// 获取值
		///
		private static String GetValue(String sectionName, String key)
		{
			String _value = null;
			// The "?" placeholder is replaced by the key, giving e.g.
			// /configuration/appSettings/add[@key='name']; keys are spliced into the XPath text as
			// they stand.
			String _xpath = @"/configuration/" + sectionName + "/add[@key='?']";
			String _filename = Base.realPath(@"resource/configs/Ini.config");
			if (File.Exists(_filename) == false) DoReset();
			var _xmlDoc = new XmlDocument();
			_xmlDoc.Load(_filename);
			XmlNode _xmlNode = _xmlDoc.SelectSingleNode(_xpath.Replace("?", key));
			// Null when the element or its value attribute is missing; the defaults written by
			// DoReset contain a key for every property above.
			if (_xmlNode != null)
				if (_xmlNode.Attributes["value"] != null)
					_value = _xmlNode.Attributes["value"].InnerText;
			_xmlDoc = null;
			return _value;
		}
		///
		/// 设置值
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void SetValue(String sectionName, String key, String _value)
		{
			// The Synchronized attribute locks on the Config type, so two writers in this process
			// can't interleave load and save; GetValue takes no lock.
			String _xpath = @"/configuration/" + sectionName + "/add[@key='?']";
			String _filename = Base.realPath(@"resource/configs/Ini.config");
			if (File.Exists(_filename) == false) DoReset();
			var _xmlDoc = new XmlDocument();
			_xmlDoc.Load(_filename);
			XmlNode _xmlNode = _xmlDoc.SelectSingleNode(_xpath.Replace("?", key));
			// A key missing from the file is not added, and the file is still saved.
			if (_xmlNode != null)
				if (_xmlNode.Attributes["value"] != null)
					_xmlNode.Attributes["value"].InnerText = _value;
			_xmlDoc.Save(_filename);
			_xmlDoc = null;
		}
		///
		/// 还原默认设置
		///
		private static void DoReset()
		{
			// Overwrites the settings file with the defaults below; GetValue and SetValue call it
			// only when the file does not exist.
			String _filename = Base.realPath(@"resource/configs/Ini.config");
			String _xmlItem = @"<?xml version='1.0' encoding='utf-8'?>
								<configuration>
									<adoSettings>
										<add key='database' value='/Resources/Datas/#IdeaWall.mdb' />
										<add key='password' value='1234' />
									</adoSettings>
									<appSettings>
										<add key='name' value='obnomex 中小企业通用信息交流平台' />
										<add key='keys' value='obnomex,论坛,博客,源代码' />
										<add key='intro' value='obnomex 是一个适合在企事业单位、俱乐部及各类团体中使用的信息交流平台。' />
										<add key='ver' value='1.2.0' />
									</appSettings>
									<merSettings>
										<add key='onlyInvite' value='true' />
									</merSettings>
									<topSettings>
										<add key='timeSpan' value='2' />
										<add key='auditing' value='true' />
									</topSettings>
									<uodSettings>
										<add key='path' value='/Resources/uploads/' />
										<add key='block' value='1024' />
										<add key='extensions' value='.jpeg.jpg.gif.bmp.rar.zip.xls.doc.mdb.ppt.mp3.wmv.wma.asf.ra.rm.ram' />
									</uodSettings>
									<popSettings>
										<add key='server' value='smtp.mail.example' />
										<add key='email' value='system@mail.example' />
										<add key='validate' value='true' />
										<add key='account' value='system' />
										<add key='password' value='1234' />
										<add key='join' value='false' />
									</popSettings>
								</configuration>";
			var _xmlDoc = new XmlDocument();
			// LoadXml accepts the single-quoted attributes and indentation as they stand, and Save
			// writes the file with the encoding named in its declaration.
			_xmlDoc.LoadXml(_xmlItem);
			_xmlDoc.Save(_filename);
			_xmlDoc = null;
		}
		#endregion
	}
}

/*
 * Stores help texts as <add key value hint> elements under a <help> root in
 * resource/configs/Help.config; a missing file is first created with an empty root. Both methods
 * load the file afresh on each call, and SetItem saves it back, so a later GetItem sees the
 * change.
 */
using System;
using System.Xml;
using System.Web;

namespace Obnomex.Components.Resource
{
	/// <summary>
	/// Helps 的摘要说明。
	/// </summary>
	public class Helps
	{
		/// <summary>
		/// 取得数据
		/// </summary>
		public static string GetItem(string key)
		{
			// Looks up the first add element whose key matches the argument, substituted for "?"
			// in the XPath, and returns its value text. A missing element or missing value
			// attribute gives null.
			string _out = null;
			string _xpath = "/help/add[@key='?']";
			string _file = Base.realPath("resource/configs/Help.config");
			if (!System.IO.File.Exists(_file))
			{
				string _xml = "<?xml version='1.0' encoding='utf-8'?>\r\n\t\t\t\t\t\t\t\t<help>\r\n\t\t\t\t\t\t\t\t</help>";
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(_xml);
				doc.Save(_file);
				doc = null;
			}

			XmlDocument document = new XmlDocument();
			document.Load(_file);

			XmlNode theNode =  document.SelectSingleNode(_xpath.Replace("?", key));
			if (theNode != null && theNode.Attributes["value"] != null) return theNode.Attributes["value"].InnerText; 
			document = null;

			return _out;
		}

		/// <summary>
		/// 保存数据
		/// </summary>
		public static void SetItem(string key, string _value, string hint)
		{
			string _xpath = "/help/add[@key='?']";
			string _file = Base.realPath("resource/configs/Help.config");
			if (!System.IO.File.Exists(_file))
			{
				string _xml = "<?xml version='1.0' encoding='utf-8'?>\r\n\t\t\t\t\t\t\t\t<help>\r\n\t\t\t\t\t\t\t\t</help>";
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(_xml);
				doc.Save(_file);
				doc = null;
			}

			XmlDocument document = new XmlDocument();
			document.Load(_file);

			XmlNode theNode = document.SelectSingleNode(_xpath.Replace("?", key));
			// When the key is new, the entry is created at the end of the root. Otherwise value
			// and hint are updated in place, and either attribute is appended if the element lacks
			// it.
			if (theNode == null) //说明要增加新节点
			{
				XmlNode newNode = document.CreateNode(XmlNodeType.Element, "add", "");
				XmlAttribute newAttribute = document.CreateAttribute("key");
				newAttribute.Value = key;
				newNode.Attributes.Append(newAttribute);
				newAttribute = document.CreateAttribute("value");
				newAttribute.Value = _value;
				newNode.Attributes.Append(newAttribute);
				newAttribute = document.CreateAttribute("hint");
				newAttribute.Value = hint;
				newNode.Attributes.Append(newAttribute);
				//在根节点的尾部加入一个子节点
				document.DocumentElement.AppendChild(newNode);
			}
			else
			{
				if (theNode.Attributes["value"] == null)
				{
					XmlAttribute newAttribute = document.CreateAttribute("value");
					newAttribute.Value = _value;
					theNode.Attributes.Append(newAttribute);
				}
				else
				{
					theNode.Attributes["value"].InnerText = _value;
				}

				if (theNode.Attributes["hint"] == null)
				{
					XmlAttribute newAttribute = document.CreateAttribute("hint");
					newAttribute.Value = hint;
					theNode.Attributes.Append(newAttribute);
				}
				else
				{
					theNode.Attributes["hint"].InnerText = hint;
				}
			}
			// The full document is saved over the file, including entries this call did not touch.
			document.Save(_file);
			document = null;
		}
	}
}

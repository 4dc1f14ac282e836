/*
 * Keeps style settings as key/value pairs in an XML config file and uses them to produce
 * stylesheets from templates. GetItem and SetItem each create the file with an empty style root
 * when it is missing, then look up an add element by its key attribute. Refirshed reads two
 * template files, swaps each "key;" for "value;", and writes the results to the default skin's CSS
 * files.
 */
namespace Obnomex.Components.Resource
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Web;
	using System.Security.Cryptography;
	using Obnomex.Components;

	public class Style
	{
		/// <summary>配置节点</summary>
		/// <param name="key">项名称</param>
		/// <returns>配置值</returns>
		public static string GetItem(string key)
		{
			string result = null;
			// The ? placeholder is replaced with the key, so the key sits inside the single-quoted
			// attribute test.
			string _xpath = "/style/add[@key='?']";
			string _filename = Base.realPath("resource/configs/Style.config");

			// Creating an empty style root first means the Load below has a file to read.
			if (!File.Exists(_filename)){
				string _xml = "<?xml version='1.0' encoding='utf-8'?>\r\n\t\t\t\t\t\t\t\t<style>\r\n\t\t\t\t\t\t\t\t</style>";
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(_xml);
				doc.Save(_filename);
				doc = null;
			}

			XmlDocument document = new XmlDocument();
			document.Load(_filename);
			XmlNode node = document.SelectSingleNode(_xpath.Replace("?", key));

			// Null comes back when no add element has this key or the element has no value
			// attribute.
			if (node != null && node.Attributes["value"] != null)
				return node.Attributes["value"].InnerText;
			else{
				document = null;
				return result;
			}
		}
		/// <summary>写项目配置</summary>
		/// <param name="key">配置名称</param>
		/// <param name="_value">配置值</param>
		public static void SetItem(string key, string _value)
		{
			string _xpath = "/style/add[@key='?']";
			string _filename = Base.realPath("resource/configs/Style.config");
			if (!File.Exists(_filename)){
				string _xml = "<?xml version='1.0' encoding='utf-8'?>\r\n\t\t\t\t\t\t\t\t<style>\r\n\t\t\t\t\t\t\t\t</style>";
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(_xml);
				doc.Save(_filename);
				doc = null;
			}
			XmlDocument document = new XmlDocument();
			document.Load(_filename);
			XmlNode node = document.SelectSingleNode(_xpath.Replace("?", key));

			// There are three cases: add a new element with both attributes, attach a missing
			// value attribute, or overwrite the existing value.
			if (node == null){
				XmlNode noodAdd = document.CreateNode(XmlNodeType.Element, "add", "");

				XmlAttribute attribute = document.CreateAttribute("key");
				attribute.Value = key;
				noodAdd.Attributes.Append(attribute);

				attribute = document.CreateAttribute("value");
				attribute.Value = _value;
				noodAdd.Attributes.Append(attribute);

				document.DocumentElement.AppendChild(noodAdd);
			}else if (node.Attributes["value"] == null){
				XmlAttribute attribute = document.CreateAttribute("value");
				attribute.Value = _value;
				node.Attributes.Append(attribute);
			}else
				node.Attributes["value"].InnerText = _value;

			document.Save(_filename);
			document = null;
		}
		public static void Refirshed()
		{
			string _xpath = "/style/add";
			string _filename = Base.realPath("resource/configs/Style.config");
			string base_style = Base.fileRead("/resource/includes/styles/base.tmp");
			string common_style = Base.fileRead("/resource/includes/styles/common.tmp");

			// Without the config file, both templates are written out as read, with no
			// substitution.
			if (File.Exists(_filename)){
				base_style = Base.toString(base_style, "");
				common_style = Base.toString(common_style, "");

				XmlDocument document = new XmlDocument();
				document.Load(_filename);
				XmlNodeList nodelist = document.SelectNodes(_xpath);
				// Replacements run in document order and only match a key followed by ";". For
				// example, key "@main" with value "#fff" turns "color:@main;" into "color:#fff;".
				for (int i = 0; i < nodelist.Count; i++){
					base_style = base_style.Replace(nodelist[i].Attributes["key"].Value + ";", nodelist[i].Attributes["value"].Value + ";");
					common_style = common_style.Replace(nodelist[i].Attributes["key"].Value + ";", nodelist[i].Attributes["value"].Value + ";");
				}
			}

			Base.fileWrite("/resource/skins/default/base.css", base_style);
			Base.fileWrite("/resource/skins/default/common.css", common_style);
		}
	}
}

/*
 * Adds the descriptive attributes of a file entry on top of the ClientUpdate base: id, name, uri,
 * force, edition-type, version, description, size, patch-level, preview-image and supplier.
 * Reading relies on the base parser passing unrecognized attributes to OnReadAttribute. There each
 * listed name fills its field, and any other name goes back to the base. Writing adds the same
 * attributes after the base's own, on the DOM path in ToXmlNode and on the writer path in
 * OnAppendAttributes. The default element name is file.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Xml;
using Kumaraji.Xml.Stxd;

namespace Brinovik.Platform.Share.GaldeVel.LiveUpdate.Response
{
	[Serializable]
	public abstract class FileBase: ClientUpdate//file is a keyword
	{
		/// <summary>
		/// 檔案ID
		/// </summary>
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id=value;
			}
		}
		/// <summary>
		/// Every value in this class is kept as raw attribute text with no parsing, so fields like
		/// size and patch-level are not checked here.
		/// </summary>
		private string _id=null;

		/// <summary>
		/// 檔案名稱
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name=value;
			}
		}
		private string _name=null;

		/// <summary>
		/// 資料來源
		/// </summary>
		public string Uri
		{
			get
			{
				return _uri;
			}
			set
			{
				_uri=value;
			}
		}
		private string _uri=null;

		/// <summary>
		/// O:Optional;	強制更新時要設定為F
		/// </summary>
		public string Force
		{
			get
			{
				return _force;
			}
			set
			{
				_force=value;
			}
		}
		private string _force=null;

		/// <summary>
		/// P=Professional,	S=Standard,	M=Mini,	X all
		/// </summary>
		public string EditionType
		{
			get
			{
				return _editionType;
			}
			set
			{
				_editionType=value;
			}
		}
		private string _editionType=null;


		/// <summary>
		/// 版本
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version=value;
			}
		}
		private string _version=null;

		/// <summary>
		/// 說明
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description=value;
			}
		}
		private string _description=null;

		/// <summary>
		/// 檔案完整大小
		/// </summary>
		public string Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size=value;
			}
		}
		private string _size=null;

		/// <summary>
		/// 修補版本  以數字遞增
		/// </summary>
		public string PatchLevel
		{
			get
			{
				return _patchLevel;
			}
			set
			{
				_patchLevel=value;
			}
		}
		private string _patchLevel=null;

		/// <summary>
		/// 媒體預覽圖
		/// </summary>
		public string PreviewImage
		{
			get
			{
				return _previewImage;
			}
			set
			{
				_previewImage=value;
			}
		}
		private string _previewImage=null;

		/// <summary>
		/// 提供者
		/// </summary>
		public string Supplier
		{
			get
			{
				return _supplier;
			}
			set
			{
				_supplier=value;
			}
		}
		private string _supplier=null;



		/// <summary>
		/// Constructors pass straight to ClientUpdate. The document and parent arguments matter
		/// when the file is built as a child of another object.
		/// </summary>
		public FileBase(){}

		public FileBase(IXmlDocument document):base(document){}

		public FileBase(IXmlDocument document,IXmlNode parent):base(document,parent){}

		#region IXmlNode 成員

		public override XmlNode ToXmlNode(XmlDocument doc, string name)
		{
			if(name==null || name.Length<1) name="file";

			// The base builds the element, making a document when doc is null, and this override
			// then appends its attributes in a fixed order.
			XmlNode node=base.ToXmlNode (doc, name);

			DomHelper.AddAttribute(node,"id",TypeConvert.ToString(_id),null);
			DomHelper.AddAttribute(node,"name",TypeConvert.ToString(_name),null);
			DomHelper.AddAttribute(node,"uri",TypeConvert.ToString(_uri),null);
			DomHelper.AddAttribute(node,"force",TypeConvert.ToString(_force),null);
			DomHelper.AddAttribute(node,"edition-type",TypeConvert.ToString(_editionType),null);
			DomHelper.AddAttribute(node,"version",TypeConvert.ToString(_version),null);
			DomHelper.AddAttribute(node,"description",TypeConvert.ToString(_description),null);
			DomHelper.AddAttribute(node,"size",TypeConvert.ToString(_size),null);
			DomHelper.AddAttribute(node,"patch-level",TypeConvert.ToString(_patchLevel),null);
			DomHelper.AddAttribute(node,"preview-image",TypeConvert.ToString(_previewImage),null);
			DomHelper.AddAttribute(node,"supplier",TypeConvert.ToString(_supplier),null);

			return node;
		}
		#endregion

		#region IStxdObject 成員

		public override void WriteTo(XmlWriter writer,string name)
		{
			// Only the default name is chosen here. The base method writes the element and pulls
			// these attributes in through OnAppendAttributes.
			if(name==null || name.Length<1) base.WriteTo (writer, "file");
			else base.WriteTo (writer, name);
		}

		#region ToString
		public override string ToString()
		{
			// No indentation or declaration is used, and passing null gives the default element
			// name file.
			XmlWriterSettings settings=new XmlWriterSettings();
			settings.Indent = false;
			settings.OmitXmlDeclaration = true;

			StringBuilder strBdr = new StringBuilder();
			XmlWriter write = XmlWriter.Create(strBdr,settings);
			WriteTo(write,null);
			write.Close();
			return strBdr.ToString();
		}
		#endregion

		#endregion

		#region 共用 (parse 與 persistency)

		protected override void OnReadAttribute(string name,string value,Hashtable context)
		{
			// Well-formed XML has no duplicate attributes, so each field is set at most once per
			// parse. Fields absent from the input keep whatever value the object held before.
			switch(name)
			{
				case "id"://C
					_id=value;
					break;
				case "name"://C
					_name=value;
					break;
				case "uri"://C
					_uri=value;
					break;
				case "force"://C
					_force=value;
					break;
				case "edition-type"://C
					_editionType=value;
					break;
				case "version"://C
					_version=value;
					break;
				case "description"://C
					_description=value;
					break;
				case "size"://C
					_size=value;
					break;
				case "patch-level"://C
					_patchLevel=value;
					break;
				case "preview-image"://C
					_previewImage=value;
					break;
				case "supplier"://C
					_supplier=value;
					break;

				// Names not listed fall through to ClientUpdate, so its own attributes are still
				// read.
				default:
				{
					base.OnReadAttribute (name, value, context);
					break;
				}
			}
		}

		/// <summary>
		/// This class reads no child elements itself and passes every node on to the base.
		/// </summary>
		protected override void OnReadChildNode(XmlNode node,Hashtable context)
		{
			switch(node.Name)
			{
				default:
				{
					base.OnReadChildNode (node, context);
					break;
				}
			}
		}

		protected override void OnReadChildNode(XmlReader reader,Hashtable context)
		{
			switch(reader.Name)
			{
				default:
				{
					base.OnReadChildNode (reader, context);
					break;
				}
			}
		}

		/// <summary>
		/// Empty and without a base call, so no after-parse work from ClientUpdate runs for file
		/// entries.
		/// </summary>
		protected override void OnAfterParse(Hashtable context)
		{}

		protected override void OnAppendAttributes(XmlWriter writer)
		{
			// Calling the base first puts ClientUpdate's attributes ahead of these in the output.
			// The list order is the same as in ToXmlNode.
			base.OnAppendAttributes (writer);

			XmlWriterHelper.AddAttribute(writer,"id",TypeConvert.ToString(_id),null);
			XmlWriterHelper.AddAttribute(writer,"name",TypeConvert.ToString(_name),null);
			XmlWriterHelper.AddAttribute(writer,"uri",TypeConvert.ToString(_uri),null);
			XmlWriterHelper.AddAttribute(writer,"force",TypeConvert.ToString(_force),null);
			XmlWriterHelper.AddAttribute(writer,"edition-type",TypeConvert.ToString(_editionType),null);
			XmlWriterHelper.AddAttribute(writer,"version",TypeConvert.ToString(_version),null);
			XmlWriterHelper.AddAttribute(writer,"description",TypeConvert.ToString(_description),null);
			XmlWriterHelper.AddAttribute(writer,"size",TypeConvert.ToString(_size),null);
			XmlWriterHelper.AddAttribute(writer,"patch-level",TypeConvert.ToString(_patchLevel),null);
			XmlWriterHelper.AddAttribute(writer,"preview-image",TypeConvert.ToString(_previewImage),null);
			XmlWriterHelper.AddAttribute(writer,"supplier",TypeConvert.ToString(_supplier),null);
		}

		protected override void OnAppendChildNodes(XmlWriter writer)
		{
			// Only forwards to the base; file entries add no child elements of their own.
			base.OnAppendChildNodes (writer);
		}

		#endregion
	}
}

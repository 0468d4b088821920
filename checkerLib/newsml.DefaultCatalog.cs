/*
 * Builds the default vocabulary catalog from topicsets/defaultCatalog.xml as a list of catalogInfo
 * entries. Each resource's file is looked for under the catalog's own folder, and that file's
 * PublicIdentifier is stored so later lookups can compare revisions.
 */
namespace checkerLib
{	
	using System;
	using System.Xml;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;

	public partial class newsml : Component
	{
		public static void readDefCatalog( ArrayList defCatalog )
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load("topicsets/defaultCatalog.xml" );

			XmlNodeList list = doc.SelectNodes("//ContentItem/DataContent/Catalog/Resource");
			foreach( XmlNode n in list)
			{
				catalogInfo ci = new catalogInfo();
				ci.Context = "";
				ci.Scheme = "";
				ci.Scope = "/";
				ci.Index = -1;
				string url = "";
				foreach (XmlNode m in n.ChildNodes)
				{
					if( m.Name == "Urn" )
						ci.Urn = m.InnerText.ToString();
					else if( m.Name == "Url" )
					{
						url = m.InnerText.ToString();

						// Only the last segment of the Url is kept and placed under 010/ beside
						// the catalog file. For example x/y/b.xml becomes 010/b.xml, which
						// pathFinder then makes absolute against the catalog's base URI.
						string[] pats1 = url.Split('/');
						url = pats1[pats1.Length -1 ];
						url = "010/" + url;

						string path = pathFinder( doc.BaseURI, url );
						ci.Url = path;
					}
					else if( m.Name == "DefaultVocabularyFor" )
					{
						// An entry is added only here, once for each DefaultVocabularyFor child.
						// The Url child must come earlier in the Resource for Url and
						// docPublicIdentifier to be filled in. Index records the entry's position
						// in defCatalog.
						ci.Context = attriValue(m, "Context", "");
						ci.Scheme = attriValue(m, "Scheme", "");
						ci.Scope = "/";
						ci.Index = defCatalog.Count;
						ci.docPublicIdentifier = PublicIdentifier( ci.Url);
						defCatalog.Add(ci);
					}
				}
			}
		}
	
		public static	string PublicIdentifier( string filename )
		{
			// Reads until the first PublicIdentifier element and returns its inner XML, or the
			// empty string when there is none. The reader is closed on every path.
			XmlTextReader	xtr = new XmlTextReader( filename );
			xtr.XmlResolver = null;
			try
			{
				while( xtr.Read() )
				{
					if( xtr.NodeType == XmlNodeType.Element &&
						xtr.LocalName == "PublicIdentifier" )
					{
						string	ifStr = xtr.ReadInnerXml();
						
						return ifStr;
					}
				}
			}
			finally
			{
				xtr.Close();
			}

			return "";
		}
		

		 public static string exeLocationPath( string filename )
		{
			string currentPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			string[] fPath = currentPath.Split('\\');
			currentPath = currentPath.Replace(fPath[fPath.Length-1],"") + filename;

			return currentPath;
		}
	}
}

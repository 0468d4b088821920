/*
 * Holds the shared data types and the helpers the checks use. actionInfo and catalogInfo are value
 * types kept in ArrayLists, so a change to a copy is not seen in the list unless the copy is added
 * back. The helpers read the URN mapping tables, build element paths, resolve relative file paths
 * against a document's base URI and choose the file for a NewsML URN from the catalog list. They
 * also maintain the comma-separated aindex and eindex attributes that tie XML elements to action
 * entries and error codes. InitialFlags prepares a document before the option checks.
 */
namespace checkerLib
{
	using System;
	using System.Xml;
	using System.Text;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;
	using System.IO;
	using System.Xml.Serialization;
	using System.Xml.Schema;

	

	public partial class newsml : System.ComponentModel.Component
	{
		
		/// <summary>
		/// Holds one checked value. Index chooses the set in topicSets and hrefTopicSets, and
		/// MyIndex is the number shown in the result row. Type is compared with topicType and with
		/// the plain values 3 and 4, and Error holds a code read by whichMessage or addResultItem.
		/// </summary>
		public struct actionInfo
		{
			public string Urn;
			public string Url;
			public string Scheme;
			public string Context;
			public string Attribute;
			public string Value;
			public string Scope;
			public int Index;
			public int Type;
			public string CatalogXPath;
			public string Element;
			public string Line;
			public int MyIndex;
			public int Error;
		
		}


		/// <summary>
		/// As filled by readDefCatalog, Index is the entry's position in the catalog list.
		/// docPublicIdentifier is the PublicIdentifier of the file at Url, and selectUrl compares
		/// its sixth part as a revision.
		/// </summary>
		public struct catalogInfo
		{
			public string Urn;
			public string Url;
			public string Scheme;
			public string Context;
			public string Scope;
			public int Index;
			public int CIndex;
			public int Error;
			public string docPublicIdentifier;
		}

		 

		public struct profileSettings
		{
			public bool ResolutionForFormalNameAndNotation;
			public bool EmptyForRepeatAndValueAndFormalNameAndEuid;
			public bool LanguageRFC3066;
			public bool NewsComponentWithRole;
			public bool BasisForChoiceYes;
			public bool ContentItemAndNewsCompMultiplicityYes;
			public bool MatchingBasisForChoice;
			public bool DetailsAndHrefPointer;
			public bool AssociatedWithAndDerivedFromNewsItemPointer;
			public bool NewsItemRefNewsItemPointer;
			public bool SourceNewsItemUrn;
			public bool PartyAndLocationTopicPointer;
			public bool TopicUseAndTopicOccurrenceTopicPointer;
			public bool VocabularyPointer;
			public bool PropertyValueRefPointer;
			public bool CatalogHrefPointer;
			public bool ControlledAssignedByAndValue;
			public bool OriginHrefPointer;
			public bool NewsItemNewsComponentDuid;
		}

		 
		public struct publicIdentifier
		{
			public string Urn;
			public string Prefix;
			public string ProviderId;
			public string DateId;
			public string NewsItemId;
			public string RevisionId;
			public string Update;
			public string Url;
	    }


		[Flags]
		 public enum errorMsg
		{
			Other = -1,
			None = 0,
			Topic = 1,
			Vocabulary = 2,
			Href = 4,
		}

		public struct resultItem
		{
			public string Severity;
			public string Message;
			public string Name;
			public string Value;
			public string Scheme;
			public string Path;
			public string Urn;
			public string Url;
			public string CatalogXPath;
			public string Line;
			public int Index;
			public int Error;
		}


		public struct  schemaErrors
		{
			public string Line;
			public string Message; 
		}

	
		public struct  topicInfo
		{
			public string Scheme;
			public string Value;
			public string Description;
			/// <summary>
			/// A position in hrefTopicSets, or -1 when the topic links to no further set.
			/// </summary>
			public int HrefIndex;
		}

		[Flags]
		 public enum topicType
		{
			None = 0,
			Topic = 1,
			Vocabulary = 2,
			Href = 4,
		}

		public static bool Flag;
		
		/// <summary>
		/// Required by the Windows.Forms Component Designer
		/// </summary>
		internal newsml(System.ComponentModel.IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);
		}
		
		internal newsml()
		{
		}
		 
		/// <summary>
		/// Reads the file once with automatic validation. No ValidationEventHandler is attached, so
		/// a validation error surfaces as an exception, and the empty string means the whole file
		/// was read.
		/// </summary>
		private static string XmlValidation(string filename)
		{
			XmlTextReader v = new XmlTextReader( filename );
			v.XmlResolver = null;
			XmlValidatingReader reader = new XmlValidatingReader(v);
			reader.XmlResolver = null;
			reader.ValidationType = ValidationType.Auto;

			try
			{
				while( reader.Read() );
			}
			finally
			{
				reader.Close();
			}

			return "";
		}
		private void MyHandler(object sender, ValidationEventArgs e)
		{
		}

		private static string compUrn( string first, string second )
		{
			string[] f = first.Split(':');
			string[] s = second.Split(':');

			return "";
		}

		/// <summary>
		/// Builds an eight-character string, each character chosen by a fresh four-byte random
		/// value taken modulo 34, the length of the alphabet string.
		/// </summary>
		private static string generatePassword()
		{
			string Char = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ24"; 
			string	pass = "";
			int r;
		
			System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
			byte[] buf = new byte[4];

			for( int i = 0; i<8; i++ )
			{
				random.GetBytes(buf);
				r = (int)(BitConverter.ToUInt32(buf,0) % 34);
				pass += Char.Substring(r,1);
			}
			
			return pass;
		}

		public static bool readDefaultMappingTbl11( ArrayList UrnMapping )
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load("topicsets/catalog.IptcMasterCatalog.xml" );

			XmlNodeList list = doc.SelectNodes("//Catalog/Resource");
			foreach( XmlNode n in list)
			{
				publicIdentifier pi = new publicIdentifier();
				string urn = "", url = "";
				foreach (XmlNode m in n.ChildNodes)
				{
					if( m.Name == "Urn" )
						urn = m.InnerText.ToString();
					if( m.Name == "Url" )
						url = m.InnerText.ToString();
				}
				// The Urn needs at least six colon-separated parts, or the index access throws.
				// Prefix joins the first two without a separator: urn:newsml:p:d:n:3 gives Prefix
				// urnnewsml, ProviderId p, DateId d, NewsItemId n and RevisionId 3. Update is left
				// unset.
				string[] urns = urn.Split(':');
				pi.Urn = urn;
				pi.Prefix = urns[0] + urns[1];
				pi.ProviderId = urns[2];
				pi.DateId = urns[3];
				pi.NewsItemId = urns[4];
				pi.RevisionId = urns[5];
				pi.Url = url;
				
				UrnMapping.Add(pi);
			}

			return true;
		}

		public static bool readDefaultMappingTbl( ArrayList UrnMapping )
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load("topicsets/defaultMapping.xml" );

			XmlNodeList list = doc.SelectNodes("//ResolveTbl/Entry");
			foreach( XmlNode n in list)
			{
				publicIdentifier pi = new publicIdentifier();
				string urn = "", url = "";
				foreach (XmlNode m in n.ChildNodes)
				{
					if( m.Name == "Urn" )
						urn = m.InnerText.ToString();
					if( m.Name == "Url" )
						url = m.InnerText.ToString();
				}
				// Uses the same split as readDefaultMappingTbl11, so each Urn here also needs six
				// parts, and the method returns true whenever it finishes.
				string[] urns = urn.Split(':');
				pi.Urn = urn;
				pi.Prefix = urns[0] + urns[1];
				pi.ProviderId = urns[2];
				pi.DateId = urns[3];
				pi.NewsItemId = urns[4];
				pi.RevisionId = urns[5];
				pi.Url = url;
				
				UrnMapping.Add(pi);
			}

			return true;
		}

		/// <summary>
		/// The description comes from the first Description child whose xml:lang contains "en"
		/// anywhere. One topicInfo is added for each FormalName child, all sharing that
		/// description, and HrefIndex -1 marks that no linked set is attached.
		/// </summary>
		public static bool setTopicInfo( ArrayList tempTopics, XmlNode n )
		{
			string description = "";
				
			foreach (XmlNode m in n.ChildNodes)
				if(  m.Name == "Description" && m.Attributes["xml:lang"] != null && m.Attributes["xml:lang"].Value.IndexOf("en") >= 0 )
			{
				description = m.InnerText.ToString();
				break;
			}
			foreach (XmlNode m in n.ChildNodes)
				if(  m.Name == "FormalName" )
			{
				topicInfo ti = new topicInfo() ;
				ti.Description = description;
				ti.HrefIndex = -1;
				ti.Scheme = attriValue(m, "Scheme", "");
				ti.Value = m.InnerText.ToString();
				tempTopics.Add(ti);
			}
			return true;
		}
		 
		/// <summary>
		/// Returns /NewsML/.../name for an element below NewsML, using the node's LocalName and the
		/// qualified names of its ancestors. The node needs a NewsML ancestor, because the walk
		/// stops only there.
		/// </summary>
		public static string Fullpath( XmlNode node )
		{
			string str;
			str = node.LocalName;
			if( str == "NewsML" )
				return "/NewsML";
			bool flag = true;
			while(flag)
			{
				str = node.ParentNode.Name.ToString() +"/" + str;
				if( node.ParentNode.Name == "NewsML" )
				{
					flag =false;
					break;
				}
				else
					node = node.ParentNode;
			}
			str = "/" + str;
			return str;
		}

		

		public static string pathFinder( string currentpath, string newpath )
		{
			char[] token = {'/'};

			currentpath = currentpath.Replace("file:///", Path.DirectorySeparatorChar == '/' ? "/" : "");
			if( newpath.IndexOf("urn:newsml:") == 0 )
				return "";

			// Each leading .. removes a folder, each leading . is skipped, and the file name of
			// the base path is always dropped. For base C:/a/b/doc.xml, ../x/t.xml gives
			// C:/a/x/t.xml, ./t.xml gives C:/a/b/t.xml and 010/b.xml gives C:/a/b/010/b.xml.
			string[] f = currentpath.Split(token);
			string[] s = newpath.Split(token);

			int st = f.Length;
			int end = 0;
			for( int i = 0; i<s.Length; i++ )
			{
				if( s[i] == ".." )
				{
					st--;
					end++;
				}
				else
					if( s[i] == "." )
					end++;
				else
					break;
			}
			string finalpath = f[0];
			for( int i = 1; i<st-1; i++ )
				finalpath += "/" + f[i];
			for( int i = end; i<s.Length; i++)
				finalpath += "/" + s[i];

			finalpath = finalpath.Replace("file:","");
			
			return finalpath;
		}

		public static string obtainFilename( ArrayList catalogs, string href, int defaultTopicsetNumber )
		{
			// The lookup key joins the provider, date and news item parts without separators.
			// Entries from defaultTopicsetNumber to the end are searched first, and the entries
			// before it only when none of those match. selectUrl then picks among the candidates
			// by revision.
			if( href.IndexOf("urn:newsml") == 0 )
			{
				string[] uri = href.Split(':');			
				if( uri.Length < 5 )
					return "";

				string Href = uri[2] + uri[3]+ uri[4]; // urn
				
				ArrayList cd = new ArrayList();
				for( int i = defaultTopicsetNumber; i<catalogs.Count; i++ )
					bestUrls( catalogs, i, Href, cd );
				
				if( cd.Count >0 )
				{
					string finalFile = selectUrl( cd, href );
					return finalFile;
				}
				else
				{
					ArrayList cs = new ArrayList();
					for( int i = 0; i<defaultTopicsetNumber; i++ )
						bestUrls( catalogs, i, Href, cs );
					
					if( cs.Count >0 )
					{
						string finalFile = selectUrl( cs, href );
						return finalFile;
					}
					else
						return "";
				}
			}
			else
			{
				// Non-urn hrefs are returned unchanged if remote; a local file is returned
				// lower-cased if it exists so, else as written.
				string h = href.ToLower();
				if( h.IndexOf("http") == 0 )
					return href;
				if( h.IndexOf("ftp") == 0 )
					return href;

				if( File.Exists( h ) )
					return h;
				if( File.Exists( href ) )
					return href;

				return "";
			}
		}
		
		/// <summary>
		/// Without a revision in href, the candidate whose docPublicIdentifier has the highest
		/// revision wins, and ties go to the earlier one. With a revision, the first candidate with
		/// exactly that revision wins, or the first candidate when none has it. Candidates with
		/// revisions 2, 5 and 3 and no requested revision give the second Url. An href with more
		/// than six parts gives the empty string.
		/// </summary>
		private static string selectUrl( ArrayList candidates, string href )
		{
			string finalUrl = "";
			int rev = 0;

			string[] uri = href.Split(':');
			string Href = uri[2] + uri[3]+ uri[4]; // urn

			if( uri.Length == 5 )
			{
				for( int i = 0; i<candidates.Count; i++ )
				{
					catalogInfo c = (catalogInfo )candidates[i];
					if( i==0 )
					{
						string[] cur = c.docPublicIdentifier.Split(':');
						finalUrl = c.Url;
						if( cur.Length > 5 )
							rev = Convert.ToInt16( cur[5],10 );
					}
					else
					{
						string[] cur = c.docPublicIdentifier.Split(':');
						if( cur.Length > 5 && Convert.ToInt16( cur[5],10 ) > rev )
						{
							rev = Convert.ToInt16( cur[5],10 );
							finalUrl = c.Url;
						}
					}
				}
				return finalUrl;
			}
			else if( uri.Length == 6 )
			{
				int desRev = Convert.ToInt16(uri[5],10);
				for( int i = 0; i<candidates.Count; i++ )
				{
					catalogInfo c = (catalogInfo )candidates[i];
					string[] cur = c.docPublicIdentifier.Split(':');
					if( cur.Length > 5 )
					{
						rev = Convert.ToInt16( cur[5],10 );
						if( desRev == rev )
							return c.Url;
					}
				}
				catalogInfo d = (catalogInfo )candidates[0];
				return d.Url;
			}
			else
				return "";
		}
		
		/// <summary>
		/// Adds catalog entry i when its provider, date and news item parts equal Href and its Url
		/// is an http or ftp address or an existing local file. Entries with no Urn, or with fewer
		/// than five parts, are skipped.
		/// </summary>
		private static void bestUrls( ArrayList catalogs, int i, string Href, ArrayList cd )
		{
			catalogInfo c2 = (catalogInfo )catalogs[i];
			if( c2.Urn.Length == 0 )
				return;
			
			string[] c3s = c2.Urn.Split(':');
			if( c3s.Length > 4 )
			{
				string compH = c3s[2] + c3s[3]+ c3s[4]; // urn
			
				if( compH == Href && c2.Url.Length > 0 )
				{
					string c3url = c2.Url.ToLower();
					if( c3url.IndexOf("http") == 0 || c3url.IndexOf("ftp") == 0  )
						cd.Add(c2);
					if( File.Exists( c2.Url ) ) // local file check ...
						cd.Add(c2);
				}
			}

			return;
		}

		/// <summary>
		/// Unlike Fullpath, the result leaves out the node itself, has no leading slash and ends
		/// with a slash: a child of NewsML/NewsItem gives NewsML/NewsItem/.
		/// </summary>
		public static string obtainScope( XmlNode n )
		{
			string outStr = "";
			XmlNode m = n;
			while(true)
			{
				outStr = m.ParentNode.Name.ToString() +"/" + outStr;
				if( m.ParentNode.Name == "NewsML" )
				{
					break;
				}
				else
					m = m.ParentNode;
			}
			return outStr;
		}

		public static void InitialFlags( XmlDocument doc, profileSettings ps )
		{
			// With name resolution on, each element with FormalName and each Encoding with
			// Notation gets aindex -1, which aindexValue treats as holding no entries yet. Any
			// earlier aindex value is replaced, because insertAttri appends only for eindex.
			XmlNodeList l = doc.SelectNodes("//@FormalName/..");
			if( ps.ResolutionForFormalNameAndNotation )
			{
				foreach( XmlNode n in l )
					insertAttri( doc, n, "aindex", "-1" );

				l = doc.SelectNodes("//Encoding/@Notation/..");
				foreach( XmlNode n in l )
					insertAttri( doc, n, "aindex", "-1" );
			}

			if( ps.EmptyForRepeatAndValueAndFormalNameAndEuid )
			{
				IsEmptyAttri( doc, "Repeat", "104" );
				IsEmptyAttri( doc, "Value", "105" );
				IsEmptyAttri( doc, "FormalName", "106" );
				IsEmptyAttri( doc, "Euid", "107" );
			}

			// Each parent of a Catalog element is numbered in cFlag, counting from 1 in document
			// order.
			l = doc.SelectNodes("//Catalog/..");
			int count = 1;
			foreach( XmlNode n in l )
			{
				insertAttri( doc, n, "cFlag", count.ToString() );
				count++;
			}
		}

		public static void IsEmptyAttri( XmlDocument doc, string attriName, string errCode )
		{
			// Selects only elements where the attribute is present and empty; a missing attribute
			// is not reported.
			string xpath = "//*[@" + attriName + "='']";
			XmlNodeList l = doc.SelectNodes(xpath);
			foreach( XmlNode n in l )
				insertAttri( doc, n, "eindex", errCode + ":" + attriName + ":" );
		}

		/// <summary>
		/// Returns the rebuilt aindex list, with n last, in attribute. When aindex is absent, empty
		/// or a lone -1, attribute becomes just n. Otherwise the kept indices and n are appended to
		/// attribute's current value and the leading comma is trimmed. Entries for other attributes
		/// are kept, while entries for the same attribute are kept only when their CatalogXPath
		/// equals aI's. With aindex 2,5, entry 2 for the same attribute under another CatalogXPath,
		/// and n 7, the result is 5,7.
		/// </summary>
		public static bool aindexValue( XmlNode m, actionInfo aI, ref string attribute, int n, ArrayList actionInf )
		{
			bool ret = false;
			string aindex = attriValue( m, "aindex", "" );
			string[] st = new string[0];

			if( aindex.Length > 0 )
				st = aindex.Split(',');

			if( st.Length == 1 && Convert.ToInt16(st[0].ToString(),10) == -1 || st.Length == 0 )
			{
				attribute = n.ToString();
				return true;
			}

			for( int i = 0; i<st.Length; i++ )
			{
				int index = Convert.ToInt16(st[i].ToString(),10);
				actionInfo a = (actionInfo)actionInf[index];
				if( aI.Attribute == a.Attribute )
				{
					if( aI.CatalogXPath == a.CatalogXPath )
						attribute += "," + st[i];
				}
				else
					attribute += "," + st[i];
			}
			attribute += "," + n.ToString();
			attribute = attribute.TrimStart(',');
			ret = true;

			return ret;
		}

		public static string attriValue( XmlNode n, string attriName, string defaultValue )
		{
			string val = defaultValue;
			if( n.Attributes[attriName] != null )
				val = n.Attributes[attriName].Value.ToString();
			return val;
		}

		/// <summary>
		/// a is a copy, so the filled-in entry reaches the caller only through the list. The node's
		/// aindex gains the entry's own Index field, not its position in the list.
		/// </summary>
		public static void eindexValue( XmlDocument doc, XmlNode n, actionInfo a, string attriName, string Value, int errorId, ArrayList aI )
		{
			a.Attribute = attriName;
			a.Scope = Fullpath( n );
			a.Context = "";
			a.Value = Value;
			a.Error = errorId;
			aI.Add(a);
			insertIndex( doc, n, "aindex", a.Index.ToString() );
		}

		/// <summary>
		/// Only eindex accumulates: a second finding is joined with a comma, so 13:Topic:#a
		/// followed by 17:Topic:b gives 13:Topic:#a,17:Topic:b. Any other attribute is overwritten.
		/// </summary>
		public static void insertAttri( XmlDocument doc, XmlNode n, string attriName, string attriValue )
		{
			XmlAttribute attr = doc.CreateAttribute( attriName );
			if( attriName == "eindex" && n.Attributes[attriName] != null )
			{
				string old = n.Attributes[attriName].Value.ToString();
				attriValue = old + "," + attriValue;
			}
			attr.Value = attriValue;
			n.Attributes.SetNamedItem( attr );
		}

		public static void deleteAttri( XmlDocument doc, XmlNode n, string attriName )
		{
			n.Attributes.Remove( n.Attributes[attriName] );
		}

		/// <summary>
		/// Appends with a comma to an existing non-empty value; an absent or empty attribute takes
		/// the new value as it is.
		/// </summary>
		public static void insertIndex( XmlDocument doc, XmlNode n, string attriName, string attriValue )
		{
			string val = "";
			if( n.Attributes[attriName] == null )
				val = attriValue;
			else
			{
				val = n.Attributes[attriName].Value.ToString();
				if( val.Length > 0 )
					val += "," + attriValue;
				else
					val = attriValue;
			}
			XmlAttribute attr = doc.CreateAttribute( attriName );
			attr.Value = val;
			n.Attributes.SetNamedItem( attr );
		}
	}
}

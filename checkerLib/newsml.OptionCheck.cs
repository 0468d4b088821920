/*
 * Runs the switchable and fixed NewsML rule checks over a loaded document and records each finding
 * on the offending element through insertAttri. A finding is an eindex entry of the form
 * code:name:value, and entries are joined by commas. OptionCheckings is the entry point: it calls
 * the checks in a fixed order, and the profileSettings flags switch individual checks on, so
 * entries within one eindex follow that call order. Pointer checks share IsPtrValid for prefix
 * rules and IsValidDuid for resolving #Duid fragments. IsPointerDuidValid and the revision check
 * also consult the catalog list to find referenced files. Colons in reported values become <> so
 * they are not confused with the field separator.
 */
namespace checkerLib
{
	using System;
	using System.Xml;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;
	using System.Text.RegularExpressions;

	public partial class newsml : Component
	{
		/// <summary>
		/// Only a root element named NewsML is examined. The first three characters of Version are
		/// parsed as a number, so "1.0" yields 1 and is flagged with code 101, while "1.1" passes.
		/// </summary>
		public static void IsVersionOk( XmlDocument doc )
		{
			XmlNodeList l = doc.SelectNodes("NewsML");
			foreach( XmlNode n in l )
				if( n.Attributes["Version"] != null )
				{
					string ver = n.Attributes["Version"].Value.ToString();
					ver = ver.Substring(0,3);
					double v = Convert.ToDouble(ver);
					if( v == 1 )
						insertAttri( doc, n, "eindex", "101:Version:" + ver );
				}
		}

		public class OptionCheck : System.ComponentModel.Component
		{
			/// <summary>
			/// Required by the Windows.Forms Class Composition Designer
			/// </summary>
			internal OptionCheck(System.ComponentModel.IContainer container)
			{
				//
				// Required for Windows.Forms Class Composition Designer support
				//
				container.Add(this);
			}

			public OptionCheck()
			{
			}

			/// <summary>
			/// catalogs and defaultTopicsetNumber are passed on to the catalog-aware checks, and
			/// docName is passed on to IsPointerDuidValid. Checks without a profile guard run for
			/// every document.
			/// </summary>
			public void OptionCheckings( XmlDocument doc, ArrayList catalogs,
				ArrayList actionInfo, profileSettings ps, int defaultTopicsetNumber, string docName )
			{
				IsVersionOk( doc );
				
				if( ps.NewsComponentWithRole )
					IsNewscomponentRoleValid( doc );
				if( ps.BasisForChoiceYes )
					IsNewscomponentBasisForChoiceValid( doc );
				if( ps.ContentItemAndNewsCompMultiplicityYes )
					IsNewscomponentEquivalentValid( doc );
				if( ps.MatchingBasisForChoice )
					IsBasisForChoiceXPathValid( doc );
				
				// These two checks, like the TopicSetRef, Catalog, PublicIdentifier, management
				// status and revision checks further down, run whatever the profile says.
				IsContentitemHrefValid( doc );
				IsAssignedByValid( doc );
				
				if( ps.DetailsAndHrefPointer )
					IsDetailsAndHrefValid(doc);

				if( ps.AssociatedWithAndDerivedFromNewsItemPointer )
					IsNewsItemValid( doc );
				
				if( ps.NewsItemRefNewsItemPointer )
					IsPointerValid( doc, "NewsItemRef", "NewsItem", 12, 15, 13, 2,"NewsItem" );
				
				if( ps.SourceNewsItemUrn )
					IsSourceNewsItemValid( doc );
				
				if( ps.PartyAndLocationTopicPointer )
				{
					IsPointerValid( doc, "Party", "Topic", 12, 16, 13, 2,"Topic" );
					IsPointerValid( doc, "Location", "Topic", 12, 16, 13, 2,"Topic" );
				}
				if( ps.TopicUseAndTopicOccurrenceTopicPointer )
					IsTopicUseOrOccurrenceValid( doc );
				
				if( ps.VocabularyPointer )
					IsPointerValid( doc, "*", "Vocabulary", 113, -1, 114, 3,"" );

				if( ps.PropertyValueRefPointer )
					IsPointerDuidValid( doc, "Property", "ValueRef", 112, 118, 114, 2, catalogs, defaultTopicsetNumber, docName  );

				// Confidence, Importance and HowPresent are checked on every run. Each is flagged
				// with code 22 when no action entry listed in the element's aindex covers it.
				IsThisControlled( doc, "Confidence", actionInfo, 22 );
				IsThisControlled( doc, "Importance", actionInfo, 22 );
				IsThisControlled( doc, "HowPresent", actionInfo, 22 );
				
				if( ps.ControlledAssignedByAndValue )
				{
					IsThisControlled( doc, "AssignedBy", actionInfo, 117 );
					IsThisControlled( doc, "Value", actionInfo, 117 );
				}
								
				IsPointerValid( doc, "TopicSetRef", "TopicSet", 12, 16, 13, 2,"TopicSet" );
				
				if( ps.OriginHrefPointer )
					IsPointerDuidValid( doc, "Origin", "Href", 113, 118, 114, 2, catalogs, defaultTopicsetNumber, docName  );
					
				IsCatalogHrefValid( doc );
				// Catalog Href uses mode 2, so a #Duid is resolved locally and must sit on a
				// Catalog element (115), or else is missing (114).
				IsPointerValid( doc, "Catalog", "Href", 113, 115, 114, 2,"Catalog" );
				IsPublicIdentifierValid( doc );
				IsManagementStatusValid( doc );

				if( ps.NewsItemNewsComponentDuid )
					NewsItemNewsComponentDuid( doc );

				IsTopicsetSelfreferenceValid( doc );
				IsUrnNewsmlRevisionValid( doc, catalogs );
			}

			public  static void IsNewscomponentRoleValid( XmlDocument doc )
			{
				// Only NewsComponents nested directly inside another NewsComponent need a Role
				// child; the outermost one is not selected.
				XmlNodeList l = doc.SelectNodes("//NewsComponent/NewsComponent");

				foreach( XmlNode n in l )
				{
					XmlNodeList lst = n.SelectNodes("Role");
					if( lst.Count == 0 )
						insertAttri( doc, n, "eindex", "108:NewsComponent Element:"  );
				}
			}
			
			public static void IsNewscomponentBasisForChoiceValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("//NewsComponent[@EquivalentsList='yes']");
				
				foreach( XmlNode n in l )
				{
					// Each equivalents list needs at least one direct BasisForChoice child;
					// otherwise the list itself is flagged with code 7.
					XmlNodeList lst = n.SelectNodes("BasisForChoice");
					if( lst.Count == 0 )
						insertAttri( doc, n, "eindex", "7:NewsComponent Element:" );
				}

			}

			/// <summary>
			/// Counts the direct NewsItem, NewsItemRef, NewsComponent and ContentItem children of
			/// each equivalents list. Exactly one child is flagged with 110; zero children, or two
			/// and more, pass.
			/// </summary>
			public static void IsNewscomponentEquivalentValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("//NewsComponent[@EquivalentsList='yes']");
				foreach( XmlNode n in l )
				{
					int count = 0;
					XmlNodeList lst;
					lst = n.SelectNodes("NewsItem");
					count = lst.Count;

					lst = n.SelectNodes("NewsItemRef");
					count += lst.Count;

					lst = n.SelectNodes("NewsComponent");
					count += lst.Count;

					lst = n.SelectNodes("ContentItem");
					count += lst.Count;

					if( count == 1 )
						insertAttri( doc, n, "eindex", "110:NewsComponent Element:" );
				}
			}

			public static void IsBasisForChoiceXPathValid( XmlDocument doc )
			{
				// The BasisForChoice text is used as an XPath expression relative to each sibling
				// ContentItem and NewsComponent. Any sibling from which it selects nothing is
				// flagged with 6. A malformed expression makes SelectNodes throw.
				XmlNodeList l = doc.SelectNodes("//BasisForChoice");
				foreach( XmlNode n in l )
				{
					string xpath = n.InnerText;
					XmlNodeList lst,lst1;
					lst = n.ParentNode.SelectNodes("./ContentItem");

					foreach( XmlNode nn1 in lst )
					{
						lst1 = nn1.SelectNodes( xpath );
						if( lst1.Count == 0 )
							insertAttri( doc, nn1, "eindex", "6:NewsComponent Element:" );
					}
					
					lst = n.ParentNode.SelectNodes("./NewsComponent");
					foreach( XmlNode nn1 in lst )
					{
						lst1 = nn1.SelectNodes( xpath );
						if( lst1.Count == 0 )
							insertAttri( doc, nn1, "eindex", "6:NewsComponent Element:" );
					}
				}
			}

			public static void IsContentitemHrefValid( XmlDocument doc )
			{

				// Any DataContent anywhere below a ContentItem that has an Href is flagged with
				// 10, because the item would then carry both a reference and data.
				XmlNodeList l = doc.SelectNodes("//ContentItem/@Href/..");
				foreach( XmlNode n in l )
				{
					XmlNodeList lst = n.SelectNodes(".//DataContent");
					foreach( XmlNode nn1 in lst )
						insertAttri( doc, nn1, "eindex", "10:DataContent Element:" );
				}
				
				return;
			}

			public static bool IsNumeric( string numeric )
			{
				Match mat;
			
				// Regex.Match finds the first run of ASCII digits. Requiring that run to be as
				// long as the whole string means only all-digit strings pass. For example "42"
				// passes, while "4a2", "-3" and the empty string fail.
				mat = Regex.Match(numeric, "[0-9]+");

				if( mat.Success && numeric.Length == mat.Length )
					return true;
				return false;
			}

			public static void IsAssignedByValid( XmlDocument doc )
			{
				// Only values starting with # are resolved, by searching the whole document for an
				// element whose Duid equals the rest of the value. Values of other forms are not
				// checked here.
				XmlNodeList l = doc.SelectNodes("//@AssignedBy/..");
				
				foreach( XmlNode n in l )
				{
					string att = n.Attributes["AssignedBy"].Value.ToString();
					if( att.IndexOf("#") == 0 )
					{
						string duid = att.Remove(0,1);
						XmlNodeList l1 = doc.SelectNodes("//*[@Duid='" + duid + "']"); // Hrefs...
						if( l1.Count == 0 )
							insertAttri( doc, n, "eindex", "11:AssignedBy:Duid" );
					}
				}
				return;
			}

			/// <summary>
			/// The prefix rules widen with sw. The prefixes ., http:, https:, ftp: and ftps: always
			/// pass; sw 1 stops there, sw 2 also accepts urn:, and sw 3 or any other value also
			/// accepts #. For example "urn:x" fails with sw 1 but passes with sw 2, and "#a" fails
			/// with sw 2.
			/// </summary>
			private static bool IsPtrValid( string attriValue, int sw )
			{
				if( attriValue.IndexOf(".")== 0 )
					return true;
				else if( attriValue.IndexOf("http:")== 0 )
					return true;
				else if( attriValue.IndexOf("https:")== 0 )
					return true;
				else if( attriValue.IndexOf("ftp:")== 0 )
					return true;
				else if( attriValue.IndexOf("ftps:")== 0 )
					return true;
				else if( sw == 1 )
					return false;
				else if( attriValue.IndexOf("urn:")== 0 )
					return true;
				else if( sw == 2 )
					return false;
				else if( attriValue.IndexOf("#")== 0 )
					return true;
				else if( sw == 3 )
					return false;
				return false;
			}

			/// <summary>
			/// Returns 0 when the first element carrying the Duid is of type attriName, or of any
			/// type when attriName is empty. Returns 1 when that element is of another type, and 2
			/// when no element carries the Duid or the value does not start with #. Only the first
			/// match counts, because the loop returns on its first pass.
			/// </summary>
			private static int IsValidDuid( string attriValue, string attriName, XmlDocument doc )
			{
				if( attriValue.IndexOf("#") == 0 )
				{
					string duid = attriValue.Remove(0,1);
					XmlNodeList l = doc.SelectNodes("//*[@Duid='" + duid + "']"); // Hrefs...
					foreach( XmlNode n in l )
					{
						if( attriName == "" )
							return 0;
						if( n.LocalName == attriName )
							return 0;
						return 1;
					}
				}
				return 2;
			}
			
			public static void IsDetailsAndHrefValid(XmlDocument doc )
			{
				string attriValue = null;
				// The union visits each element once even when it has both attributes, and each
				// attribute is then checked on its own.
				XmlNodeList l = doc.SelectNodes("(//@Details/..) | (//@Href/..)");
				foreach( XmlNode n in l )
				{
					if( n.Attributes["Details"] != null )
					{
						attriValue = n.Attributes["Details"].Value.ToString();
						if( !IsPtrValid( attriValue, 2 ) )
						{
							attriValue = attriValue.Replace( ":","<>" );
							insertAttri( doc, n, "eindex", "112:Details:" + attriValue );
						}
					}
					// Catalog and Origin Hrefs are skipped here because OptionCheckings checks
					// them with their own pointer rules.
					if( n.Attributes["Href"] != null  && n.LocalName != "Catalog" && n.LocalName != "Origin" )
					{
						attriValue = n.Attributes["Href"].Value.ToString();
						if( !IsPtrValid( attriValue, 2 ) )
						{
							attriValue = attriValue.Replace( ":","<>" );
							insertAttri( doc, n, "eindex", "112:Href:" + attriValue );
						}
					}
				}
				
				return;
			}

			public static void IsNewsItemValid( XmlDocument doc )
			{
				// NewsItem pointers on AssociatedWith and DerivedFrom use mode 2, so a #Duid
				// reference is flagged with 112 like any other prefix that is not accepted.
				XmlNodeList l = doc.SelectNodes("(//AssociatedWith/@NewsItem/..) | (//DerivedFrom/@NewsItem/..)");
				string attriValue;
				foreach( XmlNode n in l )
				{
					attriValue = n.Attributes["NewsItem"].Value.ToString();
					if( !IsPtrValid( attriValue, 2 ) )
					{
						attriValue = attriValue.Replace( ":","<>" );
						insertAttri( doc, n, "eindex", "112:NewsItem: " + attriValue  );
					}
				}

				return;
			}
			
			public static void IsSourceNewsItemValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("//Source/@NewsItem/..");
				string attriValue;
				foreach( XmlNode n in l )
				{
					attriValue = n.Attributes["NewsItem"].Value.ToString();
					// Source/@NewsItem must be a urn: value. Any other form, including an http:
					// address, is flagged with 14.
					if( attriValue.IndexOf("urn:") != 0  )
					{
						attriValue = attriValue.Replace( ":","<>" );
						insertAttri( doc, n, "eindex", "14:NewsItem: " + attriValue );
					}
				}

				return;
			}

			public static void IsTopicUseOrOccurrenceValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("(//TopicUse/@Topic/..) | (//TopicOccurrence/@Topic/..)");
				string attriValue;
				int retValue;

				foreach( XmlNode n in l )
				{
					attriValue = n.Attributes["Topic"].Value.ToString();
					// A value starting with # is resolved as a Duid that must sit on a Topic
					// element: 16 if it points to another element type, 13 if no element carries
					// it. Any value without a leading # gets 17.
					if( attriValue.IndexOf("#") == 0 )
					{
						retValue = IsValidDuid(attriValue, "Topic", doc );
						if( retValue == 1 )
							insertAttri( doc, n, "eindex", "16:Topic: " + attriValue  );
						else if( retValue == 2 )
							insertAttri( doc, n, "eindex", "13:Topic: " + attriValue  );
					}
					else
						insertAttri( doc, n, "eindex", "17:Topic: " + attriValue  );
				}

				return;
			}
			public static void IsPointerValid( XmlDocument doc, string ele, string attri, int msg01, int msg02, int msg03, int sw, string element )
			{
				// Elements are selected through their attribute, so only elements that carry attri
				// are visited, and an ele of "*" matches any element name.
				string xPath = "//" + ele + "/@" + attri + "/..";
				
				XmlNodeList l = doc.SelectNodes(xPath);
				foreach( XmlNode n in l )
				{
					string attriValue = n.Attributes[attri].Value.ToString();

					string msgStr01 = msg01.ToString() +":" + attri;
					string msgStr02 = msg02.ToString() +":" + attri;
					string msgStr03 = msg03.ToString() +":" + attri;
					msgStr01 += ":" + attriValue.Replace(":","<>");
					msgStr02 += ":" + attriValue.Replace(":","<>");
					msgStr03 += ":" + attriValue.Replace(":","<>");
					// Only values the prefix rules reject go further. A non-empty #Duid is
					// resolved when msg02 is positive, reporting msg02 for the wrong element type
					// and msg03 for a missing Duid; anything else gets msg01. For example a Party
					// with Topic "#t9" and no element with Duid t9 gets "13:Topic:#t9".
					if( !IsPtrValid( attriValue, sw ) )
					{
						if( attriValue.IndexOf("#") == 0 && attriValue.Length > 1 && msg02 > 0 )
						{
							int retValue = IsValidDuid( attriValue, element, doc );
							if( retValue == 1 )
								insertAttri( doc, n, "eindex",  msgStr02);
							else if( retValue == 2 )
								insertAttri( doc, n, "eindex", msgStr03 );
						}
						else
							insertAttri( doc, n, "eindex",  msgStr01);
					}
				}
				
				return;
			}
			
			/// <summary>
			/// Flags the attribute on each element that has no action entry for it.
			/// </summary>
			public static void IsThisControlled( XmlDocument doc, string attriName, ArrayList AI, int msg )
			{
				// The message has no value part, so it reads code:attribute: with an empty tail.
				string msgStr = msg.ToString() +":" + attriName + ":";
				string xpath = "//@" + attriName + "/..";
				XmlNodeList l = doc.SelectNodes(xpath);
				foreach( XmlNode n in l )
				{
					bool f = false;
					// The aindex list holds positions in AI, and the attribute counts as
					// controlled when any listed entry names the same attribute. An element
					// without aindex, or one whose list has only empty items, is flagged.
					if( n.Attributes["aindex"] != null )
					{
						string aindex = n.Attributes["aindex"].Value.ToString();
						string[] st = aindex.Split(',');
						for( int i = 0 ; i<st.Length; i++ )
						{
							if( st[i] == "" )
								continue;
							int index = Convert.ToInt16(st[i],10);
							actionInfo aI = (actionInfo)AI[index];

							if( aI.Attribute == attriName )
							{
								f = true;
								break;
							}
						}
						if(f)
							continue;
						insertAttri( doc, n, "eindex", msgStr );
					}
					else
						insertAttri( doc, n, "eindex",  msgStr);
				}
			}

			/// <summary>
			/// Works like IsPointerValid, but a pointer that passes the prefix rules is also
			/// followed into the file it names, and the Duid after # must exist there. Any element
			/// type may carry that Duid, because IsValidDuid gets an empty type name. For
			/// urn:newsml values the file comes from the catalogs through obtainFilename. For other
			/// values it is the part before #, made absolute against the document's base URI when
			/// it starts with a dot. The docName argument is replaced before any file is loaded.
			/// </summary>
			public static void IsPointerDuidValid( XmlDocument doc, string ele, string attri,int msg01, int msg02, int msg03, int sw, ArrayList catalogs, int defaultTopicsetNumber, string docName )
			{
				int hPos = 0;
				int retValue = 0;
				
				string xPath = "//" + ele + "/@" + attri + "/..";
				
				XmlNodeList l = doc.SelectNodes(xPath);

				foreach( XmlNode n in l )
				{
					string attriValue = n.Attributes[attri].Value.ToString();
					string attriValue1 = attriValue.Replace(":","<>");
					
					string msgStr01 = msg01.ToString() +":" + attri;
					string msgStr02 = msg02.ToString() +":" + attri;
					string msgStr03 = msg03.ToString() +":" + attri;
					msgStr01 += ":" + attriValue1;
					msgStr02 += ":" + attriValue1;
					msgStr03 += ":" + attriValue1;

					if( !IsPtrValid( attriValue, sw ) ) // attriValue Validity invalid
					{
						// A local #Duid rejected by the prefix rules is looked up in this
						// document. A result of 2 means no element carries it; 1 cannot occur with
						// an empty type name.
						if( attriValue.IndexOf("#") == 0 && attriValue.Length > 1 && msg02 > 0)
						{
							retValue = IsValidDuid( attriValue, "", doc );
							if( retValue == 1 )
								insertAttri( doc, n, "eindex", msgStr02 );
							else if( retValue == 2 )
								insertAttri( doc, n, "eindex", msgStr03 );
						}
						else
							insertAttri( doc, n, "eindex", msgStr01 );
					}
					else if( attriValue.IndexOf("urn:newsml") == 0 || attriValue.IndexOf("#") == 0 )
					{
						if( attriValue.IndexOf("urn:newsml") == 0 )
						{
							// The fragment is dropped before the catalog lookup. A URN that no
							// catalog entry can supply is flagged with 120 and skipped.
							hPos = attriValue.IndexOf("#");
							string Href = hPos >= 0 ? attriValue.Substring(0,hPos) : attriValue;
							string finalFile = obtainFilename( catalogs, Href, defaultTopicsetNumber );
							if( finalFile == "" )
							{
								insertAttri( doc, n, "eindex", "120:" + attri + ":" + attriValue1 );
								continue;
							}
							docName = finalFile;
						}
					}

					// For values that are not NewsML URNs, the file is the part before #. A value
					// such as "#x" gives an empty name, but it goes no further, because its # is
					// at position 0 and so fits neither branch below.
					if( attriValue.IndexOf("urn:newsml:")<0 )
					{
						hPos = attriValue.IndexOf("#");
						docName = hPos >= 0 ? attriValue.Substring(0,hPos) : attriValue;
						if( attriValue.IndexOf(".")== 0 ) // relative path
							docName = pathFinder( doc.BaseURI, docName );
					}

					// A pointer without "#" is flagged, unless flagged as invalid above.
					if( attriValue.IndexOf("#") < 0 )
					{
						if( IsPtrValid( attriValue, sw ) )
							insertAttri( doc, n, "eindex",  msgStr01);
						continue;
					}
					// A local "#Duid" pointer was checked in this document above; the others name
					// the file to look in.
					else if( attriValue.IndexOf("#") > 0 )
					{
						
						if( attriValue.IndexOf(".")== 0 ) // relative path
							attriValue = pathFinder( doc.BaseURI, attriValue );
						
						hPos = attriValue.IndexOf("#");
						
						XmlDocument docRef = new XmlDocument();
						docRef.XmlResolver = null;
						// A file that can't be read holds no such Duid.
						try
						{
							docRef.Load(docName);
						}
						catch
						{
							insertAttri( doc, n, "eindex", msgStr03 );
							continue;
						}

						// hStr keeps the # with the Duid, which is the form IsValidDuid expects:
						// "./t.xml#d1" gives "#d1".
						string hStr = attriValue.Remove(0,hPos);
			
						retValue = IsValidDuid( hStr, "", docRef );
						if( retValue == 1 )
							insertAttri( doc, n, "eindex",  msgStr02);
						else if( retValue == 2 )
							insertAttri( doc, n, "eindex", msgStr03 );
					}
				}
				
				return;
			}


			public static void IsCatalogHrefValid( XmlDocument doc )
			{
				// A Catalog with an Href must have no content, so any child node triggers code 23.
				XmlNodeList l = doc.SelectNodes("//Catalog/@Href/..");
				foreach( XmlNode n in l )
					if( n.HasChildNodes )
						insertAttri( doc, n, "eindex", "23:Catalog Element:" );

				return;
			}
			
			public static void IsPublicIdentifierValid( XmlDocument doc )
			{
				string original = "";	
				XmlNodeList l = doc.SelectNodes("//PublicIdentifier/..");

				foreach( XmlNode n in l )
				{
					string pub = "", provider = "", date = "", news = "", prev = "", update="";
				
					XmlNode prevNode = n;
					XmlNode pubPrev = n;
					// call is the grandparent of the element holding PublicIdentifier. That is the
					// NewsItem under the NewsItem/Identification/NewsIdentifier nesting also
					// assumed below, and the Update rules inspect its children.
					XmlNode call = n.ParentNode.ParentNode;

					foreach (XmlNode m in n.ChildNodes)
					{
						if (m.Name == "ProviderId")
							provider = m.InnerText.ToString();
						if (m.Name == "DateId")
							date = m.InnerText.ToString();
						if (m.Name == "NewsItemId")
							news = m.InnerText.ToString();
						if (m.Name == "RevisionId")
						{
							original = m.InnerText.ToString();
							prevNode = m;
							if( m.Attributes["PreviousRevision"] != null )
								prev = m.Attributes["PreviousRevision"].Value.ToString();
							if( m.Attributes["Update"] != null )
								update = m.Attributes["Update"].Value.ToString();
						}
						if( m.Name == "PublicIdentifier" )
						{
							pub = m.InnerText.ToString();
							pubPrev = m;
						}
					}

					string[] uri = pub.Split(':');

					// The expected identifier is rebuilt from the parts. For example ProviderId p,
					// DateId d, NewsItemId n, RevisionId 3 and Update U give urn:newsml:p:d:n:3U.
					// With Update N the letter is trimmed from the actual value instead, so ...:3N
					// and ...:3 compare equal.
					string full = "urn:newsml:" + provider + ":" + date + ":" + news + ":" + original;
					if( update == "N" )
						pub = pub.TrimEnd('N');
					else
						full += update;
				
					if( pub != full )
					{
						// A mismatch is reported only for the three known Update values; any other
						// value is reported with code 32 further down.
						if( update == "A" || update == "N" || update == "U" )
						{
						full = full.Replace( ":","<>" );
						insertAttri( doc, pubPrev, "eindex", "24:PublicIdentifier Element:" + full );
					}
					}

					// IsLongInt64 returns -1 for anything that is not all digits, so an empty or
					// absent PreviousRevision is also reported with 25.
					if( IsLongInt64(original) < 0 )
						insertAttri( doc, prevNode, "eindex", "25:RevisionId Element:" + original ); 

					if( IsLongInt64(prev) < 0 )
						insertAttri( doc, prevNode, "eindex", "25:PreviousRevision:" + prev ); 

					if( uri.Length > 5 )
					{
						// The sixth URN part is the revision with an optional trailing A, U or N,
						// which is stripped before the numeric test.
						string str = uri[5].TrimEnd('A','U','N');
						if( IsLongInt64(str) < 0 )
							insertAttri( doc, pubPrev, "eindex", "25:PublicIdentifier Element:" + uri[5] ); 
					}
					
					// A first revision (RevisionId 1) must name PreviousRevision 0. Separately,
					// RevisionId must exceed PreviousRevision: RevisionId 3 with PreviousRevision
					// 3 gives code 27.
					if( IsLongInt64(original)== 1 && IsLongInt64(prev) !=0 )
						insertAttri( doc, prevNode, "eindex", "26:PreviousRevision:" + prev );
					
					if( IsLongInt64(original)<= IsLongInt64(prev) )
						insertAttri( doc, prevNode, "eindex", "27:PreviousRevision:" + prev ); 
				
					// Update A must have no NewsComponent, TopicSet or Update children; N needs a
					// NewsComponent or a TopicSet; U needs an Update child. Any other Update value
					// gets code 32.
					if (update == "A")
					{
						XmlNodeList res = call.SelectNodes ("(./NewsComponent) | (./TopicSet) | (./Update)");
						if (res.Count > 0)
							insertAttri( doc, prevNode, "eindex", "31:NewsItem Element:" ); 
					}
					else if (update == "N")
					{
						XmlNodeList res = call.SelectNodes ("(./NewsComponent) | (./TopicSet)");
						if (res.Count == 0)
							insertAttri( doc, prevNode, "eindex", "28:Update:N" ); 
					}
					else if (update == "U")
					{
						bool f = false;
						foreach (XmlNode m in call.ChildNodes)
						if( m.Name == "Update" )
						{
							f = true;
							break;
						}

						if(!f)
							insertAttri( doc, call, "eindex", "30:NewsItem Element:" );
					}
					else
						insertAttri( doc, prevNode, "eindex", "32:Update:" + update ); 
				}

				// Each status revision must be below the RevisionId of its own news item.
				l = doc.SelectNodes("//Instruction/RevisionStatus/@Revision/..");
				string revStr = "";
				foreach( XmlNode n in l )
				if( n.Attributes["Revision"] != null )
				{
					XmlNode revNode = n.SelectSingleNode("ancestor::NewsItem[1]/Identification/NewsIdentifier/RevisionId");
					if( revNode != null )
						original = revNode.InnerText;
					revStr = n.Attributes["Revision"].Value.ToString();
					if( IsLongInt64(original) <= IsLongInt64(revStr) )
						insertAttri( doc, n, "eindex", "33:Revision:" + revStr );
				}


				return;
			}

			private void NewsItemNewsComponentDuid( XmlDocument doc )
			{
				// Only NewsComponents directly under a NewsItem are checked. A missing Duid and an
				// empty Duid both give code 29.
				XmlNodeList l = doc.SelectNodes("//NewsItem/NewsComponent");
				foreach (XmlNode n in l)
				{
					if (n.Attributes["Duid"] == null)
						insertAttri( doc, n, "eindex", "29:NewsComponent Element:" ); 
					else if (n.Attributes["Duid"].Value.ToString().Length == 0)
						insertAttri( doc, n, "eindex", "29:NewsItem Elementt:" ); 
				}

				return;
			}
			
			/// <summary>
			/// Returns -1 for input that is not all digits, so callers compare against 0 to detect
			/// it. All-digit input too large for Int64 makes Convert.ToInt64 throw
			/// OverflowException.
			/// </summary>
			private static long IsLongInt64( string Value )
			{
				if ( !IsNumeric(Value) )
					return -1;
				return Convert.ToInt64(Value);
			}

			public static void IsManagementStatusValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("//Instruction/RevisionStatus/Status/@FormalName/..");
			
				XmlNode node;
				
				foreach( XmlNode n in l )
				{
					string att = n.Attributes["FormalName"].Value.ToString();
					
					// The third ancestor of a Status is the parent of its Instruction, and that
					// parent's first direct Status child with a FormalName is the current status.
					// A revision status with the same FormalName is flagged with 34.
					node = n.ParentNode.ParentNode.ParentNode;
					string val = "";
					foreach( XmlNode n1 in node.ChildNodes )
					if( n1.LocalName == "Status" && n1.Attributes["FormalName"] != null )
					{
						val = n1.Attributes["FormalName"].Value.ToString();
						break;
					}
					if( att == val )
						insertAttri( doc, n, "eindex", "34:FormalName:" + val );
				}
				
				return;
			}

			public static void IsTopicsetSelfreferenceValid( XmlDocument doc )
			{
				XmlNodeList l = doc.SelectNodes("//TopicSetRef/@TopicSet/..");

				foreach( XmlNode n in l )
				{
					string att = n.Attributes["TopicSet"].Value.ToString();
					if( n.ParentNode.Attributes["Duid"] != null )
					{
						string duid = n.ParentNode.Attributes["Duid"].Value.ToString();
						// The first character, normally #, is dropped before comparing with the
						// Duid of the TopicSetRef's parent. So TopicSet "#ts" inside an element
						// with Duid ts is flagged with 35.
						string newStr = att.Remove(0,1);

						if( duid == newStr )
							insertAttri( doc, n, "eindex", "35:TopicSet:" + att );
					}
				}	
				
				return;
			}

			/// <summary>
			/// Compares the first five parts joined by colons and ignores any revision part. With
			/// fewer than five parts on either side the result is false.
			/// </summary>
			private static bool IsEquivalent( string[] a, string[] b )
			{
				bool ret = false;

				if( a.Length >= 5 && b.Length >= 5 )
				{
					string aS = a[0];
					string bS = b[0];
				
					for( int i = 1; i<5; i++ )
					{
						aS += ":" + a[i];
						bS += ":" + b[i];
					}

					if( aS == bS )
						ret = true;
				}
				return ret;
			}

			private void IsUrnNewsmlRevisionValid( XmlDocument doc, ArrayList cat )
			{
				IsUrnNewsmlRevisionOk(doc,"Vocabulary", cat);
				IsUrnNewsmlRevisionOk(doc,"Topic", cat);
				IsUrnNewsmlRevisionOk(doc,"TopicSetRef", cat);
				IsUrnNewsmlRevisionOk(doc,"Href", cat);
				IsUrnNewsmlRevisionOk(doc,"ValueRef", cat);
				IsUrnNewsmlRevisionOk(doc,"Urn", cat);

				return;
			}

			private void IsUrnNewsmlRevisionOk( XmlDocument doc, string attri, ArrayList Cat )
			{
				int idx;
				string Href;
				
				// contains() matches urn:newsml anywhere in the attribute value, not only at its
				// start.
				XmlNodeList l = doc.SelectNodes("//*[contains(@" + attri + ", 'urn:newsml') = true()]");
				foreach( XmlNode n in l )
				{
					Href = n.Attributes[attri].Value.ToString();
					// The fragment is removed so that the sixth colon-separated part is the
					// revision: urn:newsml:p:d:n:2#t gives revision 2.
					idx = Href.IndexOf("#");
					if( idx >= 0 )
						Href = Href.Substring( 0, idx );
					
					string[] urnSlices = Href.Split(':');
					
					string revv = "";
					if( urnSlices.Length >= 6 )
						revv = urnSlices[5];

					bool isPresent = false;
					
					// A catalog URN that is equal in its first five parts but has a different
					// revision marks the value, and reaching an entry with the same revision ends
					// the scan. A value that matches no catalog entry at all is not flagged here.
					for( int i = 0; i<Cat.Count; i++ )
					{
						catalogInfo cI = (newsml.catalogInfo)Cat[i];

						string[] urnTx = cI.Urn.Split(':');
						if( IsEquivalent( urnSlices, urnTx ) && urnSlices.Length >= 6 && urnTx.Length >= 6 )
						{
							if( urnSlices[5] == urnTx[5] )
								break;
							else
								isPresent = true;
						}
					}

					if( isPresent )
					{
						Href = Href.Replace( ":","<>" );
						insertAttri( doc, n, "eindex", "119:" + attri + ":" + Href ); 
					}

				}
			}
		}
	}
}

/*
 * Builds result items from action entries and turns them into ListView rows. actionCheck groups
 * the entries listed for one element by context and uses IsTopicOk to decide whether the value is
 * found in the loaded topic sets. It then sorts result items into Ok, Warning and Error lists
 * through addResultItem. addViewItem, messageLine and emptyLine write rows of one text column plus
 * eight subitems, coloured by error code, and whichMessage supplies the text for numeric codes.
 * Each action entry's Index chooses the topic set it is checked against.
 */
namespace checkerLib
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;

	public partial class newsml : System.ComponentModel.Component
	{
		 
		/// <summary>
		/// Colour follows the error code. 0 is black, or green with a default-TopicSet note when
		/// CatalogXPath is "/"; 1 to 99 is red, 100 light slate gray, and above 100 medium violet
		/// red. A negative code keeps the empty Color value.
		/// </summary>
		public static void addViewItem( resultItem rI, ListView lv )
		{
			Font font = new Font(
				FontFamily.GenericSansSerif,  9,  FontStyle.Regular);
			Color col = new Color();
			if( rI.Error == 0 )
			{
				if( rI.CatalogXPath == "/" )
				{
					col  = System.Drawing.Color.Green;
					rI.Severity = "Default TopicSet is used.";
				}
				else
					col  = System.Drawing.Color.Black;
			}
			else if( rI.Error > 0 && rI.Error < 100 )
				col  = System.Drawing.Color.Red;
			else if( rI.Error == 100 )
				col  = System.Drawing.Color.LightSlateGray;
			else if( rI.Error > 100 )
				col  = System.Drawing.Color.MediumVioletRed;

			ListViewItem item = null;
			if( rI.Severity != null )
			{
				item = lv.Items.Add(rI.Severity);

				item.ForeColor = col;
			}
			else
				item = lv.Items.Add("");
			// Turning off item styling lets each subitem keep its own colours and font. The eight
			// subitems are line, index, message, name, value, scheme, path and urn, in that order.
			item.UseItemStyleForSubItems = false;
			ifNullMessage(item, rI.Line, col, font, rI.Error);
			ifNullMessage(item, rI.Index.ToString(), col, font, rI.Error);
			ifNullMessage(item, rI.Message, col, font, rI.Error);
			if( rI.Name != null )
			{
				// Name and Value cells get a pale tint, except in code 100 rows, where they stay
				// white like the other cells.
				if( rI.Error == 100 )
					item.SubItems.Add( rI.Name, col, Color.White, font );
				else
					item.SubItems.Add( rI.Name, col, Color.FromArgb(242,250,249), font );
			}
			else
			{
				if( rI.Error == 100 )
					item.SubItems.Add("", col, Color.White, font );
				else
					item.SubItems.Add("", col, Color.FromArgb(242,250,249), font );
			}
			
			if( rI.Value != null )
			{
				if( rI.Error == 100 )
					item.SubItems.Add( rI.Value, col, Color.White, font );
				else
					item.SubItems.Add( rI.Value, col, Color.FromArgb(242,250,249), font );
			}
			else
			{
				if( rI.Error == 100 )
					item.SubItems.Add("", col, Color.White, font );
				else
					item.SubItems.Add("", col, Color.FromArgb(242,250,249), font );
			}

			ifNullMessage(item, rI.Scheme, col, font, rI.Error);
			ifNullMessage(item, rI.Path, col, font, rI.Error);
			ifNullMessage(item, rI.Urn, col, font, rI.Error);

		}

		public static void addResultItem( ArrayList list, actionInfo aI, string severity, string path )
		{
			resultItem rI;
			rI =new  resultItem();
			rI.Severity = severity;
			// Types 3 and 4 take their text from whichMessage. For code 24 the expected value is
			// appended in quotes and then cleared, so it is not shown again in the Value column:
			// Value 3U gives "The value should be '3U'.".
			if( aI.Type == 3 || aI.Type == 4 )
			{
				rI.Message = whichMessage(aI.Error);
				if( aI.Error == 24 )
				{
					rI.Message += "'" + aI.Value + "'.";
					aI.Value = "";

				}
			}
			else
			{
				// Other types describe the lookup: 0 found, 1 not found, 2 a missing file, shown
				// with its Url lower-cased. Any other code gives an empty message.
				if( aI.Error == 0 )
					rI.Message = "<" + aI.Element + "> " + aI.Attribute + " and Scheme found in TopicSet";
				else if( aI.Error == 1 )
					rI.Message = "<" + aI.Element + "> " + aI.Attribute + " and Scheme not found in TopicSet";
				else if( aI.Error == 2 )
				{
					string f = aI.Url.ToLower();
					rI.Message = "File not found: " + f;
				}
				else
					rI.Message = "";
			}

			rI.Line = aI.Line;
			rI.Index = aI.MyIndex;
			rI.Error = aI.Error;
			rI.Name = ifNull( aI.Attribute );
			rI.Value = ifNull ( aI.Value );
			rI.Scheme = ifNull ( aI.Scheme );
			rI.Path = path;
			rI.Urn = ifNull( aI.Urn );
			rI.Url = ifNull( aI.Url );
			rI.CatalogXPath = aI.CatalogXPath;
			list.Add(rI);
			
		}

		/// <summary>
		/// Returns the Index of the first action entry that matches cI, or -1 when none does. An
		/// entry matches when its URN equals cI's in the first five colon-separated parts, joined
		/// without separators, or when its Url equals cI's. A URN with four parts or fewer is
		/// compared by its first part alone.
		/// </summary>
		public static int isTopicsetExist( ArrayList actionInfo, catalogInfo cI )
		{
			for( int i = 0; i<actionInfo.Count; i++ )
			{
				newsml.actionInfo a = (newsml.actionInfo)actionInfo[i];
				
				string[] urn = a.Urn.Split(':');
				string[] cUrn = cI.Urn.Split(':');

				string urnCompare = urn[0];
				string cUrnCompare = cUrn[0];
				if( urn.Length > 4 )
					for( int j = 1; j<5; j++ )
						urnCompare += urn[j];
					
				if( cUrn.Length > 4 )
					for( int j = 1; j<5; j++ )
						cUrnCompare += cUrn[j];

				if( urnCompare == cUrnCompare || a.Url == cI.Url )
					return a.Index;
			}

			return -1;
		}

		/// <summary>
		/// Entries that already carry an error never match.
		/// </summary>
		public static bool IsTopicOk( actionInfo aI, ArrayList topicSets, ArrayList hrefTopicSets, ArrayList catalogs )
		{
			string[] vals = null;

			if( aI.Error != (int)errorMsg.None )
				return false;
			
			ArrayList topicset = (ArrayList)topicSets[aI.Index];

			// Because && binds tighter than ||, every xml:lang value is split on '-', and so is
			// the FormalName of a Language element. A value with exactly two parts, such as en-US,
			// passes when the first part is in topicSets[0] and the second in topicSets[1]. One
			// part, or three and more, goes through the normal lookup.
			if( aI.Element == "Language" && aI.Attribute == "FormalName" || aI.Attribute == "xml:lang" )
			{
				vals = aI.Value.Split('-');
			}

			if( vals != null && vals.Length == 2 )
			{
				if( IsValidTopic((ArrayList)topicSets[0],vals[0]) )
					if( IsValidTopic((ArrayList)topicSets[1],vals[1]) )
						return true;
			}
			else
			{
				// Vocabulary entries search their Href topic set. Topic and None entries search
				// the topic set at the same Index, and each candidate topic may also match through
				// its linked Href set. Entries of other types never match.
				ArrayList voc = topicset;
				if( aI.Type == (int)topicType.Vocabulary )
					voc = (ArrayList)hrefTopicSets[aI.Index];
				for( int i = 0; i<voc.Count; i++ )
				{
					if( aI.Type == (int)topicType.None ||
						aI.Type == (int)topicType.Topic )
					{
						if( InVocabulary(topicset, hrefTopicSets, aI, i) )
							return true;
					}
					else if( aI.Type == (int)topicType.Vocabulary )
					{
						if( InVocabulary(voc, hrefTopicSets, aI, i) )
							return true;
					}
				}
			}

			return false;
		}
		/// <summary>
		/// A topic matches on both Value and Scheme. When there is no direct match but HrefIndex is
		/// 0 or more, every topic in that linked set is tried too.
		/// </summary>
		private static bool InVocabulary( ArrayList Vocabulary, ArrayList hrefTopicSets, actionInfo a, int i ) 
		{
			topicInfo ti = (topicInfo)Vocabulary[i];
			if( a.Value == ti.Value && a.Scheme == ti.Scheme )
				return true;
			else
			{
				if( ti.HrefIndex >= 0 ) // Href is defined
				{
					ArrayList refVoc = (ArrayList)hrefTopicSets[ti.HrefIndex];
					for( int j = 0; j<refVoc.Count; j++ )
					{
						ti = (topicInfo)refVoc[j];
						if( a.Value == ti.Value && a.Scheme == ti.Scheme )
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Compares Value only and ignores Scheme.
		/// </summary>
		private static bool IsValidTopic( ArrayList topicset, string Value )
		{
			for( int i = 0; i<topicset.Count; i++ )
				if( ((topicInfo)topicset[i]).Value == Value )
					return true;

			return false;
		}
		
		/// <summary>
		/// actionSplit holds positions in actionInfo as text, all for one element. Each distinct
		/// Context is judged once: its Topic or Vocabulary entries are tried in order until one is
		/// found in the topic sets. A failing entry is passed over only when a later entry shares
		/// its context. The last entry tried is reported as Ok, Warning or Error.
		/// </summary>
		public static void actionCheck( ArrayList topicSets, ArrayList hrefTopicSets,
			ArrayList catalogs, ArrayList actionInfo, ArrayList oList, ArrayList wList, 
			ArrayList eList, string[] actionSplit ) 
		{
			
			
			ArrayList context = new ArrayList();
			ArrayList scheme = new ArrayList();
			// Href-type entries (types 3 and 4) carry the empty context.
			bool hasHref = false;

			for( int i = 0; i<actionSplit.Length; i++ )
			{
				int index = Convert.ToInt16(actionSplit[i].ToString(),10);
				actionInfo aI = (actionInfo)actionInfo[index];
				if( aI.Type == 3 || aI.Type == 4 )
					hasHref = true;

				if( i == 0 )
					context.Add(aI.Context );
				else
				{
					bool f = false;
					for( int j = 0; j<context.Count; j++ )
					{
						if( (string)context[j] == aI.Context )
							f = true;
					}
					if( !f )
						context.Add(aI.Context );
				}
			}

			for( int i = 0; i< context.Count; i++ )
			{
				bool isIncluded= true;
				// They are reported once, in the turn of the empty context.
				bool isHref = hasHref && context[i].ToString() == "";
				// aI starts as the first listed entry, so for a context with no Topic or
				// Vocabulary entry isIncluded stays true and that first entry is the one reported.
				actionInfo aI = (actionInfo)actionInfo[Convert.ToInt16(actionSplit[0].ToString(),10)];
				for( int j = 0; j<actionSplit.Length; j++ )
				{
					int index = Convert.ToInt16(actionSplit[j].ToString(),10);
					actionInfo aJ = (actionInfo)actionInfo[index];
					if( aJ.Type == (int)topicType.Topic ||
						aJ.Type == (int)topicType.Vocabulary )
					{
						if( context[i].ToString() == aJ.Context )
						{
							aI = aJ;
							isIncluded = IsTopicOk( aI, topicSets, hrefTopicSets, catalogs );
							if( isIncluded )
								break;
							else
							{
								bool f = false;
								for( int k = j+1; k<actionSplit.Length; k++ )
								{
									int index1 = Convert.ToInt16(actionSplit[k].ToString(),10);
									actionInfo aI1 = (actionInfo)actionInfo[index1];
									if( aI.Context == aI1.Context )
										f = true;
								}
								if( f )
									continue;
								else
									break;
							}
						}
					}
					else
						isHref = true;
				}
				string finalScope = aI.Scope;
				// The attribute is appended to the scope unless it is empty or names an element.
				// For example Scope /NewsML/NewsItem with Attribute FormalName gives
				// /NewsML/NewsItem/@FormalName.
				if(aI.Attribute.Length >0 && aI.Attribute.IndexOf(" Element") <0 )
					finalScope += "/@" + aI.Attribute;

				if( isHref )
				{
					for( int j = 0; j<actionSplit.Length; j++ )
					{
						int index = Convert.ToInt16(actionSplit[j].ToString(),10);
						actionInfo hI = (actionInfo)actionInfo[index];

						string hrefScope = hI.Scope;
						if( hI.Attribute.Length >0 && hI.Attribute.IndexOf(" Element") <0 )
							hrefScope += "/@" + hI.Attribute;

						// Type 3 entries become warnings and type 4 entries become errors. Errors
						// keep codes 2 to 99, and any other code is replaced by 1. Changing
						// hI.Error alters only the local copy, because actionInfo is a struct.
						if( hI.Type == 3 )
							addResultItem( wList,hI,"Warning",hrefScope );
						else if( hI.Type == 4 )
						{
							if( hI.Error >=2 && hI.Error < 100 )
								addResultItem( eList,hI,"Error",hrefScope );
							else
							{
								hI.Error = 1;
								addResultItem( eList,hI,"Error",hrefScope );
							}
						}
					}
				}
				// A failing entry follows the same rules. A found entry is reported Ok with code 0
				// unless href entries were reported in this turn.
				if( !isIncluded )
				{
					if( aI.Type == 3 )
							addResultItem( wList,aI,"Warning",finalScope );
						else if( aI.Error >=2 && aI.Error < 100 )
							addResultItem( eList,aI,"Error",finalScope );
						else
						{
							aI.Error = 1;
							addResultItem( eList,aI,"Error",finalScope );
						}
				}
				else if( !isHref )
				{
					aI.Error = 0;
					addResultItem( oList,aI,"Ok",finalScope );
				}
			}
			return;
		}

		/// <summary>
		/// Adds a blank separator row with eight empty subitems to match the column count.
		/// </summary>
		public static void emptyLine( ListView lv )
		{
			ListViewItem item = lv.Items.Add("");
			for( int i = 0; i<8; i++ )
				item.SubItems.Add("");
		}

		public static string ifNull( string Value )
		{
			string str = "";
			if( Value != null )
				str = Value;
			return str;
		}

		/// <summary>
		/// errId is not used, and every cell gets a white background.
		/// </summary>
		public static void ifNullMessage( ListViewItem lvi, string Value, Color color, Font font, int errId )
		{
			string str = ifNull( Value );
			lvi.SubItems.Add( str, color, Color.White, font );
		}

		/// <summary>
		/// Writes one Ok or Error row with the line in the first subitem and the message in the
		/// third, matching addViewItem's column order. It also sets the ForeColor of the whole
		/// ListView, which affects items that use default colours.
		/// </summary>
		public static void messageLine( int severity, string line, string message, ListView lv )
		{
			ListViewItem item = null;
			Font font = new Font(
				FontFamily.GenericSansSerif,  9,  FontStyle.Regular);
			Color col = new Color();
			if( severity == 0 )
			{
				item = lv.Items.Add("Ok");
				lv.ForeColor = System.Drawing.Color.Black;
				col = System.Drawing.Color.Black;
			}
			else
			{
				item = lv.Items.Add("Error");
				lv.ForeColor = System.Drawing.Color.Red;
				col = System.Drawing.Color.Red;
			}
			item.UseItemStyleForSubItems = false;
			for( int i = 0; i<8; i++ )
			{
				if( i == 0 )
					item.SubItems.Add( line, col, Color.White, font );
				else if( i == 2 )
					item.SubItems.Add( message, col, Color.White, font );
				else
					item.SubItems.Add( "", col, Color.White, font );
			}
		}

		/// <summary>
		/// Unknown codes give an empty string. Code 24 ends in a space because addResultItem
		/// appends the expected value.
		/// </summary>
		public static string whichMessage( int id )
		{
			string msg = "";
			switch( id )
			{
				case 5: msg = "Euid value is duplicated within same parent element."; break;
				case 6: msg = "No specified component to match BasisForChoice."; break;
				case 7: msg = "NewsComponent has no BasisForChoice stated."; break;
				case 8: msg = "NameLabel Element has no content data."; break;
				case 9: msg = "DateLabel Element has no content data."; break;
				case 10: msg = "ContentItem Element contains both Href and data."; break;
				case 11: msg = "Non-existing Duid has been specified."; break;
				case 12: msg = "Attribute value must begin with '#', '.', 'http:', 'ftp:' or 'urn:'."; break;
				case 13: msg = "Such a Duid does not exist."; break;
				case 14: msg = "NewsItem must begin with 'urn:'."; break;
				case 15: msg = "Duid must be the attribute of a NewsItem Element."; break;
				case 16: msg = "Duid must be the attribute of a Topic Element."; break;
				case 17: msg = "Attribute value must begin with '#'."; break;
				case 19: msg = "Duid must point to Topic Element."; break;
				case 22: msg = "Attribute is not controlled."; break;
				case 23: msg = "Catalog/@Href must not coexist with Catalog/Resource."; break;
				case 24: msg = "The value should be "; break;
				case 25: msg = "Not a positive Integer."; break;
				case 26: msg = "PreviousRevision must be zero."; break;
				case 27: msg = "RevisionId value must be greater than that of PreviousRevision."; break;
				case 28: msg = "Update value \"N\" should have NewsComponent with content or a TopicSet."; break;
				case 29: msg = "Management of this News Item may be impossible because of missing Duid."; break;
				case 30: msg = "Attribute value \"U\" should have an Update instruction as NewsItem content."; break;
				case 31: msg = "Attribute value \"A\" should not have NewsComponent content with it."; break;
				case 32: msg = "Value of Update Attribute is Incorrect."; break;
				case 33: msg = "Status Change applied to Invalid RevisionId."; break;
				case 34: msg = "Status of earlier Revisions is the same as the Current Revision."; break;
				case 35: msg = "TopicSetRef has Internal reference to Itself."; break;
				case 101: msg = "The version must be higher than or equal to 1.1."; break;
				case 102: msg = "No matching default vocabulary for Notation."; break;
				case 103: msg = "No matching default vocabulary for FormalName."; break;
				case 104: msg = "Reapeat Attribute is empty."; break;
				case 105: msg = "Value Attribute is empty."; break;
				case 106: msg = "FormalName Attribute is empty."; break;
				case 107: msg = "Euid Attribute is empty."; break;
				case 108: msg = "This NewsComponent is one of multiple NewsComponents with no Role."; break;
				case 109: msg = "NewsComponent has no BasisForChoice stated."; break;
				case 110: msg = "This NewsComponent should contain multiple elements."; break;
				case 111: msg = "Not valid RFC3066 syntax."; break;
				case 112: msg = "Attribute value should begin with '.', 'http:', 'ftp:' or 'urn:'."; break;
				case 113: msg = "Attribute value should begin with '#', '.', 'http:', 'ftp:' or 'urn:'."; break;
				case 114: msg = "Such a Duid does not exist."; break;
				case 115: msg = "Duid must be the attribute of a Catalog Element."; break;
				case 116: msg = "Attribute value should begin with '.', 'http:' or 'ftp:'."; break;
				case 117: msg = "Attribute is not controlled."; break;
				case 118: msg = "Duid does not point to an actual entity."; break;
				case 119: msg = "Revision is not identical with the TopicSet file."; break;
				case 120: msg = "Not an available NewsML urn in this document."; break;
			}
			return msg;
		}
	}
}

/*
 * Loads checking profiles. profileFiles fills a ComboBox with the XML files in the profile folder,
 * selects the one named by currentProfile and reads it into a profileSettings value through
 * readProfile. readProfile turns Option elements into the boolean switches that OptionCheckings
 * consults. currentProfile reads the selected profile name from user.config, creating that file
 * with an empty name when it is missing. All paths are relative to the current working directory.
 */
namespace checkerLib
{
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;

	public partial class newsml : System.ComponentModel.Component
	{
		public static void profileFiles( ComboBox comb, string currentProfile, ref profileSettings ps )
		{
			Font font = new Font(
				FontFamily.GenericSansSerif,  9,  FontStyle.Regular);

			comb.Items.Clear();
			comb.Font = font;

			// Combo items and files share the index i, so sel picks both the item shown and the
			// file read. An unmatched or empty currentProfile leaves the first file selected.
			string[] files = Directory.GetFiles("profile","*.xml");
			int sel = 0;
			for( int i = 0; i<files.Length; i++ )
			{
				string str = Path.GetFileName(files[i]);
				int stLen = str.Length;
				// The last four characters, the .xml extension, are removed, so news.xml is listed
				// as news.
				string newFile = str.Remove(stLen-4,4);
				comb.Items.Add(newFile );
				if( currentProfile == newFile )
					sel = i;
			}
			// An empty profile folder leaves nothing selected.
			if( files.Length == 0 )
				return;
			comb.SelectedIndex = sel;
			readProfile(ref ps, files[sel] );

			return;
		}

		public static void readProfile( ref profileSettings ps, string filename )
		{
			XmlDocument doc = new XmlDocument();

			// Every switch is cleared first, so a missing file, a missing Option, or a Value other
			// than exactly True leaves that check off.
			ps.ResolutionForFormalNameAndNotation = false;
			ps.EmptyForRepeatAndValueAndFormalNameAndEuid = false;
			ps.LanguageRFC3066 = false;
			ps.NewsComponentWithRole = false;
			ps.BasisForChoiceYes = false;
			ps.ContentItemAndNewsCompMultiplicityYes = false;
			ps.MatchingBasisForChoice = false;
			ps.DetailsAndHrefPointer = false;
			ps.AssociatedWithAndDerivedFromNewsItemPointer= false;
			ps.NewsItemRefNewsItemPointer= false;
			ps.SourceNewsItemUrn= false;
			ps.PartyAndLocationTopicPointer= false;
			ps.TopicUseAndTopicOccurrenceTopicPointer= false;
			ps.VocabularyPointer= false;
			ps.PropertyValueRefPointer= false;
			ps.CatalogHrefPointer= false;
			ps.ControlledAssignedByAndValue= false;
			ps.OriginHrefPointer= false;
			ps.NewsItemNewsComponentDuid= false;

			if( !File.Exists(filename) )
				return;
			
			doc.XmlResolver = null;
			
			doc.Load( filename );
			
			// The path starts at the document node, so the root element must be named Profile.
			XmlNodeList l = doc.SelectNodes("Profile/Settings/Option");
			
			if( l== null )
				return;
			foreach( XmlNode n in l )
			if( n.Attributes["Name"] != null )
				{
					// Names are matched exactly and case-sensitively, and unknown names are
					// ignored.
					string nm = n.Attributes["Name"].Value.ToString();

					if( nm == "ResolutionForFormalNameAndNotation" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.ResolutionForFormalNameAndNotation = true;
					}
					else if( nm == "EmptyForRepeatAndValueAndFormalNameAndEuid" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.EmptyForRepeatAndValueAndFormalNameAndEuid = true;
					}
					else if( nm == "LanguageRFC3066" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.LanguageRFC3066 = true;
					}
					else if( nm == "NewsComponentWithRole" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.NewsComponentWithRole = true;
					}
					else if( nm == "BasisForChoiceYes" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.BasisForChoiceYes = true;
					}
					else if( nm == "ContentItemAndNewsCompMultiplicityYes" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.ContentItemAndNewsCompMultiplicityYes = true;
					}
					else if( nm == "MatchingBasisForChoice" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.MatchingBasisForChoice = true;
					}
					else if( nm == "DetailsAndHrefPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.DetailsAndHrefPointer = true;
					}
					else if( nm == "AssociatedWithAndDeerivedFromNewsItemPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.AssociatedWithAndDerivedFromNewsItemPointer = true;
					}
					else if( nm == "NewsItemRefNewsItemPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.NewsItemRefNewsItemPointer = true;
					}
					else if( nm == "SourceNewsItemUrn" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.SourceNewsItemUrn = true;
					}
					else if( nm == "PartyAndLocationTopicPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.PartyAndLocationTopicPointer = true;
					}
					else if( nm == "TopicUseAndTopicOccurrenceTopicPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.TopicUseAndTopicOccurrenceTopicPointer = true;
					}
					else if( nm == "VocabularyPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.VocabularyPointer = true;
					}
					else if( nm == "PropertyValueRefPointer" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.PropertyValueRefPointer = true;
					}
					else if( nm == "CatalogHrefPointer" ) // Catalog/@Href Pointer Check
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.CatalogHrefPointer = true;
					}
					else if( nm == "ControlledAssignedByAndValue" )
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.ControlledAssignedByAndValue = true;
					}
					else if( nm == "OriginHrefPointer" ) // Origin/@Href Pointer Check
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.OriginHrefPointer = true;
					}
					else if( nm == "NewsItemNewsComponentDuid" ) // NewsItem/NewsComponent/@Duid Non-Empty Check
					{
						if(n.Attributes["Value"].Value.ToString() == "True" )
							ps.NewsItemNewsComponentDuid = true;
					}

				}
			}

		public static string currentProfile()
		{
			string filename = "user.config";
			
			XmlDocument doc = new XmlDocument();
			
			// A missing user.config is first written with an empty Profile value, so the load
			// below always finds a file and the first call returns the empty string.
			if( !File.Exists(filename) )
			{
				StreamWriter sr = new StreamWriter(filename);
				sr.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>"); 
				sr.WriteLine("<configuration>");
				sr.WriteLine("  <appSettings>"); 
				sr.WriteLine("    <add key=\"Profile\" value=\"\" />");
				sr.WriteLine("  </appSettings>");
				sr.WriteLine("</configuration>");
				sr.Close();
			}
			

			doc.XmlResolver = null;
			
			doc.Load( filename );
				XmlNodeList l;
			XmlElement ele, ele1;

			string xPath ="configuration/appSettings" ;
    
			ele1 = (XmlElement)doc.SelectSingleNode(xPath);

			// Without an appSettings section, or without an add entry keyed Profile, the result is
			// empty. Otherwise the first such entry's value attribute is returned.
			if( ele1 == null )
				return "";
    
			xPath = "configuration/appSettings/add[@key='Profile']";
    
			l = doc.SelectNodes(xPath);

			if( l.Count > 0 )
			{
				ele = (XmlElement)l[0];
				return ele.Attributes["value"].Value.ToString();
			}
    
			return "";
		}
	}
}

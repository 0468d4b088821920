/*
 * Runs checkerLib's rules straight on small NewsML documents, without the window, and reads each
 * finding from the eindex attributes the checker adds. Findings writes the body to a file, loads
 * it, turns on at most one profile option by reflection, sets the initial flags and then runs the
 * option checks; expected strings are fragments of the eindex values it joins with semicolons. The
 * later tests call the catalog, path and mapping-table helpers of newsml directly.
 */
using System.Collections;
using System.IO;
using System.Xml;
using checkerLib;
using Xunit;

/// <summary>The checking rules of checkerLib that a check rests on.</summary>
public class RulesTests {
    /// <summary>
    /// root is the opening tag, so a test can give NewsML attributes such as Version; the closing
    /// tag is always &lt;/NewsML&gt;.
    /// </summary>
    static string Findings(string body, string option, string root = "<NewsML>") {
        string file = Path.Combine(Ui.Folder(), "rules.xml");
        File.WriteAllText(file, root + body + "</NewsML>");
        var doc = new XmlDocument();
        doc.Load(file);
        // Held as object so reflection's SetValue changes the same settings later passed on; were
        // profileSettings a value type, setting a field on an unboxed copy would be lost. A null
        // option sets no field.
        object ps = new newsml.profileSettings();
        if (option != null) typeof(newsml.profileSettings).GetField(option).SetValue(ps, true);
        // InitialFlags runs on the loaded document before OptionCheckings; the second list names
        // Confidence as the one controlled attribute, and the file path lets relative Hrefs
        // resolve beside rules.xml, where genres.xml was copied.
        newsml.InitialFlags(doc, (newsml.profileSettings)ps);
        var controlled = new newsml.actionInfo();
        controlled.Attribute = "Confidence";
        new newsml.OptionCheck().OptionCheckings(doc, new ArrayList(), new ArrayList { controlled }, (newsml.profileSettings)ps, 0, file);
        string found = "";
        // Each eindex value gets a trailing semicolon, so two findings give "a;b;".
        foreach (XmlNode n in doc.SelectNodes("//@eindex")) found += n.Value + ";";
        return found;
    }

    /// <summary>
    /// OriginHrefPointer recurs: a relative Href reports the same finding whether its file exists
    /// or not, and an http or urn Href before it does not stop the relative one being reported.
    /// </summary>
    [Theory]
    [InlineData("EmptyForRepeatAndValueAndFormalNameAndEuid", "<TransmissionId Repeat=''/>", "104:Repeat:")]
    [InlineData("NewsComponentWithRole", "<NewsComponent><NewsComponent/></NewsComponent>", "108:NewsComponent Element:")]
    [InlineData("BasisForChoiceYes", "<NewsComponent EquivalentsList='yes'><ContentItem/></NewsComponent>", "7:NewsComponent Element:")]
    [InlineData("ContentItemAndNewsCompMultiplicityYes", "<NewsComponent EquivalentsList='yes'><ContentItem/></NewsComponent>", "110:NewsComponent Element:")]
    [InlineData("MatchingBasisForChoice", "<NewsComponent><BasisForChoice>MediaType</BasisForChoice><ContentItem/></NewsComponent>", "6:NewsComponent Element:")]
    [InlineData("DetailsAndHrefPointer", "<ContentItem Href='photo.jpg'/>", "112:Href:photo.jpg")]
    [InlineData("AssociatedWithAndDerivedFromNewsItemPointer", "<AssociatedWith NewsItem='item'/>", "112:NewsItem: item")]
    [InlineData("NewsItemRefNewsItemPointer", "<NewsItemRef NewsItem='#gone'/>", "13:NewsItem:#gone")]
    [InlineData("SourceNewsItemUrn", "<Source NewsItem='http<>//example.com'/>", "14:NewsItem: http<>//example.com")]
    [InlineData("PartyAndLocationTopicPointer", "<Location Topic='#p'/><Property Duid='p'/>", "16:Topic:#p")]
    [InlineData("TopicUseAndTopicOccurrenceTopicPointer", "<TopicOccurrence Topic='t1'/>", "17:Topic: t1")]
    [InlineData("VocabularyPointer", "<Genre FormalName='g' Vocabulary='voc'/>", "113:Vocabulary:voc")]
    [InlineData("PropertyValueRefPointer", "<Property FormalName='a' ValueRef='#b'/><Property FormalName='b' ValueRef='#gone'/><Property Duid='b'/>", "114:ValueRef:#gone")]
    [InlineData("ControlledAssignedByAndValue", "<Property FormalName='p' Value='v'/>", "117:Value:")]
    [InlineData("OriginHrefPointer", "<Origin Href='./genres.xml#x'/>", "114:Href:./genres.xml#x")]
    [InlineData("OriginHrefPointer", "<Origin Href='./missing.xml#x'/>", "114:Href:./missing.xml#x")]
    [InlineData("OriginHrefPointer", "<Origin Href='http<>//example.com/a.xml'/><Origin Href='./genres.xml#x'/>", "114:Href:./genres.xml#x")]
    [InlineData("OriginHrefPointer", "<Origin Href='urn<>newsml<>example.com<>1<>none<>1#a'/><Origin Href='./genres.xml#x'/>", "114:Href:./genres.xml#x")]
    [InlineData("NewsItemNewsComponentDuid", "<NewsItem><NewsComponent/></NewsItem>", "29:NewsComponent Element:")]
    public void ProfileOptionsSwitchTheirRules(string option, string body, string finding) {
        // In bodies "<>" stands for a colon and is turned back here; expected findings keep "<>"
        // where a value held a colon, as the eindex values show it.
        body = body.Replace("<>", ":");
        // Each case must be silent with no option set and reported once its option is on, so the
        // option alone switches the rule.
        Assert.DoesNotContain(finding, Findings(body, null));
        Assert.Contains(finding, Findings(body, option));
    }

    /// <summary>
    /// These findings need no option, only the document's own content, such as a Version on the
    /// root or revision numbers compared across items.
    /// </summary>
    [Theory]
    [InlineData("<NewsML Version='1.0'>", "", "101:Version:1.0")]
    [InlineData("<NewsML>", "<Catalog Href='c.xml'><Resource/></Catalog>", "23:Catalog Element:")]
    [InlineData("<NewsML>", "<TopicSet Duid='t'><TopicSetRef TopicSet='#t'/></TopicSet>", "35:TopicSet:#t")]
    [InlineData("<NewsML>", "<ContentItem Href='a.jpg'><DataContent/></ContentItem>", "10:DataContent Element:")]
    [InlineData("<NewsML>", "<NewsItem Confidence='High' aindex='0'/><NewsItem Confidence='Low'/>", "22:Confidence:")]
    [InlineData("<NewsML>", "<NewsItem><Identification><NewsIdentifier><ProviderId>p</ProviderId><DateId>d</DateId><NewsItemId>i</NewsItemId>" +
                "<RevisionId PreviousRevision='2' Update='A'>1</RevisionId><PublicIdentifier>urn:newsml:p:d:i:1</PublicIdentifier>" +
                "</NewsIdentifier></Identification></NewsItem>", "24:PublicIdentifier Element:urn<>newsml<>p<>d<>i<>1A;26:PreviousRevision:2;27:PreviousRevision:2")]
    [InlineData("<NewsML>", "<NewsItem><Identification><NewsIdentifier><RevisionId>1</RevisionId><PublicIdentifier/></NewsIdentifier></Identification>" +
                "<NewsManagement><Instruction><RevisionStatus Revision='2'/></Instruction></NewsManagement></NewsItem>" +
                "<NewsItem><Identification><NewsIdentifier><RevisionId>5</RevisionId><PublicIdentifier/></NewsIdentifier></Identification></NewsItem>", "33:Revision:2")]
    public void RulesThatAlwaysRun(string root, string body, string findings) {
        string found = Findings(body, null, root);
        // Several expected findings are split on ';' and each must appear somewhere in the result,
        // in any order.
        foreach (string finding in findings.Split(';'))
            Assert.Contains(finding, found);
    }

    [Fact]
    public void UrnsResolveThroughCatalogsByRevisionAndLocalPathsKeepTheirCase() {
        string dir = Ui.Folder();
        string first = Path.Combine(dir, "Genres-1.xml"), second = Path.Combine(dir, "Genres-2.xml");
        File.Copy(Path.Combine(dir, "genres.xml"), first);
        File.Copy(Path.Combine(dir, "genres.xml"), second);
        var catalogs = new ArrayList();
        // Two copies of genres.xml are registered as revisions 1 and 2 of one URN, each entry's
        // public identifier equal to its URN.
        foreach (string[] c in new[] { new[] { "1", first }, new[] { "2", second } }) {
            var ci = new newsml.catalogInfo();
            ci.Urn = "urn:newsml:example.com:20031010:genres:" + c[0];
            ci.Url = c[1];
            ci.docPublicIdentifier = ci.Urn;
            catalogs.Add(ci);
        }
        // A URN without revision resolves to the revision 2 copy, one ending in ':1' to the
        // revision 1 copy, and an unknown URN to an empty string.
        Assert.Equal(second, newsml.obtainFilename(catalogs, "urn:newsml:example.com:20031010:genres", 0));
        Assert.Equal(first, newsml.obtainFilename(catalogs, "urn:newsml:example.com:20031010:genres:1", 0));
        Assert.Equal("", newsml.obtainFilename(catalogs, "urn:newsml:example.com:20031010:other", 0));
        // A plain path comes back unchanged when the file exists and as an empty string when it
        // does not.
        Assert.Equal(first, newsml.obtainFilename(catalogs, first, 0));
        Assert.Equal("", newsml.obtainFilename(catalogs, Path.Combine(dir, "gone.xml"), 0));

        // pathFinder resolves a relative name against the document's file URI and keeps the name's
        // upper-case letters, joining with '/'.
        Assert.Equal(dir + "/Genres-1.xml", newsml.pathFinder(new System.Uri(Path.Combine(dir, "job.xml")).AbsoluteUri, "Genres-1.xml"));
        // '..' climbs out of the document's folder, and a URN yields an empty string rather than a
        // path.
        Assert.Equal(Path.GetDirectoryName(dir) + "/x.xml", newsml.pathFinder("file://" + dir + "/job.xml", "../x.xml"));
        Assert.Equal("", newsml.pathFinder("file://" + dir + "/job.xml", "urn:newsml:example.com:20031010:genres"));
    }

    [Fact]
    public void MappingTablesAreReadFromTheShippedFiles() {
        // The mapping tables are read by relative path, so the current directory is moved to the
        // output folder first.
        System.Environment.CurrentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
        var tables = new[] { new ArrayList(), new ArrayList() };
        Assert.True(newsml.readDefaultMappingTbl(tables[0]));
        Assert.True(newsml.readDefaultMappingTbl11(tables[1]));
        foreach (ArrayList table in tables) {
            // Both readers return true and load two entries; the first describes the language
            // TopicSet, whose Url is relative to the topicsets folder, where the file must exist.
            Assert.Equal(2, table.Count);
            var language = (newsml.publicIdentifier)table[0];
            Assert.Equal("urnnewsml", language.Prefix);
            Assert.Equal("iptc.org", language.ProviderId);
            Assert.Equal("topicset.iso-language", language.NewsItemId);
            Assert.Equal("1", language.RevisionId);
            Assert.Equal("010/topicset.iso-language.xml", language.Url);
            Assert.True(File.Exists(Path.Combine("topicsets", language.Url)));
        }
    }
}

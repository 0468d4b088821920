/*
 * Drives full checks through the Ui helpers and reads the result list back as pipe-joined rows, so
 * each expected string is Severity|Line|Message|Attribute Name|Attribute Value with empty trailing
 * columns cut. Every test starts the main window with a named profile and runs a copy of the
 * shipped documents in a fresh temporary folder. Row 1 holds the validation heading and findings
 * follow until a blank row, after which come the rows resolved through TopicSets and a closing
 * row.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>Checking a NewsML document (job 2) and saving the results as CSV (job 3).</summary>
public class CheckTests {
    [Fact]
    public void CheckListsErrorsWarningsAndOksWithTheirLinesAndCounts() {
        var form = Ui.Start("normal");
        string dir = Ui.Folder(), file = Path.Combine(dir, "job.xml");
        string[] rows = Ui.Check(form, file);
        // Checking writes an annotated copy named xmlspy~tmp.xml beside the document, carrying
        // aindex attributes; it is read before Close, which deletes it.
        Assert.Contains("aindex=", File.ReadAllText(Path.Combine(dir, "xmlspy~tmp.xml")));
        form.Close();

        // Row 1 is the validation heading; its empty Line column shows as the double bar.
        Assert.Equal("Error||Validation with 'NewsML_1.2.xsd' was unsuccessful", rows[1]);
        Assert.StartsWith("Error|24|", rows[2]);
        Assert.Contains("'Bogus'", rows[2]);
        // Rows 0 and 3 are not pinned; from row 4 come the remaining errors, the warnings, a blank
        // separator, two rows resolved through the default TopicSet and the Completed row with
        // empty Severity and Line.
        Assert.Equal(new[] {
            "Error|31|<Language> FormalName and Scheme not found in TopicSet|FormalName|xx",
            "Error|34|Euid value is duplicated within same parent element.|Euid|text",
            "Error|37|Euid value is duplicated within same parent element.|Euid|text",
            "Warning|18|No matching default vocabulary for FormalName.|FormalName|News",
            "Warning|21|No matching default vocabulary for FormalName.|FormalName|Usable",
            "Warning|25|This NewsComponent is one of multiple NewsComponents with no Role.|NewsComponent Element",
            "Warning|27|Not valid RFC3066 syntax.|xml:lang|en-XX",
            "",
            "Default TopicSet is used.|30|<Language> FormalName and Scheme found in TopicSet|FormalName|en",
            "Default TopicSet is used.|32|<Property> Value and Scheme found in TopicSet|Value|JP",
            "||Completed" }, System.Linq.Enumerable.Skip(rows, 4));
        // Errors are rows 2, 4, 5 and 6 and warnings rows 7 to 10, and Total 10 adds the two
        // default TopicSet rows to those 4 and 4.
        Assert.Equal("Error: 4", Ui.Get<Label>(form, "rError").Text);
        Assert.Equal("Warning: 4", Ui.Get<Label>(form, "rWarning").Text);
        Assert.Equal("Total: 10", Ui.Get<Label>(form, "rTotal").Text);
    }

    [Fact]
    public void ControlledAttributesAreCheckedPastAnUnresolvedFormalName() {
        var form = Ui.Start("strict");
        // Armed before Check, so a message box raised during the check is closed with OK; Stop
        // disarms it if none appeared, so it cannot click a box in a later test.
        var error = Ui.AnswerMessage("OK");
        string[] rows = Ui.Check(form, Path.Combine(Ui.Folder(), "controlled.xml"), "version12");
        error.Stop();
        form.Close();

        // HowPresent is reported as an uncontrolled attribute at Error level, and the two line-29
        // rows show that after FormalName 'Words' fails to resolve, the Value attribute on the
        // same element is still checked.
        Assert.Contains("Error|25|Attribute is not controlled.|HowPresent", rows);
        Assert.Contains("Warning|29|No matching default vocabulary for FormalName.|FormalName|Words", rows);
        Assert.Contains("Warning|29|Attribute is not controlled.|Value", rows);
        // Total counts every finding row, including those not asserted one by one.
        Assert.Equal("Total: 9", Ui.Get<Label>(form, "rTotal").Text);
    }

    [Fact]
    public void ClickingARowFindsNoEditorUnderMono() {
        // IsXMLSpyInstalled is a private static field; forcing it true makes the row click try to
        // reach the editor.
        var installed = typeof(newsmlck.newsmlck).GetField("IsXMLSpyInstalled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        installed.SetValue(null, true);
        var form = Ui.Start("normal");
        Ui.Check(form, Path.Combine(Ui.Folder(), "job.xml"));
        // Item 4 is the line-31 Language error; raising OnClick by reflection runs the list's
        // click handling as a mouse click would.
        form.lv.Items[4].Selected = true;
        Ui.Call(form.lv, "OnClick", System.EventArgs.Empty);
        form.Close();
        // The click handling clears the static flag when it finds no editor, and the flag stays
        // false for tests that follow.
        Assert.False((bool)installed.GetValue(null));
    }

    /// <summary>A node the editor reports without children.</summary>
    public class Leaf { public object GetFirstChild(int kind) { return null; } }

    [Fact]
    public void AChildSearchUnderALeafIsAMiss() {
        var leaf = new Leaf();
        // Leaf answers every GetFirstChild with null, so a search for a NewsItem child below it
        // finds nothing and XMLSpyDataNode hands back the node it started from.
        Assert.Same(leaf, new XMLSpyInterface.XmlSpy().XMLSpyDataNode(typeof(Leaf), typeof(Leaf), leaf, "NewsItem", 1));
    }

    [Fact]
    public void OkAndOpenEndInTheExpiryMessage() {
        var form = Ui.Start("basic");
        string file = Path.Combine(Ui.Folder(), "job.xml");
        int shown = 0;
        // Armed before the click that opens the modal box, because PerformClick returns only once
        // the box closes; each answer counts one showing and presses OK.
        Ui.Answer(f => f.GetType().Name == "MessageBoxForm", f => { shown++; Ui.Find<Button>(f, "OK").PerformClick(); });
        Ui.Get<TextBox>(form, "url").Text = file;
        Ui.Get<Button>(form, "ok").PerformClick();
        // Open is answered twice: the file dialog receives the path, then the expiry message gets
        // OK.
        Ui.AnswerFileDialog(file);
        Ui.Answer(f => f.GetType().Name == "MessageBoxForm", f => { shown++; Ui.Find<Button>(f, "OK").PerformClick(); });
        Ui.Get<TextBox>(form, "url").Text = "";
        Ui.Get<Button>(form, "openFile").PerformClick();
        form.Close();

        Assert.Equal(2, shown);
        // Open has copied the chosen path into url, yet the list stays empty, so the message ends
        // both paths before any check.
        Assert.Equal(file, Ui.Get<TextBox>(form, "url").Text);
        Assert.Empty(form.lv.Items);
    }

    [Theory]
    [InlineData("modes.xml", "version10", "Validation with 'NewsML_1.0.xsd' was unsuccessful", "3,5,30")]
    [InlineData("modes.xml", "intelligent", "Validation with 'NewsML_1.1.xsd' was unsuccessful", "30")]
    [InlineData("modes.xml", "version12", "Validation with 'NewsML_1.2.xsd' was successful", "")]
    [InlineData("dtd.xml", "asItIs", "Validation with 'small.dtd' was unsuccessful", "7,7")]
    public void ValidationModes(string document, string mode, string heading, string errorLines) {
        var form = Ui.Start("basic");
        string[] rows = Ui.Check(form, Path.Combine(Ui.Folder(), document), mode);
        form.Close();

        Assert.EndsWith(heading, rows[1]);
        string lines = "";
        // Gathers the Line column from row 2 up to the blank separator; version10 gives "3,5,30",
        // and for version12 row 2 is already blank, leaving an empty string.
        for (int i = 2; rows[i] != ""; i++)
            lines += "," + rows[i].Split('|')[1];
        Assert.Equal(errorLines, lines.TrimStart(','));
    }

    [Fact]
    public void CatalogsResolveInlineHrefAndVocabularyTopicSets() {
        var form = Ui.Start("basic");
        string dir = Ui.Folder();
        string[] rows = Ui.Check(form, Path.Combine(dir, "cat.xml"), "version12");
        form.Close();

        // cat.xml reaches its TopicSets through catalogs, inline, by Href and by Vocabulary; the
        // missing.xml reference is reported with its full path inside the test folder.
        Assert.Contains("Error|32|<Status> FormalName and Scheme not found in TopicSet|FormalName|Usable", rows);
        Assert.Contains("Error|41|File not found: " + Path.Combine(dir, "missing.xml") + "|FormalName|Text", rows);
        Assert.Contains("Ok|36|<Genre> FormalName and Scheme found in TopicSet|FormalName|Feature", rows);
        Assert.Contains("Ok|37|<Subject> FormalName and Scheme found in TopicSet|FormalName|Sport", rows);
        Assert.Contains("Ok|38|<Property> Value and Scheme found in TopicSet|Value|Sport", rows);
        Assert.Contains("Warning|37|Euid Attribute is empty.|Euid", rows);
        Assert.Contains("Error|37|<Subject> FormalName and Scheme not found in TopicSet|FormalName|Chess", rows);
        // The empty Repeat warning must appear exactly once, with its message text exactly as the
        // checker writes it.
        Assert.Single(rows, row => row == "Warning|37|Reapeat Attribute is empty.|Repeat");
        var subjects = new System.Collections.ArrayList();
        foreach (ListViewItem item in form.lv.Items)
            if (item.SubItems[1].Text == "37" && item.SubItems[4].Text == "FormalName") subjects.Add(item.SubItems[2].Text);
        Assert.Equal(2, subjects.Count);
        Assert.NotEqual(subjects[0], subjects[1]);
    }

    [Fact]
    public void CsvHoldsTheHeaderAndEveryRow() {
        var form = Ui.Start("normal");
        string dir = Ui.Folder(), csv = Path.Combine(dir, "results.csv");
        Ui.Check(form, Path.Combine(dir, "job.xml"));
        Ui.AnswerFileDialog(csv);
        Ui.Get<Button>(form, "csv").PerformClick();
        form.Close();

        string[] lines = File.ReadAllLines(csv);
        // The header names eight quoted columns, three more than Rows reads, and each list item
        // adds one line below it.
        Assert.Equal("\"Severity\",\"Line\",\"Message\",\"Attribute Name\",\"Attribute Value\",\"Attribute Scheme\",\"XPath\",\"URN\"", lines[0]);
        Assert.Equal(form.lv.Items.Count + 1, lines.Length);
        // lines[11] is item 10, the line-27 xml:lang warning from the first test, with an empty
        // Scheme, its XPath and no URN.
        Assert.Equal("\"Warning\",\"27\",\"Not valid RFC3066 syntax.\",\"xml:lang\",\"en-XX\",\"\",\"/NewsML/NewsItem/NewsComponent/NewsComponent/NewsLines/HeadLine/@xml:lang\",\"\"", lines[11]);
        // lines[13] is item 12, the line-30 Language row resolved through the default TopicSet,
        // ending with that TopicSet's URN.
        Assert.EndsWith(",\"urn:newsml:iptc.org:20031010:topicset.iso-language:1\"", lines[13]);
    }
}

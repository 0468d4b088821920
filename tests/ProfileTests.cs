/*
 * Exercises profile handling on the main window: the profileName combo box lists the files under
 * profile/, the form's profs field holds the options read from the chosen one, and user.config
 * records its name. Edit opens the profile dialog, and Ui.Answer timers act inside its modal loop,
 * so each action on a dialog is armed before the click that opens it. Tests that add a profile
 * file remove it again so later listings see only basic, normal and strict.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>Start (job 1), choosing (job 5), editing (job 6) and keeping (job 7) profiles.</summary>
public class ProfileTests {
    static ComboBox Profiles(newsmlck.newsmlck form) { return Ui.Get<ComboBox>(form, "profileName"); }

    /// <summary>
    /// Sorted so the asserts do not depend on the order the combo box holds.
    /// </summary>
    static string[] Listed(newsmlck.newsmlck form) {
        var names = new string[Profiles(form).Items.Count];
        Profiles(form).Items.CopyTo(names, 0);
        Array.Sort(names);
        return names;
    }

    /// <summary>Opens the profile dialog from Edit profile and acts on it once it is shown.</summary>
    static void Edit(newsmlck.newsmlck form, Action<newsmlck.profile> act) {
        // Armed before the click, because PerformClick returns only after the modal dialog closes.
        Ui.Answer(f => f is newsmlck.profile, f => act((newsmlck.profile)f));
        Ui.Get<Button>(form, "editProfile").PerformClick();
    }

    static void Tick(newsmlck.profile dialog, params string[] options) {
        foreach (string option in options) Ui.Get<CheckBox>(dialog, option).Checked = true;
    }

    /// <summary>
    /// Copies basic.xml to a new profile file, overwriting a leftover one, and returns its path
    /// relative to the current directory.
    /// </summary>
    static string OwnProfile(string name) {
        File.Copy("profile/basic.xml", "profile/" + name + ".xml", true);
        return "profile/" + name + ".xml";
    }

    [Fact]
    public void StartListsTheProfilesAndSelectsTheConfiguredOne() {
        // With an empty profile folder as the current directory, the combo box has nothing to
        // select.
        string empty = Ui.Folder();
        Directory.CreateDirectory(Path.Combine(empty, "profile"));
        Environment.CurrentDirectory = empty;
        var bare = new newsmlck.newsmlck();
        Assert.Equal(-1, Profiles(bare).SelectedIndex);
        bare.Dispose();

        var form = Ui.Start("normal");
        Assert.Equal(new[] { "basic", "normal", "strict" }, Listed(form));
        Assert.Equal("normal", Profiles(form).Text);
        // profs holds normal's options: NewsComponentWithRole on and OriginHrefPointer off.
        Assert.True(form.profs.NewsComponentWithRole);
        Assert.False(form.profs.OriginHrefPointer);
        form.Close();

        // Without user.config, constructing the form writes one with an empty Profile value, and
        // the combo box falls back to its first entry.
        File.Delete("user.config");
        form = new newsmlck.newsmlck();
        Assert.Equal("", Ui.ConfiguredProfile());
        Assert.Equal(0, Profiles(form).SelectedIndex);
        form.Dispose();
    }

    [Fact]
    public void ChoosingAProfileRecordsItAndReadsItsSettings() {
        var form = Ui.Start("basic");
        Assert.False(form.profs.AssociatedWithAndDerivedFromNewsItemPointer);
        Profiles(form).SelectedItem = "strict";
        // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the handler is
        // called by reflection as a user choice would.
        Ui.Call(Profiles(form), "OnSelectionChangeCommitted", EventArgs.Empty);
        // Committing writes the name to user.config and reloads profs from strict.
        Assert.Equal("strict", Ui.ConfiguredProfile());
        Assert.True(form.profs.AssociatedWithAndDerivedFromNewsItemPointer);
        Assert.True(form.profs.NewsItemNewsComponentDuid);
        form.Close();
    }

    [Fact]
    public void SaveAsWritesTheTickedOptionsUnderTheNewNameAndSelectsIt() {
        var form = Ui.Start("basic");
        try {
            Edit(form, dialog => {
                // The dialog's checkbox and the saved Option are named
                // AssociatedWithAndDeerivedFromNewsItemPointer; the profs field asserted below is
                // AssociatedWithAndDerivedFromNewsItemPointer.
                Tick(dialog, "OriginHrefPointer", "AssociatedWithAndDeerivedFromNewsItemPointer");
                // Acts inside the Save As dialog opened from the profile dialog; its name box
                // starts with the current profile name.
                Ui.Answer(f => f is newsmlck.newsmlck.saveAs, f => {
                    var name = (newsmlck.newsmlck.saveAs)f;
                    Assert.Equal("basic", name.newProfile.Text);
                    name.newProfile.Text = "mine";
                    Ui.Get<Button>(name, "ok").PerformClick();
                });
                Ui.Get<Button>(dialog, "saveAs").PerformClick();
            });
            Assert.Equal(new[] { "basic", "mine", "normal", "strict" }, Listed(form));
            Assert.Equal("mine", Profiles(form).Text);
            Assert.Equal("mine", Ui.ConfiguredProfile());
            string saved = File.ReadAllText("profile/mine.xml");
            // The saved file keeps the options basic already had on, adds the two ticked ones, and
            // writes unticked options such as NewsComponentWithRole as False.
            foreach (string on in new[] { "ResolutionForFormalNameAndNotation", "LanguageRFC3066", "OriginHrefPointer", "AssociatedWithAndDeerivedFromNewsItemPointer" })
                Assert.Contains("<Option Name=\"" + on + "\" Value=\"True\" />", saved);
            Assert.Contains("<Option Name=\"NewsComponentWithRole\" Value=\"False\" />", saved);
            Assert.True(form.profs.AssociatedWithAndDerivedFromNewsItemPointer);
        } finally {
            form.Close();
            // Runs even on failure so the extra profile does not appear in later listings.
            File.Delete("profile/mine.xml");
        }
    }

    [Fact]
    public void DeleteRemovesTheProfileAfterConfirmation() {
        string file = OwnProfile("doomed");
        var form = Ui.Start("doomed");
        Edit(form, dialog => {
            // The confirmation box is answered from inside the profile dialog's loop, armed before
            // delete is clicked.
            Ui.AnswerMessage("OK");
            Ui.Get<Button>(dialog, "delete").PerformClick();
        });
        Assert.False(File.Exists(file));
        Assert.Equal(new[] { "basic", "normal", "strict" }, Listed(form));
        form.Close();
    }

    [Fact]
    public void SaveRewritesOwnProfilesAndBuiltInsCannotBeSavedOrDeleted() {
        string file = OwnProfile("own");
        var form = Ui.Start("own");
        try {
            Edit(form, dialog => {
                // Save is enabled for a copied profile and rewrites its file in place.
                Assert.True(Ui.Get<Button>(dialog, "save").Enabled);
                Tick(dialog, "NewsComponentWithRole");
                Ui.Get<Button>(dialog, "save").PerformClick();
            });
            Assert.Contains("<Option Name=\"NewsComponentWithRole\" Value=\"True\" />", File.ReadAllText(file));

            // basic's file is read first so the compare after Close shows that a tick without Save
            // changes nothing; Save and Delete are disabled for it.
            string basic = File.ReadAllText("profile/basic.xml");
            Profiles(form).SelectedItem = "basic";
            Edit(form, dialog => {
                Assert.False(Ui.Get<Button>(dialog, "save").Enabled);
                Assert.False(Ui.Get<Button>(dialog, "delete").Enabled);
                Tick(dialog, "NewsComponentWithRole");
                Ui.Get<Button>(dialog, "close").PerformClick();
            });
            Assert.Equal(basic, File.ReadAllText("profile/basic.xml"));
        } finally {
            form.Close();
            File.Delete(file);
        }
    }

    [Fact]
    public void ClosingStoresTheChosenProfileAndRemovesTheAnnotatedCopy() {
        var form = Ui.Start("basic");
        string dir = Ui.Folder();
        Ui.Check(form, Path.Combine(dir, "job.xml"));
        Assert.True(File.Exists(Path.Combine(dir, "xmlspy~tmp.xml")));
        // Set without committing; closing still writes strict to user.config and deletes the
        // annotated copy the check left beside the document.
        Profiles(form).SelectedItem = "strict";
        form.Close();
        Assert.Equal("strict", Ui.ConfiguredProfile());
        Assert.False(File.Exists(Path.Combine(dir, "xmlspy~tmp.xml")));
    }
}

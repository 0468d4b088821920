using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program's forms from the test output folder, which holds newsmlck.exe with its
/// profile/, schemas/ and topicsets/ folders, and answers their modal dialogs.
/// </summary>
static class Ui {
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, All).GetValue(o); }

    public static object Call(object o, string method, params object[] args) {
        try { return o.GetType().GetMethod(method, All).Invoke(o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    /// <summary>Starts the main window as Main does, with user.config naming the profile.</summary>
    public static newsmlck.newsmlck Start(string profile) {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        File.WriteAllText("user.config", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n    <add key=\"Profile\" value=\"" + profile + "\" />\n  </appSettings>\n</configuration>\n");
        var form = new newsmlck.newsmlck();
        form.Show();
        Application.DoEvents();
        return form;
    }

    public static string ConfiguredProfile() {
        var doc = new System.Xml.XmlDocument();
        doc.Load("user.config");
        return doc.SelectSingleNode("configuration/appSettings/add[@key='Profile']/@value").Value;
    }

    /// <summary>Copies the test documents into a new temporary folder and returns its path.</summary>
    public static string Folder() {
        string dir = Path.Combine(Path.GetTempPath(), "newsmlck-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    /// <summary>Checks a document through checkDocument, behind the expiry check, as ok_click does.</summary>
    public static string[] Check(newsmlck.newsmlck form, string path, string mode = "intelligent") {
        Get<RadioButton>(form, mode).Checked = true;
        Get<TextBox>(form, "url").Text = path;
        Call(form, "checkDocument");
        Call(form, "resultCounts");
        return Rows(form.lv);
    }

    /// <summary>Each row as Severity|Line|Message|Attribute Name|Attribute Value, empty ends cut.</summary>
    public static string[] Rows(ListView lv) {
        var rows = new ArrayList();
        foreach (ListViewItem item in lv.Items) {
            var s = item.SubItems;
            rows.Add(string.Join("|", s[0].Text, s[1].Text, s[3].Text, s[4].Text, s[5].Text).TrimEnd('|'));
        }
        return (string[])rows.ToArray(typeof(string));
    }

    /// <summary>
    /// Acts once on the first shown form that fits, from a timer that ticks inside the modal
    /// loop of whatever dialog the test opens next.
    /// </summary>
    public static Timer Answer(Func<Form, bool> fits, Action<Form> act) {
        var timer = new Timer { Interval = 100 };
        timer.Tick += delegate {
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.Visible && fits(f)) {
                    timer.Stop();
                    act(f);
                    return;
                }
        };
        timer.Start();
        return timer;
    }

    public static Timer AnswerMessage(string button) {
        return Answer(f => f.GetType().Name == "MessageBoxForm", f => Find<Button>(f, button).PerformClick());
    }

    /// <summary>Types the file name into the next file dialog and confirms it.</summary>
    public static void AnswerFileDialog(string file) {
        Answer(f => f.GetType().Name == "DialogForm", f => {
            object dialog = Get<object>(f, "owner");
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(dialog)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(dialog)).PerformClick();
        });
    }

    public static T Find<T>(Control root, string text) where T : Control {
        foreach (Control c in root.Controls) {
            if (c is T && c.Text == text) return (T)c;
            T inner = Find<T>(c, text);
            if (inner != null) return inner;
        }
        return null;
    }
}

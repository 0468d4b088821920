/*
 * Checks a NewsML document in a Windows Forms window. The OK button, the form's Enter event or a
 * file picked through openFile runs checkDocument. It validates the file against a NewsML schema
 * or DTD, loads default and document catalogs with their topic sets, and marks an in-memory copy
 * of the document with aindex attributes (comma-separated positions in the static actionInfo list)
 * and eindex attributes (code:attribute:value entries). The checkerLib newsml helpers turn these
 * marks into OK, warning and error rows in lv. A saved copy supplies line numbers and another lets
 * item_click find a row's node in a COM editor; rows can be saved as CSV, and the profile name is
 * kept in user.config.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using checkerLib;

namespace newsmlck{
    public partial class newsmlck : System.Windows.Forms.Form {
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.Button openFile;
        private System.Windows.Forms.TextBox url;
        private System.Windows.Forms.RadioButton version10;
        private System.Windows.Forms.RadioButton version11;
        private System.Windows.Forms.RadioButton version12;
        private System.Windows.Forms.PictureBox Eastlogo;
        public System.Windows.Forms.ListView lv;
        private System.Windows.Forms.ColumnHeader st;
        private System.Windows.Forms.ColumnHeader un;
        private System.Windows.Forms.Label l2;
        private System.Windows.Forms.ColumnHeader av;
        private System.Windows.Forms.ColumnHeader an;
        private System.Windows.Forms.Label l1;
        private System.Windows.Forms.Label l3;
        private System.Windows.Forms.ColumnHeader ms;
        private System.Windows.Forms.ColumnHeader sc;
        private System.Windows.Forms.ColumnHeader xp;
        private System.Windows.Forms.ColumnHeader sp;
        private System.Windows.Forms.Label l5;
        private System.Windows.Forms.ColumnHeader ln;
        private System.Windows.Forms.Button csv;
        public string xmlDirectory;
        private System.Windows.Forms.PictureBox IPTCLogo;
        private System.Windows.Forms.GroupBox ValidateWith;
        public string csvDirectory;
        private System.Windows.Forms.RadioButton asItIs;
        private System.Windows.Forms.Label l4;
        private System.Windows.Forms.RadioButton intelligent;
        /// <summary>
        /// Shared list of every check entry; an entry's position equals its MyIndex, and that
        /// position is what aindex attributes refer to. It is cleared at the start of each
        /// checkDocument run and is static, so the static lineInfo and vocActionInfo read the same
        /// list.
        /// </summary>
        public static ArrayList actionInfo = new ArrayList();
        /// <summary>
        /// Result totals of the last run, reset by ok_click and of_click before a check;
        /// schemaCount holds validation errors and is added to errorCount in resultCounts.
        /// </summary>
        public int okCount=0, schemaCount=0, warningCount=0, errorCount=0; 
        private System.Windows.Forms.Label rWarning;
        private System.Windows.Forms.Label rError;
        private System.Windows.Forms.Label rTotal;
        private System.Windows.Forms.Button editProfile;
        /// <summary>
        /// Editor application object created through COM on the first row click and reused
        /// afterwards; item_click sets it back to null after any failure so the next click creates
        /// a new one, and closing_process quits it when it is not null.
        /// </summary>
        private static object objXMLSpy = null;
        /// <summary>
        /// Type obtained from the COM ProgID, passed with objXMLSpy to every XMLSpyInterface call.
        /// </summary>
        private static Type XMLSpyAppliType = null;
        /// <summary>
        /// Becomes false for the rest of the session when the COM object cannot be created, after
        /// which item_click does nothing.
        /// </summary>
        private static bool IsXMLSpyInstalled = true;
        private System.Windows.Forms.ColumnHeader idx;
        /// <summary>
        /// Path of the working copy saved by checkDocument after all marks are added; item_click
        /// reloads it to map a row's index to a node, and closing deletes it.
        /// </summary>
        public string XMLSpyFilename;
        protected System.Windows.Forms.ComboBox profileName;
        /// <summary>
        /// Settings of the chosen profile, filled by newsml.profileFiles and newsml.readProfile and
        /// read by checkDocument to decide which checks run.
        /// </summary>
        public newsml.profileSettings profs;

        /// <summary>
        /// Builds the controls first, because profileFiles fills the profileName combo created
        /// there and loads the matching settings into profs.
        /// </summary>
        public newsmlck()
        {
            InitializeComponent();
            string pf=newsml.currentProfile();
            newsml.profileFiles(profileName,pf,ref profs);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Number of catalogs read by readDefCatalog; catalogs below this position are the defaults
        /// and those from it upward come from the document, the split FillInUrnsAndUrls works on
        /// and obtainFilename is given.
        /// </summary>
        public int defaultTopicsetNumber=0;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ){
                if (components != null){ 
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(newsmlck));
			this.url = new System.Windows.Forms.TextBox();
			this.l1 = new System.Windows.Forms.Label();
			this.ok = new System.Windows.Forms.Button();
			this.openFile = new System.Windows.Forms.Button();
			this.version10 = new System.Windows.Forms.RadioButton();
			this.version11 = new System.Windows.Forms.RadioButton();
			this.version12 = new System.Windows.Forms.RadioButton();
			this.ValidateWith = new System.Windows.Forms.GroupBox();
			this.asItIs = new System.Windows.Forms.RadioButton();
			this.intelligent = new System.Windows.Forms.RadioButton();
			this.Eastlogo = new System.Windows.Forms.PictureBox();
			this.lv = new System.Windows.Forms.ListView();
			this.st = new System.Windows.Forms.ColumnHeader();
			this.ln = new System.Windows.Forms.ColumnHeader();
			this.idx = new System.Windows.Forms.ColumnHeader();
			this.ms = new System.Windows.Forms.ColumnHeader();
			this.an = new System.Windows.Forms.ColumnHeader();
			this.av = new System.Windows.Forms.ColumnHeader();
			this.sc = new System.Windows.Forms.ColumnHeader();
			this.xp = new System.Windows.Forms.ColumnHeader();
			this.un = new System.Windows.Forms.ColumnHeader();
			this.sp = new System.Windows.Forms.ColumnHeader();
			this.rWarning = new System.Windows.Forms.Label();
			this.l2 = new System.Windows.Forms.Label();
			this.l3 = new System.Windows.Forms.Label();
			this.rError = new System.Windows.Forms.Label();
			this.rTotal = new System.Windows.Forms.Label();
			this.l5 = new System.Windows.Forms.Label();
			this.csv = new System.Windows.Forms.Button();
			this.IPTCLogo = new System.Windows.Forms.PictureBox();
			this.profileName = new System.Windows.Forms.ComboBox();
			this.l4 = new System.Windows.Forms.Label();
			this.editProfile = new System.Windows.Forms.Button();
			this.ValidateWith.SuspendLayout();
			this.SuspendLayout();
			// 
			// url
			// 
			this.url.AccessibleDescription = resources.GetString("url.AccessibleDescription");
			this.url.AccessibleName = resources.GetString("url.AccessibleName");
			this.url.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("url.Anchor")));
			this.url.AutoSize = ((bool)(resources.GetObject("url.AutoSize")));
			this.url.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("url.BackgroundImage")));
			this.url.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("url.Dock")));
			this.url.Enabled = ((bool)(resources.GetObject("url.Enabled")));
			this.url.Font = ((System.Drawing.Font)(resources.GetObject("url.Font")));
			this.url.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("url.ImeMode")));
			this.url.Location = ((System.Drawing.Point)(resources.GetObject("url.Location")));
			this.url.MaxLength = ((int)(resources.GetObject("url.MaxLength")));
			this.url.Multiline = ((bool)(resources.GetObject("url.Multiline")));
			this.url.Name = "url";
			this.url.PasswordChar = ((char)(resources.GetObject("url.PasswordChar")));
			this.url.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("url.RightToLeft")));
			this.url.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("url.ScrollBars")));
			this.url.Size = ((System.Drawing.Size)(resources.GetObject("url.Size")));
			this.url.TabIndex = ((int)(resources.GetObject("url.TabIndex")));
			this.url.Text = resources.GetString("url.Text");
			this.url.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("url.TextAlign")));
			this.url.Visible = ((bool)(resources.GetObject("url.Visible")));
			this.url.WordWrap = ((bool)(resources.GetObject("url.WordWrap")));
			// 
			// l1
			// 
			this.l1.AccessibleDescription = resources.GetString("l1.AccessibleDescription");
			this.l1.AccessibleName = resources.GetString("l1.AccessibleName");
			this.l1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("l1.Anchor")));
			this.l1.AutoSize = ((bool)(resources.GetObject("l1.AutoSize")));
			this.l1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("l1.Dock")));
			this.l1.Enabled = ((bool)(resources.GetObject("l1.Enabled")));
			this.l1.Font = ((System.Drawing.Font)(resources.GetObject("l1.Font")));
			this.l1.Image = ((System.Drawing.Image)(resources.GetObject("l1.Image")));
			this.l1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l1.ImageAlign")));
			this.l1.ImageIndex = ((int)(resources.GetObject("l1.ImageIndex")));
			this.l1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("l1.ImeMode")));
			this.l1.Location = ((System.Drawing.Point)(resources.GetObject("l1.Location")));
			this.l1.Name = "l1";
			this.l1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("l1.RightToLeft")));
			this.l1.Size = ((System.Drawing.Size)(resources.GetObject("l1.Size")));
			this.l1.TabIndex = ((int)(resources.GetObject("l1.TabIndex")));
			this.l1.Text = resources.GetString("l1.Text");
			this.l1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l1.TextAlign")));
			this.l1.Visible = ((bool)(resources.GetObject("l1.Visible")));
			// 
			// ok
			// 
			this.ok.AccessibleDescription = resources.GetString("ok.AccessibleDescription");
			this.ok.AccessibleName = resources.GetString("ok.AccessibleName");
			this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ok.Anchor")));
			this.ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ok.BackgroundImage")));
			this.ok.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ok.Dock")));
			this.ok.Enabled = ((bool)(resources.GetObject("ok.Enabled")));
			this.ok.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ok.FlatStyle")));
			this.ok.Font = ((System.Drawing.Font)(resources.GetObject("ok.Font")));
			this.ok.Image = ((System.Drawing.Image)(resources.GetObject("ok.Image")));
			this.ok.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ok.ImageAlign")));
			this.ok.ImageIndex = ((int)(resources.GetObject("ok.ImageIndex")));
			this.ok.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ok.ImeMode")));
			this.ok.Location = ((System.Drawing.Point)(resources.GetObject("ok.Location")));
			this.ok.Name = "ok";
			this.ok.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ok.RightToLeft")));
			this.ok.Size = ((System.Drawing.Size)(resources.GetObject("ok.Size")));
			this.ok.TabIndex = ((int)(resources.GetObject("ok.TabIndex")));
			this.ok.Text = resources.GetString("ok.Text");
			this.ok.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ok.TextAlign")));
			this.ok.Visible = ((bool)(resources.GetObject("ok.Visible")));
			this.ok.Click += new System.EventHandler(this.ok_click);
			// 
			// openFile
			// 
			this.openFile.AccessibleDescription = resources.GetString("openFile.AccessibleDescription");
			this.openFile.AccessibleName = resources.GetString("openFile.AccessibleName");
			this.openFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("openFile.Anchor")));
			this.openFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("openFile.BackgroundImage")));
			this.openFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("openFile.Dock")));
			this.openFile.Enabled = ((bool)(resources.GetObject("openFile.Enabled")));
			this.openFile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("openFile.FlatStyle")));
			this.openFile.Font = ((System.Drawing.Font)(resources.GetObject("openFile.Font")));
			this.openFile.Image = ((System.Drawing.Image)(resources.GetObject("openFile.Image")));
			this.openFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("openFile.ImageAlign")));
			this.openFile.ImageIndex = ((int)(resources.GetObject("openFile.ImageIndex")));
			this.openFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("openFile.ImeMode")));
			this.openFile.Location = ((System.Drawing.Point)(resources.GetObject("openFile.Location")));
			this.openFile.Name = "openFile";
			this.openFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("openFile.RightToLeft")));
			this.openFile.Size = ((System.Drawing.Size)(resources.GetObject("openFile.Size")));
			this.openFile.TabIndex = ((int)(resources.GetObject("openFile.TabIndex")));
			this.openFile.Text = resources.GetString("openFile.Text");
			this.openFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("openFile.TextAlign")));
			this.openFile.Visible = ((bool)(resources.GetObject("openFile.Visible")));
			this.openFile.Click += new System.EventHandler(this.of_click);
			// 
			// version10
			// 
			this.version10.AccessibleDescription = resources.GetString("version10.AccessibleDescription");
			this.version10.AccessibleName = resources.GetString("version10.AccessibleName");
			this.version10.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("version10.Anchor")));
			this.version10.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("version10.Appearance")));
			this.version10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("version10.BackgroundImage")));
			this.version10.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version10.CheckAlign")));
			this.version10.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("version10.Dock")));
			this.version10.Enabled = ((bool)(resources.GetObject("version10.Enabled")));
			this.version10.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("version10.FlatStyle")));
			this.version10.Font = ((System.Drawing.Font)(resources.GetObject("version10.Font")));
			this.version10.Image = ((System.Drawing.Image)(resources.GetObject("version10.Image")));
			this.version10.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version10.ImageAlign")));
			this.version10.ImageIndex = ((int)(resources.GetObject("version10.ImageIndex")));
			this.version10.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("version10.ImeMode")));
			this.version10.Location = ((System.Drawing.Point)(resources.GetObject("version10.Location")));
			this.version10.Name = "version10";
			this.version10.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("version10.RightToLeft")));
			this.version10.Size = ((System.Drawing.Size)(resources.GetObject("version10.Size")));
			this.version10.TabIndex = ((int)(resources.GetObject("version10.TabIndex")));
			this.version10.Text = resources.GetString("version10.Text");
			this.version10.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version10.TextAlign")));
			this.version10.Visible = ((bool)(resources.GetObject("version10.Visible")));
			// 
			// version11
			// 
			this.version11.AccessibleDescription = resources.GetString("version11.AccessibleDescription");
			this.version11.AccessibleName = resources.GetString("version11.AccessibleName");
			this.version11.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("version11.Anchor")));
			this.version11.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("version11.Appearance")));
			this.version11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("version11.BackgroundImage")));
			this.version11.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version11.CheckAlign")));
			this.version11.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("version11.Dock")));
			this.version11.Enabled = ((bool)(resources.GetObject("version11.Enabled")));
			this.version11.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("version11.FlatStyle")));
			this.version11.Font = ((System.Drawing.Font)(resources.GetObject("version11.Font")));
			this.version11.Image = ((System.Drawing.Image)(resources.GetObject("version11.Image")));
			this.version11.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version11.ImageAlign")));
			this.version11.ImageIndex = ((int)(resources.GetObject("version11.ImageIndex")));
			this.version11.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("version11.ImeMode")));
			this.version11.Location = ((System.Drawing.Point)(resources.GetObject("version11.Location")));
			this.version11.Name = "version11";
			this.version11.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("version11.RightToLeft")));
			this.version11.Size = ((System.Drawing.Size)(resources.GetObject("version11.Size")));
			this.version11.TabIndex = ((int)(resources.GetObject("version11.TabIndex")));
			this.version11.Text = resources.GetString("version11.Text");
			this.version11.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version11.TextAlign")));
			this.version11.Visible = ((bool)(resources.GetObject("version11.Visible")));
			// 
			// version12
			// 
			this.version12.AccessibleDescription = resources.GetString("version12.AccessibleDescription");
			this.version12.AccessibleName = resources.GetString("version12.AccessibleName");
			this.version12.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("version12.Anchor")));
			this.version12.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("version12.Appearance")));
			this.version12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("version12.BackgroundImage")));
			this.version12.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version12.CheckAlign")));
			this.version12.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("version12.Dock")));
			this.version12.Enabled = ((bool)(resources.GetObject("version12.Enabled")));
			this.version12.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("version12.FlatStyle")));
			this.version12.Font = ((System.Drawing.Font)(resources.GetObject("version12.Font")));
			this.version12.Image = ((System.Drawing.Image)(resources.GetObject("version12.Image")));
			this.version12.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version12.ImageAlign")));
			this.version12.ImageIndex = ((int)(resources.GetObject("version12.ImageIndex")));
			this.version12.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("version12.ImeMode")));
			this.version12.Location = ((System.Drawing.Point)(resources.GetObject("version12.Location")));
			this.version12.Name = "version12";
			this.version12.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("version12.RightToLeft")));
			this.version12.Size = ((System.Drawing.Size)(resources.GetObject("version12.Size")));
			this.version12.TabIndex = ((int)(resources.GetObject("version12.TabIndex")));
			this.version12.Text = resources.GetString("version12.Text");
			this.version12.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("version12.TextAlign")));
			this.version12.Visible = ((bool)(resources.GetObject("version12.Visible")));
			// 
			// ValidateWith
			// 
			this.ValidateWith.AccessibleDescription = resources.GetString("ValidateWith.AccessibleDescription");
			this.ValidateWith.AccessibleName = resources.GetString("ValidateWith.AccessibleName");
			this.ValidateWith.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ValidateWith.Anchor")));
			this.ValidateWith.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ValidateWith.BackgroundImage")));
			this.ValidateWith.Controls.Add(this.asItIs);
			this.ValidateWith.Controls.Add(this.intelligent);
			this.ValidateWith.Controls.Add(this.version11);
			this.ValidateWith.Controls.Add(this.version10);
			this.ValidateWith.Controls.Add(this.version12);
			this.ValidateWith.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ValidateWith.Dock")));
			this.ValidateWith.Enabled = ((bool)(resources.GetObject("ValidateWith.Enabled")));
			this.ValidateWith.Font = ((System.Drawing.Font)(resources.GetObject("ValidateWith.Font")));
			this.ValidateWith.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ValidateWith.ImeMode")));
			this.ValidateWith.Location = ((System.Drawing.Point)(resources.GetObject("ValidateWith.Location")));
			this.ValidateWith.Name = "ValidateWith";
			this.ValidateWith.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ValidateWith.RightToLeft")));
			this.ValidateWith.Size = ((System.Drawing.Size)(resources.GetObject("ValidateWith.Size")));
			this.ValidateWith.TabIndex = ((int)(resources.GetObject("ValidateWith.TabIndex")));
			this.ValidateWith.TabStop = false;
			this.ValidateWith.Text = resources.GetString("ValidateWith.Text");
			this.ValidateWith.Visible = ((bool)(resources.GetObject("ValidateWith.Visible")));
			// 
			// asItIs
			// 
			this.asItIs.AccessibleDescription = resources.GetString("asItIs.AccessibleDescription");
			this.asItIs.AccessibleName = resources.GetString("asItIs.AccessibleName");
			this.asItIs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("asItIs.Anchor")));
			this.asItIs.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("asItIs.Appearance")));
			this.asItIs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("asItIs.BackgroundImage")));
			this.asItIs.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("asItIs.CheckAlign")));
			this.asItIs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("asItIs.Dock")));
			this.asItIs.Enabled = ((bool)(resources.GetObject("asItIs.Enabled")));
			this.asItIs.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("asItIs.FlatStyle")));
			this.asItIs.Font = ((System.Drawing.Font)(resources.GetObject("asItIs.Font")));
			this.asItIs.Image = ((System.Drawing.Image)(resources.GetObject("asItIs.Image")));
			this.asItIs.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("asItIs.ImageAlign")));
			this.asItIs.ImageIndex = ((int)(resources.GetObject("asItIs.ImageIndex")));
			this.asItIs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("asItIs.ImeMode")));
			this.asItIs.Location = ((System.Drawing.Point)(resources.GetObject("asItIs.Location")));
			this.asItIs.Name = "asItIs";
			this.asItIs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("asItIs.RightToLeft")));
			this.asItIs.Size = ((System.Drawing.Size)(resources.GetObject("asItIs.Size")));
			this.asItIs.TabIndex = ((int)(resources.GetObject("asItIs.TabIndex")));
			this.asItIs.Text = resources.GetString("asItIs.Text");
			this.asItIs.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("asItIs.TextAlign")));
			this.asItIs.Visible = ((bool)(resources.GetObject("asItIs.Visible")));
			// 
			// intelligent
			// 
			this.intelligent.AccessibleDescription = resources.GetString("intelligent.AccessibleDescription");
			this.intelligent.AccessibleName = resources.GetString("intelligent.AccessibleName");
			this.intelligent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("intelligent.Anchor")));
			this.intelligent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("intelligent.Appearance")));
			this.intelligent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intelligent.BackgroundImage")));
			this.intelligent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("intelligent.CheckAlign")));
			this.intelligent.Checked = true;
			this.intelligent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("intelligent.Dock")));
			this.intelligent.Enabled = ((bool)(resources.GetObject("intelligent.Enabled")));
			this.intelligent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("intelligent.FlatStyle")));
			this.intelligent.Font = ((System.Drawing.Font)(resources.GetObject("intelligent.Font")));
			this.intelligent.Image = ((System.Drawing.Image)(resources.GetObject("intelligent.Image")));
			this.intelligent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("intelligent.ImageAlign")));
			this.intelligent.ImageIndex = ((int)(resources.GetObject("intelligent.ImageIndex")));
			this.intelligent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("intelligent.ImeMode")));
			this.intelligent.Location = ((System.Drawing.Point)(resources.GetObject("intelligent.Location")));
			this.intelligent.Name = "intelligent";
			this.intelligent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("intelligent.RightToLeft")));
			this.intelligent.Size = ((System.Drawing.Size)(resources.GetObject("intelligent.Size")));
			this.intelligent.TabIndex = ((int)(resources.GetObject("intelligent.TabIndex")));
			this.intelligent.TabStop = true;
			this.intelligent.Text = resources.GetString("intelligent.Text");
			this.intelligent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("intelligent.TextAlign")));
			this.intelligent.Visible = ((bool)(resources.GetObject("intelligent.Visible")));
			// 
			// Eastlogo
			// 
			this.Eastlogo.AccessibleDescription = resources.GetString("Eastlogo.AccessibleDescription");
			this.Eastlogo.AccessibleName = resources.GetString("Eastlogo.AccessibleName");
			this.Eastlogo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Eastlogo.Anchor")));
			this.Eastlogo.BackColor = System.Drawing.Color.LightGray;
			this.Eastlogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Eastlogo.BackgroundImage")));
			this.Eastlogo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Eastlogo.Dock")));
			this.Eastlogo.Enabled = ((bool)(resources.GetObject("Eastlogo.Enabled")));
			this.Eastlogo.Font = ((System.Drawing.Font)(resources.GetObject("Eastlogo.Font")));
			this.Eastlogo.Image = ((System.Drawing.Image)(resources.GetObject("Eastlogo.Image")));
			this.Eastlogo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Eastlogo.ImeMode")));
			this.Eastlogo.Location = ((System.Drawing.Point)(resources.GetObject("Eastlogo.Location")));
			this.Eastlogo.Name = "Eastlogo";
			this.Eastlogo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Eastlogo.RightToLeft")));
			this.Eastlogo.Size = ((System.Drawing.Size)(resources.GetObject("Eastlogo.Size")));
			this.Eastlogo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("Eastlogo.SizeMode")));
			this.Eastlogo.TabIndex = ((int)(resources.GetObject("Eastlogo.TabIndex")));
			this.Eastlogo.TabStop = false;
			this.Eastlogo.Text = resources.GetString("Eastlogo.Text");
			this.Eastlogo.Visible = ((bool)(resources.GetObject("Eastlogo.Visible")));
			// 
			// lv
			// 
			this.lv.AccessibleDescription = resources.GetString("lv.AccessibleDescription");
			this.lv.AccessibleName = resources.GetString("lv.AccessibleName");
			this.lv.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lv.Alignment")));
			this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lv.Anchor")));
			this.lv.BackColor = System.Drawing.Color.White;
			this.lv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lv.BackgroundImage")));
			this.lv.CausesValidation = false;
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				 this.st,
																				 this.ln,
																				 this.idx,
																				 this.ms,
																				 this.an,
																				 this.av,
																				 this.sc,
																				 this.xp,
																				 this.un,
																				 this.sp});
			this.lv.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lv.Dock")));
			this.lv.Enabled = ((bool)(resources.GetObject("lv.Enabled")));
			this.lv.Font = ((System.Drawing.Font)(resources.GetObject("lv.Font")));
			this.lv.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.HideSelection = false;
			this.lv.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lv.ImeMode")));
			this.lv.LabelWrap = ((bool)(resources.GetObject("lv.LabelWrap")));
			this.lv.Location = ((System.Drawing.Point)(resources.GetObject("lv.Location")));
			this.lv.MultiSelect = false;
			this.lv.Name = "lv";
			this.lv.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lv.RightToLeft")));
			this.lv.Size = ((System.Drawing.Size)(resources.GetObject("lv.Size")));
			this.lv.TabIndex = ((int)(resources.GetObject("lv.TabIndex")));
			this.lv.Text = resources.GetString("lv.Text");
			this.lv.View = System.Windows.Forms.View.Details;
			this.lv.Visible = ((bool)(resources.GetObject("lv.Visible")));
			this.lv.Click += new System.EventHandler(this.item_click);
			// 
			// st
			// 
			this.st.Text = resources.GetString("st.Text");
			this.st.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("st.TextAlign")));
			this.st.Width = ((int)(resources.GetObject("st.Width")));
			// 
			// ln
			// 
			this.ln.Text = resources.GetString("ln.Text");
			this.ln.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ln.TextAlign")));
			this.ln.Width = ((int)(resources.GetObject("ln.Width")));
			// 
			// idx
			// 
			this.idx.Text = resources.GetString("idx.Text");
			this.idx.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("idx.TextAlign")));
			this.idx.Width = ((int)(resources.GetObject("idx.Width")));
			// 
			// ms
			// 
			this.ms.Text = resources.GetString("ms.Text");
			this.ms.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ms.TextAlign")));
			this.ms.Width = ((int)(resources.GetObject("ms.Width")));
			// 
			// an
			// 
			this.an.Text = resources.GetString("an.Text");
			this.an.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("an.TextAlign")));
			this.an.Width = ((int)(resources.GetObject("an.Width")));
			// 
			// av
			// 
			this.av.Text = resources.GetString("av.Text");
			this.av.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("av.TextAlign")));
			this.av.Width = ((int)(resources.GetObject("av.Width")));
			// 
			// sc
			// 
			this.sc.Text = resources.GetString("sc.Text");
			this.sc.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sc.TextAlign")));
			this.sc.Width = ((int)(resources.GetObject("sc.Width")));
			// 
			// xp
			// 
			this.xp.Text = resources.GetString("xp.Text");
			this.xp.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("xp.TextAlign")));
			this.xp.Width = ((int)(resources.GetObject("xp.Width")));
			// 
			// un
			// 
			this.un.Text = resources.GetString("un.Text");
			this.un.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("un.TextAlign")));
			this.un.Width = ((int)(resources.GetObject("un.Width")));
			// 
			// sp
			// 
			this.sp.Text = resources.GetString("sp.Text");
			this.sp.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sp.TextAlign")));
			this.sp.Width = ((int)(resources.GetObject("sp.Width")));
			// 
			// rWarning
			// 
			this.rWarning.AccessibleDescription = resources.GetString("rWarning.AccessibleDescription");
			this.rWarning.AccessibleName = resources.GetString("rWarning.AccessibleName");
			this.rWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rWarning.Anchor")));
			this.rWarning.AutoSize = ((bool)(resources.GetObject("rWarning.AutoSize")));
			this.rWarning.BackColor = System.Drawing.Color.LightGray;
			this.rWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rWarning.Dock")));
			this.rWarning.Enabled = ((bool)(resources.GetObject("rWarning.Enabled")));
			this.rWarning.Font = ((System.Drawing.Font)(resources.GetObject("rWarning.Font")));
			this.rWarning.ForeColor = System.Drawing.Color.MediumVioletRed;
			this.rWarning.Image = ((System.Drawing.Image)(resources.GetObject("rWarning.Image")));
			this.rWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rWarning.ImageAlign")));
			this.rWarning.ImageIndex = ((int)(resources.GetObject("rWarning.ImageIndex")));
			this.rWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rWarning.ImeMode")));
			this.rWarning.Location = ((System.Drawing.Point)(resources.GetObject("rWarning.Location")));
			this.rWarning.Name = "rWarning";
			this.rWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rWarning.RightToLeft")));
			this.rWarning.Size = ((System.Drawing.Size)(resources.GetObject("rWarning.Size")));
			this.rWarning.TabIndex = ((int)(resources.GetObject("rWarning.TabIndex")));
			this.rWarning.Text = resources.GetString("rWarning.Text");
			this.rWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rWarning.TextAlign")));
			this.rWarning.Visible = ((bool)(resources.GetObject("rWarning.Visible")));
			// 
			// l2
			// 
			this.l2.AccessibleDescription = resources.GetString("l2.AccessibleDescription");
			this.l2.AccessibleName = resources.GetString("l2.AccessibleName");
			this.l2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("l2.Anchor")));
			this.l2.AutoSize = ((bool)(resources.GetObject("l2.AutoSize")));
			this.l2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("l2.Dock")));
			this.l2.Enabled = ((bool)(resources.GetObject("l2.Enabled")));
			this.l2.Font = ((System.Drawing.Font)(resources.GetObject("l2.Font")));
			this.l2.ForeColor = System.Drawing.Color.Red;
			this.l2.Image = ((System.Drawing.Image)(resources.GetObject("l2.Image")));
			this.l2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l2.ImageAlign")));
			this.l2.ImageIndex = ((int)(resources.GetObject("l2.ImageIndex")));
			this.l2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("l2.ImeMode")));
			this.l2.Location = ((System.Drawing.Point)(resources.GetObject("l2.Location")));
			this.l2.Name = "l2";
			this.l2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("l2.RightToLeft")));
			this.l2.Size = ((System.Drawing.Size)(resources.GetObject("l2.Size")));
			this.l2.TabIndex = ((int)(resources.GetObject("l2.TabIndex")));
			this.l2.Text = resources.GetString("l2.Text");
			this.l2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l2.TextAlign")));
			this.l2.Visible = ((bool)(resources.GetObject("l2.Visible")));
			// 
			// l3
			// 
			this.l3.AccessibleDescription = resources.GetString("l3.AccessibleDescription");
			this.l3.AccessibleName = resources.GetString("l3.AccessibleName");
			this.l3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("l3.Anchor")));
			this.l3.AutoSize = ((bool)(resources.GetObject("l3.AutoSize")));
			this.l3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("l3.Dock")));
			this.l3.Enabled = ((bool)(resources.GetObject("l3.Enabled")));
			this.l3.Font = ((System.Drawing.Font)(resources.GetObject("l3.Font")));
			this.l3.Image = ((System.Drawing.Image)(resources.GetObject("l3.Image")));
			this.l3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l3.ImageAlign")));
			this.l3.ImageIndex = ((int)(resources.GetObject("l3.ImageIndex")));
			this.l3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("l3.ImeMode")));
			this.l3.Location = ((System.Drawing.Point)(resources.GetObject("l3.Location")));
			this.l3.Name = "l3";
			this.l3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("l3.RightToLeft")));
			this.l3.Size = ((System.Drawing.Size)(resources.GetObject("l3.Size")));
			this.l3.TabIndex = ((int)(resources.GetObject("l3.TabIndex")));
			this.l3.Text = resources.GetString("l3.Text");
			this.l3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l3.TextAlign")));
			this.l3.Visible = ((bool)(resources.GetObject("l3.Visible")));
			// 
			// rError
			// 
			this.rError.AccessibleDescription = resources.GetString("rError.AccessibleDescription");
			this.rError.AccessibleName = resources.GetString("rError.AccessibleName");
			this.rError.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rError.Anchor")));
			this.rError.AutoSize = ((bool)(resources.GetObject("rError.AutoSize")));
			this.rError.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rError.Dock")));
			this.rError.Enabled = ((bool)(resources.GetObject("rError.Enabled")));
			this.rError.Font = ((System.Drawing.Font)(resources.GetObject("rError.Font")));
			this.rError.ForeColor = System.Drawing.Color.Red;
			this.rError.Image = ((System.Drawing.Image)(resources.GetObject("rError.Image")));
			this.rError.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rError.ImageAlign")));
			this.rError.ImageIndex = ((int)(resources.GetObject("rError.ImageIndex")));
			this.rError.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rError.ImeMode")));
			this.rError.Location = ((System.Drawing.Point)(resources.GetObject("rError.Location")));
			this.rError.Name = "rError";
			this.rError.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rError.RightToLeft")));
			this.rError.Size = ((System.Drawing.Size)(resources.GetObject("rError.Size")));
			this.rError.TabIndex = ((int)(resources.GetObject("rError.TabIndex")));
			this.rError.Text = resources.GetString("rError.Text");
			this.rError.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rError.TextAlign")));
			this.rError.Visible = ((bool)(resources.GetObject("rError.Visible")));
			// 
			// rTotal
			// 
			this.rTotal.AccessibleDescription = resources.GetString("rTotal.AccessibleDescription");
			this.rTotal.AccessibleName = resources.GetString("rTotal.AccessibleName");
			this.rTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rTotal.Anchor")));
			this.rTotal.AutoSize = ((bool)(resources.GetObject("rTotal.AutoSize")));
			this.rTotal.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rTotal.Dock")));
			this.rTotal.Enabled = ((bool)(resources.GetObject("rTotal.Enabled")));
			this.rTotal.Font = ((System.Drawing.Font)(resources.GetObject("rTotal.Font")));
			this.rTotal.Image = ((System.Drawing.Image)(resources.GetObject("rTotal.Image")));
			this.rTotal.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rTotal.ImageAlign")));
			this.rTotal.ImageIndex = ((int)(resources.GetObject("rTotal.ImageIndex")));
			this.rTotal.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rTotal.ImeMode")));
			this.rTotal.Location = ((System.Drawing.Point)(resources.GetObject("rTotal.Location")));
			this.rTotal.Name = "rTotal";
			this.rTotal.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rTotal.RightToLeft")));
			this.rTotal.Size = ((System.Drawing.Size)(resources.GetObject("rTotal.Size")));
			this.rTotal.TabIndex = ((int)(resources.GetObject("rTotal.TabIndex")));
			this.rTotal.Text = resources.GetString("rTotal.Text");
			this.rTotal.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rTotal.TextAlign")));
			this.rTotal.Visible = ((bool)(resources.GetObject("rTotal.Visible")));
			// 
			// l5
			// 
			this.l5.AccessibleDescription = resources.GetString("l5.AccessibleDescription");
			this.l5.AccessibleName = resources.GetString("l5.AccessibleName");
			this.l5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("l5.Anchor")));
			this.l5.AutoSize = ((bool)(resources.GetObject("l5.AutoSize")));
			this.l5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("l5.Dock")));
			this.l5.Enabled = ((bool)(resources.GetObject("l5.Enabled")));
			this.l5.Font = ((System.Drawing.Font)(resources.GetObject("l5.Font")));
			this.l5.ForeColor = System.Drawing.Color.Red;
			this.l5.Image = ((System.Drawing.Image)(resources.GetObject("l5.Image")));
			this.l5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l5.ImageAlign")));
			this.l5.ImageIndex = ((int)(resources.GetObject("l5.ImageIndex")));
			this.l5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("l5.ImeMode")));
			this.l5.Location = ((System.Drawing.Point)(resources.GetObject("l5.Location")));
			this.l5.Name = "l5";
			this.l5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("l5.RightToLeft")));
			this.l5.Size = ((System.Drawing.Size)(resources.GetObject("l5.Size")));
			this.l5.TabIndex = ((int)(resources.GetObject("l5.TabIndex")));
			this.l5.Text = resources.GetString("l5.Text");
			this.l5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l5.TextAlign")));
			this.l5.Visible = ((bool)(resources.GetObject("l5.Visible")));
			// 
			// csv
			// 
			this.csv.AccessibleDescription = resources.GetString("csv.AccessibleDescription");
			this.csv.AccessibleName = resources.GetString("csv.AccessibleName");
			this.csv.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("csv.Anchor")));
			this.csv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("csv.BackgroundImage")));
			this.csv.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("csv.Dock")));
			this.csv.Enabled = ((bool)(resources.GetObject("csv.Enabled")));
			this.csv.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("csv.FlatStyle")));
			this.csv.Font = ((System.Drawing.Font)(resources.GetObject("csv.Font")));
			this.csv.Image = ((System.Drawing.Image)(resources.GetObject("csv.Image")));
			this.csv.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("csv.ImageAlign")));
			this.csv.ImageIndex = ((int)(resources.GetObject("csv.ImageIndex")));
			this.csv.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("csv.ImeMode")));
			this.csv.Location = ((System.Drawing.Point)(resources.GetObject("csv.Location")));
			this.csv.Name = "csv";
			this.csv.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("csv.RightToLeft")));
			this.csv.Size = ((System.Drawing.Size)(resources.GetObject("csv.Size")));
			this.csv.TabIndex = ((int)(resources.GetObject("csv.TabIndex")));
			this.csv.Text = resources.GetString("csv.Text");
			this.csv.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("csv.TextAlign")));
			this.csv.Visible = ((bool)(resources.GetObject("csv.Visible")));
			this.csv.Click += new System.EventHandler(this.save_click);
			// 
			// IPTCLogo
			// 
			this.IPTCLogo.AccessibleDescription = resources.GetString("IPTCLogo.AccessibleDescription");
			this.IPTCLogo.AccessibleName = resources.GetString("IPTCLogo.AccessibleName");
			this.IPTCLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("IPTCLogo.Anchor")));
			this.IPTCLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IPTCLogo.BackgroundImage")));
			this.IPTCLogo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("IPTCLogo.Dock")));
			this.IPTCLogo.Enabled = ((bool)(resources.GetObject("IPTCLogo.Enabled")));
			this.IPTCLogo.Font = ((System.Drawing.Font)(resources.GetObject("IPTCLogo.Font")));
			this.IPTCLogo.Image = ((System.Drawing.Image)(resources.GetObject("IPTCLogo.Image")));
			this.IPTCLogo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("IPTCLogo.ImeMode")));
			this.IPTCLogo.Location = ((System.Drawing.Point)(resources.GetObject("IPTCLogo.Location")));
			this.IPTCLogo.Name = "IPTCLogo";
			this.IPTCLogo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("IPTCLogo.RightToLeft")));
			this.IPTCLogo.Size = ((System.Drawing.Size)(resources.GetObject("IPTCLogo.Size")));
			this.IPTCLogo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("IPTCLogo.SizeMode")));
			this.IPTCLogo.TabIndex = ((int)(resources.GetObject("IPTCLogo.TabIndex")));
			this.IPTCLogo.TabStop = false;
			this.IPTCLogo.Text = resources.GetString("IPTCLogo.Text");
			this.IPTCLogo.Visible = ((bool)(resources.GetObject("IPTCLogo.Visible")));
			// 
			// profileName
			// 
			this.profileName.AccessibleDescription = resources.GetString("profileName.AccessibleDescription");
			this.profileName.AccessibleName = resources.GetString("profileName.AccessibleName");
			this.profileName.AllowDrop = true;
			this.profileName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("profileName.Anchor")));
			this.profileName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("profileName.BackgroundImage")));
			this.profileName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("profileName.Dock")));
			this.profileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.profileName.DropDownWidth = 150;
			this.profileName.Enabled = ((bool)(resources.GetObject("profileName.Enabled")));
			this.profileName.Font = ((System.Drawing.Font)(resources.GetObject("profileName.Font")));
			this.profileName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("profileName.ImeMode")));
			this.profileName.IntegralHeight = ((bool)(resources.GetObject("profileName.IntegralHeight")));
			this.profileName.ItemHeight = ((int)(resources.GetObject("profileName.ItemHeight")));
			this.profileName.Location = ((System.Drawing.Point)(resources.GetObject("profileName.Location")));
			this.profileName.MaxDropDownItems = ((int)(resources.GetObject("profileName.MaxDropDownItems")));
			this.profileName.MaxLength = ((int)(resources.GetObject("profileName.MaxLength")));
			this.profileName.Name = "profileName";
			this.profileName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("profileName.RightToLeft")));
			this.profileName.Size = ((System.Drawing.Size)(resources.GetObject("profileName.Size")));
			this.profileName.TabIndex = ((int)(resources.GetObject("profileName.TabIndex")));
			this.profileName.Text = resources.GetString("profileName.Text");
			this.profileName.Visible = ((bool)(resources.GetObject("profileName.Visible")));
			this.profileName.SelectionChangeCommitted += new System.EventHandler(this.Select_changed);
			// 
			// l4
			// 
			this.l4.AccessibleDescription = resources.GetString("l4.AccessibleDescription");
			this.l4.AccessibleName = resources.GetString("l4.AccessibleName");
			this.l4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("l4.Anchor")));
			this.l4.AutoSize = ((bool)(resources.GetObject("l4.AutoSize")));
			this.l4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("l4.Dock")));
			this.l4.Enabled = ((bool)(resources.GetObject("l4.Enabled")));
			this.l4.Font = ((System.Drawing.Font)(resources.GetObject("l4.Font")));
			this.l4.Image = ((System.Drawing.Image)(resources.GetObject("l4.Image")));
			this.l4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l4.ImageAlign")));
			this.l4.ImageIndex = ((int)(resources.GetObject("l4.ImageIndex")));
			this.l4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("l4.ImeMode")));
			this.l4.Location = ((System.Drawing.Point)(resources.GetObject("l4.Location")));
			this.l4.Name = "l4";
			this.l4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("l4.RightToLeft")));
			this.l4.Size = ((System.Drawing.Size)(resources.GetObject("l4.Size")));
			this.l4.TabIndex = ((int)(resources.GetObject("l4.TabIndex")));
			this.l4.Text = resources.GetString("l4.Text");
			this.l4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("l4.TextAlign")));
			this.l4.Visible = ((bool)(resources.GetObject("l4.Visible")));
			// 
			// editProfile
			// 
			this.editProfile.AccessibleDescription = resources.GetString("editProfile.AccessibleDescription");
			this.editProfile.AccessibleName = resources.GetString("editProfile.AccessibleName");
			this.editProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editProfile.Anchor")));
			this.editProfile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editProfile.BackgroundImage")));
			this.editProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editProfile.Dock")));
			this.editProfile.Enabled = ((bool)(resources.GetObject("editProfile.Enabled")));
			this.editProfile.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("editProfile.FlatStyle")));
			this.editProfile.Font = ((System.Drawing.Font)(resources.GetObject("editProfile.Font")));
			this.editProfile.Image = ((System.Drawing.Image)(resources.GetObject("editProfile.Image")));
			this.editProfile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editProfile.ImageAlign")));
			this.editProfile.ImageIndex = ((int)(resources.GetObject("editProfile.ImageIndex")));
			this.editProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editProfile.ImeMode")));
			this.editProfile.Location = ((System.Drawing.Point)(resources.GetObject("editProfile.Location")));
			this.editProfile.Name = "editProfile";
			this.editProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editProfile.RightToLeft")));
			this.editProfile.Size = ((System.Drawing.Size)(resources.GetObject("editProfile.Size")));
			this.editProfile.TabIndex = ((int)(resources.GetObject("editProfile.TabIndex")));
			this.editProfile.Text = resources.GetString("editProfile.Text");
			this.editProfile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editProfile.TextAlign")));
			this.editProfile.Visible = ((bool)(resources.GetObject("editProfile.Visible")));
			this.editProfile.Click += new System.EventHandler(this.edit_click);
			// 
			// newsmlck
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.LightGray;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CausesValidation = false;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.editProfile);
			this.Controls.Add(this.l4);
			this.Controls.Add(this.profileName);
			this.Controls.Add(this.ValidateWith);
			this.Controls.Add(this.IPTCLogo);
			this.Controls.Add(this.csv);
			this.Controls.Add(this.l5);
			this.Controls.Add(this.rTotal);
			this.Controls.Add(this.rError);
			this.Controls.Add(this.l3);
			this.Controls.Add(this.l2);
			this.Controls.Add(this.rWarning);
			this.Controls.Add(this.Eastlogo);
			this.Controls.Add(this.openFile);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.l1);
			this.Controls.Add(this.url);
			this.Controls.Add(this.lv);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "newsmlck";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.closing_process);
			this.Enter += new System.EventHandler(this.ok_click);
			this.ValidateWith.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Runs the form on a single-threaded apartment thread, which the file dialogs and the
			// COM editor need.
			Application.Run(new newsmlck());
		}

        /// <summary>
        /// Starts a check from the OK button or the form's Enter event. The button is disabled for
        /// the run; with an empty path nothing is checked, csv is disabled and ok stays disabled.
        /// </summary>
        private void ok_click(object sender, System.EventArgs e) {
            okCount=0; schemaCount=0; warningCount=0; errorCount=0; 
            ok.Enabled=false;
            clearResults();
            if (url.TextLength==0) csv.Enabled=false;
            else{
                openFile.Enabled=false;
                ok_clicked();
                resultCounts();
            }
        }
        /// <summary>
        /// Compares the current time with a fixed cutoff written in the code; once it has passed,
        /// no check runs, a message is shown and only openFile is enabled again.
        /// </summary>
        private void ok_clicked(){
            DateTime dt=DateTime.Now;
            if (dt>Convert.ToDateTime("2004/04/01 00:00:00")){
                MessageBox.Show("The usage time has expired.");
                ok.Enabled=false;
                openFile.Enabled=true;
            }
            else {
                checkDocument();
            }
        }
        /// <summary>
        /// The check itself, behind the expiry check of ok_clicked.
        /// </summary>
        private void checkDocument(){
            bool flag=false;
            csv.Enabled=false;
            // A first row with Error 100 marks the start and shows the path; a successful run ends
            // with a matching Completed row.
            newsml.resultItem item=new newsml.resultItem();
            item.Message="Starting ...";
            item.Path=url.Text;
            item.Error=100;
            newsml.addViewItem(item,lv);
            lv.Refresh();
            try{
            Cursor.Current=Cursors.WaitCursor;

            // Clearing here keeps entry positions equal to the aindex numbers written in this run
            // only.
            actionInfo.Clear();

            // Validation rows are added to lv first, so they appear above the check results.
            flag=ValidateDocument(url.Text);
            lv.Refresh();

            ArrayList topicSets=new ArrayList();    // Define topicset
            ArrayList hrefTopicSets=new ArrayList();
            
            ArrayList Catalogs=new ArrayList();     // catalog information
            // load default catalogs
            if (Catalogs.Count==0){
                // Loads the default catalogs, then the ISO language and country topic sets; stored
                // with flag 0 they become topicSets[0] and topicSets[1], which IsValidLangFormat
                // indexes directly. The paths are relative to the working directory.
                newsml.readDefCatalog(Catalogs);
                // Records where the default catalogs end before any document catalog is added.
                defaultTopicsetNumber=Catalogs.Count;
                flag= storeTopics(topicSets, hrefTopicSets, Catalogs, "topicsets/010/topicset.iso-language.xml",0);
                flag= storeTopics(topicSets, hrefTopicSets, Catalogs, "topicsets/010/topicset.iso-country.xml",0);
            }

            XmlDocument doc=new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver=null; 
            // Keeping whitespace means the copies saved later keep the source's line breaks, so
            // the line numbers lineInfo reads back match the checked file.
            doc.PreserveWhitespace=true;
            doc.Load(url.Text);
            // InitialFlags runs on the loaded document with the profile before any catalog work.
            newsml.InitialFlags(doc, profs);

            // Href catalogs are read before the inline ones, and both before setActionInfo,
            // because setActionInfo's scope XPath matches the cindex attributes these two steps
            // write.
            flag=setHrefCatalogs(doc,Catalogs);

            XmlNodeList nodes;
            string xpath;
            // set topicset catalogs    
            xpath="//Catalog/Resource";
            nodes=doc.SelectNodes(xpath);

            // Inline Catalog resources are read with index -1, so setCatalogs groups them and
            // stamps cindex itself.
            flag=setCatalogs(doc,nodes,Catalogs,"",-1);

            FillInUrnsAndUrls(Catalogs,defaultTopicsetNumber);

            // Builds one actionInfo entry per element matched by a catalog's DefaultVocabularyFor
            // context and writes aindex on those elements.
            flag=setActionInfo(topicSets,hrefTopicSets,Catalogs,doc);

            // Vocabulary and AllowedValues attributes name a topic set directly; each element
            // carrying one gets its own entry, after the catalog entries.
            flag=Vocabulary(topicSets,hrefTopicSets,Catalogs,doc,"Vocabulary");
            flag=Vocabulary(topicSets,hrefTopicSets,Catalogs,doc,"AllowedValues");

            ArrayList newsmlErrors=new ArrayList();
            ArrayList newsmlWarnings=new ArrayList();
            ArrayList newsmlOks=new ArrayList();

            //  Internal checking code
            //  set negative aindex
            negaAIndex(doc);

            //  Check if Euids are unique within a given type of element
            IsEuidUnique(doc);

            //  Check if language format follows RFC3066
            if (profs.LanguageRFC3066)
                IsValidLangFormat(doc,Catalogs,topicSets,actionInfo,profs);

            //  Option check goes here
            newsml.OptionCheck optionCheck=new checkerLib.newsml.OptionCheck();
            // The profile-driven checks from checkerLib run after the internal checks above and
            // before emptyIndex.
            optionCheck.OptionCheckings(doc, Catalogs, actionInfo, profs, defaultTopicsetNumber,
                            url.Text);

            //  clear eindex with empty string
            emptyIndex(doc,actionInfo);

            // Line numbers are assigned only now, after every entry that an aindex refers to
            // exists.
            flag=lineInfo(actionInfo, doc);

            // Saves the fully marked copy beside the document for item_click; it is deleted on
            // closing.
            XMLSpyFilename=newsml.pathFinder(doc.BaseURI,"xmlspy~tmp.xml");
            doc.Save(XMLSpyFilename);

            //  Error list
            //  Second round checking

            nodes=doc.SelectNodes("//@aindex/..");
            // Second round: every element that still has aindex goes through actionCheck, which
            // sorts its results into the three lists.
            foreach (XmlNode n in nodes){
                string ind=newsml.attriValue(n,"aindex","");
                string[] aIndex=ind.Split(',');
                // Only the first index decides. With ResolutionForFormalNameAndNotation on, every
                // element is checked; otherwise an element whose first index is negative, such as
                // "-1,4", is skipped. Convert.ToInt16 limits an index to 32767, and a larger one
                // throws OverflowException, reported by the catch below.
                int tmp=Convert.ToInt16(aIndex[0].ToString(),10);
                if (profs.ResolutionForFormalNameAndNotation)
                    newsml.actionCheck(topicSets,hrefTopicSets,Catalogs,actionInfo,newsmlOks,newsmlWarnings,newsmlErrors,aIndex);
                else {
                    if (tmp>-1)
                        newsml.actionCheck(topicSets,hrefTopicSets,Catalogs,actionInfo,newsmlOks,newsmlWarnings,newsmlErrors,aIndex);
                }
            }

            // Counts are taken from the lists; resultCounts later adds schemaCount to the errors.
            okCount=newsmlOks.Count;
            errorCount=newsmlErrors.Count;
            warningCount=newsmlWarnings.Count;
            // Rows go in the order errors, then warnings, then a blank separator only when either
            // list is non-empty, then OKs.
            for (int i=0;i<newsmlErrors.Count;i++)
                newsml.addViewItem((newsml.resultItem)newsmlErrors[i],lv);
            for (int i=0;i<newsmlWarnings.Count;i++)
                newsml.addViewItem((newsml.resultItem)newsmlWarnings[i],lv);
            if (newsmlErrors.Count>0 || newsmlWarnings.Count>0)
                newsml.emptyLine(lv);
            for (int i=0;i<newsmlOks.Count;i++)
                newsml.addViewItem((newsml.resultItem)newsmlOks[i],lv);

            item=new newsml.resultItem();
            item.Message="Completed";
            item.Error=100;

            newsml.addViewItem(item,lv);

            // Buttons are enabled again only after a completed run; after an exception the catch
            // shows the message and finally re-enables only openFile.
            csv.Enabled=true;
            ok.Enabled=true;
            openFile.Enabled=true;
            }
            catch (Exception ex) {
                MessageBox.Show("An error has occurred!\r\n\r\n" + ex.Message);
            }
            finally {
                // Restores the form's own cursor even after a failure.
                Cursor.Current = this.Cursor;
                openFile.Enabled=true;
            }
        }
        /// <summary>
        /// Marks elements whose aindex holds a negative entry. "-1" is removed from aindex and the
        /// element gets an eindex of code 103 for FormalName or 102 for Notation, FormalName
        /// winning when both exist. Example: FormalName "ABC" with aindex "-1" ends with aindex ""
        /// and eindex "103:FormalName:ABC". Elements with neither attribute are left as they are.
        /// </summary>
        private void negaAIndex(XmlDocument doc){
            XmlNodeList nodes=doc.SelectNodes("//*[contains(@aindex, '-') = true()]");
            foreach (XmlNode n in nodes){
                if (n.Attributes["FormalName"]!=null){
                    string aIndex=n.Attributes["aindex"].Value.ToString();
                    aIndex=aIndex.Replace("-1","");
                    newsml.insertAttri(doc,n,"aindex",aIndex);
                    string f=n.Attributes["FormalName"].Value.ToString();
                    newsml.insertAttri(doc,n,"eindex","103:FormalName:"+f);
                }
                else if (n.Attributes["Notation"]!=null){
                    string aIndex=n.Attributes["aindex"].Value.ToString();
                    aIndex=aIndex.Replace("-1","");
                    newsml.insertAttri(doc,n,"aindex",aIndex);
                    string f=n.Attributes["Notation"].Value.ToString();
                    newsml.insertAttri(doc,n,"eindex","102:Notation:"+f);
                }
            }
        }
        /// <summary>
        /// The error total includes schema errors. Example: 3 OKs, 2 check errors, 1 schema error
        /// and 4 warnings give "Error: 3", "Warning: 4" and "Total: 10".
        /// </summary>
        private void resultCounts(){
            int d=errorCount+schemaCount;
            rError.Text="Error: "+d;
            rWarning.Text="Warning: "+warningCount;
            int t=okCount+d+warningCount;
            rTotal.Text="Total: "+t;
        }
        /// <summary>
        /// Empties the total labels and the list, then repaints so the cleared state shows before a
        /// long check.
        /// </summary>
        private void clearResults(){
            rWarning.Text="";
            rError.Text="";
            rTotal.Text="";
            lv.Items.Clear();
            this.Refresh();
        }
        /// <summary>
        /// Gives every referenced actionInfo entry the line of its element. The document is saved
        /// to a temp file beside it and re-read with XmlTextReader, whose IXmlLineInfo gives the
        /// line of each start tag; the temp file is deleted at the end.
        /// </summary>
        private static bool lineInfo(ArrayList actionInfo,XmlDocument doc){
            string tmpFilename=newsml.pathFinder(doc.BaseURI,"temp-newsml~.xml");
            doc.Save(tmpFilename);
            XmlTextReader reader=new XmlTextReader(tmpFilename);
            reader.XmlResolver=null;
            IXmlLineInfo lI= reader;
            if (lI.HasLineInfo()){
                while (reader.Read()){
                    if (reader.NodeType==XmlNodeType.Element){
                        // The attribute loop is left after the first aindex is handled, so each
                        // element is processed once.
                        for (int i=0;i<reader.AttributeCount;i++){
                            string aindex=reader.GetAttribute("aindex");
                            if (aindex!=null){
                                int lineN=lI.LineNumber;
                                string[] ind=aindex.Split(',');
                                int tmp=Convert.ToInt16(ind[0].ToString(),10);
                                if (tmp>-1){
                                    for (int j=0;j<ind.Length;j++){
                                        int t=Convert.ToInt16(ind[j],10);
                                        newsml.actionInfo a=(newsml.actionInfo)actionInfo[t];
                                        a.Line=lineN.ToString();
                                        // The changed entry is put back into the list, as needed
                                        // when the entry type is a struct.
                                        actionInfo[t]=a;
                                    }
                                    break;
                               }
                            }
                        }
                    }
                }
            }
            reader.Close();
            System.IO.File.Delete(tmpFilename);
            return true;
        }
        /// <summary>
        /// For each catalog with a Context, turns that context into an XPath, finds the catalog's
        /// scope node and hands its matching elements to setTopicSet. n is passed by ref, so
        /// numbering continues across catalogs. Catalogs with an empty Context are skipped.
        /// </summary>
        private bool setActionInfo(ArrayList topicSets, ArrayList hrefTopicSets, ArrayList catalogs, XmlDocument doc){
            bool flag=false;
            int n=0;
            for (int i=0;i<catalogs.Count;i++){
                string attriName="";
                newsml.catalogInfo cI=(newsml.catalogInfo)catalogs[i];
                string context=cI.Context;
                if (context.Length==0){
                    continue;
                }
                attriName=NewsmlContext(ref context);

                string scope=cI.Scope;
                // A non-root scope is made absolute and tied to the cindex stamped on that node.
                // Example: Scope "NewsML/NewsItem/" with CIndex 3 becomes
                // "/NewsML/NewsItem[@cindex='3']".
                if (scope!="/"){
                    scope="/"+scope;
                    scope=scope.TrimEnd('/');
                    scope=scope+"[@cindex='"+cI.CIndex+"']";
                }

                // The namespace manager has no prefixes added, so context paths must be
                // unprefixed.
                NameTable nt = new NameTable();
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
                // SelectSingleNode takes the first match only; when nothing matches, the catalog
                // yields no entries.
                XmlNode node=doc.SelectSingleNode(scope);
                if (node!=null){
                    XmlNodeList nodes=node.SelectNodes(context,nsmgr);
                        setTopicSet(nodes,catalogs,topicSets,hrefTopicSets,cI,attriName,ref n,doc);
                }
            }
            return flag;
        }
        private string NewsmlContext(ref string context){
            string attriName="";
            string[] path=context.Split('/');
            int l=path.Length;
            if (path[l-1].IndexOf("@")==-1){
                context=context+"/@FormalName";
                attriName="FormalName";
            }else
                attriName=path[l-1].Replace("@","");
            string fc=context.Substring(0,1);
            if (fc=="@")
                context=".//*/"+context;
            else
                if (fc!="." && fc!="/")
                context=".//"+context;
            context=context+"/..";
            return attriName;
        }
        /// <summary>
        /// Gives each element carrying the named attribute (Vocabulary or AllowedValues) an
        /// actionInfo entry for the topic set that attribute names. A value starting with "#"
        /// points into the document itself and is kept as it is; any other value is resolved
        /// against the document's base URI.
        /// </summary>
        private bool Vocabulary(ArrayList topicSets, ArrayList hrefTopicSets,
            ArrayList catalogs, XmlDocument doc, string attri){
            string bXPath="//@"+attri+"/..";
            XmlNodeList nodes=doc.SelectNodes(bXPath);
            string fN=doc.BaseURI;
            foreach (XmlNode n in nodes){
                newsml.actionInfo aI;
                string tmp=newsml.attriValue(n,attri,"");
                string attriValue="";
                if (tmp.IndexOf("#")==0) attriValue=tmp;
                else attriValue=newsml.pathFinder(fN,tmp);
                bool known=false;
                // If an existing entry already has this URL, its topic set index is reused through
                // vocActionInfo and no file is loaded again.
                for (int j=0;j<actionInfo.Count;j++){
                    aI=(newsml.actionInfo)actionInfo[j];
                    if (attriValue==aI.Url){
                        aI.Scope=newsml.Fullpath(n);
                        aI.Type=(int)newsml.topicType.Topic;
                        aI.MyIndex=actionInfo.Count;
                        newsml.actionInfo actInfo=vocActionInfo(doc,n,aI,attri);
                        actionInfo.Add(actInfo);
                        known=true;
                        break;
                    }
                }
                if (known) continue;
                aI=new newsml.actionInfo();
                aI.Scope=newsml.Fullpath(n);
                // A new topic set will be appended by storeTopics below, so its index is the
                // current count.
                aI.Index=topicSets.Count;
                aI.Type=(int)newsml.topicType.Topic;
                aI.Urn="";
                aI.Url=tmp;    
                aI.MyIndex=actionInfo.Count;
                newsml.actionInfo actInfo2=vocActionInfo(doc,n,aI,attri);
                // A topic set that cannot be stored marks the entry with Error 2.
                if (!storeTopics(topicSets, hrefTopicSets, catalogs,attriValue,0)) actInfo2.Error=2;
                    else actInfo2.Error=0;
                actionInfo.Add(actInfo2);
            }
            return true;
        }
        /// <summary>
        /// Builds the entry for a Vocabulary or AllowedValues element and rewrites the element's
        /// aindex. Vocabulary takes Scheme and FormalName; AllowedValues takes AllowedScheme and
        /// Value.
        /// </summary>
        private static newsml.actionInfo vocActionInfo(XmlDocument doc,XmlNode n,
            newsml.actionInfo aI, string attri){
            newsml.actionInfo n_aI=new newsml.actionInfo();
            n_aI.Scope=newsml.Fullpath(n);
            n_aI.Index=aI.Index;
            n_aI.Context="";
            n_aI.Type=(int)newsml.topicType.Topic;
            n_aI.Urn=aI.Urn;
            n_aI.Url=aI.Url;
            n_aI.Element=n.LocalName;
            n_aI.CatalogXPath="";                                 
            n_aI.MyIndex=aI.MyIndex;
            if (attri=="Vocabulary"){
                n_aI.Scheme=newsml.attriValue(n,"Scheme","");
                n_aI.Value=newsml.attriValue(n,"FormalName","");
                n_aI.Attribute="FormalName";
            }else{
                n_aI.Scheme=newsml.attriValue(n,"AllowedScheme","");
                n_aI.Value=newsml.attriValue(n,"Value","");
                n_aI.Attribute="Value";
            }                    
            string tmp=newsml.attriValue(n,"aindex","");
            string[] t=tmp.Split(',');
            // The new entry's position is the current count, so the caller must add it right after
            // this returns and before any other entry.
            int addNo=actionInfo.Count;
            string aIndex="";
            // Earlier indexes are kept except -1 and those whose entry checks the same attribute,
            // and the new index is appended. Example: aindex "-1,4,6", entry 4 checking Scheme,
            // entry 6 checking FormalName, count 9 and Vocabulary give "4,9".
            for (int k=0;k<t.Length;k++){
                int m=Convert.ToInt16(t[k].ToString(),10);
                if (m==-1) continue;

                newsml.actionInfo x_actInfo=(newsml.actionInfo)actionInfo[m];
                if (x_actInfo.Attribute!=n_aI.Attribute)
                    aIndex=aIndex+","+t[k];
            }
            aIndex=aIndex+','+addNo;
            aIndex=aIndex.TrimStart(',');
            newsml.insertAttri(doc, n, "aindex", aIndex);   

            return n_aI;
        }
        /// <summary>
        /// Loads each catalog named by a Catalog Href. URNs are mapped to files through the catalog
        /// list, and paths that are neither http nor ftp are resolved relative to the document.
        /// Files that do not exist and unknown URNs are skipped quietly.
        /// </summary>
        private bool setHrefCatalogs(XmlDocument doc, ArrayList catalogs){
            bool flag=false;
            XmlNodeList nodes=doc.SelectNodes("//Catalog/@Href/..");
            foreach (XmlNode nX in nodes){
                string baseName=nX.BaseURI;
                string uri=newsml.attriValue(nX,"Href","");
                // Only the prefix tests use the lower-cased text; obtainFilename and pathFinder
                // get the Href as written.
                string catalogURI=uri.ToLower();
                if(catalogURI.IndexOf("urn:newsml")==0){    
                    // A NewsML URN is mapped to a file through the catalog list, so the default
                    // catalogs must already be loaded; an empty result skips this Href.
                    catalogURI=newsml.obtainFilename(catalogs,uri,defaultTopicsetNumber);
                    if (catalogURI.Length==0) continue;
                }
                else if(catalogURI.IndexOf("http")!=0 &&
                    catalogURI.IndexOf("ftp")!=0)
                        catalogURI=newsml.pathFinder(baseName,uri);
                if (!System.IO.File.Exists(catalogURI)){
                    continue;
                }

                XmlDocument ret=new XmlDocument();
                ret.XmlResolver=null;
                ret.Load(catalogURI);
                // Only Resources at this fixed path in the loaded catalog file are read.
                string xpath="/NewsML/NewsItem/NewsComponent/ContentItem/DataContent/Catalog/Resource";
                XmlNodeList nodes2=ret.SelectNodes(xpath);
                string scope=newsml.obtainScope(nX);
                // The cindex on the Catalog's parent is the count before adding, which is the
                // CIndex every resource from this file receives; setActionInfo uses it to find
                // this scope.
                newsml.insertAttri(doc,nX.ParentNode,"cindex",catalogs.Count.ToString());
                flag=setCatalogs(doc,nodes2,catalogs,scope,catalogs.Count);
                }
            return flag;
        }
        /// <summary>
        /// Adds one catalogInfo per DefaultVocabularyFor child of each Resource. n counts every
        /// Resource, whether or not it adds entries. With index -1 (inline catalogs), a new group
        /// starts whenever the scope or the cFlag of the Catalog's parent differs from the previous
        /// Resource; the group's CIndex is the catalog count at that moment and is stamped as
        /// cindex on that parent. Otherwise every resource shares the given index.
        /// </summary>
        private bool setCatalogs(XmlDocument doc, XmlNodeList nodes, 
            ArrayList catalogs, string scope, int index){
            bool flag=false;
            int n=0;
            int nB=index;
            string prevScope="";
            string prevCflag="";
            foreach (XmlNode nY in nodes){
                string baseName=nY.BaseURI;
                newsml.catalogInfo cI=new newsml.catalogInfo();
                if (scope.Length>0) cI.Scope=scope;
                else cI.Scope=newsml.obtainScope(nY.ParentNode);
                if (index==-1){
                    string cflag=newsml.attriValue(nY.ParentNode.ParentNode,"cFlag","");
                    if (cI.Scope!=prevScope || prevCflag!=cflag) {
                        nB=catalogs.Count;
                        newsml.insertAttri(doc,nY.ParentNode.ParentNode,"cindex",nB.ToString());
                        prevScope=cI.Scope;
                        prevCflag=cflag;
                    }
                }
                cI.Index=n;
                cI.CIndex=nB;
                cI.Urn="";
                cI.Url="";
                bool urlMissing=true;
                // Urn text comes from any Urn child. The first Url that is a "#" reference or an
                // existing file ends the search; a missing file is still stored in Url, and a
                // later Url can replace it.
                foreach (XmlNode nC in nY.ChildNodes)
                    if (nC.Name=="Urn")
                        cI.Urn=nC.InnerText.ToString();
                    else if (nC.Name=="Url" && urlMissing){
                        string cat=nC.InnerText.ToString();
                        string ca="";
                        if (cat.IndexOf("#")==0){
                            cI.Url=cat;
                            cI.Urn=cat;
                            urlMissing=false;
                        }
                        else{
                            ca=newsml.pathFinder(baseName,cat);
                            cI.Url=ca;
                            if (System.IO.File.Exists(ca)){
                                // The public identifier is read only from a file that exists.
                                cI.docPublicIdentifier=newsml.PublicIdentifier(cI.Url);
                                urlMissing=false;
                            }
                        }
                    }else if (nC.Name=="DefaultVocabularyFor"){   
                        cI.Scheme=newsml.attriValue(nC,"Scheme","");
                        cI.Context=newsml.attriValue(nC,"Context","");
                        // A DefaultVocabularyFor seen before any usable Url marks its entry with
                        // Error 2.
                        if (urlMissing) cI.Error=2;
                        catalogs.Add(cI);
                }
                n++;
            }
            return flag;
        }
        /// <summary>
        /// Fills a document catalog's empty Urn from another document catalog with the same Url,
        /// then an empty Url from one with the same Urn; the default catalogs are neither read nor
        /// changed. With several matches the last one wins. Example: two entries with Url "a.xml"
        /// and Urns "" and "urn:x" both end with "urn:x".
        /// </summary>
        private void FillInUrnsAndUrls(ArrayList catalogs, int defaultNum){
            int l=catalogs.Count-defaultNum;
            for (int i=0;i<l;i++){
                newsml.catalogInfo c=(newsml.catalogInfo)catalogs[defaultNum+i];
                if (c.Urn==""){
                    for (int t=0;t<l;t++){
                        newsml.catalogInfo c2=(newsml.catalogInfo)catalogs[defaultNum+t];
                        if (c.Url==c2.Url && c2.Urn.Length>0){
                            c.Urn=c2.Urn;
                            catalogs[defaultNum+i]=c;
                        }
                    }
                }
                if (c.Url==""){
                    for (int n=0;n<l;n++){
                        newsml.catalogInfo c2=(newsml.catalogInfo)catalogs[defaultNum+n];
                        if (c.Urn==c2.Urn && c2.Url.Length>0){
                            c.Url=c2.Url;
                            catalogs[defaultNum+i]=c;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lets the user pick XML files and checks the first one chosen, even when several are
        /// selected. Counters and results are cleared first; a name without ".xml" leaves ok
        /// disabled and runs nothing.
        /// </summary>
        private void of_click(object sender, System.EventArgs e) {
            OpenFileDialog openFileDialog1=new OpenFileDialog();
            openFileDialog1.Title="Select NewsML File(s)";
            openFileDialog1.InitialDirectory=@"";
            openFileDialog1.Filter="xml files (*.xml)|*.xml" ;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect=true;
            if (openFileDialog1.ShowDialog()==DialogResult.OK){
                okCount=0; schemaCount=0; warningCount=0; errorCount=0; 
                clearResults();
                int flIndex=openFileDialog1.FileNames.Length;
                if (flIndex==0 || openFileDialog1.FileName.IndexOf(".xml")==-1) ok.Enabled=false;    
                else{
                    ok.Enabled=false;
                    openFile.Enabled=false;
                    Font font=new Font(FontFamily.GenericSansSerif,9, FontStyle.Regular);
                        url.Font=font;
                        url.Text=openFileDialog1.FileName;
                        // ok_clicked is called directly, so the counter reset above takes the
                        // place of the one in ok_click.
                        ok_clicked();
                        resultCounts();
                }
            }
        }

        /// <summary>
        /// Loads the Topics of a topic set into a new list and appends it to topicsets when flag is
        /// 0 or to hreftopicsets when flag is 1. A "#" Url selects the TopicSet with that Duid in
        /// the document being checked, reloaded from url.Text. Any other Url is mapped to a file
        /// through the catalogs, and an unknown one returns false with nothing added.
        /// </summary>
        private bool storeTopics(ArrayList topicsets, ArrayList hreftopicsets, 
            ArrayList catalogs, string Url, int flag){
                bool flg=true;
                XmlNodeList nodes;
                XmlDocument doc=new XmlDocument();
                doc.XmlResolver=null;
                ArrayList topicsArray=new ArrayList();

                string fn="";
                if (Url.IndexOf("#")==0){
                    doc.Load(url.Text);
                    fn=Url.Remove(0,1);
                    string xpath="//TopicSet[@Duid='"+fn+"']/Topic";
                    nodes=doc.SelectNodes(xpath);
                }else{
                    string fN=newsml.obtainFilename(catalogs,Url,defaultTopicsetNumber);
                    if (fN.Length==0) 
                        return false;
                    doc.Load(fN);
                    string xpath="//TopicSet/Topic";
                    nodes=doc.SelectNodes(xpath);
                }

                bool tmpB=true;
                // TopicSetRef children are followed only for the TopicSet of the first Topic. Each
                // reference is stored recursively with flag 1 and recorded as an empty topicInfo
                // whose HrefIndex points to the last href set.
                foreach (XmlNode n in nodes){
                    newsml.setTopicInfo(topicsArray,n);
                    if (tmpB){
                        tmpB=false;
                        XmlNode pNode=n.ParentNode;
                        XmlNodeList tsRefs=pNode.SelectNodes("./TopicSetRef");
                        foreach (XmlNode t in tsRefs){
                            newsml.topicInfo t_info=new newsml.topicInfo();
                            t_info.Scheme="";
                            t_info.Value="";
                            t_info.Description="";
                            string d=newsml.attriValue(t,"TopicSet","");
                            if (d.IndexOf("#")==0 && t.ParentNode.Attributes["Duid"]!=null){
                                string D=t.ParentNode.Attributes["Duid"].Value.ToString();
                                d=d.Remove(0,1);
                                // A "#" reference to the TopicSet's own Duid is skipped.
                                if (D==d) continue;
                            }
                            flg= storeTopics(topicsets, hreftopicsets, catalogs, d,1);
                            // A failed nested load does not fail this set.
                            flg=true;
                            t_info.HrefIndex=hreftopicsets.Count-1;
                            topicsArray.Add(t_info);
                        }
                    }
                }
                if (flag==0)
                    topicsets.Add(topicsArray);
                else if (flag==1)
                    hreftopicsets.Add(topicsArray);
                return flg;
        }
        /// <summary>
        /// Creates an actionInfo entry for each matched element. The topic set is reused when
        /// isTopicsetExist finds one already loaded for this catalog; otherwise storeTopics loads
        /// it and the last index is taken. A failed load gives Error 2.
        /// </summary>
        public bool setTopicSet(XmlNodeList nodes, ArrayList catalogs, 
            ArrayList topicSets, ArrayList hrefTopicSets, newsml.catalogInfo cI,
            string attriName,ref int n,XmlDocument doc){
            bool flg=false;
            foreach (XmlNode nY in nodes){
                newsml.actionInfo aI=new newsml.actionInfo();
                aI.Scope=newsml.Fullpath(nY);
                aI.CatalogXPath=cI.Scope;
                int ti=newsml.isTopicsetExist(actionInfo,cI);
                if (ti==-1){
                    flg= storeTopics(topicSets, hrefTopicSets, catalogs,cI.Url,0);
                    aI.Index=topicSets.Count-1;
                }else{
                    aI.Index=ti;
                    flg=true;
                }
                aI.Type=(int)newsml.topicType.Topic;
                aI.Urn=cI.Urn;
                aI.Url=cI.Url;
                aI.Context=cI.Context;
                aI.Element=nY.LocalName;
                if (!flg)
                    aI.Error=2;
                else
                    aI.Error=0;
                aI.Value=newsml.attriValue(nY,attriName,"");
                aI.Attribute=attriName;
                // Scheme order: for FormalName, the element's own Scheme attribute, else the
                // catalog's; for Value, the element's AllowedScheme, else the catalog's; for any
                // other attribute, the catalog's.
                if (attriName=="FormalName")
                    if (nY.Attributes["Scheme"]!=null)
                        aI.Scheme=nY.Attributes["Scheme"].Value.ToString();
                    else
                        aI.Scheme=newsml.attriValue(nY,"Scheme",cI.Scheme);
                else if (attriName=="Value")
                    if (nY.Attributes["AllowedScheme"]!=null)
                        aI.Scheme=nY.Attributes["AllowedScheme"].Value.ToString();
                    else
                        aI.Scheme=cI.Scheme;
                else
                aI.Scheme=cI.Scheme;
                string aIndex="";
                    // aindexValue decides whether the entry is kept and builds the new aindex;
                    // only then is the entry appended at position MyIndex, the attribute written
                    // and the shared counter n advanced.
                    if (newsml.aindexValue(nY,aI,ref aIndex,n,actionInfo)){
                    aI.MyIndex=actionInfo.Count;
                    actionInfo.Add(aI);
                    newsml.insertAttri(doc, nY, "aindex", aIndex);   
                    n=n+1;
                }    
            }
            return true;
        }
        /// <summary>
        /// Validates the file, lists the outcome in lv and sets schemaCount to the number of errors
        /// reported. Exceptions while reading become error rows but are not counted in schemaCount.
        /// It returns true in every case and always ends with a blank row.
        /// </summary>
        public bool ValidateDocument(string filename){
            string tmpSchema="";
            string schemaName="";
            bool noVersion=false;

            XmlSchemaCollection xsc=new XmlSchemaCollection();

            XmlTextReader tmpVReader=new XmlTextReader(filename);
            XmlValidatingReader vReader=new XmlValidatingReader(tmpVReader);

            // The version buttons pick a fixed XSD under the relative schemas folder; the
            // intelligent option derives it from the DOCTYPE.
            if (version10.Checked) tmpSchema="schemas/NewsML_1.0.xsd";
            else if (version11.Checked) tmpSchema="schemas/NewsML_1.1.xsd";
            else if (version12.Checked) tmpSchema="schemas/NewsML_1.2.xsd";
            else if (intelligent.Checked){
                tmpSchema=schemaVersion(filename);
                if (tmpSchema=="") noVersion=true;
            }
            schemaName=tmpSchema.Replace("schemas/","");
            
            // asItIs, or a DOCTYPE that names no known version, switches to DTD validation with a
            // resolver that can fetch the external DTD.
            if (asItIs.Checked || noVersion){
                if (asItIs.Checked)
                    schemaName=validationVersion(filename);

                vReader.ValidationType=ValidationType.DTD;
                vReader.XmlResolver=new XmlUrlResolver();
            }
            else{
                vReader.ValidationType=ValidationType.Schema;
                xsc.Add("",tmpSchema);
                vReader.Schemas.Add(xsc);
            }

             try{
                ValidationHandler vh = new ValidationHandler();
                vReader.ValidationEventHandler += new ValidationEventHandler(vh.ValidationCallBack);
                while (vReader.Read());
                vReader.Close(); 
            
                if (vh.success)
                    newsml.messageLine(0,"","Validation with '"+schemaName+"' was successful",lv);
                else {
                    newsml.messageLine(1,"","Validation with '"+schemaName+"' was unsuccessful",lv);
                    for (int i=0;i<vh.errors.Count;i++){
                        newsml.schemaErrors tErr = (newsml.schemaErrors)vh.errors[i];
                        newsml.messageLine(1,tErr.Line,tErr.Message,lv);
                    }
                    // Only the failure path sets schemaCount; a successful validation leaves it at
                    // the 0 set before the run.
                    schemaCount=vh.errors.Count;
                }
        
            }catch (System.Xml.XmlException xe) { 
                string msg = "An XML exception occurred: " + xe;
                newsml.messageLine(1,"",msg,lv);
            }catch (Exception e) { 
                string msg = "A general exception occurred: " + e;
                newsml.messageLine(1,"",msg,lv);
            }finally{
                vReader.Close();
            }
            newsml.emptyLine(lv);
            return true;
        }

        /// <summary>
        /// Writes lv's rows to a CSV file chosen by the user. The suggested name is the last
        /// backslash segment of the path up to its first dot; for example, "news\item.v2.xml" gives
        /// "item.csv".
        /// </summary>
        private void save_click(object sender, System.EventArgs e) {
            SaveFileDialog saveCsvDialog=new SaveFileDialog();
            saveCsvDialog.Title="Specify a File Name";
            saveCsvDialog.InitialDirectory=@"";
            saveCsvDialog.Filter="csv files (*.csv)|*.csv" ;
            saveCsvDialog.FilterIndex = 1;
            saveCsvDialog.RestoreDirectory = true;
            string[] paths=url.Text.Split('\\');
            if (paths!=null){
                int pIndex=paths.Length;
                string filename=paths[pIndex-1];
                int l=filename.IndexOf(".");
                saveCsvDialog.FileName=filename.Substring(0,l)+".csv";
            }else
                saveCsvDialog.FileName="*.csv";
            if (saveCsvDialog.ShowDialog()==DialogResult.OK){
                System.IO.StreamWriter csvFile=null;
                try{
                    // Encoding.Default writes in the system's ANSI code page, and an existing file
                    // is overwritten.
                    csvFile=new System.IO.StreamWriter(saveCsvDialog.FileName,false,System.Text.Encoding.Default);
                    string r="\"Severity\",\"Line\",\"Message\",\"Attribute Name\",\"Attribute Value\",\"Attribute Scheme\",\"XPath\",\"URN\"";
                    csvFile.WriteLine(r);
                    for (int i=0;i<lv.Items.Count;i++){
                        string tmp="";
                        // Sub-items 0 to 8 are written except 2, the internal index column, giving
                        // the eight columns of the header, each value in double quotes.
                        for (int j=0;j<9;j++){
                            if (j==0)
                                tmp="\""+lv.Items[i].SubItems[j].Text+"\"";
                            else if (j==2)
                                continue;
                            else{                               string tmp2=lv.Items[i].SubItems[j].Text;
                                                                tmp=tmp+",\""+tmp2+"\"";}
                        }
                        csvFile.WriteLine(tmp);
                    }
                }catch (Exception ex){
                    MessageBox.Show("An error has occurred!\r\n\r\n" + ex.Message);
                }finally{
                    if (csvFile!=null) csvFile.Close();
                }
            }
        }
        /// <summary>
        /// Picks the XSD for the version named in the DOCTYPE system identifier of the document in
        /// url. Example: a SystemId ending "NewsML_1.2.dtd" is lower-cased, contains "1.2.dtd" and
        /// gives "schemas/NewsML_1.2.xsd". No DOCTYPE, no system identifier or an unknown name give
        /// "", which ValidateDocument treats as no version.
        /// </summary>
        private string schemaVersion(string filename){
            XmlDocument doc=new XmlDocument();
            doc.XmlResolver=null;
            doc.Load(url.Text);
            if (doc.DocumentType!=null && doc.DocumentType.SystemId!=null){
                string tmpSchema=doc.DocumentType.SystemId.ToString();
                tmpSchema=tmpSchema.ToLower();
                string r="";
                if (tmpSchema.IndexOf("1.0.dtd")>=0) r="schemas/NewsML_1.0.xsd";
                else if (tmpSchema.IndexOf("1.1.dtd")>=0) r="schemas/NewsML_1.1.xsd";
                else if (tmpSchema.IndexOf("1.2.dtd")>=0) r="schemas/NewsML_1.2.xsd";
                return r;
            }else return  "";
        }
        /// <summary>
        /// Returns the DTD file name from the DOCTYPE, lower-cased, with either slash kind taken as
        /// separator. Example: "dtd\NewsML_1.1.dtd" gives "newsml_1.1.dtd", used as the label of
        /// the validation row.
        /// </summary>
        private string validationVersion(string filename){
            XmlDocument doc=new XmlDocument();
            doc.XmlResolver=null;
            doc.Load(url.Text);
            if (doc.DocumentType!=null && doc.DocumentType.SystemId!=null){
                string fname="";
                fname=doc.DocumentType.SystemId.ToString();
                fname=fname.ToLower();
                fname=fname.Replace("\\","/");
                string[] tmpStr=fname.Split('/');
                return tmpStr[tmpStr.Length-1];
            }else return  "";
        }
        /// <summary>
        /// Copies the document line by line to DTDs/temp-newsml-dtd under the startup folder,
        /// replacing the system identifier on the DOCTYPE line with the path of NewsML_1.2.dtd
        /// there.
        /// </summary>
        private void setDoctype(){
            String exePath = Application.StartupPath;
            exePath=exePath.Replace("\\","/");
            string tmp=@exePath+"/DTDs/temp-newsml-dtd";
            string fn2=@exePath+"/DTDs/NewsML_1.2.dtd";
            string fn=url.Text;
            System.IO.StreamReader src = new System.IO.StreamReader(fn);
            System.IO.StreamWriter dst = new System.IO.StreamWriter(tmp);
            string line;
            int l=1;
            do{
                line=src.ReadLine();
                if (line.IndexOf("<!DOCTYPE")>=0){
                    // The system identifier is the text between the third and fourth double
                    // quotes, so the DOCTYPE must carry a public and a system identifier on one
                    // line. Example: in <!DOCTYPE NewsML PUBLIC "p" "old.dtd">, "old.dtd" is
                    // replaced.
                    int t=line.IndexOf("\"");
                    int n=line.IndexOf("\"",t+1);
                    string q=line.Substring(t+1,n-t-1);
                    int b=line.IndexOf("\"",n+1);
                    int es=line.IndexOf("\"",b+1);
                    string tmpL=line.Substring(b+1,es-b-1);
                    line=line.Replace(tmpL,fn2);
                }
                dst.WriteLine(line);
                l=l+1;
            }while (src.Peek()!=-1);
        }

        /// <summary>
        /// Opens the node of the clicked row in the COM editor; rows without a line or an index are
        /// ignored.
        /// </summary>
        private void item_click(object sender, System.EventArgs e) {
            if(IsXMLSpyInstalled){
            if (lv.SelectedItems!=null){
                ListViewItem lItem=lv.SelectedItems[0];
                string line=lItem.SubItems[1].Text;
                string index=lItem.SubItems[2].Text;
                if (line=="" || index=="") return;
                string lArea=lItem.SubItems[4].Text;
                string scheme=lItem.SubItems[5].Text;
                // The XPath column gives element names from the root. When the attribute-name
                // column does not contain " Element", the last step is an attribute, so one fewer
                // element level is walked.
                string path=lItem.SubItems[7].Text.TrimStart('/'); 
                string[] panels=path.Split('/');
                // contains() also matches an index inside a longer number, such as "3" in "13,30",
                // so the loop below looks for an exact entry and falls back to the first match.
                string xpath="//*[contains(@aindex, '"+index+"') = true()]";
                int panelNo=panels.Length;
                if (lArea.IndexOf(" Element")<0) panelNo=panelNo-1;
                int[] indxs=new int[panelNo];
                if (line.Length>0){

                    try{
                        XmlDocument doc=new XmlDocument();
                        doc.XmlResolver=null;

                        // The marked copy is read because only it carries the aindex attributes.
                        doc.Load(XMLSpyFilename);
                        bool breakOut=false;
                        XmlNodeList nodes=doc.SelectNodes(xpath);
                        XmlNode eleNode=nodes[0];
                        foreach (XmlNode n in nodes){
                            string aindex=n.Attributes["aindex"].Value.ToString();
                            string[] ind=aindex.Split(',');
                            for (int i=0;i<ind.Length;i++){
                                if (index==ind[i]){
                                    eleNode=n;
                                    breakOut=true;
                                    break;
                                }
                            }
                            if (breakOut) break;
                        }

                        // Walking up from the node, findSibling gives its 1-based position at each
                        // level, stored from the last level backward; the root's position is then
                        // forced to 1.
                        for (int i=0;i<panelNo;i++){
                            int t=findSibling(eleNode);
                            eleNode=eleNode.ParentNode;
                            indxs[panelNo-1-i]=t;
                        }
                        indxs[0]=1;

                        // The application is created once; if creation fails, the editor is marked
                        // as not installed and the click ends.
                        if (objXMLSpy==null){
                            try{
                               XMLSpyAppliType=System.Type.GetTypeFromProgID("XMLSpy.Application");
                               objXMLSpy=System.Activator.CreateInstance(XMLSpyAppliType);
                            }catch{
                                IsXMLSpyInstalled=false;
                                return;
                            }
                        }
                        
                    
                        XMLSpyInterface.XmlSpy xmlSpy=new XMLSpyInterface.XmlSpy();
                        xmlSpy.ShowApplication(XMLSpyAppliType,objXMLSpy,false);
                        object objDocs=xmlSpy.Documents(XMLSpyAppliType,objXMLSpy);
                        Type documentType=objDocs.GetType();
                        // The editor opens the original file named in url, not the marked copy.
                        object objDoc=xmlSpy.OpenFile(documentType,objDocs,url.Text);
                        Type objDocType=objDoc.GetType();
                        xmlSpy.SwitchViewMode(objDocType,objDoc,0);
                        object node=xmlSpy.RootElement(objDocType,objDoc);
                        // Each step descends to the named child at the stored position and
                        // releases the previous COM node; an attribute step below uses -1 as its
                        // position.
                        for (int i=0;i<panelNo;i++){
                                object tmp=xmlSpy.XMLSpyDataNode(XMLSpyAppliType,objDocType,node,panels[i],indxs[i]);
                                Marshal.ReleaseComObject(node);
                                node=tmp;
                        }
                        object snode=node;
                        if (lArea.IndexOf(" Element")<0){
                            snode=xmlSpy.XMLSpyDataNode(XMLSpyAppliType,objDocType,node,lArea,-1);
                        }
                        object gridV=xmlSpy.GridView(XMLSpyAppliType,objDoc);
                        Type gridVT=gridV.GetType();
                        xmlSpy.SetFocus(gridVT,gridV,snode);
                        xmlSpy.SwitchViewMode(objDocType,objDoc,1);
                        xmlSpy.SetActiveDocument(objDocType,objDoc);
                        xmlSpy.ShowApplication(XMLSpyAppliType,objXMLSpy,true);

                        // COM references are released explicitly instead of waiting for
                        // finalisation.
                        Marshal.ReleaseComObject(node);
                        Marshal.ReleaseComObject(snode);
                        Marshal.ReleaseComObject(gridV);
                        Marshal.ReleaseComObject(objDocs);
                        Marshal.ReleaseComObject(objDoc);
                        objDocs=null;
                        objDoc=null;
                    }
                    catch (System.Exception){
                        // Any COM failure drops the cached application, so the next click starts a
                        // new one.
                        objXMLSpy=null;
                        XMLSpyAppliType=null;
                    }
                }
            }
          }   
        }
        /// <summary>
        /// Returns the node's 1-based position among its siblings, counting the node itself and
        /// every earlier sibling except comments. Example: an element after a comment and two
        /// elements gives 3.
        /// </summary>
        private int findSibling(XmlNode node){
            XmlNode n=node;
            int j=1;
            do{
                if (n.PreviousSibling!=null){
                    n=n.PreviousSibling;
                    if (n.OuterXml.IndexOf("<!--")!=0)
                        j++;
                }
            }while (n.PreviousSibling!=null);
            return j;
        }

        /// <summary>
        /// Saves the profile name to user.config beside the executable, creating the file with an
        /// empty Profile key when it is missing, then deletes the marked copy. If appSettings is
        /// absent, nothing is saved.
        /// </summary>
        private void closed_process(object sender, System.EventArgs e) {
            string UserConfigFilename=newsml.exeLocationPath("user.config");
            XmlDocument doc=new XmlDocument();
            if (!System.IO.File.Exists(UserConfigFilename)){
                System.IO.StreamWriter wr=new System.IO.StreamWriter(UserConfigFilename);
                wr.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                wr.WriteLine("<configuration>");
                wr.WriteLine("  <appSettings>");
                wr.WriteLine("    <add key=\"Profile\" value=\"\" />");
                wr.WriteLine("  </appSettings>");
                wr.WriteLine("</configuration>");
                wr.Close();
            }
            doc.XmlResolver=null;
            doc.Load(UserConfigFilename);

            XmlNodeList renodes;
            XmlElement el,elChild;

            string xpath="configuration/appSettings";
            elChild=(XmlElement)doc.SelectSingleNode(xpath);
            if (elChild==null) return;

            xpath="configuration/appSettings/add[@key='Profile']";
            renodes=doc.SelectNodes(xpath);
            if (renodes.Count>0)
                el=(XmlElement)renodes[0];
            else{
                // A missing Profile key is added with an empty value, which is set just below.
                el=doc.CreateElement("add");
                XmlAttribute Key=doc.CreateAttribute("key");
                Key.Value="Profile";
                el.Attributes.SetNamedItem(Key);
                XmlAttribute Value=doc.CreateAttribute("value");
                el.Attributes.SetNamedItem(Value);
                elChild.AppendChild(el);
            }
            el.Attributes["value"].Value=profileName.Text;

            doc.Save(UserConfigFilename);
            System.IO.File.Delete(XMLSpyFilename);
        }
        /// <summary>
        /// Marks elements that share a Euid with another element of the same name under the same
        /// parent, giving each an eindex "5:Euid:value". Keys combine parent name, element name and
        /// Euid; they are sorted so duplicates sit together, and each repeated key is kept once.
        /// Example: two Topic elements with Euid "t1" under one TopicSet are both marked, but the
        /// same pair split across two TopicSet elements is not.
        /// </summary>
        private void IsEuidUnique(XmlDocument doc){
            ArrayList eI=new ArrayList();
            XmlNodeList euids=doc.SelectNodes("//@Euid/..");
            // Returning here means eI[0] is never read from an empty list.
            if (euids.Count==0) return;
            foreach (XmlNode n in euids){
                string chNode=n.ParentNode.LocalName+"/"+n.LocalName+"[@Euid='"+n.Attributes["Euid"].Value.ToString()+"']";
                eI.Add(chNode);
            }
            eI.Sort();
            ArrayList repeatedNodes=new ArrayList();
            string test=(string)eI[0];
            for (int i=1;i<eI.Count;i++){
                if (test==(string)eI[i]){
                    if (repeatedNodes.Count==0) repeatedNodes.Add(test);
                    else if((string)repeatedNodes[repeatedNodes.Count-1]!=test)
                        repeatedNodes.Add(test);
                }else test=(string)eI[i];
            }
            // The parent name in the key finds the parents, and the rest of the key is evaluated
            // under each parent.
            for (int j=0;j<repeatedNodes.Count;j++){
                string xp="//"+(string)repeatedNodes[j]+"/..";
                euids=doc.SelectNodes(xp);
                foreach (XmlNode n in euids){
                    string nN=(string)repeatedNodes[j];
                    int pIndex=nN.IndexOf("/");
                    nN=nN.Remove(0,pIndex+1);
                    XmlNodeList nodes=n.SelectNodes(nN);
                    if (nodes.Count>1){
                        foreach (XmlNode euidNode in nodes){
                            string u=euidNode.Attributes["Euid"].Value.ToString();
                            newsml.insertAttri(doc,euidNode,"eindex","5:Euid:"+u);    
                        }
                    }
                }
                    
            }
            
        }
        /// <summary>
        /// Case-sensitive linear search of a topic list by Value.
        /// </summary>
        private bool IsValidTopic(ArrayList topicset, string Value){
            for (int i=0;i<topicset.Count;i++)
                if (((checkerLib.newsml.topicInfo)topicset[i]).Value==Value)
                    return true;
            return false;
        }
        /// <summary>
        /// Checks language codes in xml:lang attributes and in the FormalName of Language elements.
        /// Only two-part codes are tested: the first part must be a Value in topicSets[0] and the
        /// second in topicSets[1], the language and country sets checkDocument loads first.
        /// Example: "en-XX" with "XX" absent from the country set gets eindex
        /// "111:xml&lt;&gt;lang:en-XX" and loses its aindex entries for that attribute. "en" alone
        /// or a three-part code is not tested.
        /// </summary>
        private void IsValidLangFormat(XmlDocument doc, ArrayList cat,
            ArrayList topicSets,ArrayList actionInfo, newsml.profileSettings ps){
            string lang=null;
            string attriName=null;
            NameTable nt = new NameTable();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
            // XmlNamespaceManager always binds the xml prefix, so "@xml:lang" resolves without
            // adding it.
            XmlNodeList nodes=doc.SelectNodes("(//@xml:lang/..) | (//Language/@FormalName/..)",nsmgr);
            foreach (XmlNode n in nodes){
                if (n.Attributes["xml:lang"]!=null){
                    // The colon is written as "<>" because eindex uses ':' between fields;
                    // emptyIndex turns it back.
                    attriName="xml<>lang";
                    lang=n.Attributes["xml:lang"].Value.ToString();
                }
                // When an element has both attributes, FormalName is the one checked.
                if (n.Attributes["FormalName"]!=null && n.LocalName=="Language"){
                    attriName="FormalName";
                    lang=n.Attributes["FormalName"].Value.ToString();
                }
                string[] t=lang.Split('-');
                    if (ps.LanguageRFC3066){
                        if (t.Length==2)
                            if (!IsValidTopic((ArrayList)topicSets[0],t[0]) ||
                                !IsValidTopic((ArrayList)topicSets[1],t[1])){
                                newsml.insertAttri(doc,n,"eindex","111:"+attriName+":"+lang);
                                rearrangeIndex(doc,n,attriName);
                            }
                    }else rearrangeIndex(doc,n,attriName);
            }
        }
        /// <summary>
        /// Removes from the element's aindex every index whose entry checks attriName, and deletes
        /// aindex when none remain. Example: aindex "2,5", where only entry 5 checks FormalName,
        /// becomes "2" for FormalName. Entries are read from the static actionInfo list.
        /// </summary>
        private void rearrangeIndex(XmlDocument doc,XmlNode n, string attriName){
            if (n.Attributes["aindex"]!=null){
                string aindex=n.Attributes["aindex"].Value.ToString();
                if (aindex.Length>0){
                    string newIndex="";
                    string[] aIArray=aindex.Split(',');
                    for (int i=0;i<aIArray.Length;i++){
                        newsml.actionInfo test=(newsml.actionInfo)actionInfo[Convert.ToInt16(aIArray[i],10)];
                        if (test.Attribute!=attriName)
                            newIndex=newIndex+','+aIArray[i];
                    }
                    newIndex=newIndex.TrimStart(',');
                    if (newIndex.Length>0)
                        newsml.insertAttri(doc,n,"aindex",newIndex);
                    else newsml.deleteAttri(doc,n,"aindex");
                }
            }
        }
        /// <summary>
        /// Opens the profile dialog on the current name. On confirmation the chosen name is saved
        /// and loaded, then profileFiles refills the combo and the settings.
        /// </summary>
        private void edit_click(object sender, System.EventArgs e) {
            profile profile=new profile();
            profile.profile_name.Text=profileName.Text;
            profile.ShowDialog();
            if (profile.returnValue==true){
                updateProfile(profile.profile_name.Text);
                newsml.profileFiles(profileName,profile.profile_name.Text,ref profs);
            }
        }
        /// <summary>
        /// On closing, quits the COM editor if it was started (ignoring its failures), then stores
        /// the profile name as closed_process does and deletes the marked copy if it exists. When
        /// appSettings is missing, the method returns before that deletion.
        /// </summary>
        private void closing_process(object sender, System.ComponentModel.CancelEventArgs e) {
            if (objXMLSpy!=null){
                XMLSpyInterface.XmlSpy xmlSpy=new XMLSpyInterface.XmlSpy();
                MessageBox.Show("\n" +
                                "  Exiting XMLSPY, please save documents, if desired." +
                                "  ","Format Checker for NewsML");
                try{
                    xmlSpy.Quit(XMLSpyAppliType,objXMLSpy);
                }catch{}

            }
            string UserConfigFilename=newsml.exeLocationPath("user.config");
            XmlDocument doc=new XmlDocument();
            if (!System.IO.File.Exists(UserConfigFilename)){
                System.IO.StreamWriter wr=new System.IO.StreamWriter(UserConfigFilename);
                wr.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                wr.WriteLine("<configuration>");
                wr.WriteLine("  <appSettings>");
                wr.WriteLine("    <add key=\"Profile\" value=\"\" />");
                wr.WriteLine("  </appSettings>");
                wr.WriteLine("</configuration>");
                wr.Close();
            }
            doc.XmlResolver=null;
            doc.Load(UserConfigFilename);

            XmlNodeList renodes;
            XmlElement el,elChild;

            string xpath="configuration/appSettings";
            elChild=(XmlElement)doc.SelectSingleNode(xpath);
            if (elChild==null) return;

            xpath="configuration/appSettings/add[@key='Profile']";
            renodes=doc.SelectNodes(xpath);
            if (renodes.Count>0)
                el=(XmlElement)renodes[0];
            else{
                el=doc.CreateElement("add");
                XmlAttribute Key=doc.CreateAttribute("key");
                Key.Value="Profile";
                el.Attributes.SetNamedItem(Key);
                XmlAttribute Value=doc.CreateAttribute("value");
                el.Attributes.SetNamedItem(Value);
                elChild.AppendChild(el);
            }
            el.Attributes["value"].Value=profileName.Text;
            
            doc.Save(UserConfigFilename);
            if (System.IO.File.Exists(XMLSpyFilename))
                System.IO.File.Delete(XMLSpyFilename);

        }
        /// <summary>
        /// Turns each eindex entry into an actionInfo entry through eindexValue. Entries are
        /// "code:attribute:value" separated by commas, with "&lt;&gt;" standing for ':' in names
        /// and values; codes below 100 give Type 4, others Type 3. Example:
        /// "111:xml&lt;&gt;lang:en-XX" gives code 111, attribute "xml:lang" and Type 3; "5:Euid:t1"
        /// gives Type 4.
        /// </summary>
        private void emptyIndex(XmlDocument doc, ArrayList aI){
            XmlNodeList nodes=doc.SelectNodes("//@eindex/..");
            foreach (XmlNode n in nodes){
                string attri=n.LocalName;
                string aIndex=n.Attributes["eindex"].Value.ToString();
                string[] entries=aIndex.Split(',');
                foreach (string t in entries){
                    string[] fields=t.Split(':');
                    checkerLib.newsml.actionInfo allAI=new checkerLib.newsml.actionInfo();
                    allAI.Type=3;
                    allAI.Index=aI.Count;
                    allAI.MyIndex=aI.Count;
                    int number=Convert.ToInt16(fields[0],10);
                    string attriN=fields[1];
                    attriN=attriN.Replace("<>",":");
                    string attriV=fields[2];
                    attriV=attriV.Replace("<>",":");
                    if (number<100) allAI.Type=4;
                    newsml.eindexValue(doc,n,allAI,attriN,attriV,number,aI);
                }
            }
        }
        /// <summary>
        /// SelectionChangeCommitted fires only on a user's choice, so refilling the combo in code
        /// does not save the profile again.
        /// </summary>
        private void Select_changed(object sender, System.EventArgs e) {
            updateProfile(profileName.Text);
        }
        /// <summary>
        /// Saves the chosen profile name only if a Profile key already exists, then reloads the
        /// settings from profile/&lt;name&gt;.xml.
        /// </summary>
        private void updateProfile(string profile){
            // XmlDocument.Load throws if user.config does not exist; the closing handlers create
            // it.
            string UserConfigFilename=newsml.exeLocationPath("user.config");
            XmlDocument doc=new XmlDocument();
            doc.XmlResolver=null;
            doc.Load(UserConfigFilename);
            string xpath="configuration/appSettings/add[@key='Profile']";
            XmlNode el=doc.SelectSingleNode(xpath);
            if (el!=null){
                el.Attributes["value"].Value=profile;
                doc.Save(UserConfigFilename);
            }
            string profileFilename=newsml.exeLocationPath("profile/"+profile+".xml");
            newsml.readProfile(ref profs, profileFilename);
        }
        /// <summary>
        /// Collects schema or DTD validation errors for ValidateDocument, skipping errors on lines
        /// inside any DataContent element.
        /// </summary>
        private class ValidationHandler{
            public bool success=true;
            public ArrayList errors=new ArrayList();
            public ArrayList Lines=new ArrayList();
            public bool flag=true;
            public void ValidationCallBack(object sender, ValidationEventArgs args){
                // On the first callback the source file is scanned once for DataContent line
                // ranges. SourceUri is turned into a local path.
                if (flag){
                    string fn=args.Exception.SourceUri;
                    fn=new Uri(fn).LocalPath;
                    dataContentLineInfo(fn);
                    flag=false;
                }
                int l=Lines.Count/2;
                for (int i=0;i<l;i++){
                    if ((int)Lines[i*2]<=args.Exception.LineNumber && 
                        args.Exception.LineNumber<=(int)Lines[i*2+1]) return;
                }
                newsml.schemaErrors exceptions=new newsml.schemaErrors();
                exceptions.Line=args.Exception.LineNumber.ToString();
                // Cuts the message just before its "file:" part, if it has one, so only the text
                // of the problem is listed.
                int i2=args.Message.IndexOf("file:");
                exceptions.Message=i2>=0 ? args.Exception.Message.Substring(0,i2) : args.Exception.Message;
                errors.Add(exceptions);
                // Any kept error makes the validation unsuccessful.
                success=false;
                }
            /// <summary>
            /// Records the line of each DataContent start tag and of its end tag. An empty element
            /// adds its line twice, so the list stays in pairs.
            /// </summary>
            public void dataContentLineInfo(string filename){
                XmlTextReader reader=new XmlTextReader(filename);
                reader.XmlResolver=null;
                IXmlLineInfo lI= reader;
                try{
                    if (lI.HasLineInfo()){
                        while (reader.Read()){
                            if (reader.NodeType==XmlNodeType.Element && reader.LocalName=="DataContent") Lines.Add(lI.LineNumber);
                            if ((reader.NodeType==XmlNodeType.EndElement || reader.IsEmptyElement) && reader.LocalName=="DataContent") Lines.Add(lI.LineNumber);
                        }
                    }
                }finally{
                    reader.Close();
                }
            }
        }
    }

}

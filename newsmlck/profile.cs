/*
 * A fixed-size Windows Forms dialog for viewing and editing a profile, which is a named set of
 * on/off check options stored as an XML file under a "profile" folder. The caller loads a profile
 * by writing its name into the hidden profile_name box, whose TextChanged handler reads that file
 * and copies each flag onto its check box. Save copies the boxes back into the ps field and
 * rewrites the file for the current name. Save As first asks for a name through a separate saveAs
 * dialog, and Delete removes the file after confirmation. After the form closes, returnValue and
 * profile_name tell the caller what happened.
 */
namespace newsmlck {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Each of the nineteen check boxes stands for one boolean member of profileSettings.
	/// dispSettings, saveNewProfile and the XML lines it writes each list the same nineteen options
	/// by hand, so adding an option means editing all three places.
	/// </summary>
	public class profile : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lb1;
		private System.Windows.Forms.Button close;
		private System.Windows.Forms.CheckBox ResolutionForFormalNameAndNotation;
		private System.Windows.Forms.CheckBox EmptyForRepeatAndValueAndFormalNameAndEuid;
		private System.Windows.Forms.Button save;
		private System.Windows.Forms.Button saveAs;
		private System.Windows.Forms.CheckBox LanguageRFC3066;
		private System.Windows.Forms.CheckBox NewsComponentWithRole;
		private System.Windows.Forms.CheckBox BasisForChoiceYes;
		private System.Windows.Forms.CheckBox ContentItemAndNewsCompMultiplicityYes;	
		private System.Windows.Forms.CheckBox MatchingBasisForChoice;
		private System.Windows.Forms.CheckBox DetailsAndHrefPointer;
		/// <summary>
		/// This field is spelled differently from the profileSettings member it maps to.
		/// dispSettings and saveNewProfile pair the two by hand.
		/// </summary>
		private System.Windows.Forms.CheckBox AssociatedWithAndDeerivedFromNewsItemPointer;
		private System.Windows.Forms.CheckBox NewsItemRefNewsItemPointer;
		private System.Windows.Forms.CheckBox SourceNewsItemUrn;
		private System.Windows.Forms.CheckBox PartyAndLocationTopicPointer;
		private System.Windows.Forms.CheckBox TopicUseAndTopicOccurrenceTopicPointer;
		private System.Windows.Forms.CheckBox VocabularyPointer;
		private System.Windows.Forms.CheckBox PropertyValueRefPointer;
		private System.Windows.Forms.CheckBox CatalogHrefPointer;
		private System.Windows.Forms.CheckBox ControlledAssignedByAndValue;
		private System.Windows.Forms.CheckBox OriginHrefPointer;
		private System.Windows.Forms.CheckBox NewsItemNewsComponentDuid;
		/// <summary>
		/// Txt_changed disables this button, together with Save, whenever a built-in profile name
		/// is shown.
		/// </summary>
		private System.Windows.Forms.Button delete;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True after a save-as or a delete, so the caller knows the set of profile files may have
		/// changed.
		/// </summary>
		public bool returnValue;
		/// <summary>
		/// Hidden text box that carries the current profile name in and out of the dialog. Writing
		/// to it triggers Txt_changed, which reloads the check boxes.
		/// </summary>
		public System.Windows.Forms.TextBox profile_name;
		
		
		/// <summary>
		/// saveNewProfile fills this object from the check boxes just before writing. Txt_changed
		/// reads profiles into a separate local object of the same type, not into this field.
		/// </summary>
		private checkerLib.newsml.profileSettings ps;		// profileSettings

		//////////////////////// Main entity ! ////////////////////////////
		public profile() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// This call comes after InitializeComponent, so anything it does can already use every
			// control.
			main_process();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// disposing is true when Dispose() is called directly; only then are the designer
			// components released. A finalizer call skips them.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			// The base Form cleanup runs in both cases and releases the window handle and child
			// controls.
			base.Dispose( disposing );
		}



		/// <summary>
		/// Designer layout: the check boxes are stacked at x 24, every 16 pixels from y 40 down to
		/// y 328, with the four buttons in one row at y 376. SuspendLayout and ResumeLayout(false)
		/// keep the form from re-laying itself out after each control is added.
		/// </summary>
		private void InitializeComponent()
		{
			this.ResolutionForFormalNameAndNotation = new System.Windows.Forms.CheckBox();
			this.lb1 = new System.Windows.Forms.Label();
			this.EmptyForRepeatAndValueAndFormalNameAndEuid = new System.Windows.Forms.CheckBox();
			this.save = new System.Windows.Forms.Button();
			this.saveAs = new System.Windows.Forms.Button();
			this.close = new System.Windows.Forms.Button();
			this.LanguageRFC3066 = new System.Windows.Forms.CheckBox();
			this.NewsComponentWithRole = new System.Windows.Forms.CheckBox();
			this.BasisForChoiceYes = new System.Windows.Forms.CheckBox();
			this.ContentItemAndNewsCompMultiplicityYes = new System.Windows.Forms.CheckBox();
			this.MatchingBasisForChoice = new System.Windows.Forms.CheckBox();
			this.DetailsAndHrefPointer = new System.Windows.Forms.CheckBox();
			this.AssociatedWithAndDeerivedFromNewsItemPointer = new System.Windows.Forms.CheckBox();
			this.NewsItemRefNewsItemPointer = new System.Windows.Forms.CheckBox();
			this.SourceNewsItemUrn = new System.Windows.Forms.CheckBox();
			this.PartyAndLocationTopicPointer = new System.Windows.Forms.CheckBox();
			this.TopicUseAndTopicOccurrenceTopicPointer = new System.Windows.Forms.CheckBox();
			this.VocabularyPointer = new System.Windows.Forms.CheckBox();
			this.PropertyValueRefPointer = new System.Windows.Forms.CheckBox();
			this.CatalogHrefPointer = new System.Windows.Forms.CheckBox();
			this.ControlledAssignedByAndValue = new System.Windows.Forms.CheckBox();
			this.OriginHrefPointer = new System.Windows.Forms.CheckBox();
			this.NewsItemNewsComponentDuid = new System.Windows.Forms.CheckBox();
			this.profile_name = new System.Windows.Forms.TextBox();
			this.delete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ResolutionForFormalNameAndNotation
			// 
			this.ResolutionForFormalNameAndNotation.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ResolutionForFormalNameAndNotation.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.ResolutionForFormalNameAndNotation.Location = new System.Drawing.Point(24, 40);
			this.ResolutionForFormalNameAndNotation.Name = "ResolutionForFormalNameAndNotation";
			this.ResolutionForFormalNameAndNotation.Size = new System.Drawing.Size(328, 16);
			this.ResolutionForFormalNameAndNotation.TabIndex = 1;
			this.ResolutionForFormalNameAndNotation.Text = " Resolution checks for FormalName and Encoding/@Notation.";
			this.ResolutionForFormalNameAndNotation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lb1
			// 
			this.lb1.Location = new System.Drawing.Point(16, 16);
			this.lb1.Name = "lb1";
			this.lb1.Size = new System.Drawing.Size(128, 23);
			this.lb1.TabIndex = 2;
			this.lb1.Text = "Select check options:";
			// 
			// EmptyForRepeatAndValueAndFormalNameAndEuid
			// 
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Font = new System.Drawing.Font("Arial", 8F);
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Location = new System.Drawing.Point(24, 56);
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Name = "EmptyForRepeatAndValueAndFormalNameAndEuid";
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Size = new System.Drawing.Size(336, 24);
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.TabIndex = 3;
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Text = " Empty string checks for Repeat, Value, FormalName and Euid.";
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(56, 376);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(56, 23);
			this.save.TabIndex = 5;
			this.save.Text = "Save";
			this.save.Click += new System.EventHandler(this.save_click);
			// 
			// saveAs
			// 
			this.saveAs.Location = new System.Drawing.Point(144, 376);
			this.saveAs.Name = "saveAs";
			this.saveAs.TabIndex = 6;
			this.saveAs.Text = "Save As";
			this.saveAs.Click += new System.EventHandler(this.sa_Click);
			// 
			// close
			// 
			this.close.Location = new System.Drawing.Point(352, 376);
			this.close.Name = "close";
			this.close.Size = new System.Drawing.Size(64, 23);
			this.close.TabIndex = 7;
			this.close.Text = "Cancel";
			this.close.Click += new System.EventHandler(this.close_Click);
			// 
			// LanguageRFC3066
			// 
			this.LanguageRFC3066.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LanguageRFC3066.Font = new System.Drawing.Font("Arial", 8F);
			this.LanguageRFC3066.Location = new System.Drawing.Point(24, 72);
			this.LanguageRFC3066.Name = "LanguageRFC3066";
			this.LanguageRFC3066.Size = new System.Drawing.Size(280, 24);
			this.LanguageRFC3066.TabIndex = 8;
			this.LanguageRFC3066.Text = " Valid RFC3066 syntax for xml:lang and Language.";
			this.LanguageRFC3066.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NewsComponentWithRole
			// 
			this.NewsComponentWithRole.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NewsComponentWithRole.Font = new System.Drawing.Font("Arial", 8F);
			this.NewsComponentWithRole.Location = new System.Drawing.Point(24, 88);
			this.NewsComponentWithRole.Name = "NewsComponentWithRole";
			this.NewsComponentWithRole.Size = new System.Drawing.Size(224, 24);
			this.NewsComponentWithRole.TabIndex = 9;
			this.NewsComponentWithRole.Text = " Multiple NewsComponents with no Role.";
			this.NewsComponentWithRole.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BasisForChoiceYes
			// 
			this.BasisForChoiceYes.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.BasisForChoiceYes.Font = new System.Drawing.Font("Arial", 8F);
			this.BasisForChoiceYes.Location = new System.Drawing.Point(24, 104);
			this.BasisForChoiceYes.Name = "BasisForChoiceYes";
			this.BasisForChoiceYes.Size = new System.Drawing.Size(400, 24);
			this.BasisForChoiceYes.TabIndex = 10;
			this.BasisForChoiceYes.Text = " BasisForChoice must be stated if NewsComponent/@EquivalentsList=\'yes\'.";
			this.BasisForChoiceYes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ContentItemAndNewsCompMultiplicityYes
			// 
			this.ContentItemAndNewsCompMultiplicityYes.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ContentItemAndNewsCompMultiplicityYes.Font = new System.Drawing.Font("Arial", 8F);
			this.ContentItemAndNewsCompMultiplicityYes.Location = new System.Drawing.Point(24, 120);
			this.ContentItemAndNewsCompMultiplicityYes.Name = "ContentItemAndNewsCompMultiplicityYes";
			this.ContentItemAndNewsCompMultiplicityYes.Size = new System.Drawing.Size(560, 24);
			this.ContentItemAndNewsCompMultiplicityYes.TabIndex = 11;
			this.ContentItemAndNewsCompMultiplicityYes.Text = " Are there multiple ContentItem or NewsComponent elements when NewsComponent/@Equ" +
				"ivalentsList=\'yes\'.";
			this.ContentItemAndNewsCompMultiplicityYes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MatchingBasisForChoice
			// 
			this.MatchingBasisForChoice.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.MatchingBasisForChoice.Font = new System.Drawing.Font("Arial", 8F);
			this.MatchingBasisForChoice.Location = new System.Drawing.Point(24, 136);
			this.MatchingBasisForChoice.Name = "MatchingBasisForChoice";
			this.MatchingBasisForChoice.Size = new System.Drawing.Size(496, 24);
			this.MatchingBasisForChoice.TabIndex = 12;
			this.MatchingBasisForChoice.Text = " Is there a specified component to match BasisForChoice for ContentItem and NewsCo" +
				"mponent.";
			this.MatchingBasisForChoice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DetailsAndHrefPointer
			// 
			this.DetailsAndHrefPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.DetailsAndHrefPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.DetailsAndHrefPointer.Location = new System.Drawing.Point(24, 152);
			this.DetailsAndHrefPointer.Name = "DetailsAndHrefPointer";
			this.DetailsAndHrefPointer.Size = new System.Drawing.Size(304, 24);
			this.DetailsAndHrefPointer.TabIndex = 13;
			this.DetailsAndHrefPointer.Text = " Details or Href should start with \".\", \"http:\", \"ftp:\" or \"urn:\".";
			this.DetailsAndHrefPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AssociatedWithAndDeerivedFromNewsItemPointer
			// 
			this.AssociatedWithAndDeerivedFromNewsItemPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Location = new System.Drawing.Point(24, 168);
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Name = "AssociatedWithAndDeerivedFromNewsItemPointer";
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Size = new System.Drawing.Size(520, 24);
			this.AssociatedWithAndDeerivedFromNewsItemPointer.TabIndex = 14;
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Text = " AssociatedWith/@NewsItem or DerivedFrom/@NewsItem should start with \".\", \"http:\"" +
				", \"ftp:\" or \"urn:\".";
			this.AssociatedWithAndDeerivedFromNewsItemPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NewsItemRefNewsItemPointer
			// 
			this.NewsItemRefNewsItemPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NewsItemRefNewsItemPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.NewsItemRefNewsItemPointer.Location = new System.Drawing.Point(24, 184);
			this.NewsItemRefNewsItemPointer.Name = "NewsItemRefNewsItemPointer";
			this.NewsItemRefNewsItemPointer.Size = new System.Drawing.Size(400, 24);
			this.NewsItemRefNewsItemPointer.TabIndex = 15;
			this.NewsItemRefNewsItemPointer.Text = " NewsItemRef/@NewsItem must start with \".\", \"http:\", \"ftp:\", \"urn:\" or \"#Duid\"" +
				".";
			this.NewsItemRefNewsItemPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SourceNewsItemUrn
			// 
			this.SourceNewsItemUrn.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SourceNewsItemUrn.Font = new System.Drawing.Font("Arial", 8F);
			this.SourceNewsItemUrn.Location = new System.Drawing.Point(24, 200);
			this.SourceNewsItemUrn.Name = "SourceNewsItemUrn";
			this.SourceNewsItemUrn.Size = new System.Drawing.Size(232, 24);
			this.SourceNewsItemUrn.TabIndex = 16;
			this.SourceNewsItemUrn.Text = " Source/@NewsItem must start with \"urn:\".";
			this.SourceNewsItemUrn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PartyAndLocationTopicPointer
			// 
			this.PartyAndLocationTopicPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PartyAndLocationTopicPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.PartyAndLocationTopicPointer.Location = new System.Drawing.Point(24, 216);
			this.PartyAndLocationTopicPointer.Name = "PartyAndLocationTopicPointer";
			this.PartyAndLocationTopicPointer.Size = new System.Drawing.Size(416, 24);
			this.PartyAndLocationTopicPointer.TabIndex = 17;
			this.PartyAndLocationTopicPointer.Text = " Party/@Topic or Location/@Topic must start with \"#\", \".\", \"http:\", \"ftp:\" or " +
				"\"urn:\".";
			this.PartyAndLocationTopicPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TopicUseAndTopicOccurrenceTopicPointer
			// 
			this.TopicUseAndTopicOccurrenceTopicPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TopicUseAndTopicOccurrenceTopicPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.TopicUseAndTopicOccurrenceTopicPointer.Location = new System.Drawing.Point(24, 232);
			this.TopicUseAndTopicOccurrenceTopicPointer.Name = "TopicUseAndTopicOccurrenceTopicPointer";
			this.TopicUseAndTopicOccurrenceTopicPointer.Size = new System.Drawing.Size(360, 24);
			this.TopicUseAndTopicOccurrenceTopicPointer.TabIndex = 18;
			this.TopicUseAndTopicOccurrenceTopicPointer.Text = " TopicUse/@Topic or TopicOccurrence/@Topic should start with \"#\".";
			this.TopicUseAndTopicOccurrenceTopicPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// VocabularyPointer
			// 
			this.VocabularyPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.VocabularyPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.VocabularyPointer.Location = new System.Drawing.Point(24, 248);
			this.VocabularyPointer.Name = "VocabularyPointer";
			this.VocabularyPointer.Size = new System.Drawing.Size(376, 24);
			this.VocabularyPointer.TabIndex = 19;
			this.VocabularyPointer.Text = " */@Vocabulary should start with \"#\", \".\", \"http:\", \"ftp:\" or \"urn:newsml:\"" +
				".";
			this.VocabularyPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PropertyValueRefPointer
			// 
			this.PropertyValueRefPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PropertyValueRefPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.PropertyValueRefPointer.Location = new System.Drawing.Point(24, 264);
			this.PropertyValueRefPointer.Name = "PropertyValueRefPointer";
			this.PropertyValueRefPointer.Size = new System.Drawing.Size(416, 24);
			this.PropertyValueRefPointer.TabIndex = 20;
			this.PropertyValueRefPointer.Text = " Property/@ValueRef should start with \".\", \"http:\", \"ftp:\" or \"urn:newsml:\" + #" +
				"Duid.";
			this.PropertyValueRefPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CatalogHrefPointer
			// 
			this.CatalogHrefPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CatalogHrefPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.CatalogHrefPointer.Location = new System.Drawing.Point(24, 280);
			this.CatalogHrefPointer.Name = "CatalogHrefPointer";
			this.CatalogHrefPointer.Size = new System.Drawing.Size(280, 24);
			this.CatalogHrefPointer.TabIndex = 21;
			this.CatalogHrefPointer.Text = " Catalog/@Href should start with \".\", \"http:\" or \"ftp:\".";
			this.CatalogHrefPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ControlledAssignedByAndValue
			// 
			this.ControlledAssignedByAndValue.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ControlledAssignedByAndValue.Font = new System.Drawing.Font("Arial", 8F);
			this.ControlledAssignedByAndValue.Location = new System.Drawing.Point(24, 296);
			this.ControlledAssignedByAndValue.Name = "ControlledAssignedByAndValue";
			this.ControlledAssignedByAndValue.Size = new System.Drawing.Size(248, 24);
			this.ControlledAssignedByAndValue.TabIndex = 23;
			this.ControlledAssignedByAndValue.Text = " AssignedBy and Value should be controlled.";
			this.ControlledAssignedByAndValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OriginHrefPointer
			// 
			this.OriginHrefPointer.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OriginHrefPointer.Font = new System.Drawing.Font("Arial", 8F);
			this.OriginHrefPointer.Location = new System.Drawing.Point(24, 312);
			this.OriginHrefPointer.Name = "OriginHrefPointer";
			this.OriginHrefPointer.Size = new System.Drawing.Size(384, 24);
			this.OriginHrefPointer.TabIndex = 25;
			this.OriginHrefPointer.Text = " Origin/＠Href should start with \".,\", \"http:\", \"ftp:\" or \"urn:newsml:\"+ #Duid" +
				".";
			this.OriginHrefPointer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NewsItemNewsComponentDuid
			// 
			this.NewsItemNewsComponentDuid.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NewsItemNewsComponentDuid.Font = new System.Drawing.Font("Arial", 8F);
			this.NewsItemNewsComponentDuid.Location = new System.Drawing.Point(24, 328);
			this.NewsItemNewsComponentDuid.Name = "NewsItemNewsComponentDuid";
			this.NewsItemNewsComponentDuid.Size = new System.Drawing.Size(272, 24);
			this.NewsItemNewsComponentDuid.TabIndex = 27;
			this.NewsItemNewsComponentDuid.Text = " NewsItem/NewsComponent should contain Duid.";
			this.NewsItemNewsComponentDuid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// profile_name
			// 
			this.profile_name.Location = new System.Drawing.Point(472, 8);
			this.profile_name.Name = "profile_name";
			this.profile_name.Size = new System.Drawing.Size(16, 21);
			this.profile_name.TabIndex = 28;
			this.profile_name.Text = "";
			this.profile_name.Visible = false;
			this.profile_name.TextChanged += new System.EventHandler(this.Txt_changed);
			// 
			// delete
			// 
			this.delete.Location = new System.Drawing.Point(248, 376);
			this.delete.Name = "delete";
			this.delete.TabIndex = 29;
			this.delete.Text = "Delete";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// profile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(578, 424);
			this.Controls.Add(this.delete);
			this.Controls.Add(this.profile_name);
			this.Controls.Add(this.NewsItemNewsComponentDuid);
			this.Controls.Add(this.OriginHrefPointer);
			this.Controls.Add(this.ControlledAssignedByAndValue);
			this.Controls.Add(this.CatalogHrefPointer);
			this.Controls.Add(this.PropertyValueRefPointer);
			this.Controls.Add(this.VocabularyPointer);
			this.Controls.Add(this.TopicUseAndTopicOccurrenceTopicPointer);
			this.Controls.Add(this.PartyAndLocationTopicPointer);
			this.Controls.Add(this.SourceNewsItemUrn);
			this.Controls.Add(this.NewsItemRefNewsItemPointer);
			this.Controls.Add(this.AssociatedWithAndDeerivedFromNewsItemPointer);
			this.Controls.Add(this.DetailsAndHrefPointer);
			this.Controls.Add(this.MatchingBasisForChoice);
			this.Controls.Add(this.ContentItemAndNewsCompMultiplicityYes);
			this.Controls.Add(this.BasisForChoiceYes);
			this.Controls.Add(this.NewsComponentWithRole);
			this.Controls.Add(this.LanguageRFC3066);
			this.Controls.Add(this.close);
			this.Controls.Add(this.saveAs);
			this.Controls.Add(this.save);
			this.Controls.Add(this.EmptyForRepeatAndValueAndFormalNameAndEuid);
			this.Controls.Add(this.lb1);
			this.Controls.Add(this.ResolutionForFormalNameAndNotation);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "profile";
			this.Text = "Profile";
			this.ResumeLayout(false);

		}

		private void main_process() {
			
		}

		/// <summary>
		/// Every box is cleared first, so any option the settings do not mark true ends up
		/// unchecked rather than keeping its earlier state.
		/// </summary>
		private void dispSettings(checkerLib.newsml.profileSettings ps) {
			// unchecked all
			this.ResolutionForFormalNameAndNotation.Checked = false;
			this.EmptyForRepeatAndValueAndFormalNameAndEuid.Checked = false;
			this.LanguageRFC3066.Checked = false;
			this.NewsComponentWithRole.Checked = false;
			this.BasisForChoiceYes.Checked = false;
			this.ContentItemAndNewsCompMultiplicityYes.Checked = false;
			this.MatchingBasisForChoice.Checked = false;
			this.DetailsAndHrefPointer.Checked = false;
			this.AssociatedWithAndDeerivedFromNewsItemPointer.Checked = false;
			this.NewsItemRefNewsItemPointer.Checked = false;
			this.SourceNewsItemUrn.Checked = false;
			this.PartyAndLocationTopicPointer.Checked = false;
			this.TopicUseAndTopicOccurrenceTopicPointer.Checked = false;
			this.VocabularyPointer.Checked = false;
			this.PropertyValueRefPointer.Checked = false;
			this.CatalogHrefPointer.Checked = false;
			this.ControlledAssignedByAndValue.Checked = false;
			this.OriginHrefPointer.Checked = false;
			this.NewsItemNewsComponentDuid.Checked = false;
			// check if variable is true
			if(ps.ResolutionForFormalNameAndNotation)						this.ResolutionForFormalNameAndNotation.Checked = true;
			if(ps.EmptyForRepeatAndValueAndFormalNameAndEuid)				this.EmptyForRepeatAndValueAndFormalNameAndEuid.Checked = true;
			if(ps.LanguageRFC3066)											this.LanguageRFC3066.Checked = true;
			if(ps.NewsComponentWithRole)									this.NewsComponentWithRole.Checked = true;
			if(ps.BasisForChoiceYes)										this.BasisForChoiceYes.Checked = true;
			if(ps.ContentItemAndNewsCompMultiplicityYes)					this.ContentItemAndNewsCompMultiplicityYes.Checked = true;
			if(ps.MatchingBasisForChoice)									this.MatchingBasisForChoice.Checked = true;
			if(ps.DetailsAndHrefPointer)									this.DetailsAndHrefPointer.Checked = true;
			// The settings member is spelled "Derived" and the box field "Deerived". Each side
			// keeps its own spelling here.
			if(ps.AssociatedWithAndDerivedFromNewsItemPointer)				this.AssociatedWithAndDeerivedFromNewsItemPointer.Checked = true;
			if(ps.NewsItemRefNewsItemPointer)								this.NewsItemRefNewsItemPointer.Checked = true;
			if(ps.SourceNewsItemUrn)										this.SourceNewsItemUrn.Checked = true;
			if(ps.PartyAndLocationTopicPointer)								this.PartyAndLocationTopicPointer.Checked = true;
			if(ps.TopicUseAndTopicOccurrenceTopicPointer)					this.TopicUseAndTopicOccurrenceTopicPointer.Checked = true;
			if(ps.VocabularyPointer)										this.VocabularyPointer.Checked = true;
			if(ps.PropertyValueRefPointer)									this.PropertyValueRefPointer.Checked = true;
			if(ps.CatalogHrefPointer)										this.CatalogHrefPointer.Checked = true;
			if(ps.ControlledAssignedByAndValue)								this.ControlledAssignedByAndValue.Checked = true;
			if(ps.OriginHrefPointer)										this.OriginHrefPointer.Checked = true;
			if(ps.NewsItemNewsComponentDuid)								this.NewsItemNewsComponentDuid.Checked = true;
		}
		//////////////////////////////////////////////// Event handler ///////////////////////////////////////////////
		private void close_Click(object sender, System.EventArgs e) {
			// Cancel writes no file and leaves returnValue as it was.
			this.Close();
		}

		/// <summary>
		/// Save As only writes and closes when the name dialog reports ReturnValue true. Otherwise
		/// this form stays open with its check boxes unchanged.
		/// </summary>
		private void sa_Click(object sender, System.EventArgs e) {
			// The name dialog starts with the current profile name, so pressing OK without editing
			// saves over the same file.
			newsmlck.saveAs saveAs_form = new newsmlck.saveAs();
			saveAs_form.newProfile.Text = this.profile_name.Text;
			// ShowDialog blocks until the name dialog closes, so ReturnValue and newProfile.Text
			// are final when read below.
			saveAs_form.ShowDialog();

			// Reset on every Save As, so cancelling the name dialog reports no change.
			returnValue = false;
			if(saveAs_form.ReturnValue) {
				// The name is used exactly as typed. No check against built-in names or existing
				// files happens on this path.
				saveNewProfile(saveAs_form.newProfile.Text);
				// Assigning the new name fires Txt_changed. That reloads the file just written and
				// updates the title before the form closes.
				this.profile_name.Text = saveAs_form.newProfile.Text;
				returnValue = true;
				this.Close();
			}

		}

		/// <summary>
		/// Copies the check box states into ps, then writes the whole profile file. Save and Save
		/// As both come through here.
		/// </summary>
		private void saveNewProfile(string profileName) {

			// unchecked all
			ps.ResolutionForFormalNameAndNotation = false;
			// Every member is cleared before the checked boxes set theirs, so each member ends
			// equal to its box. For example, a checked box goes false then true, and an unchecked
			// box stays false.
			ps.EmptyForRepeatAndValueAndFormalNameAndEuid = false;
			ps.LanguageRFC3066= false;
			ps.NewsComponentWithRole = false;
			ps.BasisForChoiceYes = false;
			ps.ContentItemAndNewsCompMultiplicityYes = false;
			ps.MatchingBasisForChoice = false;
			ps.DetailsAndHrefPointer = false;
			ps.AssociatedWithAndDerivedFromNewsItemPointer = false;
			ps.NewsItemRefNewsItemPointer = false;
			ps.SourceNewsItemUrn = false;
			ps.PartyAndLocationTopicPointer = false;
			ps.TopicUseAndTopicOccurrenceTopicPointer = false;
			ps.VocabularyPointer = false;
			ps.PropertyValueRefPointer = false;
			ps.CatalogHrefPointer = false;
			ps.ControlledAssignedByAndValue = false;
			ps.OriginHrefPointer = false;
			ps.NewsItemNewsComponentDuid = false;

			// checks
			if(this.ResolutionForFormalNameAndNotation.Checked)						ps.ResolutionForFormalNameAndNotation = true;
			if(this.EmptyForRepeatAndValueAndFormalNameAndEuid.Checked)				ps.EmptyForRepeatAndValueAndFormalNameAndEuid = true;
			if(this.LanguageRFC3066.Checked)										ps.LanguageRFC3066 = true;
			if(this.NewsComponentWithRole.Checked)									ps.NewsComponentWithRole = true;
			if(this.BasisForChoiceYes.Checked)										ps.BasisForChoiceYes = true;
			if(this.ContentItemAndNewsCompMultiplicityYes.Checked)					ps.ContentItemAndNewsCompMultiplicityYes = true;
			if(this.MatchingBasisForChoice.Checked)									ps.MatchingBasisForChoice = true;
			if(this.DetailsAndHrefPointer.Checked)									ps.DetailsAndHrefPointer = true;
			// The box field spelled "Deerived" feeds the member spelled "Derived".
			if(this.AssociatedWithAndDeerivedFromNewsItemPointer.Checked)			ps.AssociatedWithAndDerivedFromNewsItemPointer = true;
			if(this.NewsItemRefNewsItemPointer.Checked)								ps.NewsItemRefNewsItemPointer = true;
			if(this.SourceNewsItemUrn.Checked)										ps.SourceNewsItemUrn = true;
			if(this.PartyAndLocationTopicPointer.Checked)							ps.PartyAndLocationTopicPointer = true;
			if(this.TopicUseAndTopicOccurrenceTopicPointer.Checked)					ps.TopicUseAndTopicOccurrenceTopicPointer = true;
			if(this.VocabularyPointer.Checked)										ps.VocabularyPointer = true;
			if(this.PropertyValueRefPointer.Checked)								ps.PropertyValueRefPointer = true;
			if(this.CatalogHrefPointer.Checked)										ps.CatalogHrefPointer = true;
			if(this.ControlledAssignedByAndValue.Checked)							ps.ControlledAssignedByAndValue = true;
			if(this.OriginHrefPointer.Checked)										ps.OriginHrefPointer = true;
			if(this.NewsItemNewsComponentDuid.Checked)								ps.NewsItemNewsComponentDuid = true;


			// The file is named after the profile, under a "profile" folder beside the executable.
			// A name containing path characters therefore changes where the file goes.
			string savePath = checkerLib.newsml.exeLocationPath("profile/" + profileName + ".xml");
			// start building profile
			StreamWriter writeProfile = new StreamWriter(savePath);

			// new StreamWriter(path) creates the file or truncates an existing one. Its default
			// encoding is UTF-8 without a byte order mark, which matches this declaration. If the
			// profile folder is missing, the constructor throws before anything is written.
			writeProfile.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			writeProfile.WriteLine("<Profile>");
			writeProfile.WriteLine("  <Settings>");
			// A bool joined into a string prints as "True" or "False", so profile files hold those
			// capitalised words.
			writeProfile.WriteLine("\t\t" + "<Option Name=\"ResolutionForFormalNameAndNotation\"" + " Value=\"" + ps.ResolutionForFormalNameAndNotation + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"EmptyForRepeatAndValueAndFormalNameAndEuid\"" + " Value=\"" + ps.EmptyForRepeatAndValueAndFormalNameAndEuid + "\" />");
			// For example, with LanguageRFC3066 on, this line writes <Option
			// Name="LanguageRFC3066" Value="True" /> indented by two tabs.
			writeProfile.WriteLine("\t\t" + "<Option Name=\"LanguageRFC3066\"" + " Value=\"" + ps.LanguageRFC3066 + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"NewsComponentWithRole\"" + " Value=\"" + ps.NewsComponentWithRole + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"BasisForChoiceYes\"" + " Value=\"" + ps.BasisForChoiceYes + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"ContentItemAndNewsCompMultiplicityYes\"" + " Value=\"" + ps.ContentItemAndNewsCompMultiplicityYes + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"MatchingBasisForChoice\"" + " Value=\"" + ps.MatchingBasisForChoice + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"DetailsAndHrefPointer\"" + " Value=\"" + ps.DetailsAndHrefPointer + "\" />");
			// This option name keeps the spelling of the check box field, not of the
			// profileSettings member. Whatever reads profiles must look for this exact string.
			writeProfile.WriteLine("\t\t" + "<Option Name=\"AssociatedWithAndDeerivedFromNewsItemPointer\"" + " Value=\"" + ps.AssociatedWithAndDerivedFromNewsItemPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"NewsItemRefNewsItemPointer\"" + " Value=\"" + ps.NewsItemRefNewsItemPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"SourceNewsItemUrn\"" + " Value=\"" + ps.SourceNewsItemUrn + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"PartyAndLocationTopicPointer\"" + " Value=\"" + ps.PartyAndLocationTopicPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"TopicUseAndTopicOccurrenceTopicPointer\"" + " Value=\"" + ps.TopicUseAndTopicOccurrenceTopicPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"VocabularyPointer\"" + " Value=\"" + ps.VocabularyPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"PropertyValueRefPointer\"" + " Value=\"" + ps.PropertyValueRefPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"CatalogHrefPointer\"" + " Value=\"" + ps.CatalogHrefPointer + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"ControlledAssignedByAndValue\"" + " Value=\"" + ps.ControlledAssignedByAndValue + "\" />");
			writeProfile.WriteLine("\t\t" + "<Option Name=\"OriginHrefPointer\"" + " Value=\"" + ps.OriginHrefPointer + "\" />");
			// The Option lines are written in the same top-to-bottom order as the check boxes on
			// the form.
			writeProfile.WriteLine("\t\t" + "<Option Name=\"NewsItemNewsComponentDuid\"" + " Value=\"" + ps.NewsItemNewsComponentDuid + "\" />");
			writeProfile.WriteLine("  </Settings>");
			// The root element closes here, so the file is only well-formed once every Option line
			// above has been written.
			writeProfile.WriteLine("</Profile>");
			// Close flushes and releases the file. If a write throws before this point, the file
			// is left partly written.
			writeProfile.Close();
		}

		private void Txt_changed(object sender, System.EventArgs e) {
			// A new settings object is made on every change, so flags from a previously shown
			// profile cannot carry over into this one.
			checkerLib.newsml.profileSettings ps = new checkerLib.newsml.profileSettings();
			// Built-in profile names turn Save and Delete off so those files cannot be overwritten
			// or removed from here. Nothing shown turns them back on, so a dialog that has shown a
			// built-in profile keeps them off.
			if(profile_name.Text=="basic" || profile_name.Text=="normal" || profile_name.Text=="strict") {
				save.Enabled = false;
				delete.Enabled = false;
			}
			// For example, the name "strict" gives the title "Profile: strict".
			this.Text = "Profile: " + profile_name.Text;
			// Setting profile_name.Text from outside is what loads a profile into the check boxes,
			// because this handler runs on every text change, including the empty string.
			checkerLib.newsml.readProfile(ref ps, "profile/" + profile_name.Text + ".xml");
			// The check boxes are refreshed only after the read returns, so they show whatever the
			// reader left in ps.
			this.dispSettings(ps);
		}

		private void delete_Click(object sender, System.EventArgs e) {
			// Only OK goes ahead. Cancel leaves the file, returnValue and the form as they were.
			if(MessageBox.Show("Do you want to delete '" + this.profile_name.Text + "' profile?", "Delete", MessageBoxButtons.OKCancel) == DialogResult.OK) {
				// The path is built through exeLocationPath the same way saveNewProfile builds it,
				// so Delete removes the same file that Save writes for this name.
				string delPath = checkerLib.newsml.exeLocationPath("profile/" + this.profile_name.Text + ".xml");
				// File.Delete raises no error when the file is already gone, so returnValue still
				// becomes true in that case.
				File.Delete(delPath);
				this.returnValue = true;
				// Clearing the name fires Txt_changed with an empty name before the form closes.
				this.profile_name.Text = "";
				this.Close();
			}
		}

		/// <summary>
		/// A plain Save does not touch returnValue, so the caller sees the same value as after
		/// Cancel.
		/// </summary>
		private void save_click(object sender, System.EventArgs e) {
			// Writes straight over the file of the current name. The check on built-in names
			// relies on the Save button being disabled, because nothing here checks the name
			// again.
			saveNewProfile(profile_name.Text);
			// The form closes right after writing, so the caller reads profile_name still holding
			// the saved name.
			this.Close();	
		}




	}
}

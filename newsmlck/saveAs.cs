/*
 * Collects a profile name in a fixed-size form: the caller reads the public newProfile text and
 * ReturnValue after the form closes, and each button handler sets ReturnValue before calling
 * Close.
 */
namespace newsmlck {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class newsmlck {
		/// <summary>
		/// Asks for the name the profile dialog saves under. ReturnValue is true only when the
		/// user confirms with OK.
		/// </summary>
		public class saveAs : System.Windows.Forms.Form {
			private System.Windows.Forms.Label lb1;
			private System.Windows.Forms.Button ok;
			private System.Windows.Forms.Button cancel;
			public System.Windows.Forms.TextBox newProfile;
			/// <summary>
			/// Closing by the title bar runs neither handler, so a new form keeps false.
			/// </summary>
			public bool ReturnValue;

			public saveAs() {
				InitializeComponent();
			}

			private void InitializeComponent()
			{
				this.lb1 = new System.Windows.Forms.Label();
				this.newProfile = new System.Windows.Forms.TextBox();
				this.ok = new System.Windows.Forms.Button();
				this.cancel = new System.Windows.Forms.Button();
				this.SuspendLayout();
				// 
				// lb1
				// 
				this.lb1.Location = new System.Drawing.Point(16, 16);
				this.lb1.Name = "lb1";
				this.lb1.Size = new System.Drawing.Size(88, 23);
				this.lb1.TabIndex = 0;
				this.lb1.Text = "Profile name:";
				// 
				// newProfile
				// 
				this.newProfile.Location = new System.Drawing.Point(104, 14);
				this.newProfile.Name = "newProfile";
				this.newProfile.Size = new System.Drawing.Size(176, 21);
				this.newProfile.TabIndex = 1;
				this.newProfile.Text = "";
				// 
				// ok
				// 
				this.ok.Location = new System.Drawing.Point(104, 56);
				this.ok.Name = "ok";
				this.ok.Size = new System.Drawing.Size(80, 23);
				this.ok.TabIndex = 2;
				this.ok.Text = "OK";
				this.ok.Click += new System.EventHandler(this.ok_Click);
				// 
				// cancel
				// 
				this.cancel.Location = new System.Drawing.Point(200, 56);
				this.cancel.Name = "cancel";
				this.cancel.Size = new System.Drawing.Size(80, 23);
				this.cancel.TabIndex = 3;
				this.cancel.Text = "Cancel";
				this.cancel.Click += new System.EventHandler(this.cancel_Click);
				// 
				// saveAs
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
				this.BackColor = System.Drawing.Color.LightGray;
				this.ClientSize = new System.Drawing.Size(296, 96);
				this.Controls.Add(this.cancel);
				this.Controls.Add(this.ok);
				this.Controls.Add(this.newProfile);
				this.Controls.Add(this.lb1);
				this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(0)));
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "saveAs";
				this.Text = "Save As";
				this.ResumeLayout(false);
			}

			private void ok_Click(object sender, System.EventArgs e) {
				ReturnValue = true;
				this.Close();
			}

			private void cancel_Click(object sender, System.EventArgs e) {
				ReturnValue = false;
				this.Close();
			}
		}
	}
}

/*
 * Shows the title, version and licence of the program that opened it.
 */
using System;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	/// <summary>
	/// Shows three texts from the resource set plus the running product version, and closes on its
	/// only button.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelLicense;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// The owner supplies resource keys, not texts; _title and _license are looked up like the
		/// fixed captions, so a key missing from the resources gives a null and an empty label.
		/// </summary>
		public AboutForm(Form1 owner)
		{
			InitializeComponent();
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ProcessGuardAngel.Properties.Resources", typeof(AboutForm).Assembly);
			this.Text = rm.GetString("About");
			this.labelTitle.Text = rm.GetString(owner._title);
			this.labelVersion.Text = rm.GetString("Version") + " " + Application.ProductVersion;
			this.labelLicense.Text = rm.GetString(owner._license);
			this.btnClose.Text = rm.GetString("Close");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelLicense = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(12, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(260, 25);
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(12, 45);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(260, 20);
			// 
			// labelLicense
			// 
			this.labelLicense.Location = new System.Drawing.Point(12, 70);
			this.labelLicense.Name = "labelLicense";
			this.labelLicense.Size = new System.Drawing.Size(260, 20);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(197, 100);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 25);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// AboutForm
			// 
			this.AcceptButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(284, 137);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelLicense);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The button is also the AcceptButton, so Enter closes the form the same way.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}

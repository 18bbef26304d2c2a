/*
 * Registers a licence: shows this machine's code and takes a registration number. An accepted
 * number is written to license.bin the way Form1.CheckForLicense reads it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	public class LicenseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// One resource manager for the captions and for the error message shown by btnOk_Click.
		/// </summary>
		private System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ProcessGuardAngel.Properties.Resources", typeof(LicenseForm).Assembly);
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textMachineCode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textRegNumber;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public LicenseForm()
		{
			InitializeComponent();
			this.Text = rm.GetString("Register");
			this.label1.Text = rm.GetString("MachineCode");
			this.label2.Text = rm.GetString("RegNumber");
			this.btnOk.Text = rm.GetString("OK");
			this.btnCancel.Text = rm.GetString("Cancel");
			// btnOk_Click checks against the text of this read-only box, so the check always uses
			// the code the user sees.
			this.textMachineCode.Text = GetMachineCode("");
		}

		/// <summary>
		/// the same code at every call on this machine
		/// </summary>
		public static string GetMachineCode(string text)
		{
			// Same inputs give the same code: a machine named PC with 4 processors and an empty
			// text hashes "PC4".
			return Hash(Environment.MachineName + Environment.ProcessorCount + text);
		}

		/// <summary>
		/// true only when regNumber begins with the hash of the machine code and licence type
		/// </summary>
		public static bool CheckRegHead(string machineCode, string regNumber, string licenseType)
		{
			// Only the start is compared, ignoring case, so extra characters after the hash still
			// pass; a null number gives false.
			return regNumber != null && regNumber.StartsWith(Hash(machineCode + licenseType), StringComparison.OrdinalIgnoreCase);
		}

		private static string Hash(string text)
		{
			byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
			// The first 8 bytes of SHA-256 give 16 hex digits; dashes go in from the right (12,
			// then 8, then 4) so earlier positions don't shift, giving four groups of four.
			return BitConverter.ToString(hash, 0, 8).Replace("-", "").Insert(12, "-").Insert(8, "-").Insert(4, "-");
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textMachineCode = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textRegNumber = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 20);
			// 
			// textMachineCode
			// 
			this.textMachineCode.Location = new System.Drawing.Point(105, 12);
			this.textMachineCode.Name = "textMachineCode";
			this.textMachineCode.ReadOnly = true;
			this.textMachineCode.Size = new System.Drawing.Size(260, 21);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 20);
			// 
			// textRegNumber
			// 
			this.textRegNumber.Location = new System.Drawing.Point(105, 42);
			this.textRegNumber.Name = "textRegNumber";
			this.textRegNumber.Size = new System.Drawing.Size(260, 21);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(205, 78);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(290, 78);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			// 
			// LicenseForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(380, 115);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textMachineCode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textRegNumber);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void btnOk_Click(object sender, EventArgs e)
		{
			string regNumber = textRegNumber.Text.Trim();
			// Either licence type is accepted; otherwise DialogResult stays None and the dialog
			// stays open.
			if (!(CheckRegHead(textMachineCode.Text, regNumber, "PersonalLicense") || CheckRegHead(textMachineCode.Text, regNumber, "BusinessLicense")))
			{
				MessageBox.Show(rm.GetString("RegNumberWrong"));
				return;
			}
			// File.Create replaces any earlier file; the three strings go in the order time,
			// machine code, number, each encrypted and length-prefixed.
			FileStream fs = File.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.bin"));
			BinaryWriter bin = new BinaryWriter(fs);
			bin.Write(CryptHelper.Encrypt(DateTime.Now.ToString()));
			bin.Write(CryptHelper.Encrypt(textMachineCode.Text));
			bin.Write(CryptHelper.Encrypt(regNumber));
			bin.Close();
			fs.Close();
			// Setting DialogResult on the modal form closes it and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}

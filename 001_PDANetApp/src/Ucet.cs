/*
 * Windows CE form that collects a new account's name, two flags and an optional discount, then
 * asks a web service to create the account. The discount box is enabled only while the discount
 * radio button is checked. The on-screen input panel is enabled on load and disabled on either
 * exit. The dialog closes with OK only after the service reports success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;


namespace PDANetApp
{
	/// <summary>
	/// Summary description for Ucet.
	/// </summary>
	public class Ucet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUcet;
		private System.Windows.Forms.TextBox txtUcet;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.CheckBox chkStaly;
		private System.Windows.Forms.RadioButton radNoSleva;
		private System.Windows.Forms.RadioButton radSleva;
		private System.Windows.Forms.NumericUpDown numSleva;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuOK;
		private System.Windows.Forms.MenuItem mnuCancel;
		private System.Windows.Forms.Button btSlevaKarta;
		private System.Windows.Forms.CheckBox chkPersonal;

		private System.ComponentModel.IContainer components = null;

		public Ucet()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Sets DialogResult before Close so the caller reads Cancel.
		/// </summary>
		private void OnMnuCancel(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			inputPanel1.Enabled = false;
			this.Close();
		}

		private void mnuOK_Click(object sender, System.EventArgs e)
		{
			string noviUcet;
			WSUctyServices.WSUcty ws;
			bool fok;
			GlobalData gd = GlobalData.GetInstance();
			
			noviUcet = txtUcet.Text.Trim();
			// The name is trimmed first, so an entry of only spaces becomes empty and is rejected
			// with focus returned to the text box.
			fok = (noviUcet.Length > 0);

			if (!fok)
			{
				MessageBox.Show("Název účtu nesmí být prázdný", "Chyba názvu účtu", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				txtUcet.Focus();
				return;
			}

			#region založíme účet

			try
			{
				// A new proxy is created on each click and pointed at the URL held by the
				// GlobalData singleton.
				ws = new WSUctyServices.WSUcty();
				ws.Url = gd.UcetUrl;
				// The discount is sent only when radSleva is checked, otherwise 0; the last
				// argument is always 0.
				fok = ws.NewUcet(noviUcet, radSleva.Checked ? (double)numSleva.Value : 0, chkPersonal.Checked, chkStaly.Checked, 0);

				// A false result keeps the form open, so the user can retry.
				if (!fok)
				{
					MessageBox.Show("Účet se nepodařilo vytvořit, pravděpodobně není aktivní žádná směna.", "Chyba založení účtu", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
			}
			catch
			{
				// Any exception from the proxy or the call lands here; the form stays open for
				// another attempt.
				MessageBox.Show("Rozpadlo se spojení se serverem, není možné založit účet. Zkuste opakovat, nebo zkontrolujte spojení.", "Chyba založení účtu", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

		
			#endregion

			// Reached only after the service returned true.
			DialogResult = DialogResult.OK;
			inputPanel1.Enabled = false;
			this.Close();
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		/// <summary>
		/// Both radio buttons' Click events use this handler, so the number box follows the current
		/// choice.
		/// </summary>
		private void OnChangeSleva(object sender, System.EventArgs e)
		{
			numSleva.Enabled = radSleva.Checked;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblUcet = new System.Windows.Forms.Label();
			this.txtUcet = new System.Windows.Forms.TextBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.chkStaly = new System.Windows.Forms.CheckBox();
			this.radNoSleva = new System.Windows.Forms.RadioButton();
			this.radSleva = new System.Windows.Forms.RadioButton();
			this.numSleva = new System.Windows.Forms.NumericUpDown();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.btSlevaKarta = new System.Windows.Forms.Button();
			this.chkPersonal = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lblUcet
			// 
			this.lblUcet.Location = new System.Drawing.Point(14, 10);
			this.lblUcet.Name = "lblUcet";
			this.lblUcet.Size = new System.Drawing.Size(39, 20);
			this.lblUcet.Text = "Účet:";
			// 
			// txtUcet
			// 
			this.txtUcet.Location = new System.Drawing.Point(59, 9);
			this.txtUcet.Name = "txtUcet";
			this.txtUcet.Size = new System.Drawing.Size(166, 21);
			this.txtUcet.TabIndex = 1;
			this.txtUcet.Text = "Ucet";
			// 
			// inputPanel1
			// 
			this.inputPanel1.Enabled = true;
			// 
			// chkStaly
			// 
			this.chkStaly.Location = new System.Drawing.Point(14, 46);
			this.chkStaly.Name = "chkStaly";
			this.chkStaly.Size = new System.Drawing.Size(100, 20);
			this.chkStaly.TabIndex = 2;
			this.chkStaly.Text = "Stálý účet";
			// 
			// radNoSleva
			// 
			this.radNoSleva.Checked = true;
			this.radNoSleva.Location = new System.Drawing.Point(59, 72);
			this.radNoSleva.Name = "radNoSleva";
			this.radNoSleva.Size = new System.Drawing.Size(100, 20);
			this.radNoSleva.TabIndex = 3;
			this.radNoSleva.Text = "bez slevy";
			this.radNoSleva.Click += new System.EventHandler(this.OnChangeSleva);
			// 
			// radSleva
			// 
			this.radSleva.Location = new System.Drawing.Point(59, 98);
			this.radSleva.Name = "radSleva";
			this.radSleva.Size = new System.Drawing.Size(86, 20);
			this.radSleva.TabIndex = 4;
			this.radSleva.TabStop = false;
			this.radSleva.Text = "se slevou";
			this.radSleva.Click += new System.EventHandler(this.OnChangeSleva);
			// 
			// numSleva
			// 
			this.numSleva.Enabled = false;
			this.numSleva.Location = new System.Drawing.Point(151, 96);
			this.numSleva.Name = "numSleva";
			this.numSleva.Size = new System.Drawing.Size(59, 22);
			this.numSleva.TabIndex = 5;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuOK);
			this.mainMenu1.MenuItems.Add(this.mnuCancel);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "Založit";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Zpět";
			this.mnuCancel.Click += new System.EventHandler(this.OnMnuCancel);
			// 
			// btSlevaKarta
			// 
			this.btSlevaKarta.Enabled = false;
			this.btSlevaKarta.Location = new System.Drawing.Point(59, 135);
			this.btSlevaKarta.Name = "btSlevaKarta";
			this.btSlevaKarta.Size = new System.Drawing.Size(116, 20);
			this.btSlevaKarta.TabIndex = 7;
			this.btSlevaKarta.Text = "Slevová karta...";
			// 
			// chkPersonal
			// 
			this.chkPersonal.Location = new System.Drawing.Point(120, 46);
			this.chkPersonal.Name = "chkPersonal";
			this.chkPersonal.Size = new System.Drawing.Size(100, 20);
			this.chkPersonal.TabIndex = 8;
			this.chkPersonal.Text = "Personální";
			// 
			// Ucet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.chkPersonal);
			this.Controls.Add(this.btSlevaKarta);
			this.Controls.Add(this.numSleva);
			this.Controls.Add(this.radSleva);
			this.Controls.Add(this.radNoSleva);
			this.Controls.Add(this.chkStaly);
			this.Controls.Add(this.txtUcet);
			this.Controls.Add(this.lblUcet);
			this.Menu = this.mainMenu1;
			this.Name = "Ucet";
			this.Text = "Nový účet";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Edits the server address kept in GlobalData. On load the box shows GlobalData.Url. Saving trims
 * the text, stores it, calls SaveCfg and closes with OK. The back item closes with Cancel and
 * leaves GlobalData unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDANetApp
{
    /// <summary>
    /// Nastaveni adresy serveru
    /// </summary>
    public class frmSettings : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuOK;
        private System.Windows.Forms.MenuItem mnuCancel;

        public frmSettings()
        {
            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            txtUrl.Text = GlobalData.GetInstance().Url;
        }

        private void mnuOK_Click(object sender, EventArgs e)
        {
            GlobalData gd = GlobalData.GetInstance();
            // Trim drops spaces typed around the address. The value is not checked, so an empty
            // box is stored and saved as an empty string.
            gd.Url = txtUrl.Text.Trim();
            gd.SaveCfg();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnMnuCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuOK = new System.Windows.Forms.MenuItem();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lblUrl
            // 
            this.lblUrl.Location = new System.Drawing.Point(14, 10);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(211, 20);
            this.lblUrl.Text = "URL serveru:";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(14, 32);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(211, 21);
            this.txtUrl.TabIndex = 1;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuOK);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuOK
            // 
            this.mnuOK.Text = "Uložit";
            this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Zpět";
            this.mnuCancel.Click += new System.EventHandler(this.OnMnuCancel);
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.lblUrl);
            this.Menu = this.mainMenu1;
            this.Name = "frmSettings";
            this.Text = "Nastavení";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

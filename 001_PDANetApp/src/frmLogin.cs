/*
 * Login dialog for a waiter. On load it fills the name and password boxes from the shared
 * GlobalData instance. The login menu item sends both to the Users SOAP service at gd.UserUrl.
 * Only a positive id is written back into GlobalData, together with the typed name and password,
 * and the dialog then closes with OK. The settings item opens frmSettings modally, and the last
 * item closes with Cancel, so the caller can tell from DialogResult whether someone logged in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDANetApp
{
    /// <summary>
    /// Prihlaseni obsluhy
    /// </summary>
    public class frmLogin : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblJmeno;
        private System.Windows.Forms.TextBox txtJmeno;
        private System.Windows.Forms.Label lblHeslo;
        private System.Windows.Forms.TextBox txtHeslo;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuOK;
        private System.Windows.Forms.MenuItem mnuNastaveni;
        private System.Windows.Forms.MenuItem mnuCancel;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            GlobalData gd = GlobalData.GetInstance();
            txtJmeno.Text = gd.UserName;
            txtHeslo.Text = gd._password;
        }

        private void mnuOK_Click(object sender, EventArgs e)
        {
            GlobalData gd = GlobalData.GetInstance();
            int id;
            try
            {
                // Any exception from building the proxy or from the call, such as an unreachable
                // server or a bad URL, lands in the catch below: a message is shown and the dialog
                // stays open.
                WSUsersService.Users ws = new WSUsersService.Users();
                // The proxy's constructor points at a fixed local address, so the configured URL
                // must be set before Connect is called.
                ws.Url = gd.UserUrl;
                id = ws.Connect(txtJmeno.Text, txtHeslo.Text);
            }
            catch
            {
                MessageBox.Show("Nepodařilo se spojit se serverem, zkontrolujte nastavení a spojení.", "Chyba přihlášení", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // Connect returns 0 for a wrong name or password and a negative value for a server
            // error; both take this branch, so the user sees the same message and the cursor goes
            // to the password box.
            if (id <= 0)
            {
                MessageBox.Show("Nesprávné jméno nebo heslo.", "Chyba přihlášení", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                txtHeslo.Focus();
                return;
            }
            // GlobalData changes only after a successful login, so a failed attempt keeps the
            // values from before.
            gd.UserName = txtJmeno.Text;
            gd._password = txtHeslo.Text;
            gd.UserID = id;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnNastaveni(object sender, EventArgs e)
        {
            // The settings dialog's result is ignored here; the next login attempt reads
            // gd.UserUrl again.
            frmSettings frm = new frmSettings();
            frm.ShowDialog();
        }

        private void OnMnuCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblJmeno = new System.Windows.Forms.Label();
            this.txtJmeno = new System.Windows.Forms.TextBox();
            this.lblHeslo = new System.Windows.Forms.Label();
            this.txtHeslo = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuOK = new System.Windows.Forms.MenuItem();
            this.mnuNastaveni = new System.Windows.Forms.MenuItem();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lblJmeno
            // 
            this.lblJmeno.Location = new System.Drawing.Point(14, 20);
            this.lblJmeno.Name = "lblJmeno";
            this.lblJmeno.Size = new System.Drawing.Size(50, 20);
            this.lblJmeno.Text = "Jméno:";
            // 
            // txtJmeno
            // 
            this.txtJmeno.Location = new System.Drawing.Point(70, 19);
            this.txtJmeno.Name = "txtJmeno";
            this.txtJmeno.Size = new System.Drawing.Size(155, 21);
            this.txtJmeno.TabIndex = 1;
            // 
            // lblHeslo
            // 
            this.lblHeslo.Location = new System.Drawing.Point(14, 50);
            this.lblHeslo.Name = "lblHeslo";
            this.lblHeslo.Size = new System.Drawing.Size(50, 20);
            this.lblHeslo.Text = "Heslo:";
            // 
            // txtHeslo
            // 
            this.txtHeslo.Location = new System.Drawing.Point(70, 49);
            this.txtHeslo.Name = "txtHeslo";
            this.txtHeslo.PasswordChar = '*';
            this.txtHeslo.Size = new System.Drawing.Size(155, 21);
            this.txtHeslo.TabIndex = 2;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuOK);
            this.mainMenu1.MenuItems.Add(this.mnuNastaveni);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuOK
            // 
            this.mnuOK.Text = "Přihlásit";
            this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
            // 
            // mnuNastaveni
            // 
            this.mnuNastaveni.Text = "Nastavení";
            this.mnuNastaveni.Click += new System.EventHandler(this.OnNastaveni);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Konec";
            this.mnuCancel.Click += new System.EventHandler(this.OnMnuCancel);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.txtHeslo);
            this.Controls.Add(this.lblHeslo);
            this.Controls.Add(this.txtJmeno);
            this.Controls.Add(this.lblJmeno);
            this.Menu = this.mainMenu1;
            this.Name = "frmLogin";
            this.Text = "Přihlášení";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

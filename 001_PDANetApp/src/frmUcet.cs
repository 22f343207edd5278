/*
 * Shows one bill (Ucet, set by the caller before showing) as rows of price-list item name and
 * count, with the amount to pay in the header. From here the waiter can order more through
 * frmSelectItem or pay through frmPay. After either dialog, except a completed payment, LoadUcet
 * fetches the bill again from the WSUcty service and rebuilds the list. The form's DialogResult
 * tells the caller whether its bill list needs refreshing: OK after a payment or any confirmed
 * order, otherwise Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDANetApp
{
    /// <summary>
    /// Obsah uctu: objednat, zaplatit
    /// </summary>
    public class frmUcet : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUcet;
        private System.Windows.Forms.Label lblSumCena;
        private System.Windows.Forms.ListView lstUcetItem;
        private System.Windows.Forms.ColumnHeader colItem;
        private System.Windows.Forms.ColumnHeader colCount;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuObjednat;
        private System.Windows.Forms.MenuItem mnuZaplatit;
        private System.Windows.Forms.MenuItem mnuStorno;

        /// <summary>
        /// Must be set before the form is shown. FillList skips a null bill, but the order, pay and
        /// reload paths read its Id.
        /// </summary>
        public WSUctyServices.FullUcet Ucet = null;
        // something was ordered, so the list of bills has to be refreshed
        private bool changed = false;

        public frmUcet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Naplneni seznamu polozek uctu
        /// </summary>
        private void FillList()
        {
            // The list is cleared and rebuilt on every call, so refilling after a reload never
            // duplicates rows.
            if (Ucet != null)
            {
                lblUcet.Text = Ucet.Name;
                lstUcetItem.Items.Clear();
                GlobalData dataGlobal = GlobalData.GetInstance();
                foreach (WSUctyServices.UcetItem item in Ucet.Items)
                {
                    // Items whose TarifItemId is not in GlobalData's cached price list are
                    // skipped. The shown rows can therefore be fewer than Ucet.Items, while the
                    // total still comes from Ucet.ForPayed.
                    PDANetApp.WSPriceListService.TariffItem dataCenik = dataGlobal.GetCenikItem(item.TarifItemId);
                    if (dataCenik != null)
                    {
                        ListViewItem lvItem = new ListViewItem(dataCenik.Name);
                        // Count is shown with four decimals, e.g. 2 becomes 2.0000 and 2.5 becomes
                        // 2.5000.
                        lvItem.SubItems.Add(item.Count.ToString("#0.0000"));
                        lstUcetItem.Items.Add(lvItem);
                    }
                }
                // The space in the format is a literal between digit placeholders, so 1234.5 shows
                // as 1 234.500. For 220 the label holds 220.000, which BillTests compares after
                // trimming.
                lblSumCena.Text = Ucet.ForPayed.ToString("# ##0.000");
            }
        }

        /// <summary>
        /// Failures of the service call are swallowed, and a null result keeps the current bill. In
        /// either case the list is refilled from whatever Ucet holds, and no error is shown.
        /// </summary>
        private void LoadUcet()
        {
            try
            {
                WSUctyServices.WSUcty ws = new WSUctyServices.WSUcty();
                ws.Url = GlobalData.GetInstance().UcetUrl;
                WSUctyServices.FullUcet ucet = ws.GetUcet(this.Ucet.Id);
                if (ucet != null) this.Ucet = ucet;
            }
            catch
            {
            }
            FillList();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // The first display uses the bill as the caller passed it, without asking the server.
            FillList();
        }

        private void OnObjednat(object sender, EventArgs e)
        {
            frmSelectItem frm = new frmSelectItem();
            frm.ucetid = Ucet.Id;
            // The waiter id comes from GlobalData.UserID, which the login dialog fills.
            frm.userid = GlobalData.GetInstance().UserID;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Set only when the order dialog returns OK, so that leaving with the back item
                // still reports OK.
                changed = true;
                LoadUcet();
            }
        }

        private void OnZaplatit(object sender, EventArgs e)
        {
            frmPay frm = new frmPay();
            frm.Ucet = Ucet;
            frm.userid = GlobalData.GetInstance().UserID;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A completed payment closes this form at once with OK; there is no reload.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                // frmPay changes the counts of the bill it was given
                LoadUcet();
        }

        private void OnStorno(object sender, EventArgs e)
        {
            // OK here makes the caller refresh its bills after an order, even when the user leaves
            // through the back item.
            DialogResult = changed ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSumCena = new System.Windows.Forms.Label();
            this.lblUcet = new System.Windows.Forms.Label();
            this.lstUcetItem = new System.Windows.Forms.ListView();
            this.colItem = new System.Windows.Forms.ColumnHeader();
            this.colCount = new System.Windows.Forms.ColumnHeader();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuObjednat = new System.Windows.Forms.MenuItem();
            this.mnuZaplatit = new System.Windows.Forms.MenuItem();
            this.mnuStorno = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel1.Controls.Add(this.lblSumCena);
            this.panel1.Controls.Add(this.lblUcet);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 27);
            // 
            // lblSumCena
            // 
            this.lblSumCena.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSumCena.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblSumCena.Location = new System.Drawing.Point(137, 7);
            this.lblSumCena.Name = "lblSumCena";
            this.lblSumCena.Size = new System.Drawing.Size(100, 16);
            this.lblSumCena.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUcet
            // 
            this.lblUcet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblUcet.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblUcet.Location = new System.Drawing.Point(12, 7);
            this.lblUcet.Name = "lblUcet";
            this.lblUcet.Size = new System.Drawing.Size(119, 16);
            // 
            // lstUcetItem
            // 
            this.lstUcetItem.Columns.Add(this.colItem);
            this.lstUcetItem.Columns.Add(this.colCount);
            this.lstUcetItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUcetItem.FullRowSelect = true;
            this.lstUcetItem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstUcetItem.Location = new System.Drawing.Point(0, 27);
            this.lstUcetItem.Name = "lstUcetItem";
            this.lstUcetItem.Size = new System.Drawing.Size(240, 241);
            this.lstUcetItem.TabIndex = 1;
            this.lstUcetItem.View = System.Windows.Forms.View.Details;
            // 
            // colItem
            // 
            this.colItem.Text = "Položka";
            this.colItem.Width = 150;
            // 
            // colCount
            // 
            this.colCount.Text = "Množ.";
            this.colCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colCount.Width = 60;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuObjednat);
            this.mainMenu1.MenuItems.Add(this.mnuZaplatit);
            this.mainMenu1.MenuItems.Add(this.mnuStorno);
            // 
            // mnuObjednat
            // 
            this.mnuObjednat.Text = "Objednat";
            this.mnuObjednat.Click += new System.EventHandler(this.OnObjednat);
            // 
            // mnuZaplatit
            // 
            this.mnuZaplatit.Text = "Zaplatit";
            this.mnuZaplatit.Click += new System.EventHandler(this.OnZaplatit);
            // 
            // mnuStorno
            // 
            this.mnuStorno.Text = "Zpět";
            this.mnuStorno.Click += new System.EventHandler(this.OnStorno);
            // 
            // frmUcet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lstUcetItem);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "frmUcet";
            this.Text = "Účet";
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

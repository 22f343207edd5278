/*
 * Shows a bill's items in a list, lets the user change a selected item's quantity and set a
 * percentage discount and tips, then sends a payment command to a web service. Ucet must be
 * assigned before the form loads, because OnLoad calls FillList, which rebuilds the list and the
 * total celkem from Ucet.Items. Selecting a row sets item_id and copies its quantity into mnoz.
 * Editing mnoz writes the count into Ucet.Items, rebuilds the list and recomputes the discount
 * amount, with need_update muting the selection handler meanwhile. Zaplatit builds a
 * colon-separated command and closes with OK only when SendCommand returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDANetApp
{
    public class frmPay : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUcet;
        private System.Windows.Forms.ListView lstUcetItem;
        private System.Windows.Forms.ColumnHeader colItem;
        private System.Windows.Forms.ColumnHeader colCount;
        private System.Windows.Forms.Label lblSumCena;
        private Microsoft.WindowsCE.Forms.InputPanel inpPanel;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuStorno;
        private System.Windows.Forms.MenuItem mnuZaplatit;
        private NumericUpDown sleva;
        private Panel panel2;
        private Label label1;
        private Label label2;
        private Panel panel3;
        private Label label5;
        private Label label6;
        private NumericUpDown tips;
        private TextBox sleva_kc;
        private TextBox mnoz;
        private Button minus;
        private Button plus;
        public int userid;

        private System.ComponentModel.IContainer components = null;
 
        /// <summary>
        /// The bill being paid. FillList displays its items, OnMnoz edits their counts in place,
        /// and OnZaplatit sends all of them.
        /// </summary>
        public WSUctyServices.FullUcet Ucet = null;
        /// <summary>
        /// Index into Ucet.Items of the selected row's item, and -1 until a row is resolved. OnMnoz
        /// changes nothing while it is negative.
        /// </summary>
        private int item_id = -1;
        /// <summary>
        /// Kept false while OnMnoz rebuilds the list, so that any selection change raised during
        /// the rebuild is ignored.
        /// </summary>
        private bool need_update = true;
 
        // kalkulace ceny ucet
        private double celkem = 0;
 
        public frmPay()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        /// <summary>
        /// Naplneni seznmau ucet Itemu
        /// </summary>
        private void FillList()
        {
            // If Ucet is null, the labels and list keep their designer contents.
            if(Ucet != null)
            {
                lblUcet.Text = Ucet.Name;
                // Reset before summing so that repeated calls do not add onto the previous total.
                celkem = 0;
                lstUcetItem.Items.Clear();
 
                GlobalData dataGlobal = GlobalData.GetInstance();
 
                foreach (WSUctyServices.UcetItem item in Ucet.Items)
				{
					ListViewItem lvItem = new ListViewItem();
					PDANetApp.WSPriceListService.TariffItem dataCenik = dataGlobal.GetCenikItem(item.TarifItemId);
					if(dataCenik != null)
					{
						lvItem.Text = dataCenik.Name;
						// Four decimals in the current culture, for example 2 becomes "2.0000".
						// OnListChange copies this text into mnoz.
						lvItem.SubItems.Add(item.Count.ToString("#0.0000"));
						// The item itself is stored in Tag because row positions differ from
						// Ucet.Items positions once any item is skipped.
						lvItem.Tag = item;
						lstUcetItem.Items.Add(lvItem);
					}
 
					// This sits outside the if, so items missing from the price list still count
					// toward the total. For example, Count 2 and Cena 45.5 add 91.
					celkem += item.Count * item.Cena;
 
				}
				lblSumCena.Text = celkem.ToString("# ##0.000");
            }
        }
 
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSumCena = new System.Windows.Forms.Label();
            this.lblUcet = new System.Windows.Forms.Label();
            this.lstUcetItem = new System.Windows.Forms.ListView();
            this.colItem = new System.Windows.Forms.ColumnHeader();
            this.colCount = new System.Windows.Forms.ColumnHeader();
            this.inpPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuZaplatit = new System.Windows.Forms.MenuItem();
            this.mnuStorno = new System.Windows.Forms.MenuItem();
            this.sleva = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.sleva_kc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.minus = new System.Windows.Forms.Button();
            this.plus = new System.Windows.Forms.Button();
            this.mnoz = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tips = new System.Windows.Forms.NumericUpDown();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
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
            this.lblSumCena.Text = "128,00";
            this.lblSumCena.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblUcet
            // 
            this.lblUcet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblUcet.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblUcet.Location = new System.Drawing.Point(12, 7);
            this.lblUcet.Name = "lblUcet";
            this.lblUcet.Size = new System.Drawing.Size(119, 16);
            this.lblUcet.Text = "Stůl č. 1";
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
            this.lstUcetItem.SelectedIndexChanged += new System.EventHandler(this.OnListChange);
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
            // inpPanel
            // 
            this.inpPanel.EnabledChanged += new System.EventHandler(this.inpPanel_EnabledChanged);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuZaplatit);
            this.mainMenu1.MenuItems.Add(this.mnuStorno);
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
            // sleva
            // 
            this.sleva.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.sleva.Location = new System.Drawing.Point(64, 0);
            this.sleva.Name = "sleva";
            this.sleva.Size = new System.Drawing.Size(49, 22);
            this.sleva.TabIndex = 3;
            this.sleva.ValueChanged += new System.EventHandler(this.OnSleva);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.sleva_kc);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.sleva);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 243);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 25);
            // 
            // sleva_kc
            // 
            this.sleva_kc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.sleva_kc.Location = new System.Drawing.Point(185, 1);
            this.sleva_kc.Name = "sleva_kc";
            this.sleva_kc.Size = new System.Drawing.Size(55, 21);
            this.sleva_kc.TabIndex = 8;
            this.sleva_kc.Text = "0";
            this.sleva_kc.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(121, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 25);
            this.label2.Text = "Sleva, Kč";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 25);
            this.label1.Text = "Sleva, %";
            this.label1.ParentChanged += new System.EventHandler(this.label1_ParentChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.minus);
            this.panel3.Controls.Add(this.plus);
            this.panel3.Controls.Add(this.mnoz);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.tips);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 218);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 25);
            // 
            // minus
            // 
            this.minus.Location = new System.Drawing.Point(115, 12);
            this.minus.Name = "minus";
            this.minus.Size = new System.Drawing.Size(18, 10);
            this.minus.TabIndex = 7;
            this.minus.Text = "-";
            this.minus.Click += new System.EventHandler(this.OnMnozMinus);
            // 
            // plus
            // 
            this.plus.Location = new System.Drawing.Point(115, 1);
            this.plus.Name = "plus";
            this.plus.Size = new System.Drawing.Size(18, 10);
            this.plus.TabIndex = 6;
            this.plus.Text = "+";
            this.plus.Click += new System.EventHandler(this.OnMnozPlus);
            // 
            // mnoz
            // 
            this.mnoz.Location = new System.Drawing.Point(64, 1);
            this.mnoz.Name = "mnoz";
            this.mnoz.Size = new System.Drawing.Size(51, 21);
            this.mnoz.TabIndex = 5;
            this.mnoz.TextChanged += new System.EventHandler(this.OnMnoz);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.Color.Green;
            this.label5.Location = new System.Drawing.Point(137, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 22);
            this.label5.Text = "Tips, %";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(128)));
            this.label6.Location = new System.Drawing.Point(2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 25);
            this.label6.Text = "Mnozstvi";
            // 
            // tips
            // 
            this.tips.Dock = System.Windows.Forms.DockStyle.Right;
            this.tips.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.tips.Location = new System.Drawing.Point(190, 0);
            this.tips.Name = "tips";
            this.tips.Size = new System.Drawing.Size(50, 22);
            this.tips.TabIndex = 4;
            // 
            // frmPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lstUcetItem);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmPay";
            this.Text = "Zaplatit účet";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Activated += new System.EventHandler(this.OnActivated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPay_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Disabling the input panel raises EnabledChanged, which sizes the list to the full client
        /// height.
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            // vypne POM
            inpPanel.Enabled = false;

            // vyplni List Ucet Itemu
            FillList();
        }

        /// <summary>
        /// The panel is disabled again each time the form regains focus.
        /// </summary>
        private void OnActivated(object sender, System.EventArgs e)
        {
            // vypne POM
            inpPanel.Enabled = false;
        }

        private void OnListChange(object sender, System.EventArgs e)
        {
            if(!need_update) return;

            if(lstUcetItem.SelectedIndices.Count > 0)
            {
                // Rows skip items missing from the price list, so the row's own item is looked up.
                int row = lstUcetItem.SelectedIndices[0];
                // Array.IndexOf compares each entry with the row's Tag using Equals.
                item_id = Array.IndexOf(Ucet.Items, lstUcetItem.Items[row].Tag);

                if(item_id >= 0)
                {
                    // Setting the text raises TextChanged, so OnMnoz runs and writes this count
                    // back before rebuilding the list.
                    mnoz.Text = lstUcetItem.Items[row].SubItems[1].Text;
                }
            }
        }
 
 
        /// <summary>
        /// Zapina/vypina POM -  nastavuje parametry dat. seznamu.
        /// </summary>
        private void inpPanel_EnabledChanged(object sender, System.EventArgs e)
        {
            Rectangle rect = inpPanel.Bounds;

            if(!inpPanel.Enabled)
            {
                // For example, a client height of 268 and a list Top of 27 give a list height of
                // 241. With an 80-pixel panel the height would be 161.
                lstUcetItem.Height = this.ClientSize.Height - lstUcetItem.Top;
            }
            else
            {
                lstUcetItem.Height = this.ClientSize.Height - lstUcetItem.Top - rect.Height;
            }
        }
 
        private void OnMnoz(object sender, System.EventArgs e)
        {
            if(item_id >= 0)
            {
				// Empty text sets the count to 0 rather than leaving the old value.
				if (mnoz.Text.Length > 0)
				{
					// Text that is no number yet, such as a lone separator, changes nothing.
					double count;
					if (!double.TryParse(mnoz.Text, out count)) return;
					this.Ucet.Items[item_id].Count = count;
				}
				else
					this.Ucet.Items[item_id].Count = 0;

                need_update = false;

                FillList();
                // Called after FillList so the discount uses the new celkem.
                OnSleva(sender, e);

                need_update = true;
            }
        }
 
        private void OnMnozPlus(object sender, System.EventArgs e)
        {
            double dValue;

            // kontrola na prazdnou mnozinu
            if(mnoz.Text.Length == 0 || !double.TryParse(mnoz.Text, out dValue)) return;

            // Convert.ToString and TryParse both use the current culture, so the text round-trips.
            // For example, "2.0000" becomes "3".
            mnoz.Text = Convert.ToString(dValue + 1);
        }
 
        private void OnMnozMinus(object sender, System.EventArgs e)
        {
            double dValue;

            // kontrola na prazdnou mnozinu
            if(mnoz.Text.Length == 0 || !double.TryParse(mnoz.Text, out dValue)) return;

            dValue = dValue - 1;

            // nemuze byt zaporna
            if(dValue >= 0) mnoz.Text = Convert.ToString(dValue);
        }
 
        // vypocet % slevy
        private void OnSleva(object sender, System.EventArgs e)
        {
            // For example, a 10 percent discount on a celkem of 250 gives "25". The text is sent
            // in the command even though the box is hidden.
            sleva_kc.Text = Convert.ToString(Convert.ToDouble(sleva.Value) * celkem / 100);
        }

        /// <summary>
        /// Zaplati cely ucet a uzavre Activitu
        /// </summary>
        private void OnZaplatit(object sender, System.EventArgs e)
        {
            try
            {
				PDANetApp.WSUctyServices.WSUcty wsUcet = new PDANetApp.WSUctyServices.WSUcty();

				wsUcet.Url = PDANetApp.GlobalData.GetInstance().UcetUrl;

				string cmd;
				// The format is pay:Id:tips:sleva:sleva_kc, then a TarifItemId:Count pair for each
				// item. For example, "pay:5:0:10:25:12:2".
				cmd = "pay:";
				cmd += this.Ucet.Id;
				cmd += ":";
				cmd += this.tips.Value;
				cmd += ":";
                cmd += this.sleva.Value;
                cmd += ":";
                cmd += this.sleva_kc.Text;

				// Every item is included, including those missing from the list and those with a
				// count of 0.
				foreach( WSUctyServices.UcetItem item in this.Ucet.Items )
				{
					cmd += ":";
					cmd += item.TarifItemId;
					cmd += ":";
					cmd += item.Count;
				}

				// On false, the form stays open so the user can try again.
				if(! wsUcet.SendCommand(cmd))
				{
					MessageBox.Show("Účet se nepodařilo zaplatit.", "Chyba",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
					return;
				}
            }
            catch
            {
                // This catches any exception from building or sending the command, and the form
                // stays open.
                MessageBox.Show("Rozpadlo se spojení se serverem, není možné založit účet. Zkuste opakovat, nebo zkontrolujte spojení.", "Chyba založení účtu",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Replaces Ucet with the server's copy fetched by Id. It returns false when Ucet is null
        /// or the server returns null, and service exceptions propagate to the caller.
        /// </summary>
        private bool LoadUcet()
        {
            WSUctyServices.WSUcty ws = new WSUctyServices.WSUcty();
			ws.Url = GlobalData.GetInstance().UcetUrl;

			if( this.Ucet != null )
            {
				WSUctyServices.FullUcet ucet = ws.GetUcet(this.Ucet.Id);
                if (ucet != null)
                {
					this.Ucet = ucet;
                    return true;
                }
            }
            return false;
        }

        private void OnStorno(object sender, EventArgs e)
        {
            // Closing with Cancel leaves any count changes already made in Ucet.Items.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmPay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
            }
            if (e.KeyCode == Keys.Down)
            {
            }
            if (e.KeyCode == Keys.Left)
            {
            }
            if (e.KeyCode == Keys.Right)
            {
            }
            if (e.KeyCode == Keys.Return)
            {
            }
        }

        private void label1_ParentChanged(object sender, EventArgs e)
        {

        }

        private void OnAddSum(object sender, EventArgs e)
        {

        }
    }
}

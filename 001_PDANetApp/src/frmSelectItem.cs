/*
 * Lets the user pick price-list items, build a pending order for one account and send it to the
 * account web service. On load the price types become tabs, and LoadCenikItems fills listView1
 * from GlobalData's TarifItems. It filters them by the selected tab's type id and by the code
 * prefix typed in txtKod, and it runs again whenever the tab or the code changes. OnObjClick adds
 * the selected item to lstObj with the quantity from txtSum, merging repeats by TarifItemId; the
 * minus and delete buttons shrink or remove entries. OnObjednat sends each lstObj entry through
 * WSUcty.AddUcetItem and closes with OK once all are accepted, while separator lines and kitchen
 * notes go out at once as SQL commands and set need_tisk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using PDANetApp.WSPriceListService;
using PDANetApp.WSUctyServices;

namespace PDANetApp
{
    public class frmSelectItem : Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private Microsoft.WindowsCE.Forms.InputPanel inpPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtKod;
        private System.Windows.Forms.TabControl tabTypes;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txtSum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.MenuItem mnuAdd;
        private System.Windows.Forms.MenuItem mnuCancel;
        private System.Windows.Forms.ListView lstObj;
        private System.Windows.Forms.ColumnHeader colCode;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colSum;
        private System.Windows.Forms.PictureBox cmdObj;
        private System.Windows.Forms.PictureBox cmdAdd;
        private System.Windows.Forms.ContextMenu mnObj;
        private System.Windows.Forms.MenuItem mnuObjObjednat;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem mnuObjStornoItem;
        private System.Windows.Forms.MenuItem mnuCary;
        private System.Windows.Forms.MenuItem mnuKuchyn;
        /// <summary>
        /// Hidden multiline note box laid over the item area; mnuKuchyn_Click shows it, and while
        /// it is visible OnObjClick sends its text to the kitchen instead of adding an item.
        /// </summary>
        private System.Windows.Forms.TextBox txtPoznamka;
        private System.Windows.Forms.PictureBox cmdMinus;
        private System.Windows.Forms.PictureBox cmdDelete;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Account and user ids passed to every web service call here, so the caller must set them
        /// before the user orders or sends lines.
        /// </summary>
        public int ucetid;
        public int userid;
        public double Mnozsti = 1;
        public int CenikId = 0;
        /// <summary>
        /// Set after a separator or kitchen note is sent; it makes OnObjednat close with OK even
        /// when lstObj is empty, so the caller still learns something was sent.
        /// </summary>
        public bool need_tisk = false;

        public frmSelectItem()
        {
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
        /// Builds the controls and wires the handlers; KeyPreview routes keys to
        /// frmSelectItem_KeyDown before the focused control, and the two sample rows in listView1
        /// are cleared by the first LoadCenikItems call.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listViewItem1 = new ListViewItem();
            ListViewItem listViewItem2 = new ListViewItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectItem));
            this.mainMenu1 = new MainMenu();
            this.mnuAdd = new MenuItem();
            this.mnuCary = new MenuItem();
            this.mnuKuchyn = new MenuItem();
            this.mnuCancel = new MenuItem();
            this.inpPanel = new InputPanel();
            this.label1 = new Label();
            this.txtKod = new TextBox();
            this.tabTypes = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.txtSum = new TextBox();
            this.label2 = new Label();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.lblItem = new Label();
            this.lstObj = new ListView();
            this.colCode = new ColumnHeader();
            this.colName = new ColumnHeader();
            this.colSum = new ColumnHeader();
            this.mnObj = new ContextMenu();
            this.mnuObjObjednat = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.mnuObjStornoItem = new MenuItem();
            this.cmdObj = new PictureBox();
            this.cmdAdd = new PictureBox();
            this.txtPoznamka = new TextBox();
            this.cmdMinus = new PictureBox();
            this.cmdDelete = new PictureBox();
            this.tabTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuAdd);
            this.mainMenu1.MenuItems.Add(this.mnuCary);
            this.mainMenu1.MenuItems.Add(this.mnuKuchyn);
            this.mainMenu1.MenuItems.Add(this.mnuCancel);
            // 
            // mnuAdd
            // 
            this.mnuAdd.Text = "Objednat";
            this.mnuAdd.Click += new EventHandler(this.OnObjednat);
            // 
            // mnuCary
            // 
            this.mnuCary.Text = "-------";
            this.mnuCary.Click += new EventHandler(this.mnuCary_Click);
            // 
            // mnuKuchyn
            // 
            this.mnuKuchyn.Text = "Kuchyň";
            this.mnuKuchyn.Click += new EventHandler(this.mnuKuchyn_Click);
            // 
            // mnuCancel
            // 
            this.mnuCancel.Text = "Zpět";
            this.mnuCancel.Click += new EventHandler(this.mnuCancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 51);
            this.label1.Name = "label1";
            this.label1.Size = new Size(34, 20);
            this.label1.Text = "Kód:";
            // 
            // txtKod
            // 
            this.txtKod.Location = new Point(43, 52);
            this.txtKod.Name = "txtKod";
            this.txtKod.Size = new Size(44, 21);
            this.txtKod.TabIndex = 1;
            this.txtKod.TextChanged += new EventHandler(this.OnChangeKod);
            // 
            // tabTypes
            // 
            this.tabTypes.Controls.Add(this.tabPage1);
            this.tabTypes.Controls.Add(this.tabPage2);
            this.tabTypes.Controls.Add(this.tabPage3);
            this.tabTypes.Dock = DockStyle.None;
            this.tabTypes.Location = new Point(0, 244);
            this.tabTypes.Name = "tabTypes";
            this.tabTypes.SelectedIndex = 0;
            this.tabTypes.Size = new Size(240, 23);
            this.tabTypes.TabIndex = 2;
            this.tabTypes.SelectedIndexChanged += new EventHandler(this.OnTabChange);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(240, 0);
            this.tabPage1.Text = "Menu";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(232, 0);
            this.tabPage2.Text = "Nápoje";
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(232, 0);
            this.tabPage3.Text = "Saláty";
            // 
            // txtSum
            // 
            this.txtSum.Location = new Point(137, 51);
            this.txtSum.Name = "txtSum";
            this.txtSum.Size = new Size(50, 21);
            this.txtSum.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new Point(100, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 20);
            this.label2.Text = "Množ:";
            // 
            // listView1
            // 
            this.listView1.Columns.Add(this.columnHeader1);
            this.listView1.Columns.Add(this.columnHeader2);
            this.listView1.Columns.Add(this.columnHeader3);
            this.listView1.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listViewItem1.Text = "0001";
            listViewItem1.SubItems.Add("Vepřo, knedlo, zelo");
            listViewItem1.SubItems.Add("99,50");
            listViewItem2.Text = "0005";
            listViewItem2.SubItems.Add("Slepice na paprice");
            listViewItem2.SubItems.Add("22,50");
            this.listView1.Items.Add(listViewItem1);
            this.listView1.Items.Add(listViewItem2);
            this.listView1.Location = new Point(0, 93);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(240, 152);
            this.listView1.TabIndex = 1;
            this.listView1.View = View.Details;
            this.listView1.SelectedIndexChanged += new EventHandler(this.OnListChange);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Kód";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Název";
            this.columnHeader2.Width = 110;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Cena/j";
            this.columnHeader3.TextAlign = HorizontalAlignment.Right;
            this.columnHeader3.Width = 62;
            // 
            // lblItem
            // 
            this.lblItem.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblItem.ForeColor = Color.Maroon;
            this.lblItem.Location = new Point(4, 75);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new Size(184, 15);
            this.lblItem.Text = "...";
            // 
            // lstObj
            // 
            this.lstObj.Columns.Add(this.colCode);
            this.lstObj.Columns.Add(this.colName);
            this.lstObj.Columns.Add(this.colSum);
            this.lstObj.ContextMenu = this.mnObj;
            this.lstObj.FullRowSelect = true;
            this.lstObj.HeaderStyle = ColumnHeaderStyle.None;
            this.lstObj.Location = new Point(0, -2);
            this.lstObj.Name = "lstObj";
            this.lstObj.Size = new Size(212, 50);
            this.lstObj.TabIndex = 10;
            this.lstObj.View = View.Details;
            // 
            // colCode
            // 
            this.colCode.Text = "Kód";
            this.colCode.Width = 50;
            // 
            // colName
            // 
            this.colName.Text = "Název";
            this.colName.Width = 100;
            // 
            // colSum
            // 
            this.colSum.Text = "Množství";
            this.colSum.TextAlign = HorizontalAlignment.Right;
            this.colSum.Width = 60;
            // 
            // mnObj
            // 
            this.mnObj.MenuItems.Add(this.mnuObjObjednat);
            this.mnObj.MenuItems.Add(this.menuItem3);
            this.mnObj.MenuItems.Add(this.mnuObjStornoItem);
            // 
            // mnuObjObjednat
            // 
            this.mnuObjObjednat.Text = "Objednat";
            this.mnuObjObjednat.Click += new EventHandler(this.OnObjednat);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // mnuObjStornoItem
            // 
            this.mnuObjStornoItem.Text = "Stornovat vybranou položku";
            this.mnuObjStornoItem.Click += new EventHandler(this.OnStornoItem);
            // 
            // cmdObj
            // 
            this.cmdObj.Image = ((Image)(resources.GetObject("cmdObj.Image")));
            this.cmdObj.Location = new Point(216, 51);
            this.cmdObj.Name = "cmdObj";
            this.cmdObj.Size = new Size(23, 36);
            this.cmdObj.Click += new EventHandler(this.OnObjClick);
            // 
            // cmdAdd
            // 
            this.cmdAdd.BackColor = Color.White;
            this.cmdAdd.Image = ((Image)(resources.GetObject("cmdAdd.Image")));
            this.cmdAdd.Location = new Point(189, 51);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new Size(23, 36);
            this.cmdAdd.Click += new EventHandler(this.OnAddSum);
            // 
            // txtPoznamka
            // 
            this.txtPoznamka.Location = new Point(0, 49);
            this.txtPoznamka.Multiline = true;
            this.txtPoznamka.Name = "txtPoznamka";
            this.txtPoznamka.Size = new Size(212, 44);
            this.txtPoznamka.TabIndex = 14;
            this.txtPoznamka.Visible = false;
            // 
            // cmdMinus
            // 
            this.cmdMinus.Image = ((Image)(resources.GetObject("cmdMinus.Image")));
            this.cmdMinus.Location = new Point(214, -2);
            this.cmdMinus.Name = "cmdMinus";
            this.cmdMinus.Size = new Size(24, 24);
            this.cmdMinus.Click += new EventHandler(this.cmdMinus_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Image = ((Image)(resources.GetObject("cmdDelete.Image")));
            this.cmdDelete.Location = new Point(214, 24);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new Size(24, 24);
            this.cmdDelete.Click += new EventHandler(this.cmdDelete_Click);
            // 
            // frmSelectItem
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.cmdMinus);
            this.Controls.Add(this.txtPoznamka);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.cmdObj);
            this.Controls.Add(this.lstObj);
            this.Controls.Add(this.lblItem);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSum);
            this.Controls.Add(this.tabTypes);
            this.Controls.Add(this.txtKod);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmSelectItem";
            this.Text = "Přidat položku";
            this.Load += new EventHandler(this.OnLoad);
            this.KeyDown += new KeyEventHandler(this.frmSelectItem_KeyDown);
            this.tabTypes.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Closes without sending anything, so entries still in lstObj are dropped.
        /// </summary>
        private void mnuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Clearing first removes the designer-made pages, so only price types from GlobalData stay
        /// as tabs. Each tab keeps its PriceType in Tag for GetTypeId. When the list is null the
        /// tab control stays empty and item filtering falls back to type id -1.
        /// </summary>
        private void LoadTabTypes()
        {
            tabTypes.TabPages.Clear();
            GlobalData gd = GlobalData.GetInstance();
            List<PriceType> list = gd.LoadPriceTypeItems();
            if (list == null)
            {
                GlobalData.MsgNoImportCenik();
                return;
            }
            foreach (PriceType pt in list)
            {
                TabPage tp = new TabPage();
                tp.Text = pt.Name;
                tp.Tag = pt;
                tabTypes.TabPages.Add(tp);
            }
        }

        /// <summary>
        /// Returns the selected tab's PriceTypeId, or -1 when there are no tabs, no selection, a
        /// null Tag, or any exception such as a Tag that is not a PriceType.
        /// </summary>
        private int GetTypeId()
        {
            try
            {
                if (tabTypes.TabPages.Count <= 0) return -1;
                int i = tabTypes.SelectedIndex;
                if (i >= 0)
                {
                    PriceType pt = (PriceType)tabTypes.TabPages[i].Tag;
                    if (pt != null)
                    {
                        int id = pt.PriceTypeId;
                        return id;
                    }
                    else
                        return -1;
                }
                else
                    return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Rebuilds listView1 from the cached TarifItems on every call; nothing is shown when the
        /// cache is null.
        /// </summary>
        private void LoadCenikItems()
        {
            GlobalData gd = GlobalData.GetInstance();
            List<PDANetApp.WSPriceListService.TariffItem> items = gd.TarifItems;
            listView1.Items.Clear();

            if (items != null)
            {
                int id = GetTypeId();
                bool ok = false;
                string kod = txtKod.Text;
                kod=kod.Trim();

                bool selected = true;
                lblItem.Text = "...";
                foreach (PDANetApp.WSPriceListService.TariffItem item in items)
                {
                    // Type id -1001 accepts every item, -1000 accepts only BestSelling items, and
                    // any other id needs an exact TypeId match; -1 from GetTypeId therefore shows
                    // only items whose TypeId is -1.
                    if (id == -1001)
                    {
                        ok = true;
                    }
                    else
                        if (id == -1000)
                        {
                            ok = item.BestSelling;
                        }
                        else
                            if (item.TypeId == id)
                            {
                                ok = true;
                            }
                            else
                                ok = false;

                    if (ok)
                    {
                        // Prefix match on the trimmed code: kod "00" keeps "0001" because its
                        // first two characters are "00". A code shorter than kod is compared whole
                        // and so never matches, for example "0001" against "00012".
                        if (kod.Length > 0)
                        {
                            ok = false;
                            string code1 = item.Code.Length >= kod.Length ? item.Code.Substring(0, kod.Length) : item.Code;
                            if (code1.CompareTo(kod) == 0)
                            {
                                ok = true;
                            }
                        }
                        if (ok)
                        {
                            ListViewItem lv = new ListViewItem();
                            lv.Text = item.Code;
                            lv.SubItems.Add(item.Name);
                            lv.SubItems.Add(item.Price.ToString("N"));
                            // Only the first row that passes is selected and focused, and its name
                            // goes to lblItem; with no match lblItem keeps "...".
                            if (selected)
                            {
                                lv.Selected = true;
                                lv.Focused = true;
                                selected = false;
                                lblItem.Text = item.Name;
                            }
                            lv.Tag = item;
                            listView1.Items.Add(lv);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Resets the quantity box to 1 in four-decimal form; it is called after each add or
        /// decrement, so every new pick starts from one unit.
        /// </summary>
        private void InitSum()
        {
            double val = 1.0;
            txtSum.Text = val.ToString("#0.0000");
        }
        /// <summary>
        /// Tabs must exist before LoadCenikItems, because the item filter reads the selected tab's
        /// type id.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            InitSum();
            LoadTabTypes();
            tabTypes.TabIndex = 0;
            LoadCenikItems();
        }

        /// <summary>
        /// Skips the reload while there are no pages, as after LoadTabTypes clears them; any
        /// exception from the reload is swallowed.
        /// </summary>
        private void OnTabChange(object sender, EventArgs e)
        {
            try
            {
                if (tabTypes.TabPages.Count > 0)
                {
                    LoadCenikItems();
                }
            }
            catch
            {
            
            }
        }

        private void OnChangeKod(object sender, EventArgs e)
        {
            LoadCenikItems();
        }

        /// <summary>
        /// Besides returning the first selected row's TariffItem, it updates lblItem as a side
        /// effect: the item name, or "..." when nothing is selected.
        /// </summary>
        private TariffItem GetSelectedCenikItem()
        {
            TariffItem ti = null;

            if (listView1.SelectedIndices.Count > 0)
            {
                int row = listView1.SelectedIndices[0];
                if (row >= 0)
                {
                    ti = (TariffItem)listView1.Items[row].Tag;
                    if (ti != null)
                    {
                        lblItem.Text = ti.Name;
                    }
                }
            }
            else
            {
                lblItem.Text = "...";
            }
            return ti;
        }

        private void OnListChange(object sender, EventArgs e)
        {
            TariffItem ti =GetSelectedCenikItem();
            if (ti != null)
            {
                lblItem.Text = ti.Name;
            }
        }

        /// <summary>
        /// Merges by TarifItemId. A matching entry gets a fresh time stamp and its Count increased,
        /// e.g. Count 2 plus 1.5 at Cena 99.5 gives Count 3.5 and CenaSum 348.25. Otherwise a new
        /// UcetItem marked IsAdded is appended with the code, name and count columns.
        /// </summary>
        private void AddObjItems(TariffItem item, double sum)
        {
            bool add = false;
            UcetItem ucet_item;
            ListViewItem lv;
            foreach (ListViewItem lvv in lstObj.Items)
            {
                ucet_item = (UcetItem)lvv.Tag;
                if (ucet_item.TarifItemId == item.TarifItemId)
                {
                    add = true;

                    ucet_item.cas = string.Format("{0:s}", DateTime.Now);

                    ucet_item.Count += sum;
                    ucet_item.CenaSum = ucet_item.Count * ucet_item.Cena;
                    lvv.SubItems[2].Text = ucet_item.Count.ToString("# ##0.0000");
                    break;
                }
            }
            if (!add)
            {
                ucet_item = new UcetItem();
                DateTime CurDT = DateTime.Now;
                ucet_item.cas = string.Format("{0:s}", CurDT);
                ucet_item.Cena = item.Price;
                ucet_item.Count = sum;
                ucet_item.CenaSum = ucet_item.Count * ucet_item.Cena;
                ucet_item.IsAdded = true; 
                ucet_item.TarifItemId = item.TarifItemId;
                
                lv = new ListViewItem();
                lv.Text = item.Code;
                lv.SubItems.Add(item.Name);
                lv.SubItems.Add(ucet_item.Count.ToString("# ##0.0000"));
                lv.Tag = ucet_item;
                lstObj.Items.Add(lv);
            }
            // Quantity goes back to 1 so the next add does not reuse the previous amount.
            InitSum();
        }

        /// <summary>
        /// A parse failure shows its own message and returns -333.333 as a marker, which lets
        /// callers avoid a second message; "0" and negatives come back as parsed.
        /// </summary>
        private double GetCurrentSum()
        {
            string s = txtSum.Text;
            s = s.Trim();
            double val = 0.0;
            try
            {
                val = double.Parse(s);
            }
            catch
            {
                MessageBox.Show("Množství není číslo. Opakujte zadání");
                val = -333.333;
                return val;
            }
            return val;
            
        }

        /// <summary>
        /// The same click either sends the visible kitchen note and hides the box, or adds the
        /// selected price-list item.
        /// </summary>
        private void OnObjClick(object sender, EventArgs e)
        {
            if (txtPoznamka.Visible == true)
            {
                PoznamkaDoKuchyne(txtPoznamka.Text);
                txtPoznamka.Text = "";
                txtPoznamka.Hide();
            }
            else
            {
                TariffItem ti = GetSelectedCenikItem();
                if (ti != null)
                {
                    double sum = GetCurrentSum();
                    // Zero and negative quantities are refused with a message, except the
                    // parse-failure marker, whose message GetCurrentSum already showed.
                    if (sum > 0.0)
                    {
                        AddObjItems(ti, sum);
                    }
                    else
                        if (sum != -333.333)
                            MessageBox.Show("Není zadáno množství k objednání");
                    }
                }

        }

        /// <summary>
        /// Adds one unit to the current quantity, e.g. 1.0000 becomes 2.0000; a failed parse or a
        /// value not above zero leaves the box unchanged.
        /// </summary>
        private void OnAddSum(object sender, EventArgs e)
        {
            double val = GetCurrentSum();
            if (val > 0.0)
            {
                val = val + 1;
                txtSum.Text = val.ToString("#0.0000");
            }
        }
        /// <summary>
        /// Removes the first selected entry only after the user confirms; nothing happens when no
        /// row is selected.
        /// </summary>
        private void OnStornoItem(object sender, EventArgs e)
        {
            if (lstObj.SelectedIndices.Count > 0)
            {
                int row = lstObj.SelectedIndices[0];
                if (row >=0)
                {
                    if (MessageBox.Show("Opravdu si přejete stornovat tuto položku z objednávky?","Dotaz",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)==DialogResult.Yes)
                    {
                        lstObj.Items.RemoveAt(row);
                    }
                }
            }
        
        }


        /// <summary>
        /// With entries, it sends them and closes only when all are accepted; with an empty list it
        /// closes at once, with OK or Cancel depending on need_tisk.
        /// </summary>
        private void OnObjednat(object sender, EventArgs e)
        {
            WSUcty ws = new WSUcty();
            ws.Url = GlobalData.GetInstance().UcetUrl;

            if (lstObj.Items.Count > 0)
            {
                bool alles_ok = true;
                
                int i;
                // Walking backwards keeps the indexes of unvisited rows valid when RemoveAt drops
                // an accepted one; the loop index also goes to AddUcetItem as an argument.
                for (i = lstObj.Items.Count - 1; i >= 0; i--)
                {
                    UcetItem ucet_item = (UcetItem)lstObj.Items[i].Tag;
                    if (ucet_item != null)
                    {
                        int back_val;
                        try
                        {
                            back_val = ws.AddUcetItem(ucetid, ucet_item.TarifItemId, userid, ucet_item.Count, i, ucet_item.cas);
                        }
                        catch
                        {
                            // The items not yet sent stay in the list, so the order can be sent again.
                            MessageBox.Show("Rozpadlo se spojení se serverem, není možné objednat. Zkuste opakovat, nebo zkontrolujte spojení.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        // A return value above 1 counts as accepted and the row leaves the list.
                        // Any other value leaves the row in place and keeps the form open, so the
                        // user can retry.
                        if (back_val > 1)
                        {
                            lstObj.Items.RemoveAt(i);
                        }
                        else
                            alles_ok = false;
                    }
                }
                if (alles_ok)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                if (!need_tisk)
                    DialogResult = DialogResult.Cancel;
                else
                    DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Up and Down move focus to the item list, and Return acts like the order arrow button.
        /// Left and Right step through the tabs only when the tab control itself is not focused,
        /// and stop at the first and last tab.
        /// </summary>
        private void frmSelectItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                listView1.Focus();
            }
            if (e.KeyCode == Keys.Down)
            {
                listView1.Focus();
            }
            if (e.KeyCode == Keys.Left)
            {
                if (!tabTypes.Focused && tabTypes.SelectedIndex > 0)
                    tabTypes.SelectedIndex = tabTypes.SelectedIndex - 1;
            }
            if (e.KeyCode == Keys.Right)
            {
                if (!tabTypes.Focused && tabTypes.SelectedIndex < tabTypes.TabPages.Count - 1)
                    tabTypes.SelectedIndex = tabTypes.SelectedIndex + 1;
            }

            if (e.KeyCode == Keys.Return)
            {
                OnObjClick(sender, e);
            }
        }

        /// <summary>
        /// Sends a separator line for the account as a SQL insert into cary with vytisknout 1. The
        /// time stamp uses the sortable "s" format, e.g. 2024-01-05T14:30:00. need_tisk is set only
        /// when SendCommand reports success.
        /// </summary>
        private void mnuCary_Click(object sender, EventArgs e)
        {
            try
            {
                WSUcty proxy = new WSUcty();
                proxy.Url = GlobalData.GetInstance().UcetUrl;
                DateTime CurDT = DateTime.Now;
                string s = string.Format("{0:s}", CurDT);
                string sql ="!insert into cary(cas,ucetid,txt,vytisknout) values('"+s+"'," + ucetid.ToString() + ",'-------',1)";
                if (!proxy.SendCommand(sql))
                {
                    MessageBox.Show("Účet se nepodařilo -------", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                need_tisk = true;
            }
            catch
            {
                MessageBox.Show("Rozpadlo se spojení se serverem, není možné založit účet. Zkuste opakovat, nebo zkontrolujte spojení.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
        
        }

        private void mnuKuchyn_Click(object sender, EventArgs e)
        {
            txtPoznamka.Show();
            txtPoznamka.Focus();
        }

        /// <summary>
        /// Same insert as mnuCary_Click but with the user's note as text; single quotes are doubled
        /// so the note stays inside the SQL string literal, and a null note is sent as empty text.
        /// </summary>
        private void PoznamkaDoKuchyne(string txt)
        {
            try
            {
                WSUcty proxy = new WSUcty();
                proxy.Url = GlobalData.GetInstance().UcetUrl;
                DateTime CurDT = DateTime.Now;
                string s = string.Format("{0:s}", CurDT);
                string safeTxt = (txt ?? "").Replace("'", "''");
                string sql = "!insert into cary(cas,ucetid,txt,vytisknout) values('" + s + "'," + ucetid.ToString() + ",'"+safeTxt+"',1)";

                if (!proxy.SendCommand(sql))
                {
                    MessageBox.Show("Účet se nepodařilo -------", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                need_tisk = true;
            }
            catch
            {
                MessageBox.Show("Rozpadlo se spojení se serverem, není možné založit účet. Zkuste opakovat, nebo zkontrolujte spojení.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        /// <summary>
        /// A count of 1 or less goes to OnStornoItem, which asks before removing. A larger count
        /// drops by one, e.g. 2.5 becomes 1.5, and CenaSum and the count column are updated.
        /// </summary>
        private void cmdMinus_Click(object sender, EventArgs e)
        {
            if (lstObj.SelectedIndices.Count > 0)
            {
                int row = lstObj.SelectedIndices[0];
                if (row >= 0)
                {
                    UcetItem ucet_item = (UcetItem)lstObj.Items[row].Tag;
                    if (ucet_item != null)
                    {
                        if (ucet_item.Count > 0)
                        {
                            if (ucet_item.Count <= 1) OnStornoItem(sender, e);
                            else
                            {
                                ucet_item.Count -= 1;
                                ucet_item.CenaSum = ucet_item.Count * ucet_item.Cena;
                                lstObj.Items[row].SubItems[2].Text = ucet_item.Count.ToString("# ##0.0000");
                            }
                            InitSum();
                        }
                    }
                }
            }
        
        }

        /// <summary>
        /// Same confirmation and removal as the context menu's storno item.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            OnStornoItem(sender, e);
        }

    }
}

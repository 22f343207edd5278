/*
 * Shows a list of accounts fetched from the WSUcty web service and lets the user open one in
 * frmUcet. FillList builds the list from GetAllUcty. It keeps only accounts whose group equals
 * current_group and shows each one's name and ForPayed amount. FillList runs when the form is
 * activated, when one of the four group menu items is chosen, after frmUcet closes with OK, and on
 * each timer tick. Pressing Enter or choosing the account menu reads the selected row's Tag,
 * fetches the full record by ID and opens it in frmUcet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace PDANetApp
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        // aktualni zvolena skupina
        private int current_group = 0;

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btNew_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Dosud neimplementováno");
            


        }

        private void notification1_ResponseSubmitted(object sender, ResponseSubmittedEventArgs e)
        {

        }

        private void btOpen_Click(object sender, EventArgs e)
        {
            frmUcet u = new frmUcet();
            u.ShowDialog();
        }

        private void notification1_ResponseSubmitted_1(object sender, ResponseSubmittedEventArgs e)
        {

        }

        #region [ Events]

        /// <summary>
        /// Activated also fires when a dialog opened from this form closes, so the list is fetched
        /// again at that point. Turning the input panel off lets OnInpPanelEnableChanged give the
        /// list its full height back if the panel was on.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            this.inpPanel.Enabled = false;
            FillList();
        }

        private void OnChangeIndex(object sender, EventArgs e)
        {
        }

        private void OnMnuNewUcet(object sender, EventArgs e)
        {
            Ucet u = new Ucet();
            u.ShowDialog();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            this.inpPanel.Enabled = false;
            // The interval is in milliseconds, so the list is refreshed every 15 seconds. The
            // timer is not started here; the first FillList call starts it.
            this.timer1.Interval = 15000;
        }

        private void OnListGotFocus(object sender, EventArgs e)
        {
            this.inpPanel.Enabled = false;
        }


        /// <summary>
        /// Naplni seznam uctu
        /// </summary>
        public void FillList()
        {
            // The timer is stopped while the web call runs and restarted at the end whether the
            // call succeeded or threw, so ticks do not pile up behind a slow fetch.
            this.timer1.Enabled = false;
            try
            {
                PDANetApp.WSUctyServices.WSUcty ws = new PDANetApp.WSUctyServices.WSUcty();
                // The endpoint is the base URL from GlobalData with "WSUcty.asmx" appended.
                ws.Url = GlobalData.GetInstance().UcetUrl;
                PDANetApp.WSUctyServices.Ucet[] ucty = ws.GetAllUcty();
                // The list is cleared only after GetAllUcty has returned, so a failed call leaves
                // the previous rows on screen.
                listView1.Items.Clear();
                for (int i = 0; i < ucty.Length; i++)
                {
                    PDANetApp.WSUctyServices.Ucet u = ucty[i];
                    // pokud nema stejnou skupinu jako ta aktuialni, preskoc
                    if (u.group != current_group) continue;
                    ListViewItem item = new ListViewItem(u.Name);
                    // The account object is kept in Tag so that mnuObjednavka_Click can read the
                    // ID of the selected row.
                    item.Tag = u;
                    // vlozni penize
                    item.SubItems.Add(String.Format("{0:N}", u.ForPayed));
                    listView1.Items.Add(item);
                }
            }
            catch
            {
            }
            this.timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            FillList();
        }

        private void OnDeactivated(object sender, EventArgs e)
        {

        }
        #endregion

        private void OnInpPanelEnableChanged(object sender, EventArgs e)
        {
            Rectangle r = this.inpPanel.Bounds;

            if (!this.inpPanel.Enabled)
            {
                this.listView1.Height = this.ClientSize.Height - this.listView1.Top   ;
            }
            else
            {
                // With the panel shown, its height is subtracted so the list ends above it, e.g.
                // client height 294, list top 0 and panel height 80 give 214.
                this.listView1.Height = this.ClientSize.Height - this.listView1.Top - r.Height ;
            }
        }

        private void mnuObjednavka_Click(object sender, EventArgs e)
        {
            // vyber vybrany ucet
            if (listView1.SelectedIndices.Count > 0)
            {
                int selected = listView1.SelectedIndices[0];
                if (selected >= 0)
                {
                    WSUctyServices.WSUcty ws = new PDANetApp.WSUctyServices.WSUcty();
                    ws.Url = GlobalData.GetInstance().UcetUrl;

                    PDANetApp.WSUctyServices.Ucet u = (PDANetApp.WSUctyServices.Ucet)listView1.Items[selected].Tag;
                    if (u != null)
                    {
                        // The list row holds only a summary object. frmUcet is given the full
                        // record fetched by that ID.
                        PDANetApp.WSUctyServices.FullUcet full = ws.GetUcet(u.ID);
                        if (full != null)
                        {
                            frmUcet frm = new frmUcet();
                            frm.Ucet = full;
                            DialogResult dr = frm.ShowDialog();
                            // The list is refreshed only when the dialog returns OK.
                            if (dr == DialogResult.OK) this.FillList();
                        }
                    }
                }
            }
        }

        private void menuImportCenik_Click(object sender, EventArgs e)
        {
            GlobalData g = GlobalData.GetInstance();
            g.LoadCenikFromService();
            // IsCenik is false whenever the service call just failed, and in that case nothing is
            // shown to the user.
            if (g.IsCenik())
            {
                // _TarifItems is already filled at this point, so SaveCenikToFile writes it
                // without calling the service again.
                g.SaveCenikToFile();
                MessageBox.Show("Import ceníku byl úspěšně dokončen","Info");
            }

        }

        private void OnSettings(object sender, EventArgs e)
        {
            frmSettings frm = new frmSettings();
            frm.ShowDialog();
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Enter reaches this handler even while the list has
            // focus.
            if (e.KeyCode == Keys.Enter)
            {
                mnuObjednavka_Click(sender, e);
            }
        }

        private void menuKonec_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Opravdu si přejete skončit?", "Dotaz", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// The four group items set groups 0, 1, 2 and 3 in order, then reload the list through the
        /// filter in FillList.
        /// </summary>
        private void menuSk1_Click(object sender, EventArgs e)
        {
            current_group = 0;
            this.FillList();
        }

        private void menuSk2_Click(object sender, EventArgs e)
        {
            current_group = 1;
            this.FillList();
        }

        private void menuSk3_Click(object sender, EventArgs e)
        {
            current_group = 2;
            this.FillList();
        }

        private void menuSk4_Click(object sender, EventArgs e)
        {
            current_group = 3;
            this.FillList();
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            mnuObjednavka_Click(sender, e);
        }

    }
}

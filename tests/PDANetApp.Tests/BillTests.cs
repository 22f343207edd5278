/*
 * Tests of the main window's bill list, the new-bill dialog and opening a bill, run against the
 * live server and its database. Each test gets a fresh instance, so the Restaurant field empties
 * every table and inserts known rows before each test. Client.Data points GlobalData at the server
 * for the same run. Rows flattens a ListView into "text second-column" strings so a whole list can
 * be checked in one assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDANetApp.Tests
{
    /// <summary>
    /// The main window's bills: the list by group, a new bill, and opening a bill (frmUcet).
    /// </summary>
    public class BillTests
    {
        readonly Restaurant r = new Restaurant();
        readonly GlobalData gd = Client.Data();

        static string[] Rows(ListView list)
        {
            // Reads only the text and the first subitem; each row must have at least one subitem.
            return list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
        }

        [Fact]
        public void BillList_ShowsTheChosenGroupAndRefreshesEvery15Seconds()
        {
            // The bill goes into group 0, the default of Restaurant.Bill. Two beers at 45.5 make 2
            // × 45.5 = 91, which the group-0 list shows as 91.00.
            int table = r.Bill("Stůl 1");
            r.Line(table, r.Beer, 2, 45.5m);
            // This bill is in group 1, which menuSk2_Click lists; menuSk1_Click lists group 0.
            r.Bill("Bar 1", 1);
            Form1 main = new Form1();
            Ui.Call(main, "OnLoad");
            Ui.Call(main, "menuSk2_Click");
            Assert.Equal(new[] { "Bar 1 0.00" }, Rows(Ui.Get<ListView>(main, "listView1")));
            Ui.Call(main, "menuSk1_Click");
            Assert.Equal(new[] { "Stůl 1 91.00" }, Rows(Ui.Get<ListView>(main, "listView1")));
            Timer timer = Ui.Get<Timer>(main, "timer1");
            Assert.True(timer.Enabled);
            Assert.Equal(15000, timer.Interval);
            // A bill added after the list was filled appears only after a tick. The tick is
            // invoked directly, so the test does not wait the 15 seconds.
            r.Bill("Stůl 2");
            Ui.Call(main, "timer1_Tick");
            Assert.Equal(2, Ui.Get<ListView>(main, "listView1").Items.Count);
        }

        [Fact]
        public void NewBill_CreatesTheBillWithItsFlagsAndDiscount()
        {
            Form1 main = new Form1();
            Ui.Drive(() => Ui.Call(main, "OnMnuNewUcet"), f =>
            {
                if (!(f is Ucet)) return;
                // The spaces around the name are removed before storing, as the query for
                // Name='Terasa' shows.
                Ui.Get<TextBox>(f, "txtUcet").Text = " Terasa ";
                Ui.Get<CheckBox>(f, "chkPersonal").Checked = true;
                Ui.Get<RadioButton>(f, "radSleva").Checked = true;
                // OnChangeSleva runs after each radio change, as the form's own handler would.
                Ui.Call(f, "OnChangeSleva");
                Ui.Get<NumericUpDown>(f, "numSleva").Value = 15;
                Ui.Call(f, "mnuOK_Click");
            });
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM ucet WHERE Name='Terasa' AND personal=1 AND staly=0 AND sleva=15"));
            // a discount chosen and then turned off again is not sent
            Ui.Drive(() => Ui.Call(main, "OnMnuNewUcet"), f =>
            {
                if (!(f is Ucet)) return;
                Ui.Get<TextBox>(f, "txtUcet").Text = "Bar";
                Ui.Get<RadioButton>(f, "radSleva").Checked = true;
                Ui.Call(f, "OnChangeSleva");
                Ui.Get<NumericUpDown>(f, "numSleva").Value = 15;
                // Switching back to no discount after choosing 15 stores sleva=0.
                Ui.Get<RadioButton>(f, "radNoSleva").Checked = true;
                Ui.Call(f, "OnChangeSleva");
                Ui.Call(f, "mnuOK_Click");
            });
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM ucet WHERE Name='Bar' AND sleva=0"));
            Ui.Call(main, "menuSk1_Click");
            // Bar is listed before Terasa although it was created after it, so the list is not in
            // insertion order.
            Assert.Equal(new[] { "Bar 0.00", "Terasa 0.00" }, Rows(Ui.Get<ListView>(main, "listView1")));
        }

        [Fact]
        public void NewBill_EmptyNameOrNoShift_IsToldAndTheFormStays()
        {
            // Closing every shift makes the second attempt fail to create a bill even with a valid
            // name.
            Db.Scalar("UPDATE den SET konec=NOW()");
            Ucet form = new Ucet();
            List<bool> stayed = new List<bool>();
            // The two message box captions are expected in order: the empty-name error first, then
            // the creation error.
            List<string> boxes = Ui.Drive(() => form.ShowDialog(), f =>
            {
                if (f != form) return;
                Ui.Get<TextBox>(f, "txtUcet").Text = "  ";
                Ui.Call(f, "mnuOK_Click");
                // DialogResult still None means the dialog stayed open after the failed OK.
                stayed.Add(f.DialogResult == DialogResult.None);
                Ui.Get<TextBox>(f, "txtUcet").Text = "Stůl 9";
                Ui.Call(f, "mnuOK_Click");
                stayed.Add(f.DialogResult == DialogResult.None);
                Ui.Call(f, "OnMnuCancel");
            });
            Assert.Equal(new[] { "Chyba názvu účtu", "Chyba založení účtu" }, boxes);
            Assert.Equal(new[] { true, true }, stayed);
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM ucet"));
        }

        [Fact]
        public void OpenBill_EnterShowsTheBillsItemsAndTotal()
        {
            // frmUcet resolves item names through the cached price list and skips unknown ids, so
            // the list must be loaded first.
            gd.LoadCenikFromService();
            int table = r.Bill("Stůl 1");
            r.Line(table, r.Beer, 2, 45.5m);
            r.Line(table, r.Goulash, 1, 129m);
            Form1 main = new Form1();
            string[] items = null;
            string total = null;
            Ui.Drive(() => main.ShowDialog(), f =>
            {
                if (f == main)
                {
                    Ui.Call(main, "menuSk1_Click");
                    Ui.Get<ListView>(main, "listView1").Items[0].Selected = true;
                    Ui.Call(main, "Form1_KeyDown", new KeyEventArgs(Keys.Enter));
                    main.Close();
                }
                if (f is frmUcet)
                {
                    items = Rows(Ui.Get<ListView>(f, "lstUcetItem"));
                    total = Ui.Get<Label>(f, "lblSumCena").Text;
                    Ui.Call(f, "OnStorno");
                }
            });
            // 2 × 45.5 + 1 × 129 = 220, shown with three decimals.
            Assert.Equal(new[] { "Pivo 2.0000", "Guláš 1.0000" }, items);
            Assert.Equal("220.000", total.Trim());
        }
    }
}

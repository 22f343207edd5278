/*
 * Drives frmPay, the payment dialog, against a bill of two beers at 45.5 and one goulash at 129,
 * which comes to 220 and is created fresh by the constructor for every test. Each test opens
 * frmPay either from frmUcet or directly with the bill fetched from the server. It then works the
 * dialog's controls through Ui and checks the labels it shows and the command it queues in
 * pda_commands. The queued command carries the bill, the tip, the discount percent and the
 * discount amount, then an item and count pair for each item of the bill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDANetApp.Tests
{
    /// <summary>
    /// Paying a bill: frmPay as frmUcet opens it.
    /// </summary>
    public class PayTests
    {
        readonly Restaurant r = new Restaurant();
        readonly GlobalData gd = Client.Data();
        readonly int table;

        public PayTests()
        {
            // The forms read the price list and the waiter from this GlobalData, so both are set
            // here before any form opens.
            gd.LoadCenikFromService();
            gd.UserID = r.Waiter;
            table = r.Bill("Stůl 5");
            r.Line(table, r.Beer, 2, 45.5m);
            r.Line(table, r.Goulash, 1, 129m);
        }

        frmPay NewForm()
        {
            frmPay frm = new frmPay();
            // The bill is fetched from the server, so the form sees the lines that the constructor
            // inserted.
            frm.Ucet = Client.Ucty().GetUcet(table);
            return frm;
        }

        [Fact]
        public void Pay_FromTheBill_QueuesThePaymentAndClosesWithOk()
        {
            frmUcet bill = new frmUcet();
            bill.Ucet = Client.Ucty().GetUcet(table);
            Ui.Drive(() => bill.ShowDialog(), f =>
            {
                // frmUcet opens frmPay from its pay handler, and Drive hands that second form to
                // this callback once it is shown.
                if (f == bill) Ui.Call(bill, "OnZaplatit");
                if (f is frmPay)
                {
                    Ui.Get<ListView>(f, "lstUcetItem").Items[0].Selected = true;
                    // The beer goes from 2 to 3, so the total is 3 × 45.5 + 129 = 265.5 and the
                    // 10% discount is 26.55, the fifth field of the expected command.
                    Ui.Call(f, "OnMnozPlus");
                    Ui.Get<NumericUpDown>(f, "tips").Value = 5;
                    Ui.Get<NumericUpDown>(f, "sleva").Value = 10;
                    Ui.Call(f, "OnZaplatit");
                }
            });
            Assert.Equal(DialogResult.OK, bill.DialogResult);
            Assert.Equal(string.Format("pay:{0}:5:10:26.55:{1}:3:{2}:1", table, r.Beer, r.Goulash), Db.Scalar("SELECT command FROM pda_commands"));
        }

        [Fact]
        public void ChangeCount_TotalFollowsNeverBelowZeroAndDiscountIsAShareOfIt()
        {
            frmPay frm = NewForm();
            List<string> seen = new List<string>();
            Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                // Each snapshot joins the count box, the total label and the discount amount with
                // spaces.
                Func<string> state = () => Ui.Get<TextBox>(f, "mnoz").Text + " " + Ui.Get<Label>(f, "lblSumCena").Text.Trim() + " " + Ui.Get<TextBox>(f, "sleva_kc").Text;
                Assert.Equal("Stůl 5", Ui.Get<Label>(f, "lblUcet").Text);
                Assert.Equal(new[] { "Pivo 2.0000", "Guláš 1.0000" }, Ui.Get<ListView>(f, "lstUcetItem").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
                Ui.Get<NumericUpDown>(f, "sleva").Value = 10;
                seen.Add(state());
                // Choosing a row puts its count in the count box but leaves the total as it is.
                Ui.Get<ListView>(f, "lstUcetItem").Items[1].Selected = true;
                seen.Add(state());
                // The goulash goes from 1 to 0 and the second minus leaves it at 0, so the total
                // is the beers' 91 and the discount is 9.1.
                Ui.Call(f, "OnMnozMinus");
                Ui.Call(f, "OnMnozMinus");
                seen.Add(state());
                // Typing a count sets the chosen item directly: 3 × 129 + 91 = 478, with a
                // discount of 47.8.
                Ui.Get<TextBox>(f, "mnoz").Text = "3";
                seen.Add(state());
                Ui.Call(f, "OnStorno");
            });
            // The first snapshot has an empty count box because no row is chosen yet.
            Assert.Equal(new[] { " 220.000 22", "1.0000 220.000 22", "0 91.000 9.1", "3 478.000 47.8" }, seen);
            Assert.Equal(DialogResult.Cancel, frm.DialogResult);
        }

        [Fact]
        public void ChangeCount_OnlyChangesTheChosenRowsItemAndOnlyToANumber()
        {
            // the bill starts with an item that is no longer in the price list, so it has no row
            int old = Db.Count("SELECT ID FROM cenik WHERE deleted=1");
            int bar = r.Bill("Bar 2");
            // This line is dated a minute earlier, so the old item comes before the beer in the
            // bill and in the command. The list view has no row for it, so row 0 there is the
            // beer.
            Db.Scalar("UPDATE snop SET cas=NOW() - INTERVAL 1 MINUTE WHERE ID=?", r.Line(bar, old, 1, 10m));
            r.Line(bar, r.Beer, 2, 45.5m);
            frmPay frm = new frmPay();
            frm.Ucet = Client.Ucty().GetUcet(bar);
            string before = null;
            Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                TextBox mnoz = Ui.Get<TextBox>(f, "mnoz");
                // With no row chosen, a typed count changes nothing, and the total stays at 10 +
                // 91 = 101.
                mnoz.Text = "3";
                before = Ui.Get<Label>(f, "lblSumCena").Text.Trim();
                Ui.Get<ListView>(f, "lstUcetItem").Items[0].Selected = true;
                // A non-number is ignored, and the following 3 sets the beer, which is the chosen
                // row, not the bill's first item.
                mnoz.Text = "x";
                mnoz.Text = "3";
                Ui.Call(f, "OnZaplatit");
            });
            Assert.Equal("101.000", before);
            // The old item keeps its count of 1, and with no tip or discount those three fields
            // are zeros.
            Assert.Equal(string.Format("pay:{0}:0:0:0:{1}:1:{2}:3", bar, old, r.Beer), Db.Scalar("SELECT command FROM pda_commands"));
        }

        [Fact]
        public void Pay_LostConnection_IsToldAndTheDialogStays()
        {
            frmPay frm = NewForm();
            bool stayed = false;
            // The client is pointed at a server that cannot be reached, and the real address is
            // set back as soon as Drive returns.
            gd.Url = Client.Unreachable;
            List<string> boxes = Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                Ui.Call(f, "OnZaplatit");
                stayed = f.DialogResult == DialogResult.None;
                Ui.Call(f, "OnStorno");
            });
            gd.Url = Client.Url;
            Assert.Equal(new[] { "Chyba založení účtu" }, boxes);
            Assert.True(stayed);
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM pda_commands"));
        }
    }
}

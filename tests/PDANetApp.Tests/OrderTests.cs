/*
 * Tests of frmSelectItem, opened directly or from frmUcet, against the live server. The
 * constructor rebuilds the database through Restaurant, loads the price list into GlobalData, sets
 * UserID to the waiter and creates bill "Stůl 1", which receives every order. Helpers read the
 * codes in the item list, pick a tab by its caption and type a code filter, and read the order
 * list as "code count" strings. Assertions then look at the rows the server wrote to snop and
 * cary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PDANetApp.Tests
{
    /// <summary>
    /// Ordering from a bill: frmSelectItem as frmUcet opens it.
    /// </summary>
    public class OrderTests
    {
        readonly Restaurant r = new Restaurant();
        readonly GlobalData gd = Client.Data();
        readonly int table;

        public OrderTests()
        {
            gd.LoadCenikFromService();
            gd.UserID = r.Waiter;
            table = r.Bill("Stůl 1");
        }

        static string[] Codes(Form f)
        {
            return Ui.Get<ListView>(f, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static void Choose(Form f, string tab, string code)
        {
            TabControl tabs = Ui.Get<TabControl>(f, "tabTypes");
            // Picks the tab by caption rather than by position, because the tab order follows the
            // item types.
            tabs.SelectedIndex = tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToList().IndexOf(tab);
            Ui.Get<TextBox>(f, "txtKod").Text = code;
        }

        static string[] Order(Form f)
        {
            // The count is in the third column and is trimmed before comparing.
            return Ui.Get<ListView>(f, "lstObj").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[2].Text.Trim()).ToArray();
        }

        frmSelectItem NewForm()
        {
            frmSelectItem frm = new frmSelectItem();
            frm.ucetid = table;
            frm.userid = r.Waiter;
            return frm;
        }

        [Fact]
        public void Order_FromTheBill_SendsEveryItemAndReloadsTheBill()
        {
            frmUcet bill = new frmUcet();
            // The bill form gets a FullUcet fetched from the server, the same shape the main
            // window passes in.
            bill.Ucet = Client.Ucty().GetUcet(table);
            Ui.Drive(() => bill.ShowDialog(), f =>
            {
                if (f == bill)
                {
                    Ui.Call(bill, "OnObjednat");
                    Ui.Call(bill, "OnStorno");
                }
                if (f is frmSelectItem)
                {
                    Choose(f, "Vše", "10");
                    // Goulash (code 10) is ordered with a typed quantity of 2.5.
                    Ui.Get<TextBox>(f, "txtSum").Text = "2.5";
                    Ui.Call(f, "OnObjClick");
                    Choose(f, "Vše", "01");
                    Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Return));
                    // Two Returns on Beer (code 01) add up to a single line with count 2, as the
                    // next asserts show.
                    Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Return));
                    Ui.Call(f, "OnObjednat");
                }
            });
            Assert.Equal(DialogResult.OK, bill.DialogResult);
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM snop WHERE ucetid=? AND idcenik=? AND mnozstvi=2.5 AND kdo=?", table, r.Goulash, r.Waiter));
            // the same item again adds up, ordered at the time it was last added
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM snop WHERE ucetid=? AND idcenik=? AND mnozstvi=2 AND kdo=? AND cas > NOW() - INTERVAL 1 HOUR", table, r.Beer, r.Waiter));
            Assert.Equal(2, bill.Ucet.Items.Length);
            // After the order, frmUcet reloaded its bill: 2.5 × 129 = 322.5, plus 2 × 45.5 = 91,
            // makes 413.5.
            Assert.Equal(413.5, bill.Ucet.ForPayed);
        }

        [Fact]
        public void FirstOrder_OnANewSchema_IsSentOnceAndTheDialogReturnsOk()
        {
            // snop as the schema creates it, so that this order gets its first id
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../002_QuameRa/db/pokladna.sql"));
            // Dropping and recreating snop from the schema file's own CREATE TABLE makes this
            // order's line the first row the table ever gets.
            Db.Scalar("DROP TABLE snop");
            // The regex takes the statement up to its first semicolon.
            Db.Scalar(Regex.Match(schema, @"CREATE TABLE IF NOT EXISTS snop [^;]*").Value);
            frmSelectItem frm = NewForm();
            Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                Choose(f, "Vše", "02");
                Ui.Call(f, "OnObjClick");
                Ui.Call(f, "OnObjednat");
                Assert.Equal(DialogResult.OK, f.DialogResult);
            });
            // Exactly one row proves the order was sent once.
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM snop WHERE ucetid=? AND idcenik=?", table, r.Lemonade));
        }

        [Fact]
        public void Order_LostConnection_IsToldAndTheItemsStay()
        {
            // opened with no server: no price types, and the dialog opens with no tabs
            gd.Url = Client.Unreachable;
            frmSelectItem opened = NewForm();
            int tabs = -1;
            List<string> boxes = Ui.Drive(() => opened.ShowDialog(), f =>
            {
                if (f != opened) return;
                // With no server reachable, no item types load and the dialog shows zero tabs.
                tabs = Ui.Get<TabControl>(f, "tabTypes").TabCount;
                Ui.Call(f, "mnuCancel_Click");
            });
            gd.Url = Client.Url;
            Assert.Equal(0, tabs);
            // the connection breaks while ordering
            frmSelectItem frm = NewForm();
            bool stayed = false;
            string[] items = null;
            boxes.AddRange(Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                Choose(f, "Vše", "02");
                Ui.Call(f, "OnObjClick");
                // The address is broken only after the item was added, so it is the sending that
                // fails.
                gd.Url = Client.Unreachable;
                Ui.Call(f, "OnObjednat");
                stayed = f.DialogResult == DialogResult.None;
                items = Order(f);
                Ui.Call(f, "mnuCancel_Click");
            }));
            gd.Url = Client.Url;
            // The empty caption comes from the first opening without a server, and the second
            // caption from the failed order.
            Assert.Equal(new[] { "", "Chyba" }, boxes);
            Assert.True(stayed);
            // After the failed send the order list still holds Lemonade (02) with count 1.
            Assert.Equal(new[] { "02 1.0000" }, items);
        }

        [Fact]
        public void ChooseItems_TabsKeysAndCodeFilterTheList()
        {
            frmSelectItem frm = NewForm();
            Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                // The type tabs come first, Jídla before Nápoje although Drinks was inserted
                // first, then Akční and Vše. The first tab is selected on opening, so only Goulash
                // (10) is listed.
                Assert.Equal(new[] { "Jídla", "Nápoje", "Akční", "Vše" }, Ui.Get<TabControl>(f, "tabTypes").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { "10" }, Codes(f));
                // Up puts the focus on the list, so that Left and Right switch the tab; Left on the
                // first tab stays there
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Up));
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Left));
                Assert.Equal(new[] { "10" }, Codes(f));
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Right));
                Assert.Equal(new[] { "01", "02" }, Codes(f));
                // Akční lists only the best-selling item, Beer 01.
                Choose(f, "Akční", "");
                Assert.Equal(new[] { "01" }, Codes(f));
                // The filter "0" keeps 01 and 02 but not 10, so codes are matched from their
                // start. Deleted 03 never appears.
                Choose(f, "Vše", "0");
                Assert.Equal(new[] { "01", "02" }, Codes(f));
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Up));
                // Right on the last tab stays on Vše.
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Right));
                Assert.Equal("Vše", Ui.Get<TabControl>(f, "tabTypes").SelectedTab.Text);
                Ui.Call(f, "frmSelectItem_KeyDown", new KeyEventArgs(Keys.Left));
                // Left from Vše goes back to Akční, which lists only 01.
                Assert.Equal(new[] { "01" }, Codes(f));
                // nothing ordered: the dialog closes without OK
                Ui.Call(f, "OnObjednat");
            });
            Assert.Equal(DialogResult.Cancel, frm.DialogResult);
        }

        [Fact]
        public void BuildOrder_QuantitiesAddUpGoDownAndAreRemovedOnConfirm()
        {
            frmSelectItem frm = NewForm();
            List<string[]> steps = new List<string[]>();
            // Answers for the message boxes in the order they appear: OK for the bad-quantity
            // notice, then No, Yes and Yes for the three questions.
            Queue<DialogResult> answers = new Queue<DialogResult>(new[] { DialogResult.OK, DialogResult.No, DialogResult.Yes, DialogResult.Yes });
            List<string> boxes = Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (Ui.IsMessageBox(f)) f.DialogResult = answers.Dequeue();
                if (f != frm) return;
                Choose(f, "Vše", "01");
                // "x" is not a number: a notice is shown and nothing is added, which gives the
                // first empty step.
                Ui.Get<TextBox>(f, "txtSum").Text = "x";
                Ui.Call(f, "OnObjClick");
                steps.Add(Order(f));
                Ui.Get<TextBox>(f, "txtSum").Text = "1";
                Ui.Call(f, "OnAddSum");
                Ui.Call(f, "OnObjClick");
                Ui.Call(f, "OnObjClick");
                // The quantity set to 1, OnAddSum and two clicks leave 01 at 3.
                steps.Add(Order(f));
                Ui.Get<ListView>(f, "lstObj").Items[0].Selected = true;
                Ui.Call(f, "cmdMinus_Click");
                // Two minus clicks take 3 down to 1.
                Ui.Call(f, "cmdMinus_Click");
                steps.Add(Order(f));
                // A minus on count 1 asks a question. It is answered No, so the line stays at 1.
                Ui.Call(f, "cmdMinus_Click");
                steps.Add(Order(f));
                // Delete asks too; Yes removes the line.
                Ui.Call(f, "cmdDelete_Click");
                steps.Add(Order(f));
                Choose(f, "Vše", "02");
                Ui.Call(f, "OnObjClick");
                Ui.Get<ListView>(f, "lstObj").Items[0].Selected = true;
                // Cancelling a selected item asks as well; Yes empties the list again.
                Ui.Call(f, "OnStornoItem");
                steps.Add(Order(f));
                Ui.Call(f, "mnuCancel_Click");
            });
            Assert.Equal(new[] { "", "Dotaz", "Dotaz", "Dotaz" }, boxes);
            Assert.Equal(new[]
            {
                "",
                "01 3.0000",
                "01 1.0000",
                "01 1.0000",
                "",
                "",
            }, steps.Select(s => string.Join(",", s)));
            // Every prepared answer was used, so exactly three questions were asked.
            Assert.Empty(answers);
        }

        [Fact]
        public void SeparatorAndKitchenNote_AreSentAndTheDialogReturnsOk()
        {
            frmSelectItem frm = NewForm();
            Ui.Drive(() => frm.ShowDialog(), f =>
            {
                if (f != frm) return;
                // The separator and the kitchen note are written as cary rows marked for printing,
                // and no snop line is created.
                Ui.Call(f, "mnuCary_Click");
                Ui.Call(f, "mnuKuchyn_Click");
                Ui.Get<TextBox>(f, "txtPoznamka").Text = @"bez cibule, 'ostrý', 1\2";
                Ui.Call(f, "OnObjClick");
                Ui.Call(f, "OnObjednat");
            });
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM cary WHERE ucetid=? AND txt='-------' AND vytisknout=1", table));
            // The note is bound as a parameter, so its quotes and backslash are compared exactly
            // as typed.
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM cary WHERE ucetid=? AND txt=? AND vytisknout=1", table, @"bez cibule, 'ostrý', 1\2"));
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM snop"));
        }
    }
}

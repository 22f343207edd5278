/*
 * Calls the server's web services through the client's proxies, with each test inserting its own
 * rows through Restaurant and Db and reading the results back with SQL. The tests cover the price
 * list calls, the bill calls (listing bills, creating bills and items, queueing commands) and the
 * user calls (login and the open shift). Two tests construct QuameRa.CCashFactory in process
 * instead. This lets them reach states the proxies cannot: a connection closed by an earlier
 * factory, and a server culture that writes a decimal comma.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

namespace PDANetApp.Tests
{
    /// <summary>
    /// The server's web methods, called through the client's own proxies against the running
    /// server, on rows that each test inserts. Where only another setting of the server shows a
    /// fault, the test calls CCashFactory itself.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// Each test gets its own Restaurant, and the assertions compare against its waiter, shift,
        /// type and item IDs.
        /// </summary>
        readonly Restaurant r = new Restaurant();

        [Fact]
        public void GetAllPriceTypes_ReturnsTypesByName()
        {
            var types = Client.PriceList().GetAllPriceTypes();
            // The types are ordered by name, so the meals type comes first.
            Assert.Equal(new[] { "Jídla", "Nápoje" }, types.Select(t => t.Name));
            Assert.Equal(r.Meals, types[0].PriceTypeId);
        }

        [Fact]
        public void GetAllPricess_ReturnsActiveItemsByCodeWithAllFields()
        {
            // The deactivated lemonade drops out, which leaves the beer and the goulash ordered by
            // code.
            Db.Scalar("UPDATE cenik SET active=0 WHERE ID=?", r.Lemonade);
            var items = Client.PriceList().GetAllPricess();
            Assert.Equal(new[] { "01", "10" }, items.Select(t => t.Code));
            var beer = items[0];
            Assert.Equal(r.Beer, beer.TarifItemId);
            Assert.Equal("Pivo", beer.Name);
            Assert.Equal(45.5, beer.Price);
            Assert.Equal(40.0, beer.PricePersonal);
            Assert.True(beer.BestSelling);
            Assert.True(beer.DiscountAvail);
            Assert.Equal(r.Drinks, beer.TypeId);
            Assert.Equal(1, beer.SazbaDPH);
            Assert.Equal("85901", beer.EAN);
            Assert.False(items[1].BestSelling);
        }

        [Fact]
        public void GetAllSazbaDPH_ReturnsRates()
        {
            // The only rate row is the one inserted here, so exactly one comes back.
            int id = Db.Insert("INSERT INTO SazbaDPH(sazba) VALUES(21)");
            var rates = Client.PriceList().GetAllSazbaDPH();
            Assert.Equal(id, Assert.Single(rates).Id);
            Assert.Equal(21.0, rates[0].Sazba);
        }

        [Fact]
        public void GetAllUcty_ReturnsUnpaidBillsWithGroupAndAmountToPay()
        {
            int table = r.Bill("Stůl 1", 2);
            // Of the three lines only the beer counts, because the lemonade is cancelled and the
            // goulash is paid. So the bill owes 2 × 45.5 = 91, and the bill marked paid is not
            // listed at all.
            r.Line(table, r.Beer, 2, 45.5m);
            r.Line(table, r.Lemonade, 1, 35m, storno: 1);
            r.Line(table, r.Goulash, 1, 129m, placeno: 1);
            int paid = r.Bill("Stůl 2");
            Db.Scalar("UPDATE ucet SET placeno=1 WHERE ID=?", paid);
            var bills = Client.Ucty().GetAllUcty();
            var bill = Assert.Single(bills);
            Assert.Equal(table, bill.ID);
            Assert.Equal(2, bill.group);
            Assert.Equal(91.0, bill.ForPayed);
            // a factory made after another one has closed the connection opens it again
            new QuameRa.CCashFactory().Finalize();
            Assert.Single(new QuameRa.CCashFactory().GetAllUcty());
        }

        [Fact]
        public void GetUcet_ReturnsOpenItemsAndTheirSum()
        {
            int table = r.Bill("Stůl 3");
            r.Line(table, r.Beer, 2, 45.5m);
            // A fractional count gives 1.5 × 129 = 193.5; adding the two beers and leaving out the
            // cancelled lemonade, the bill owes 284.5.
            r.Line(table, r.Goulash, 1.5m, 129m);
            r.Line(table, r.Lemonade, 1, 35m, storno: 1);
            var ucet = Client.Ucty().GetUcet(table);
            Assert.Equal("Stůl 3", ucet.Name);
            Assert.Equal(new[] { r.Beer, r.Goulash }, ucet.Items.Select(i => i.TarifItemId));
            Assert.Equal(1.5, ucet.Items[1].Count);
            Assert.Equal(193.5, ucet.Items[1].CenaSum);
            Assert.Equal(284.5, ucet.ForPayed);
            // An ID with no bill gives null rather than an empty bill.
            Assert.Null(Client.Ucty().GetUcet(table + 100));
        }

        [Fact]
        public void NewUcet_CreatesABillOnlyWhileAShiftIsOpen()
        {
            // Both flags are true, so personal and staly are 1, and the server fills in the waiter
            // and the open shift itself.
            Assert.True(Client.Ucty().NewUcet("Terasa", 10, true, true, 0));
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM ucet WHERE Name='Terasa' AND personal=1 AND staly=1 AND sleva=10 AND createdby=? AND denid=? AND ID>1", r.Waiter, r.Shift));
            // a server whose culture writes a decimal comma
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
            try { Assert.True(new QuameRa.CCashFactory().NewUcet("Zahrada", 10.5, false, false, 0)); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            // The 10.5 passed under a comma culture is stored as 10.5.
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM ucet WHERE Name='Zahrada' AND sleva=10.5"));
            // Once the shift is closed, NewUcet returns false and writes no row.
            Db.Scalar("UPDATE den SET konec=NOW()");
            Assert.False(Client.Ucty().NewUcet("Bar", 0, false, false, 0));
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM ucet WHERE Name='Bar'"));
        }

        [Fact]
        public void SendCommand_QueuesPlainCommandsAndAddsNoteLines()
        {
            // A command without a leading ! is queued as its text.
            Assert.True(Client.Ucty().SendCommand("pay:5:0:0:0"));
            Assert.Equal("pay:5:0:0:0", Db.Scalar("SELECT command FROM pda_commands"));
            // A leading ! makes the server run the rest as SQL, here adding a note line, and
            // queues nothing, so pda_commands still holds one row.
            Assert.True(Client.Ucty().SendCommand("!insert into cary(cas,ucetid,txt,vytisknout) values('2026-12-13T12:30:00',7,'-------',1)"));
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM cary WHERE ucetid=7 AND txt='-------' AND cas='2026-12-13 12:30:00'"));
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM pda_commands"));
        }

        [Fact]
        public void AddUcetItem_AddsARowAtThePersonalPrice()
        {
            int table = r.Bill("Personál", personal: 1);
            // On a personal bill the goulash costs its personal price of 110, not 129, so the line
            // totals 220; the return value is the new row's ID.
            int id = Client.Ucty().AddUcetItem(table, r.Goulash, r.Waiter, 2, 0, "2026-12-13T12:30:00");
            Assert.Equal(Db.Count("SELECT MAX(ID) FROM snop"), id);
            Assert.Equal(1, Db.Count("SELECT COUNT(*) FROM snop WHERE ID=? AND ucetid=? AND idcenik=? AND mnozstvi=2 AND cena=110 AND celkovacena=220 AND kdo=? AND denid=? AND cas='2026-12-13 12:30:00' AND vytisknout=1 AND vytisknout2=1",
                id, table, r.Goulash, r.Waiter, r.Shift));
        }

        [Fact]
        public void AddUcetItem_RefusesUnknownWaiterBillOrItem()
        {
            int table = r.Bill("Stůl 4");
            var ws = Client.Ucty();
            // Each refusal has its own negative code: -6 for an unknown waiter, -3 for a missing
            // or closed bill and -2 for an unknown item.
            Assert.Equal(-6, ws.AddUcetItem(table, r.Beer, r.Waiter + 100, 1, 0, ""));
            Assert.Equal(-3, ws.AddUcetItem(table + 100, r.Beer, r.Waiter, 1, 0, ""));
            Db.Scalar("UPDATE ucet SET closed=NOW() WHERE ID=?", table);
            Assert.Equal(-3, ws.AddUcetItem(table, r.Beer, r.Waiter, 1, 0, ""));
            Db.Scalar("UPDATE ucet SET closed=NULL WHERE ID=?", table);
            Assert.Equal(-2, ws.AddUcetItem(table, r.Beer + 100, r.Waiter, 1, 0, ""));
            // None of the refused calls leaves a row behind.
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM snop"));
        }

        [Fact]
        public void Connect_ReturnsTheWaitersIdOnlyForTheRightPassword()
        {
            WSUsersService.Users ws = new WSUsersService.Users();
            ws.Url = Client.Url + "Users.asmx";
            Assert.Equal(r.Waiter, ws.Connect("karel", "tajne"));
            // A wrong password gives 0 rather than an error.
            Assert.Equal(0, ws.Connect("karel", "spatne"));
        }

        [Fact]
        public void GetOpenedSmena_ReturnsTheOpenShiftOrZero()
        {
            Assert.Equal(r.Shift, GetOpenedSmena());
            // After the shift is ended, the call returns 0.
            Db.Scalar("UPDATE den SET konec=NOW()");
            Assert.Equal(0, GetOpenedSmena());
        }

        // The client has no proxy for this method, so the test posts its SOAP request itself.
        static int GetOpenedSmena()
        {
            WebClient wc = new WebClient();
            wc.Headers.Add("Content-Type", "text/xml; charset=utf-8");
            wc.Headers.Add("SOAPAction", "\"http://pokladna.example/GetOpenedSmena\"");
            string response = wc.UploadString(Client.Url + "Users.asmx",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetOpenedSmena xmlns=\"http://pokladna.example/\" /></soap:Body></soap:Envelope>");
            // Cuts out the text between the result tags and parses it as an int.
            int start = response.IndexOf("<GetOpenedSmenaResult>") + "<GetOpenedSmenaResult>".Length;
            return int.Parse(response.Substring(start, response.IndexOf("</GetOpenedSmenaResult>") - start));
        }
    }
}

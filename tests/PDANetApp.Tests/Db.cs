/*
 * Test fixtures shared by all test classes. Db runs SQL directly on the pokladna MySQL database
 * through one ODBC connection, opened on first use and kept open. Restaurant empties every table
 * and inserts a known waiter, open shift, two item types and price-list rows, with helpers for
 * adding bills and bill lines. Client writes srv.cfg if it is missing and points GlobalData and
 * the service proxies at the server URL. Tests run one at a time because all of them share this
 * database and connection.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDANetApp.Tests
{
    /// <summary>
    /// The database `pokladna` that the running server uses, reached the way the server reaches it.
    /// </summary>
    static class Db
    {
        /// <summary>
        /// The connection is static and never closed. Every call goes through the same session,
        /// which Insert relies on.
        /// </summary>
        static OdbcConnection _connection;

        static OdbcConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new OdbcConnection("DRIVER=MySQL ODBC 3.51 Driver;UID=root;PASSWORD=<password>;SERVER=localhost;DATABASE=pokladna;");
                    _connection.Open();
                }
                return _connection;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            OdbcCommand c = new OdbcCommand(sql, Connection);
            // ODBC binds parameters by position to each ? in the SQL text, in the order of args;
            // the name "p" given here plays no part in the binding.
            foreach (object a in args) c.Parameters.AddWithValue("p", a);
            return c.ExecuteScalar();
        }

        /// <summary>Runs an INSERT and returns the new row's id.</summary>
        public static int Insert(string sql, params object[] args)
        {
            Scalar(sql, args);
            // LAST_INSERT_ID is kept per session, so this returns the id from the insert just run
            // on the same connection.
            return Convert.ToInt32(Scalar("SELECT LAST_INSERT_ID()"));
        }

        public static int Count(string sql, params object[] args)
        {
            // Convert.ToInt32 accepts whatever numeric type the driver returns for COUNT(*).
            return Convert.ToInt32(Scalar(sql, args));
        }

        /// <summary>Empties every table (ids go on counting, so bills keep ids above 1).</summary>
        public static void Reset()
        {
            foreach (string t in new[] { "snop", "ucet", "cary", "pda_commands", "cenik", "typpol", "SazbaDPH", "den", "lidi" })
                Scalar("DELETE FROM " + t);
        }
    }

    /// <summary>
    /// Rows of a small restaurant: a waiter, an open shift, two types and three price-list items.
    /// </summary>
    class Restaurant
    {
        /// <summary>
        /// Ids returned by the constructor's inserts, used by the tests to build further rows and
        /// to check what was written.
        /// </summary>
        public int Waiter, Shift, Drinks, Meals, Beer, Lemonade, Goulash;

        public Restaurant()
        {
            Db.Reset();
            Waiter = Db.Insert("INSERT INTO lidi(jmeno,heslo) VALUES('karel',MD5('tajne'))");
            Shift = Db.Insert("INSERT INTO den(zacatek,createdby) VALUES(NOW(),?)", Waiter);
            Drinks = Db.Insert("INSERT INTO typpol(nazev,tisk,tisk2) VALUES('Nápoje',1,0)");
            Meals = Db.Insert("INSERT INTO typpol(nazev,tisk,tisk2) VALUES('Jídla',1,1)");
            // Beer is the only item marked best-selling (last argument 1), so it alone appears on
            // the Akční tab in OrderTests. Lemonade has no personal price and is stored with NULL.
            Beer = Item("Pivo", "01", 45.5m, 40m, Drinks, 1);
            Lemonade = Item("Kofola", "02", 35m, null, Drinks, 0);
            Goulash = Item("Guláš", "10", 129m, 110m, Meals, 0);
            // A deleted Drinks item with code 03. The order tests never see it in any list, which
            // shows that deleted items are filtered out.
            Db.Insert("INSERT INTO cenik(Druh,Kod,Cena,typ,deleted) VALUES('Staré','03',1,?,1)", Drinks);
        }

        public int Item(string name, string code, decimal price, decimal? personal, int type, int best)
        {
            // Discount is allowed and the VAT rate is 1 for every item. EAN is "859" plus the
            // code, e.g. code 01 gives 85901.
            return Db.Insert("INSERT INTO cenik(Druh,Kod,Cena,cena_person,typ,nejprodavanejsi,muzebytsleva,sazbadph,EAN) VALUES(?,?,?,?,?,?,1,1,?)",
                name, code, price, (object)personal ?? DBNull.Value, type, best, "859" + code);
        }

        public int Bill(string name, int group = 0, int personal = 0)
        {
            // A new bill is unpaid and not permanent. group becomes grpshow, which decides which
            // main-window group lists it.
            return Db.Insert("INSERT INTO ucet(Name,createdby,placeno,personal,staly,grpshow,denid) VALUES(?,?,0,?,0,?,?)",
                name, Waiter, personal, group, Shift);
        }

        public int Line(int bill, int item, decimal count, decimal price, int storno = 0, int placeno = 0)
        {
            // The line's total is count × price, e.g. 2 × 45.5 = 91. The line is stamped now and
            // charged to the waiter and the shift.
            return Db.Insert("INSERT INTO snop(idcenik,mnozstvi,cena,celkovacena,cas,ucetid,placeno,storno,kdo,denid) VALUES(?,?,?,?,NOW(),?,?,?,?,?)",
                item, count, price, count * price, bill, placeno, storno, Waiter, Shift);
        }
    }

    /// <summary>
    /// The client as the program sets it up: srv.cfg pointing at the running server.
    /// </summary>
    static class Client
    {
        /// <summary>
        /// The base URL ends with a slash because the service file names are appended to it.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("POKLADNA_URL") ?? "http://127.0.0.1:8088/";
        /// <summary>
        /// Used where the tests need every service call to fail.
        /// </summary>
        public const string Unreachable = "http://127.0.0.1:9/";

        public static GlobalData Data()
        {
            // An existing srv.cfg is left as it is. Url is then set on the singleton in memory
            // whether or not the file was written.
            if (!File.Exists("srv.cfg")) File.WriteAllLines("srv.cfg", new[] { Url, "", "" });
            GlobalData gd = GlobalData.GetInstance();
            gd.Url = Url;
            return gd;
        }

        public static WSUctyServices.WSUcty Ucty()
        {
            WSUctyServices.WSUcty ws = new WSUctyServices.WSUcty();
            ws.Url = Url + "WSUcty.asmx";
            return ws;
        }

        public static WSPriceListService.WSPriceList PriceList()
        {
            WSPriceListService.WSPriceList ws = new WSPriceListService.WSPriceList();
            ws.Url = Url + "WSPriceList.asmx";
            return ws;
        }
    }
}

/*
 * Database access behind the web services: it reads price types, price list items, VAT rates and
 * open bills, checks logins, creates bills, adds priced lines to bills and stores client commands.
 * CCashFactory keeps one ODBC connection per thread in a thread-static field. The constructor
 * opens it the first time on a thread, and every query method then runs on it, so an instance must
 * be built before any method is called. UcetItem and FullUcet are the shapes GetUcet fills: a bill
 * header wrapped around a Ucet, plus its unpaid lines. Most methods turn an exception into null,
 * 0, false or a negative code, but GetActiveSmena, NewUcet and SendCommand let database errors
 * reach the caller.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
namespace QuameRa
{
    /// <summary>
    /// Summary description for UcetItem
    /// </summary>
    public class UcetItem
    {
        public UcetItem()
        {
        }

        /// <summary>
        /// GetUcet fills every property from one snop row. TarifItemId comes from idcenik, Count
        /// from Mnozstvi, Cena from Cena and CenaSum from the stored CelkovaCena.
        /// </summary>
        private int _TarifItemId;
        public int TarifItemId
        {
            get { return _TarifItemId; }
            set { _TarifItemId = value; }
        }
        private double _count;
        public double Count
        {
            get { return _count; }
            set { _count = value; }
        }
        private double _cena;
        public double Cena
        {
            get { return _cena; }
            set { _cena = value; }
        }
        private double _cenasum;
        public double CenaSum
        {
            get { return _cenasum; }
            set { _cenasum = value; }
        }
        /// <summary>
        /// GetUcet sets this to false for every line it loads.
        /// </summary>
        private bool _added;
        public bool IsAdded
        {
            get { return _added; }
            set { _added = value; }
        }

    }

    /// <summary>
    /// Summary description for FullUcet
    /// </summary>
    public class FullUcet
    {
        public FullUcet()
        {
        }

        /// <summary>
        /// Id, IDZakaznik, IsContinual, IsPersonal, Name and ForPayed read and write through this
        /// Ucet instance. Other members of Ucet, such as group, are not exposed by FullUcet.
        /// </summary>
        private Ucet _ucet = new Ucet();
        public int Id
        {
            get { return _ucet.ID; }
            set { _ucet.ID = value; }
        }
        public int IDZakaznik
        {
            get { return _ucet.IDZakaznik; }
            set { _ucet.IDZakaznik = value; }
        }
        public bool IsContinual
        {
            get { return _ucet.IsContinual; }
            set { _ucet.IsContinual = value; }
        }
        public bool IsPersonal
        {
            get { return _ucet.IsPersonal; }
            set { _ucet.IsPersonal = value; }
        }
        public string Name
        {
            get { return _ucet.Name; }
            set { _ucet.Name = value; }
        }
        public double ForPayed
        {
            get { return _ucet.ForPayed; }
            set { _ucet.ForPayed = value; }
        }
        /// <summary>
        /// The list is created on the first read of Items, so it is never null. There is no setter,
        /// so callers add to the returned list.
        /// </summary>
        private List<UcetItem> _items = null;
        public List<UcetItem> Items
        {
            get {
                if (_items == null)
                    _items = new List<UcetItem>();
                return _items; 
                }
        }

    }
    public class CCashFactory
    {
        // One connection for each request thread, so that no two requests share one at once.
        [ThreadStatic]
        private static OdbcConnection _connection;

        /// <summary>
        /// The connection is opened only while connection_set is false for the current thread, and
        /// later instances on that thread reuse it. The web methods build one instance per call and
        /// do not call Finalize, so a thread keeps its connection across calls.
        /// </summary>
        public CCashFactory()
        {
            if (!connection_set)
            {
                _connection =
                    new OdbcConnection("DRIVER=MySQL ODBC 3.51 Driver;UID=root;STMT=;OPTION=;PORT=;PASSWORD=<password>;SERVER=localhost;DATABASE=pokladna;DESC=;"
                                      );
                _connection.Open();
                connection_set = true;
            }
        }

        /// <summary>
        /// Called explicitly, this closes the thread's shared connection and clears connection_set,
        /// so the next CCashFactory built on this thread opens a new one. Any other instance still
        /// in use on the same thread is left with a closed connection.
        /// </summary>
        public void Finalize()
        {
            _connection.Close();
            connection_set = false;
        }

        /// <summary>
        /// Returns every price type ordered by name, or null if the query or any read throws. A
        /// null id or name makes GetInt32 or GetString throw.
        /// </summary>
        public List<PriceType> GetPriceTypes()
        {
            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand("SELECT id,nazev from typpol order by nazev", _connection);
                OdbcDataReader drPriceTypes = objCommand.ExecuteReader();
                List<PriceType> listPriceTypes = new List<PriceType>();
                while (drPriceTypes.Read())
                {
                    PriceType objPriceType = new PriceType();
                    objPriceType.PriceTypeId = drPriceTypes.GetInt32(0);
                    objPriceType.Name = drPriceTypes.GetString(1);
                    listPriceTypes.Add(objPriceType);
                }
                drPriceTypes.Close();
                return listPriceTypes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the active, non-deleted price list ordered by Kod. A row is dropped when ID,
        /// Druh, Kod or typ is null. Nullable flags default to false, cena_person to 0.0, sazbadph
        /// to 0 and EAN to an empty string. The whole call returns null if anything throws.
        /// </summary>
        public List<TariffItem> GetAllPricess()
        {
            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand(
                    "SELECT ID, Druh, Kod, Cena, muzebytsleva, nejprodavanejsi, cena_person, typ, sazbadph, EAN FROM cenik where active=1 and deleted=0 ORDER BY Kod",
                    _connection);
                OdbcDataReader drPrice = objCommand.ExecuteReader();
                List<TariffItem> listPrice = new List<TariffItem>();
                while (drPrice.Read())
                {
                    TariffItem objPriceItem = new TariffItem();
                    if (drPrice.IsDBNull(0))
                        continue;
                    objPriceItem.TarifItemId = drPrice.GetInt32(0);
                    if (drPrice.IsDBNull(1))
                        continue;
                    objPriceItem.Name = drPrice.GetString(1);
                    if (drPrice.IsDBNull(2))
                        continue;
                    objPriceItem.Code = drPrice.GetString(2);
                    objPriceItem.Price = drPrice.GetDouble(3);
                    if (!drPrice.IsDBNull(4))
                    {
                        // Any nonzero value counts as true here, unlike the bill readers further
                        // down, which treat only 1 as true.
                        objPriceItem.DiscountAvail = (drPrice.GetInt16(4) == 0) ? false : true;
                    }
                    else
                        objPriceItem.DiscountAvail = false;
                    if (!drPrice.IsDBNull(5))
                        objPriceItem.BestSelling = (drPrice.GetInt16(5) == 0) ? false : true;
                    else
                        objPriceItem.BestSelling = false;
                    if (!drPrice.IsDBNull(6))
                    {
                        decimal d = drPrice.GetDecimal(6);
                        objPriceItem.PricePersonal = decimal.ToDouble(d);
                    }
                    else
                        objPriceItem.PricePersonal = 0.0;
                    if (drPrice.IsDBNull(7))
                        continue;
                    objPriceItem.TypeId = drPrice.GetInt32(7);
                    if (!drPrice.IsDBNull(8))
                        objPriceItem.SazbaDPH = drPrice.GetInt32(8);
                    else
                        objPriceItem.SazbaDPH = 0;
                    if (!drPrice.IsDBNull(9))
                        objPriceItem.EAN = drPrice.GetString(9);
                    else
                        objPriceItem.EAN = String.Empty;
                    listPrice.Add(objPriceItem);

                }
                drPrice.Close();
                return listPrice;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the user whose stored heslo equals MySQL's MD5 of the given password. Returns that
        /// user's id, 0 when no row matches, -1 when the matched id is null and -2 when the query
        /// throws.
        /// </summary>
        public int Connect(string user, string password)
        {
            try
            {
                String query =
                    "SELECT id FROM lidi WHERE jmeno=? and heslo=MD5(?)";
                OdbcCommand objCommand =
                    new OdbcCommand(query, _connection);
                // ODBC binds ? markers by position, so these parameters must be added in the order
                // jmeno, heslo, whatever names they are given. Null inputs are sent as empty
                // strings.
                objCommand.Parameters.AddWithValue("jmeno", user ?? String.Empty);
                objCommand.Parameters.AddWithValue("heslo", password ?? String.Empty);
                OdbcDataReader drUsers = objCommand.ExecuteReader();
                Int32 iUserId = 0;
                if (drUsers.Read())
                {
                    if(drUsers.IsDBNull(0)) {
                        return -1;
                    }
                    iUserId = drUsers.GetInt32(0);
                }
                return iUserId;
            }
            catch
            {
                return -2;
            }
        }
        /// <summary>
        /// Returns the ID of the first open shift, a den row with no konec, or 0 when none is open.
        /// Nothing is caught here, so a database error reaches the caller.
        /// </summary>
        public int GetActiveSmena()
        {
            int iIdSmena = 0;
            String strQuerySmena = "SELECT ID from den where konec is null";
            OdbcCommand objCommandSmena = new OdbcCommand(strQuerySmena, _connection);
            OdbcDataReader drActiveSmena = objCommandSmena.ExecuteReader();
            if (drActiveSmena.Read())
            {
                iIdSmena = drActiveSmena.GetInt32(0);
            }
            return iIdSmena;
        }
        /// <summary>
        /// Does the same lookup as GetActiveSmena, but also returns the shift's createdby through
        /// userId. userId is reset to 0 first, so it is 0 when no shift is open.
        /// </summary>
        private int GetActiveSmenaByUcet(ref int userId)
        {
            int iIdSmena = 0;
            userId = 0;
            String strQuerySmena = "SELECT ID,createdby from den where konec is null";
            OdbcCommand objCommandSmena = new OdbcCommand(strQuerySmena, _connection);
            OdbcDataReader drActiveSmena = objCommandSmena.ExecuteReader();
            if (drActiveSmena.Read())
            {
                iIdSmena = drActiveSmena.GetInt32(0);
                userId = drActiveSmena.GetInt32(1);
            }
            return iIdSmena;
        }
        /// <summary>
        /// Returns all VAT rates as id and sazba pairs, or null if anything throws.
        /// </summary>
        public List<SazbaDPH> GetSazbyDPH()
        {
            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand("SELECT ID,sazba FROM SazbaDPH", _connection);
                OdbcDataReader drSDPH = objCommand.ExecuteReader();
                List<SazbaDPH> listSazba = new List<SazbaDPH>();
                while (drSDPH.Read())
                {
                    SazbaDPH objItem = new SazbaDPH();
                    objItem.Id = drSDPH.GetInt32(0);
                    objItem.Sazba = drSDPH.GetDouble(1);
                    listSazba.Add(objItem);
                }
                return listSazba;
            }
            catch
            {
                return null;
            }
        }
        private int JednotekCasoveSluzby(string jednMinut, string pocCas, DateTime koncCas)
        {
            return 0;
        }
        /// <summary>
        /// Runs over the unpaid, non-cancelled lines of one bill for one price item whose slozeni
        /// starts with ':'. fNamount keeps a running total of the stored celkovacena values, so
        /// totals of 30 and 20 give 50. When a row's celkovacena is 0 the total does not change,
        /// and cena × mnozstvi × the units from JednotekCasoveSluzby is added instead. Returns 0.0
        /// if the query throws.
        /// </summary>
        private double CenaCasovychSluzebNaUcte(int ucetID, int cenikID)
        {
            double fNamount = 0.0;
            double fPrevAmount = 0.0;
            String strQuery;

            strQuery =
                "SELECT slozeni,B.cena,B.cas,B.celkovacena,B.mnozstvi FROM cenik A JOIN snop B WHERE A.id=B.IDCENIK AND PLACENO=0 AND storno=0 AND Slozeni LIKE ':%' AND B.IDCENIK=";
            strQuery += cenikID.ToString();
            strQuery += " AND B.UCETID=";
            strQuery += ucetID.ToString();

            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand(strQuery, _connection);
                OdbcDataReader drCount = objCommand.ExecuteReader();
                while (drCount.Read())
                {
                    fNamount = drCount.GetDouble(3);
                    fNamount += fPrevAmount;
                    if (fPrevAmount == fNamount)
                        fNamount += drCount.GetDouble(1) * drCount.GetInt32(4) * JednotekCasoveSluzby(drCount.GetString(0), drCount.GetString(2), DateTime.Now);
                    fPrevAmount = fNamount;
                }
            }
            catch
            {
                return 0.0;
            }
            return fNamount;

        }

        /// <summary>
        /// Computes the amount still to pay on a bill, leaving out time-based items whose slozeni
        /// starts with ':'. Lines with no matching cenik row still count, because of the IS NULL
        /// test. Unpaid, non-cancelled lines with positive quantity are grouped, and the grouped
        /// CelkovaCena sums are added. For example, lines stored as 60 and 30 at the same price
        /// give 90. Any failure returns 0.0, which looks the same as an empty bill.
        /// </summary>
        private double CelkemNaUcte(int ucetId)
        {
            double damount = 0.0;
            String strQuery = "SELECT A.cena,B.druh druh_name,B.Kod Kod,SUM(A.Mnozstvi) Mnozstvi, SUM(A.CelkovaCena) CelkovaCena,MAX(A.ID) porad,B.id,slozeni,A.cas FROM snop A left outer join cenik B on (A.idcenik=B.id) WHERE ";
            String strQueryWhere = " GROUP BY A.cena,druh_name,kod ORDER BY porad DESC";
            String strQueryFin = String.Format("{0}(B.slozeni NOT LIKE ':%' OR B.slozeni IS NULL) AND (placeno=0 OR placeno IS NULL) AND A.storno=0 AND mnozstvi>0 and A.UcetID={1}{2}", strQuery, ucetId.ToString(), strQueryWhere);
            try
            {
                OdbcCommand objCountCommand =
                    new OdbcCommand(strQueryFin, _connection);
                OdbcDataReader drCount = objCountCommand.ExecuteReader();

                while (drCount.Read())
                {
                    damount += drCount.GetDouble(4);
                }
                drCount.Close();
            }
            catch
            {
                return 0.0;
            }
            return damount;
        }

        /// <summary>
        /// Copies one row of the GetAllUcty query into ucItem, with columns in the order id, name,
        /// personal, staly, idzakaznik, group. Returns false, so the caller skips the row, when the
        /// reader or the item is null or when id or name is null. personal and staly are true only
        /// when exactly 1. group is read without a null check because the query coalesces it to 0.
        /// </summary>
        bool ReadDSUcet(OdbcDataReader dr, ref Ucet ucItem)
        {
            if (dr == null)
                return false;
            if (ucItem == null)
                return false;
            if (dr.IsDBNull(0))
                return false;
            if (dr.IsDBNull(1))
                return false;
            ucItem.ID = dr.GetInt32(0);
            ucItem.Name = dr.GetString(1);
            if (!dr.IsDBNull(2))
                ucItem.IsPersonal = (dr.GetInt16(2) == 1) ? true : false;
            else
                ucItem.IsPersonal = false;
            if (!dr.IsDBNull(3))
                ucItem.IsContinual = (dr.GetInt16(3) == 1) ? true : false;
            else
                ucItem.IsContinual = false;
            if (!dr.IsDBNull(4))
                ucItem.IDZakaznik = dr.GetInt32(4);
            else
                ucItem.IDZakaznik = 0;
            ucItem.group = dr.GetInt32(5);
            // Each bill runs its own total query through CelkemNaUcte while the caller's reader is
            // still open.
            ucItem.ForPayed = CelkemNaUcte(ucItem.ID);

            return true;
        }
        /// <summary>
        /// Lists bills that are not marked paid, have an id above 1 and have a creator that exists
        /// in lidi. They are ordered by the number after the first space in the name, then by the
        /// name itself. For example, "Table 2" gives right(name, 7-6) = "2", so it comes before
        /// "Table 10". Returns null if anything throws.
        /// </summary>
        public List<Ucet> GetAllUcty()
        {
            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand("SELECT u.ID, u.Name, u.personal, u.staly, u.idzakaznik, coalesce(u.grpshow,0) FROM ucet u inner join lidi l on u.createdby=l.id WHERE u.placeno<>1 and u.id>1 order by CAST(right(u.NAME,length(u.NAME)-locate(' ',u.NAME)) AS unsigned),u.name", _connection);
                OdbcDataReader drUcet = objCommand.ExecuteReader();
                List<Ucet> listUcet = new List<Ucet>();
                while (drUcet.Read())
                {
                    Ucet objUcet = new Ucet();
                    if (!ReadDSUcet(drUcet, ref objUcet))
                        continue;
                    listUcet.Add(objUcet);
                }
                drUcet.Close();
                return listUcet;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Loads one bill header and its unpaid, non-cancelled lines in time order. Returns null
        /// when the bill does not exist, when its id or name is null, or when any query throws.
        /// Lines with a null id, quantity, price or total are left out.
        /// </summary>
        public FullUcet GetUcet(int Id)
        {
            try
            {
                OdbcCommand objCommand =
                    new OdbcCommand("SELECT ID, Name, personal, staly, idzakaznik FROM ucet WHERE id=" + Id.ToString(), _connection);
                OdbcDataReader drUcet = objCommand.ExecuteReader();
                FullUcet fu = new FullUcet();
                if (drUcet.Read())
                {
                    if (drUcet.IsDBNull(0))
                    {
                        return null;
                    }
                    fu.Id = drUcet.GetInt32(0);
                    if (drUcet.IsDBNull(1))
                    {
                        return null;
                    }
                    fu.Name = drUcet.GetString(1);
                    if (!drUcet.IsDBNull(2))
                        fu.IsPersonal = (drUcet.GetInt16(2) == 1) ? true : false;
                    else
                        fu.IsPersonal = false;
                    if (!drUcet.IsDBNull(3))
                        fu.IsContinual = (drUcet.GetInt16(3) == 1) ? true : false;
                    else
                        fu.IsContinual = false;
                    if (!drUcet.IsDBNull(4))
                        fu.IDZakaznik = drUcet.GetInt32(4);
                    else
                        fu.IDZakaznik = 0;
                }
                else
                {
                    drUcet.Close();
                    return null;
                }
                drUcet.Close();
                OdbcCommand objCommandItems = new OdbcCommand("SELECT ID, Mnozstvi, Cena, CelkovaCena,idcenik FROM snop WHERE ucetid=" + Id.ToString() + " AND (storno=0 or storno is null) AND placeno=0 ORDER BY CAS", _connection);
                OdbcDataReader drItems = objCommandItems.ExecuteReader();
                double fSum = 0.0;

                while (drItems.Read())
                {
                    if (drItems.IsDBNull(0))
                        continue;
                    if (drItems.IsDBNull(1))
                        continue;
                    if (drItems.IsDBNull(2))
                        continue;
                    if (drItems.IsDBNull(3))
                        continue;
                    UcetItem itm = new UcetItem();
                    decimal d;
                    d = drItems.GetDecimal(1);
                    itm.Count = decimal.ToDouble(d);
                    d = drItems.GetDecimal(2);
                    itm.Cena = decimal.ToDouble(d);
                    d = drItems.GetDecimal(3);
                    itm.CenaSum = decimal.ToDouble(d);
                    itm.TarifItemId = drItems.GetInt32(4);
                    itm.IsAdded = false;
                    fu.Items.Add(itm);
                    fSum += itm.CenaSum;

                }
                drItems.Close();
                // ForPayed here is the plain sum of the loaded line totals. That sum includes
                // time-based items and lines with zero or negative quantity, so it can differ from
                // the ForPayed that GetAllUcty reports through CelkemNaUcte.
                fu.ForPayed = fSum;
                return fu;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a bill inside the currently open shift and records that shift's creator as
        /// createdby, whoever calls. Returns false without writing when no shift is open. Otherwise
        /// it returns true when the insert affects a row. Database errors are not caught.
        /// </summary>
        public bool NewUcet(string strName, double fSleva, bool bPersonal, bool bStaly, int idKarty)
        {
            int userId = 0;
            int iIdActSmena = GetActiveSmenaByUcet(ref userId);
            if (iIdActSmena > 0)
            {
                String strQuery;
                int personal = (bPersonal) ? 1 : 0;
                int staly = (bStaly) ? 1 : 0;
                if (idKarty <= 0)
                {
                    // Argument {0} never appears in the text; the name reaches the SQL only
                    // through the ? parameter added below. fSleva uses the invariant culture, so a
                    // discount of 12.5 is written as 12.5 even under a culture whose decimal
                    // separator is a comma.
                    strQuery = String.Format(
                        "INSERT INTO ucet(name, created, createdby, placeno, sleva, personal, denid, staly, vydano) VALUES(?, NOW(), {1}, 0, {2}, {3},{4}, {5}, 0)",
                        strName, userId.ToString(), fSleva.ToString(CultureInfo.InvariantCulture), personal.ToString(), iIdActSmena.ToString(), staly.ToString()
                        );
                }
                else
                {
                    // With a discount card id above 0, the row also gets idslevovakarta. The whole
                    // format uses the invariant culture, so the same decimal rule applies.
                    strQuery = String.Format(CultureInfo.InvariantCulture,
                        "INSERT INTO ucet(name, created, createdby, placeno, sleva, personal, denid, staly, idslevovakarta, vydano) VALUES(?, NOW(), {1:d}, 0, {2}, {3:d},{4:d}, {5:d}, {6:d}, 0)",
                        strName, userId, fSleva, (bPersonal) ? 1 : 0, iIdActSmena, (bStaly) ? 1 : 0, idKarty   );                
                }
                OdbcCommand objNewCommand = new OdbcCommand(strQuery, _connection);
                objNewCommand.Parameters.AddWithValue("name", strName ?? String.Empty);
                if (objNewCommand.ExecuteNonQuery() > 0)
                    return true;
                else
                    return false;

            }
            else
                return false;

        }

        /// <summary>
        /// A command that starts with '!' must be exactly one insert of a printable note into cary.
        /// Its time, bill id and text are taken out and bound as parameters, and any other '!'
        /// command returns false. Every other command is stored as text in pda_commands with the
        /// current time. An empty string throws IndexOutOfRangeException at command[0], and null
        /// throws NullReferenceException.
        /// </summary>
        public bool SendCommand(string command)
        {
            String strQuery = "";
            bool bParam = false;
            Match note = null;
            if (command[0] == '!')
            {
                for (int i = 1; i < command.Length; ++i )
                {
                    strQuery += command[i];
                }
                // Only the bill's note line is run, with its values taken out as parameters.
                note = Regex.Match(strQuery, @"^insert into cary\(cas,ucetid,txt,vytisknout\) values\('([^']*)',(\d+),'((?:[^']|'')*)',1\)$");
                if (!note.Success)
                    return false;
                strQuery = "insert into cary(cas,ucetid,txt,vytisknout) values(?,?,?,1)";
            }
            else
            {
                strQuery = "insert into pda_commands(created,command) values(now(),?)";
                bParam = true;
            }
            OdbcCommand objNewCommand = new OdbcCommand(strQuery, _connection);
            if (bParam)
                objNewCommand.Parameters.AddWithValue("command", command);
            else
            {
                objNewCommand.Parameters.AddWithValue("cas", note.Groups[1].Value);
                objNewCommand.Parameters.AddWithValue("ucetid", note.Groups[2].Value);
                // The pattern allows '' for a quote inside the text, and here it becomes one quote
                // again. For values('12:00',7,'it''s ready',1), cas "12:00" and ucetid "7" are
                // bound as strings and txt is stored as it's ready.
                objNewCommand.Parameters.AddWithValue("txt", note.Groups[3].Value.Replace("''", "'"));
            }
            if (objNewCommand.ExecuteNonQuery() > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the open shift's id and creator. If several shifts are open, the last row with
        /// both values set wins. If none is open, both stay 0 and the method still returns true. It
        /// returns false only when the query throws.
        /// </summary>
        private bool ReadKdoDen(out int smId, out int osId)
        {
            String strQuery;
            smId = 0;
            osId = 0;
            strQuery = "SELECT id,createdby from den where konec is null";

            try
            {
                OdbcCommand objCount = new OdbcCommand(strQuery, _connection);
                OdbcDataReader drCount = objCount.ExecuteReader();

                while (drCount.Read())
                {
                    if (drCount.IsDBNull(0))
                        continue;
                    if (drCount.IsDBNull(1))
                        continue;
                    smId = drCount.GetInt32(0);
                    osId = drCount.GetInt32(1);
                }
                drCount.Close();
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Reports whether price item id exists, with its unit price and print flags. The price is
        /// cena, replaced by cena_person when the bill is personal and that value is set. A null
        /// cena falls back to 0.1. tisk and tisk2 come from the item's type and are true only when
        /// 1; a missing type leaves both false. Any exception yields false.
        /// </summary>
        private bool IsCenikItemExist(int id, bool bPersonal, out double cena, out bool bTisk, out bool bTisk2)
        {
            bool bRet = false;
            cena = 0.0;
            bTisk = false;
            bTisk2 = false;
            try
            {
                String strQuery = String.Format("select c.id,c.cena,c.cena_person,t.tisk,t.tisk2 from cenik c left join typpol t on t.id=c.typ where c.id={0:d}", id);
                OdbcCommand objCountCommand =
                    new OdbcCommand(strQuery, _connection);
                OdbcDataReader drCount = objCountCommand.ExecuteReader();
                bRet = drCount.Read();
                if (bRet)
                {
                    decimal d = 0.1M;
                    if (!drCount.IsDBNull(1))
                    {
                        d = drCount.GetDecimal(1);
                    }
                    if (bPersonal)
                    {
                        if (!drCount.IsDBNull(2))
                        {
                            d = drCount.GetDecimal(2);
                        }
                    }
                    cena = decimal.ToDouble(d);
                    if (!drCount.IsDBNull(3))
                    {
                        bTisk = (drCount.GetInt16(3) == 1) ? true : false;
                    }
                    if (!drCount.IsDBNull(4))
                    {
                        bTisk2 = (drCount.GetInt16(4) == 1) ? true : false;
                    }
                }
                drCount.Close();
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Accepts only a bill with an id above 1 and no closed value, and reports whether it is
        /// personal, where only 1 counts. The id test is in the SQL, so an id of 1 or lower finds
        /// no row and returns false.
        /// </summary>
        private bool IsUcetItemOK(int id, out bool bPersonal)
        {
            bool bRet = false;
            bPersonal = false;
            try
            {
                String strQuery = String.Format("select id,personal from ucet where closed is null and {0:d}>1 and id={0:d}", id);
                OdbcCommand objCountCommand =
                    new OdbcCommand(strQuery, _connection);
                OdbcDataReader drCount = objCountCommand.ExecuteReader();
                bRet = drCount.Read();
                if (bRet)
                {
                    if (!drCount.IsDBNull(1))
                    {
                        bPersonal = (drCount.GetInt16(1) == 1) ? true : false;
                    }
                }
                drCount.Close();
            }
            catch { bRet = false; }
            return bRet;
        }

        /// <summary>
        /// Returns true when a lidi row with this id exists, and false when none does or the query
        /// throws.
        /// </summary>
        private bool IsUserOK(int iduser)
        {
            bool bRet = false;
            try 
            {                
                String strQuery = String.Format("select id from lidi where id={0:d}", iduser);
                OdbcCommand objCountCommand =
                    new OdbcCommand(strQuery, _connection);
                OdbcDataReader drCount = objCountCommand.ExecuteReader();
                bRet = drCount.HasRows;                
                drCount.Close();
            }
            catch { bRet = false; }
            return bRet;
        }

        /// <summary>
        /// Adds one line to a bill, priced from the price list rather than by the caller, and
        /// returns the new snop id. Checks run in order: a failed shift read gives -1, an unknown
        /// user -6, a closed bill or an id of at most 1 gives -3, and a missing price item -2.
        /// After that, any failure gives -1.
        /// </summary>
        public int AddUcetItem(int ucetid, int cenikid, int userid, double count, int order,string cas)
        {
            String strQuery;

            int idDen;
            int idObsluha;
            int idnew;
            double cena=0.0;
            bool bTisk, bTisk2;
            bool bPersonal;

            if (!ReadKdoDen(out idDen, out idObsluha))
                return (-1);
            if(!IsUserOK(userid))
                return (-6);
            if (!IsUcetItemOK(ucetid, out bPersonal))
                return (-3);
            if(!IsCenikItemExist(cenikid,bPersonal,out cena, out bTisk, out bTisk2))
                return (-2);

            {
                try
                {
                    // Numbers go into the SQL with '.' as the separator. The F format takes
                    // NumberDecimalDigits 6, so count 1.5 at cena 45 gives 1.500000, 45.000000 and
                    // 67.500000.
                    NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;
                    numberFormatInfo.NumberDecimalSeparator = ".";
                    numberFormatInfo.NumberDecimalDigits = 6;
                    // The bill is flagged registrovano in its own statement before the line is
                    // inserted, so the flag stays set even when the insert below fails.
                    strQuery = String.Format("Update ucet set registrovano=1 where id={0:d}", ucetid);
                    OdbcCommand objCommand = new OdbcCommand(strQuery, _connection);
                    objCommand.ExecuteNonQuery();
                    objCommand = null;
                    bool bCasParam = false;
                    String strCasValue = String.Empty;
                    // An empty cas stamps the line with the database's NOW(). Any other value,
                    // null included, is bound as a ? parameter, with null sent as an empty string.
                    if (cas == "")
                        cas = "NOW()";
                    else
                    {
                        strCasValue = cas ?? String.Empty;
                        bCasParam = true;
                        cas = "?";
                    }
                    strQuery = "INSERT INTO snop(idcenik,mnozstvi,cena,celkovacena,cas,ucetid,placeno,kdo,denid,vytisknout,vytisknout2,akce,extobj) VALUES (";
                    strQuery += String.Format("{0:d},", cenikid);
                    strQuery += String.Format(numberFormatInfo, "{0:F},", count);
                    strQuery += String.Format(numberFormatInfo, "{0:F},", cena);
                    strQuery += String.Format(numberFormatInfo, "{0:F},", count * cena);
                    strQuery += cas + ",";
                    strQuery += String.Format("{0:d},", ucetid);
                    strQuery += "0,";
                    strQuery += String.Format("{0:d},", userid);
                    // denid comes from ReadKdoDen, so it is 0 when no shift is open.
                    strQuery += String.Format("{0:d},", idDen);
                    strQuery += String.Format("{0:d},", (bTisk) ? 1 : 0);
                    strQuery += String.Format("{0:d},", (bTisk2) ? 1 : 0);
                    // Every line added here gets akce 0 and extobj 1.
                    strQuery += "0,1)";
                    objCommand = new OdbcCommand(strQuery, _connection);
                    if (bCasParam)
                        objCommand.Parameters.AddWithValue("cas", strCasValue);
                    if (objCommand.ExecuteNonQuery() > 0)
                    {                        
                        idnew = -1;
                        try
                        {
                            // MySQL keeps LAST_INSERT_ID per connection, so this reads the id of
                            // the insert just made on this thread's connection.
                            strQuery = "Select LAST_INSERT_ID()";
                            OdbcCommand objReadId = new OdbcCommand(strQuery, _connection);
                            OdbcDataReader drItemsId = objReadId.ExecuteReader();
                            if (drItemsId.Read())
                            {
                                if (drItemsId.IsDBNull(0))
                                {
                                    drItemsId.Close();
                                    return -1;
                                }
                                idnew = Convert.ToInt32(drItemsId.GetValue(0));
                                drItemsId.Close();
                                return idnew;
                            }
                        }
                        catch { return -1; }
                    }
                    else
                        return -1;
                }
                catch
                {

                    return -1;
                }
            }
            // This is reached only when the insert succeeded but LAST_INSERT_ID returned no row.
            return 0;
        }
        /// <summary>
        /// This per-thread flag goes with _connection. It becomes true once this thread's
        /// connection is opened and is cleared by Finalize.
        /// </summary>
        [ThreadStatic]
        static bool connection_set = false;
    }
}

/*
 * Keeps state that the whole application shares, as a single instance created by GetInstance on
 * its first call. That first call also reads the server base URL and the credentials from srv.cfg.
 * The endpoint URLs are built by appending a file name to the base URL, so the base URL has to
 * carry its own trailing separator. The price list (_TarifItems) can be filled from the
 * WSPriceList service or from cenik.sdf, and SaveCenikToFile writes it to that file. A null list
 * means no price list is loaded, and IsCenik and GetCenikItem both test for that.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDANetApp
{
    /// <summary>
    /// Data pouzivana v aplikaci
    /// </summary>
    class GlobalData
    {
        /// <summary>
        /// This stays null until the first GetInstance call.
        /// </summary>
        private static GlobalData _instance = null;

        /// <summary>
        /// Null means no price list is loaded. Each loader that fails sets it back to null, and
        /// each loader that succeeds fills it with new copies of the items.
        /// </summary>
        private List<PDANetApp.WSPriceListService.TariffItem> _TarifItems = null;
        private List<PDANetApp.WSPriceListService.PriceType> _PriceTypeItems = null;
        public string _username = "";
        public string _password = "";
        private string _url = "";
        /// <summary>
        /// -1 until UserID is assigned.
        /// </summary>
        private int _userid = -1;

        public string UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public int UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }


        public List<PDANetApp.WSPriceListService.TariffItem> TarifItems
        {
            get
            {
                return _TarifItems;
            }
        }

        /// <summary>
        /// base url a servery
        /// eg. http://localhost/POS/WSUcty.asmx
        /// </summary>
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        public string UcetUrl
        {
            get
            {
                // No separator is inserted: a base of "X/" gives "X/WSUcty.asmx", but a base of
                // "X" gives "XWSUcty.asmx".
                return _url + "WSUcty.asmx";
            }
        }

        public string UserUrl
        {
            get
            {
                return _url + "Users.asmx";
            }
        }

        public string CenikUrl
        {
            get
            {
                return _url + "WSPriceList.asmx";
            }
        }

        /// <summary>
        /// srv.cfg holds three lines in order: base URL, user name, password; SaveCfg writes them
        /// in the same order, with the password line left empty. An empty file leaves all three
        /// values unchanged, and a missing file clears only the URL.
        /// </summary>
        public void LoadCfg()
        {
            try
            {
                System.IO.StreamReader r = new System.IO.StreamReader("srv.cfg");
                if (!r.EndOfStream)
                {
                    _url = r.ReadLine();
                    // ReadLine returns null once the stream ends, so a file with only the URL line
                    // leaves the user name and password null.
                    _username = r.ReadLine();
                    _password = r.ReadLine();
                }
                r.Close();
                r = null;
            }
            catch
            {
                _url = "";
                MessageBox.Show("Není nastaveno URL pro server");
            }
        }

        public void SaveCfg()
        {
            try
            {
                System.IO.StreamWriter w = new System.IO.StreamWriter("srv.cfg");
                w.WriteLine(_url);
                w.WriteLine(_username);
                w.WriteLine(String.Empty);
                w.Close();
                w = null;
            }
            catch
            {
                MessageBox.Show("Nepodařilo se uložit nastavení");
            }
        }

        public static GlobalData GetInstance()
        {
            // Because the config is loaded here, the first caller can cause the "no URL" message
            // box to appear if srv.cfg cannot be read.
            if (_instance == null)
            {
                _instance = new GlobalData();
                _instance.LoadCfg();
            }
            return _instance;
        }

        public static void MsgNoImportCenik()
        {
            MessageBox.Show("Nepodařilo se naimportovat data Ceníku ze serveru, prosím zkontrolujte přípojení k serveru");
        }

        public List<PDANetApp.WSPriceListService.PriceType> LoadPriceTypeItems()
        {
            try
            {
                PDANetApp.WSPriceListService.WSPriceList ws = new PDANetApp.WSPriceListService.WSPriceList();
                ws.Url = this.CenikUrl;
                PDANetApp.WSPriceListService.PriceType [] p = ws.GetAllPriceTypes();
                PDANetApp.WSPriceListService.PriceType pw;
                // The same list object is reused and emptied, so a caller holding an earlier
                // result sees the new contents.
                if (_PriceTypeItems == null) _PriceTypeItems = new List<PDANetApp.WSPriceListService.PriceType>();
                _PriceTypeItems.Clear();
                for (int i = 0; i < p.Length; i++)
                {
                    // Only Name and PriceTypeId are copied into new objects.
                    pw = new PDANetApp.WSPriceListService.PriceType();
                    pw.Name = p[i].Name;
                    pw.PriceTypeId = p[i].PriceTypeId;
                    _PriceTypeItems.Add(pw);
                }
                // pridavam akcni cenu
                pw = new PDANetApp.WSPriceListService.PriceType();
                pw.Name = "Akční";
                pw.PriceTypeId = -1000;
                _PriceTypeItems.Add(pw);

                // pridavam vsechny polozky
                pw = new PDANetApp.WSPriceListService.PriceType();
                pw.Name = "Vše";
                pw.PriceTypeId = -1001;
                _PriceTypeItems.Add(pw);

            }
            catch
            {
                // On failure the method returns null and drops the previously loaded types, not
                // just the new ones.
                _PriceTypeItems = null;
                return _PriceTypeItems;
            }
            return _PriceTypeItems;
        }

        /// <summary>
        /// Je zavedeny import
        /// </summary>
        public bool IsCenik()
        {
            return _TarifItems != null ? true : false;
        }

        /// <summary>
        /// Vrati polozku ze ceniku
        /// </summary>
        public PDANetApp.WSPriceListService.TariffItem GetCenikItem(int idtarif)
        {
            // This is a linear search that returns the first item with a matching ID. It returns
            // null when nothing matches or when no price list is loaded.
            if (_TarifItems == null) return null;
            foreach (PDANetApp.WSPriceListService.TariffItem t in _TarifItems)
            {
                if (t.TarifItemId == idtarif) return t;
            }
            return null;
        }

        /// <summary>
        /// Import ceníku ze serveru.
        /// </summary>
        public void LoadCenikFromService()
        {
            PDANetApp.WSPriceListService.WSPriceList ws = new PDANetApp.WSPriceListService.WSPriceList();
            ws.Url = this.CenikUrl;
            PDANetApp.WSPriceListService.TariffItem[] t = null;
            try
            {
                t = ws.GetAllPricess();
            }
            catch
            {
                // A failed call also discards any price list loaded earlier, so IsCenik becomes
                // false after it.
                _TarifItems = null;
                return;
            }
            PDANetApp.WSPriceListService.TariffItem tw;
            if (_TarifItems == null) _TarifItems = new List<PDANetApp.WSPriceListService.TariffItem>();
            _TarifItems.Clear();
            for (int i = 0; i < t.Length; i++)
            {
                // Each of the ten fields is copied into a new TariffItem, and these are the same
                // ten fields that SaveCenikToFile writes.
                tw = new PDANetApp.WSPriceListService.TariffItem();
                tw.BestSelling = t[i].BestSelling;
                tw.Code = t[i].Code;
                tw.DiscountAvail = t[i].DiscountAvail;
                tw.EAN = t[i].EAN;
                tw.Name = t[i].Name;
                tw.Price = t[i].Price;
                tw.PricePersonal = t[i].PricePersonal;
                tw.SazbaDPH = t[i].SazbaDPH;
                tw.TarifItemId = t[i].TarifItemId;
                tw.TypeId = t[i].TypeId;
                _TarifItems.Add(tw);
            }

        }

        /// <summary>
        /// Uloz ceník do souboru
        /// </summary>
        public void SaveCenikToFile()
        {
            // When nothing is loaded, the method first tries the service. If that also fails, it
            // shows the import message and writes no file.
            if (_TarifItems == null)
            {
                LoadCenikFromService();
                if (_TarifItems == null)
                {
                    MsgNoImportCenik();
                    return;
                }
            }
            System.IO.StreamWriter w = null;
            try
            {
                // Any existing cenik.sdf is overwritten.
                w = new System.IO.StreamWriter("cenik.sdf");
                string s;
                foreach (PDANetApp.WSPriceListService.TariffItem t in _TarifItems)
                {
                    // Each item becomes one line of ten '|'-separated fields, in the order that
                    // LoadCenikFromFile reads them back, e.g. "5|2|1|AB|0|123|Tea|12.5|10|21".
                    // Flags are written as "1" or "0".
                    s = string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|{9}",
                        t.TarifItemId.ToString(),
                        t.TypeId.ToString(),
                        t.BestSelling ? "1" : "0",
                        t.Code,
                        t.DiscountAvail ? "1" : "0",
                        t.EAN,
                        t.Name,
                        t.Price.ToString(),
                        t.PricePersonal.ToString(),
                        t.SazbaDPH.ToString());
                        w.WriteLine(s);
                }
                w.Close();
                w = null;
            }
            catch
            {
                if (w != null)
                {
                    w.Close();
                    w = null;
                }
                MessageBox.Show("Nepodařilo se uložit ceník");
            }
        }

        /// <summary>
        /// Nacte polozky ze ceniku
        /// </summary>
        public void LoadCenikFromFile()
        {
            // The list is emptied before reading, so items loaded earlier never mix with the
            // file's contents.
            if (_TarifItems == null) _TarifItems = new List<PDANetApp.WSPriceListService.TariffItem>();
            _TarifItems.Clear();
            System.IO.StreamReader r = null;
            string s;
            string[] vals;
            PDANetApp.WSPriceListService.TariffItem t;
            try
            {
                r = new System.IO.StreamReader("cenik.sdf");
                while (!r.EndOfStream)
                {
                    s = r.ReadLine();
                    vals = s.Split('|');
                    // A line with any other number of fields is skipped without an error.
                    if (vals.Length != 10) continue;
                    t = new PDANetApp.WSPriceListService.TariffItem();
                    t.TarifItemId = Int32.Parse(vals[0]);
                    t.TypeId = Int32.Parse(vals[1]);
                    // Only "1" gives true. Any other number gives false, and text that is not a
                    // number throws.
                    t.BestSelling = Int32.Parse(vals[2]) == 1 ? true : false;
                    t.Code = vals[3];
                    t.DiscountAvail = Int32.Parse(vals[4]) == 1 ? true : false;
                    t.EAN = vals[5];
                    t.Name = vals[6];
                    t.Price = double.Parse(vals[7]);
                    t.PricePersonal = double.Parse(vals[8]);
                    t.SazbaDPH = Int32.Parse(vals[9]);
                    _TarifItems.Add(t);
                }
                r.Close();
                r = null;
                // A stored copy with no usable line counts as none.
                if (_TarifItems.Count == 0) _TarifItems = null;
            }
            catch
            {
                // A single line that fails to parse discards the whole list, including lines that
                // were read before it.
                _TarifItems = null;
                if (r != null)
                {
                    r.Close();
                    r = null;
                }
            }
        }

        
    }
}

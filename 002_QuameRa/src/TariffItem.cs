/*
 * Mutable data holder for one tariff item. It holds identifiers, a name, a code, an EAN, two
 * double prices and two flags. Each value sits behind a get/set property over a private field,
 * with no validation or computation.
 */
namespace QuameRa {
    public class TariffItem
    {
        private int _TariffItemId;
        private string _Name;
        private string _Code;
        private double _Price;
        private double _PricePersonal;
        private string _EAN;
        private int _TypeId;
        private bool _DiscountAvail;
        private bool _BestSelling;                 
        private int _SazbaDPHId;
        /// <summary>
        /// The property is spelled TarifItemId while its backing field is _TariffItemId, so callers
        /// must use this spelling.
        /// </summary>
        public int TarifItemId
        {
            get { return _TariffItemId; }
            set { _TariffItemId = value; }
        }
        public int TypeId {
            get    {     return _TypeId;    }
            set    {     _TypeId = value;      }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        public bool DiscountAvail
        {
            get { return _DiscountAvail; }
            set { _DiscountAvail = value; }
        }
        public string EAN
        {
            get { return _EAN; }
            set { _EAN = value; }
        }
        /// <summary>
        /// Price and PricePersonal are independent doubles, and nothing here derives one from the
        /// other.
        /// </summary>
        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        public double PricePersonal
        {
            get { return _PricePersonal; }
            set { _PricePersonal = value; }
        }
        public bool BestSelling
        {
            get { return _BestSelling; }
            set { _BestSelling = value; }
        }
        /// <summary>
        /// This returns the _SazbaDPHId field, so the property carries that id under a name without
        /// the Id suffix.
        /// </summary>
        public int SazbaDPH
        {
            get { return _SazbaDPHId; }
            set { _SazbaDPHId = value; }
        }
    }
}

/*
 * Plain data holder for a price type: an integer id and a name, set without checks and starting as
 * 0 and null.
 */
namespace QuameRa {
    public class PriceType {
        private int _PriceTypeId;
        private string _Name;

        public int PriceTypeId {
            get { return _PriceTypeId; }
            set { _PriceTypeId = value; }
        }

        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public PriceType() { }
    }
}

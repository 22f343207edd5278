/*
 * Mutable record with an id, a name, two flags, a linked id, a group number and a double amount.
 * Each is exposed through get/set properties with no checks.
 */
namespace QuameRa {
    public class Ucet {
        public int ID {
            get { return _id; }
            set { _id = value; }
        }

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsPersonal {
            get { return _ispersonal; }
            set { _ispersonal = value; }
        }

        public bool IsContinual {
            get { return _iscontinual; }
            set { _iscontinual = value; }
        }

        public int IDZakaznik {
            get { return _idzakaznik; }
            set { _idzakaznik = value; }
        }

        /// <summary>
        /// This is a public field rather than a property, and it starts as a null string.
        /// </summary>
        public string cas = null;

        /// <summary>
        /// The id starts at -1 and the name at "Ucet", so a fresh instance has those values until
        /// they are set.
        /// </summary>
        private int _id = -1;
        private string _name = "Ucet";
        private bool _ispersonal = false;
        private bool _iscontinual = false;
        private int _idzakaznik = 0;
        private int group_field = 0;
        private double _forpayed = 0;

        public int group {
            get { return group_field; }
            set { group_field = value; }
        }
        public double ForPayed {
            get { return _forpayed; }
            set { _forpayed = value; }
        }
    }
}

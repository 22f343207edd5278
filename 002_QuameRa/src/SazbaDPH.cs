/*
 * Holds one VAT rate as GetSazbyDPH reads it, with Id from the ID column and Sazba from the sazba
 * column.
 */
using System.Data.Odbc;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuameRa
{
    public class SazbaDPH
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private double _sazba;
        public double Sazba
        {
            get { return _sazba; }
            set { _sazba = value; }
        }
    }
}

/*
 * Web service that gives clients the price list data. Each method builds a CCashFactory, which
 * opens or reuses the calling thread's database connection, and returns the factory's result
 * unchanged. The methods return price types, active price list items and VAT rates. A null result
 * means the underlying query failed.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuameRa
{
    /// <summary>
    /// Summary description for WSPriceLists
    /// </summary>
    [WebService(Namespace = "http://pos-vendor.example/PDARunning/",
        Description = "Metody pro práci s ceníkem")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class WSPriceList : System.Web.Services.WebService
    {
        [WebMethod(Description = "Vrátí seznam všech typů ceníkových položek")]
        public List<PriceType> GetAllPriceTypes()
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetPriceTypes();
        }

        [WebMethod(Description = "Vrátí seznam všech ceníkových položek")]
        public List<TariffItem> GetAllPricess()
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetAllPricess();
        }

        [WebMethod(Description = "Vrátí seznam všech položek číselníku tarifů DPH")]
        public List<SazbaDPH> GetAllSazbaDPH()
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetSazbyDPH();
        }
  }
}

/*
 * Web service for bills: it lists open bills, reads one bill with its lines, creates a bill, adds
 * a priced line and stores client commands. Each method builds a CCashFactory on the current
 * thread and passes its arguments straight through. The return values follow the factory: null for
 * failed reads, false for a refused or failed write, and negative codes from AddUcetItem. Errors
 * the factory does not catch, as in NewUcet and SendCommand, reach the client as SOAP faults.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuameRa
{
    /// <summary>
    /// Summary description for WSUcty
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [WebService(Namespace = "http://pokladna.example/PDARunning/")]
    public class WSUcty : System.Web.Services.WebService
    {
        [WebMethod(Description = "Vrátí seznam všech aktivních účtů")]
        public List<Ucet> GetAllUcty()
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetAllUcty();
        }

        [WebMethod(Description = "Vrátí kompletní obsah vybraného účtu")]
        public FullUcet GetUcet(int id)
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetUcet(id);
        }

        [WebMethod(Description = "Založí nový účet")]
        public bool NewUcet(string strName, double fSleva, bool bPersonal, bool bStaly, int idKarty)
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.NewUcet(strName, fSleva, bPersonal, bStaly, idKarty);
        }

        [WebMethod(Description = "Send command")]
        public bool SendCommand(string command)
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.SendCommand(command);
        }


        /// <summary>
        /// Returns the new line id, 0 when the id cannot be read back, or -1, -2, -3 or -6 for the
        /// checks made in CCashFactory.AddUcetItem.
        /// </summary>
        [WebMethod(Description = "Založí novou položku k účtu")]
        public int AddUcetItem(int ucetid, int cenikid, int userid, double count, int order, string cas)
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.AddUcetItem(ucetid, cenikid, userid, count, order,cas);
        }
    }
}

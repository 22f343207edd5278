/*
 * Web service for login and shift status. Connect returns the matching user id, 0 for no match and
 * a negative value on failure. GetOpenedSmena returns the id of the open shift, or 0 when none is
 * open.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace QuameRa
{
    /// <summary>
    /// Summary description for Users
    /// </summary>
    [WebService(Namespace = "http://pokladna.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Users : System.Web.Services.WebService
    {

        [WebMethod(Description = "Zkusí připojení k sreveru")]
        public int Connect(string UserName, string Password)
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.Connect(UserName, Password);
        }

        [WebMethod(Description = "Zjistí aktuální aktivní směnu")]
        public int GetOpenedSmena()
        {
            CCashFactory objRD = new CCashFactory();
            return objRD.GetActiveSmena();
        }
    }
}

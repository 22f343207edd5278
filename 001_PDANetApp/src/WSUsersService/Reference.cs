#pragma warning disable 1591

namespace PDANetApp.WSUsersService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <summary>
    /// SOAP client proxy for the user service (login). Set Url before the first call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UsersSoap", Namespace="http://pokladna.example/")]
    public class Users : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Users() {
            this.Url = "http://localhost:58300/Users.asmx";
        }
        
        /// <summary>
        /// Returns the waiter's id; 0 for a wrong name or password, below 0 for a server error.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/Connect", RequestNamespace="http://pokladna.example/", ResponseNamespace="http://pokladna.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Connect(string UserName, string Password) {
            object[] results = this.Invoke("Connect", new object[] {
                        UserName,
                        Password});
            return ((int)(results[0]));
        }
    }
}

#pragma warning restore 1591

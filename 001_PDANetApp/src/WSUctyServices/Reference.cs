/*
 * Client proxy for the WSUcty SOAP service, together with the three data classes its replies
 * carry. WSUcty inherits transport and XML handling from SoapHttpClientProtocol. Each of its five
 * operations comes as a blocking method plus a Begin/End pair, and all of them go through Invoke
 * or BeginInvoke/EndInvoke with the arguments packed into an object array. Ucet, UcetItem and
 * FullUcet are plain holders whose public members XmlSerializer reads and writes by name, in the
 * same XML namespace as the service.
 */
#pragma warning disable 1591

namespace PDANetApp.WSUctyServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <summary>
    /// The binding namespace must match the service's namespace, because every request body and
    /// SOAPAction built by the methods below uses it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WSUctySoap", Namespace="http://pokladna.example/PDARunning/")]
    public class WSUcty : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public WSUcty() {
            // Default endpoint set in the constructor; code that talks to another host has to
            // assign Url on the instance before the first call.
            this.Url = "http://localhost:58300/WSUcty.asmx";
        }
        
        /// <summary>
        /// Document/literal, wrapped: the request is one element named after the operation, whose
        /// children are the parameters, and the SOAPAction header is the namespace followed by the
        /// operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/PDARunning/GetAllUcty", RequestNamespace="http://pokladna.example/PDARunning/", ResponseNamespace="http://pokladna.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Ucet[] GetAllUcty() {
            // Invoke blocks until the reply arrives. A fault returned by the service is thrown as
            // SoapException, and network failures are thrown as WebException. The return value is
            // element 0 of the result array.
            object[] results = this.Invoke("GetAllUcty", new object[0]);
            return ((Ucet[])(results[0]));
        }
        
        /// <summary>
        /// The IAsyncResult returned here is the handle that must be passed to EndGetAllUcty; the
        /// callback, if given, runs when the reply is ready.
        /// </summary>
        public System.IAsyncResult BeginGetAllUcty(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllUcty", new object[0], callback, asyncState);
        }
        
        public Ucet[] EndGetAllUcty(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished and rethrows an error raised during it,
            // so exceptions appear here rather than in BeginGetAllUcty.
            object[] results = this.EndInvoke(asyncResult);
            return ((Ucet[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/PDARunning/GetUcet", RequestNamespace="http://pokladna.example/PDARunning/", ResponseNamespace="http://pokladna.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FullUcet GetUcet(int id) {
            // The single id becomes the only child element of the GetUcet request.
            object[] results = this.Invoke("GetUcet", new object[] {
                        id});
            return ((FullUcet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUcet(int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUcet", new object[] {
                        id}, callback, asyncState);
        }
        
        public FullUcet EndGetUcet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FullUcet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/PDARunning/NewUcet", RequestNamespace="http://pokladna.example/PDARunning/", ResponseNamespace="http://pokladna.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NewUcet(string strName, double fSleva, bool bPersonal, bool bStaly, int idKarty) {
            // Arguments are matched to the method's parameters by position, so this array must
            // list them in the same order as the signature. Swapping two values of the same type,
            // such as bPersonal and bStaly, would send each under the other's element name without
            // any error.
            object[] results = this.Invoke("NewUcet", new object[] {
                        strName,
                        fSleva,
                        bPersonal,
                        bStaly,
                        idKarty});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginNewUcet(string strName, double fSleva, bool bPersonal, bool bStaly, int idKarty, System.AsyncCallback callback, object asyncState) {
            // Uses the same argument order as NewUcet; the result is read through EndNewUcet.
            return this.BeginInvoke("NewUcet", new object[] {
                        strName,
                        fSleva,
                        bPersonal,
                        bStaly,
                        idKarty}, callback, asyncState);
        }
        
        public bool EndNewUcet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/PDARunning/SendCommand", RequestNamespace="http://pokladna.example/PDARunning/", ResponseNamespace="http://pokladna.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendCommand(string command) {
            // The command text is sent as is, and the service's bool reply is returned unchanged.
            object[] results = this.Invoke("SendCommand", new object[] {
                        command});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginSendCommand(string command, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendCommand", new object[] {
                        command}, callback, asyncState);
        }
        
        public bool EndSendCommand(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pokladna.example/PDARunning/AddUcetItem", RequestNamespace="http://pokladna.example/PDARunning/", ResponseNamespace="http://pokladna.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddUcetItem(int ucetid, int cenikid, int userid, double count, int order, string cas) {
            // Six arguments go in signature order. cas travels as a string, so its format is
            // whatever the caller builds, and count is a double, so a fractional quantity such as
            // 0.5 is sent as it is.
            object[] results = this.Invoke("AddUcetItem", new object[] {
                        ucetid,
                        cenikid,
                        userid,
                        count,
                        order,
                        cas});
            // The int returned comes straight from the service's reply; nothing here checks its
            // value.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginAddUcetItem(int ucetid, int cenikid, int userid, double count, int order, string cas, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddUcetItem", new object[] {
                        ucetid,
                        cenikid,
                        userid,
                        count,
                        order,
                        cas}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginAddUcetItem; like the other End methods, it must receive that call's
        /// IAsyncResult, and it yields the same int as the blocking version.
        /// </summary>
        public int EndAddUcetItem(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
    
    /// <summary>
    /// XmlSerializer needs the implicit public parameterless constructor and the public get/set
    /// properties below; each property maps to an element with exactly its name.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pokladna.example/PDARunning/")]
    public class Ucet {
        
        /// <summary>
        /// Backing fields are private, so only the properties take part in serialization.
        /// </summary>
        private int idField;
        
        private string nameField;
        
        private bool isPersonalField;
        
        private bool isContinualField;
        
        private int iDZakaznikField;
        
        private int groupField;
        
        private double forPayedField;
        
        /// <summary>
        /// The element name is ID in capitals, while FullUcet uses Id instead; because XML names
        /// are case-sensitive, the two do not match each other.
        /// </summary>
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public bool IsPersonal {
            get {
                return this.isPersonalField;
            }
            set {
                this.isPersonalField = value;
            }
        }
        
        public bool IsContinual {
            get {
                return this.isContinualField;
            }
            set {
                this.isContinualField = value;
            }
        }
        
        public int IDZakaznik {
            get {
                return this.iDZakaznikField;
            }
            set {
                this.iDZakaznikField = value;
            }
        }
        
        /// <summary>
        /// The lowercase name is the XML element name group; renaming the property to Group would
        /// stop values sent as group from binding, so it would stay 0.
        /// </summary>
        public int group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        public double ForPayed {
            get {
                return this.forPayedField;
            }
            set {
                this.forPayedField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of FullUcet.Items, following the same serialization rules as Ucet.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pokladna.example/PDARunning/")]
    public class UcetItem {
        
        private int tarifItemIdField;
        
        private double countField;
        
        private double cenaField;
        
        private double cenaSumField;
        
        private bool isAddedField;
        
        /// <summary>
        /// cas is a public field rather than a property. XmlSerializer serializes public fields
        /// too, so it still appears as element cas, and it stays null when the element is absent.
        /// </summary>
        public string cas;
        
        public int TarifItemId {
            get {
                return this.tarifItemIdField;
            }
            set {
                this.tarifItemIdField = value;
            }
        }
        
        public double Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
        
        public double Cena {
            get {
                return this.cenaField;
            }
            set {
                this.cenaField = value;
            }
        }
        
        public double CenaSum {
            get {
                return this.cenaSumField;
            }
            set {
                this.cenaSumField = value;
            }
        }
        
        /// <summary>
        /// A missing IsAdded element leaves it false.
        /// </summary>
        public bool IsAdded {
            get {
                return this.isAddedField;
            }
            set {
                this.isAddedField = value;
            }
        }
    }
    
    /// <summary>
    /// Detailed form returned by GetUcet: it adds the Items array, and its other members mirror
    /// Ucet's, except that the identifier is named Id.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pokladna.example/PDARunning/")]
    public class FullUcet {
        
        private int idField;
        
        private int iDZakaznikField;
        
        private bool isContinualField;
        
        private bool isPersonalField;
        
        private string nameField;
        
        private double forPayedField;
        
        /// <summary>
        /// This is an array, not a list: XmlSerializer writes an Items element containing one
        /// UcetItem element per entry, and when Items is absent from the XML the property stays
        /// null.
        /// </summary>
        private UcetItem[] itemsField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int IDZakaznik {
            get {
                return this.iDZakaznikField;
            }
            set {
                this.iDZakaznikField = value;
            }
        }
        
        public bool IsContinual {
            get {
                return this.isContinualField;
            }
            set {
                this.isContinualField = value;
            }
        }
        
        public bool IsPersonal {
            get {
                return this.isPersonalField;
            }
            set {
                this.isPersonalField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public double ForPayed {
            get {
                return this.forPayedField;
            }
            set {
                this.forPayedField = value;
            }
        }
        
        public UcetItem[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}

#pragma warning restore 1591

/*
 * Calls a SOAP web service over HTTP for price-list data and maps its XML replies onto plain data
 * classes. WSPriceList derives from SoapHttpClientProtocol and offers three operations, each as a
 * blocking call and as a Begin/End pair that runs the same request asynchronously. Every operation
 * sends no arguments and casts the first element of the returned object array to an array of
 * PriceType, TariffItem or SazbaDPH. XmlSerializer fills those classes through their public
 * properties in the service's XML namespace, so property names and types must match the service's
 * element names.
 */
namespace PDANetApp.WSPriceListService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WSPriceListSoap", Namespace="http://pos-vendor.example/PDARunning/")]
    public partial class WSPriceList : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WSPriceList() {
            // This is only the default endpoint. Requests go to whatever Url holds when the call
            // is made, so a caller can point the proxy elsewhere by assigning Url first.
            this.Url = "http://localhost/pda/WSPriceList.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pos-vendor.example/PDARunning/GetAllPriceTypes", RequestNamespace="http://pos-vendor.example/PDARunning/", ResponseNamespace="http://pos-vendor.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PriceType[] GetAllPriceTypes() {
            // Invoke finds this method by the given name and reads its SoapDocumentMethod
            // attribute, so the string must match the method name exactly. The empty array means
            // the request carries no parameters.
            object[] results = this.Invoke("GetAllPriceTypes", new object[0]);
            // Element 0 holds the deserialized return value, and the cast assumes it is a
            // PriceType array.
            return ((PriceType[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllPriceTypes(System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking. The callback receives the IAsyncResult
            // that must then be passed to EndGetAllPriceTypes.
            return this.BeginInvoke("GetAllPriceTypes", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public PriceType[] EndGetAllPriceTypes(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the request finishes and rethrows any error the request
            // raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((PriceType[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pos-vendor.example/PDARunning/GetAllPricess", RequestNamespace="http://pos-vendor.example/PDARunning/", ResponseNamespace="http://pos-vendor.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TariffItem[] GetAllPricess() {
            // The name is kept exactly as spelled, since it must match both this method and the
            // operation in the attribute above.
            object[] results = this.Invoke("GetAllPricess", new object[0]);
            return ((TariffItem[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllPricess(System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of GetAllPricess; finish it with EndGetAllPricess.
            return this.BeginInvoke("GetAllPricess", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public TariffItem[] EndGetAllPricess(System.IAsyncResult asyncResult) {
            // Returns the same array that GetAllPricess would return.
            object[] results = this.EndInvoke(asyncResult);
            return ((TariffItem[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://pos-vendor.example/PDARunning/GetAllSazbaDPH", RequestNamespace="http://pos-vendor.example/PDARunning/", ResponseNamespace="http://pos-vendor.example/PDARunning/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SazbaDPH[] GetAllSazbaDPH() {
            // Same pattern again: no arguments, and the first response element is the return
            // value.
            object[] results = this.Invoke("GetAllSazbaDPH", new object[0]);
            return ((SazbaDPH[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllSazbaDPH(System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of GetAllSazbaDPH; finish it with EndGetAllSazbaDPH.
            return this.BeginInvoke("GetAllSazbaDPH", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public SazbaDPH[] EndGetAllSazbaDPH(System.IAsyncResult asyncResult) {
            // Blocks until the request completes, then casts element 0 as the synchronous call
            // does.
            object[] results = this.EndInvoke(asyncResult);
            return ((SazbaDPH[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-vendor.example/PDARunning/")]
    public partial class PriceType {
        
        /// <summary>
        /// Value-type fields such as this one keep their default value (0 or false) when the
        /// response omits the element.
        /// </summary>
        private int priceTypeIdField;
        
        private string nameField;
        
        /// <remarks/>
        public int PriceTypeId {
            get {
                return this.priceTypeIdField;
            }
            set {
                this.priceTypeIdField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-vendor.example/PDARunning/")]
    public partial class SazbaDPH {
        
        private int idField;
        
        /// <summary>
        /// Sazba arrives as a double, so exact decimal values are not guaranteed.
        /// </summary>
        private double sazbaField;
        
        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public double Sazba {
            get {
                return this.sazbaField;
            }
            set {
                this.sazbaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pos-vendor.example/PDARunning/")]
    public partial class TariffItem {
        
        /// <summary>
        /// frmPay passes a bill item's TarifItemId to GlobalData.GetCenikItem to get the TariffItem
        /// whose name it displays.
        /// </summary>
        private int tarifItemIdField;
        
        private int typeIdField;
        
        private string nameField;
        
        private string codeField;
        
        private bool discountAvailField;
        
        /// <summary>
        /// EAN is kept as a string, so leading zeros survive the round trip.
        /// </summary>
        private string eANField;
        
        private double priceField;
        
        /// <summary>
        /// PricePersonal is a second double price held next to Price. Neither is read by the
        /// payment form, which multiplies the bill item's own Cena instead.
        /// </summary>
        private double pricePersonalField;
        
        private bool bestSellingField;
        
        /// <summary>
        /// Holds only an int. It is not a SazbaDPH object, even though a class of that name exists
        /// in this namespace.
        /// </summary>
        private int sazbaDPHField;
        
        /// <remarks/>
        public int TarifItemId {
            get {
                return this.tarifItemIdField;
            }
            set {
                this.tarifItemIdField = value;
            }
        }
        
        /// <remarks/>
        public int TypeId {
            get {
                return this.typeIdField;
            }
            set {
                this.typeIdField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public bool DiscountAvail {
            get {
                return this.discountAvailField;
            }
            set {
                this.discountAvailField = value;
            }
        }
        
        /// <remarks/>
        public string EAN {
            get {
                return this.eANField;
            }
            set {
                this.eANField = value;
            }
        }
        
        /// <remarks/>
        public double Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        /// <remarks/>
        public double PricePersonal {
            get {
                return this.pricePersonalField;
            }
            set {
                this.pricePersonalField = value;
            }
        }
        
        /// <remarks/>
        public bool BestSelling {
            get {
                return this.bestSellingField;
            }
            set {
                this.bestSellingField = value;
            }
        }
        
        /// <remarks/>
        public int SazbaDPH {
            get {
                return this.sazbaDPHField;
            }
            set {
                this.sazbaDPHField = value;
            }
        }
    }
}

/*
 * Client proxies for Pay, which sends an invoice id and gets no value back. PayInvoiceWse extends
 * the WSE WebServicesClientProtocol and is the proxy the invoice window builds for its Pay button.
 * PayInvoice has the same binding on plain SoapHttpClientProtocol. Endpoints come from appSettings
 * when a key is present and from a fixed default otherwise.
 */
namespace localhost3 {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="PayInvoiceSoap", Namespace="http://example.org/invoices")]
    public class PayInvoiceWse : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public PayInvoiceWse() {
            // The WSE proxy reads its own key; when that key is absent, the default address below
            // applies.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["RouterClient.localhost3.PayInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/RouterClientAfter/PayInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Pay", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Pay(string id) {
            // Invoke returns an array that is dropped, since Pay returns nothing. Service faults
            // reach the caller as exceptions, which the Pay button shows in a message box.
            this.Invoke("Pay", new object[] {
                        id});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPay(string id, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the same call; EndPay finishes it and rethrows any fault.
            return this.BeginInvoke("Pay", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndPay(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <remarks/>
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThrough()]
    [WebServiceBindingAttribute(Name="PayInvoiceSoap", Namespace="http://example.org/invoices")]
    public class PayInvoice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public PayInvoice() {
            // The key and fallback address differ from PayInvoiceWse, so each proxy can point at a
            // different endpoint.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["LanneDexInvoiceClient.localhost3.PayInvoice"];
            if ((urlSetting != null)) {
                this.Url = (urlSetting + "");
            }
            else {
                this.Url = "http://localhost/LanneDexInvoiceServiceAfter/PayInvoice.asmx";
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://example.org/invoices/Pay", RequestNamespace="http://example.org/invoices", ResponseNamespace="http://example.org/invoices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void Pay(string id) {
            // Sends the Pay message without passing through WSE.
            this.Invoke("Pay", new object[] {
                        id});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPay(string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Pay", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndPay(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}

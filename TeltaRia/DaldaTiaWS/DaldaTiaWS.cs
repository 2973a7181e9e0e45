using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Diagnostics;

namespace TeltaRia.DaldaTiaWS {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DaldaTiaWSBinding", Namespace="urn:DaldaTiaWS")]
    public class DaldaTiaWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DaldaTiaWS() {
            // The endpoint can be overridden in config under the full type name; only a missing
            // key falls back to the default, so an empty value is used as the URL.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["TeltaRia.DaldaTiaWS.DaldaTiaWS"];
            if ((urlSetting != null)) {
                this.Url = urlSetting + "";
            }
            else {
                this.Url = "http://registration.example/ws/client.php";
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:hellowsdl#hello", RequestNamespace="urn:DaldaTiaWS", ResponseNamespace="urn:DaldaTiaWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool isRegistered(string emailAddress, string productId, string machineName) {
            // The operation name and argument order must match the service's declared parameters,
            // since RPC encoding maps them by position.
            object[] results = Invoke("isRegistered", new object[] {
                        emailAddress,
                        productId,
                        machineName});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginisRegistered(string emailAddress, string productId, string machineName, System.AsyncCallback callback, object asyncState) {
            // Keep these arguments in the same order as the synchronous call.
            return BeginInvoke("isRegistered", new object[] {
                        emailAddress,
                        productId,
                        machineName}, callback, asyncState);
        }
        
        public bool EndisRegistered(System.IAsyncResult asyncResult) {
            // A SOAP fault from the call surfaces here, not in BeginisRegistered.
            object[] results = EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}

/*
 * Calls a remote SOAP RPC operation, isRegistered, which takes an email address, a product id and
 * a machine name and answers with a boolean. The blocking call and the Begin/End pair send the
 * same three arguments in the same order. Each End call must get the IAsyncResult returned by its
 * matching Begin call.
 */
namespace EmailReplyApp.com.selratix.www {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="YouTubeDriverBinding", Namespace="urn:YouTubeDriver")]
    public class YouTubeDriver : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public YouTubeDriver() : 
                base() {
            // Every call goes to this endpoint unless Url is set to another address on the
            // instance before calling.
            this.Url = "http://service.example/ws/client.php";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:hellowsdl#hello", RequestNamespace="urn:YouTubeDriver", ResponseNamespace="urn:YouTubeDriver")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool isRegistered(string emailAddress, string productId, string machineName) {
            // Arguments are serialized by position, so their order must match the remote
            // operation's parameter order.
            object[] results = this.Invoke("isRegistered", new object[] {
                        emailAddress,
                        productId,
                        machineName});
            // The single return value comes back as the first array element, and the cast throws
            // if it is not a boolean.
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginisRegistered(string emailAddress, string productId, string machineName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("isRegistered", new object[] {
                        emailAddress,
                        productId,
                        machineName}, callback, asyncState);
        }

        /// <remarks/>
        public bool EndisRegistered(System.IAsyncResult asyncResult) {
            // EndInvoke waits until the reply arrives and rethrows any SOAP fault that the call
            // raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}

namespace dradaVan.com.dradavan.soap {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ccprofileBinding", Namespace="http://soap.dradavan.com/ccprofile.php")]
    public partial class ccprofileService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback OnConnectedOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ccprofileService() {
            this.Url = global::dradaVan.Properties.Settings.Default.dradaVan_com_dradavan_soap_ccprofileService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event OnConnectedCompletedEventHandler OnConnectedCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://soap.dradavan.com/ccprofile.php#OnConnected", RequestNamespace="http://soap.dradavan.com/ccprofile.php", ResponseNamespace="http://soap.dradavan.com/ccprofile.php")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool OnConnected(string token) {
            object[] results = this.Invoke("OnConnected", new object[] {
                        token});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void OnConnectedAsync(string token) {
            this.OnConnectedAsync(token, null);
        }
        
        /// <remarks/>
        public void OnConnectedAsync(string token, object userState) {
            if ((this.OnConnectedOperationCompleted == null)) {
                this.OnConnectedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOnConnectedOperationCompleted);
            }
            this.InvokeAsync("OnConnected", new object[] {
                        token}, this.OnConnectedOperationCompleted, userState);
        }
        
        /// <remarks/>
        private void OnOnConnectedOperationCompleted(object arg) {
            if ((this.OnConnectedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OnConnectedCompleted(this, new OnConnectedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void OnConnectedCompletedEventHandler(object sender, OnConnectedCompletedEventArgs e);
}

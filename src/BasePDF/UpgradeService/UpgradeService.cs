#pragma warning disable 1591

namespace BasePDF.UpgradeService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpgradeServiceSoap", Namespace="http://tempuri.org/")]
    public class UpgradeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback HasUpgradeOperationCompleted;
        
        private System.Threading.SendOrPostCallback FinalizeUpgradeOperationCompleted;
        
        /// <remarks/>
        public UpgradeService() {
            this.Url = "https://www.vendor.example/products/updates/UpgradeService.asmx";
        }
        
        /// <remarks/>
        public event HasUpgradeCompletedEventHandler HasUpgradeCompleted;
        
        /// <remarks/>
        public event FinalizeUpgradeCompletedEventHandler FinalizeUpgradeCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HasUpgrade", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool HasUpgrade(string productName, string productVersion, string productBuild, string machineFingerPrint, string userName, string licenseSerialNumber, string companyName, string ipAddress, out string upgradeMessage, out string downloadURL, out long updateTransactionId, out long returnCode) {
            object[] results = this.Invoke("HasUpgrade", new object[] {
                        productName,
                        productVersion,
                        productBuild,
                        machineFingerPrint,
                        userName,
                        licenseSerialNumber,
                        companyName,
                        ipAddress});
            upgradeMessage = ((string)(results[1]));
            downloadURL = ((string)(results[2]));
            updateTransactionId = ((long)(results[3]));
            returnCode = ((long)(results[4]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHasUpgrade(string productName, string productVersion, string productBuild, string machineFingerPrint, string userName, string licenseSerialNumber, string companyName, string ipAddress, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HasUpgrade", new object[] {
                        productName,
                        productVersion,
                        productBuild,
                        machineFingerPrint,
                        userName,
                        licenseSerialNumber,
                        companyName,
                        ipAddress}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndHasUpgrade(System.IAsyncResult asyncResult, out string upgradeMessage, out string downloadURL, out long updateTransactionId, out long returnCode) {
            object[] results = this.EndInvoke(asyncResult);
            upgradeMessage = ((string)(results[1]));
            downloadURL = ((string)(results[2]));
            updateTransactionId = ((long)(results[3]));
            returnCode = ((long)(results[4]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void HasUpgradeAsync(string productName, string productVersion, string productBuild, string machineFingerPrint, string userName, string licenseSerialNumber, string companyName, string ipAddress) {
            this.HasUpgradeAsync(productName, productVersion, productBuild, machineFingerPrint, userName, licenseSerialNumber, companyName, ipAddress, null);
        }
        
        /// <remarks/>
        public void HasUpgradeAsync(string productName, string productVersion, string productBuild, string machineFingerPrint, string userName, string licenseSerialNumber, string companyName, string ipAddress, object userState) {
            if ((this.HasUpgradeOperationCompleted == null)) {
                this.HasUpgradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnHasUpgradeOperationCompleted);
            }
            this.InvokeAsync("HasUpgrade", new object[] {
                        productName,
                        productVersion,
                        productBuild,
                        machineFingerPrint,
                        userName,
                        licenseSerialNumber,
                        companyName,
                        ipAddress}, this.HasUpgradeOperationCompleted, userState);
        }
        
        private void OnHasUpgradeOperationCompleted(object arg) {
            if ((this.HasUpgradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.HasUpgradeCompleted(this, new HasUpgradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FinalizeUpgrade", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool FinalizeUpgrade(long upgradeId) {
            object[] results = this.Invoke("FinalizeUpgrade", new object[] {
                        upgradeId});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFinalizeUpgrade(long upgradeId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FinalizeUpgrade", new object[] {
                        upgradeId}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndFinalizeUpgrade(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void FinalizeUpgradeAsync(long upgradeId) {
            this.FinalizeUpgradeAsync(upgradeId, null);
        }
        
        /// <remarks/>
        public void FinalizeUpgradeAsync(long upgradeId, object userState) {
            if ((this.FinalizeUpgradeOperationCompleted == null)) {
                this.FinalizeUpgradeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFinalizeUpgradeOperationCompleted);
            }
            this.InvokeAsync("FinalizeUpgrade", new object[] {
                        upgradeId}, this.FinalizeUpgradeOperationCompleted, userState);
        }
        
        private void OnFinalizeUpgradeOperationCompleted(object arg) {
            if ((this.FinalizeUpgradeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FinalizeUpgradeCompleted(this, new FinalizeUpgradeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591

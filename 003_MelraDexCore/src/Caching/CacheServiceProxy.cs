namespace MelraDex.Core.Caching {
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CacheServiceSoap", Namespace="http://dorriria.com/MelraDex/Public/Services/")]
    public partial class CacheServiceProxy : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RemoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearMinifierOutputCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveSiteMapBuilderOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearSiteMapBuildersOperationCompleted;
        
        /// <remarks/>
        public CacheServiceProxy() {
        }
        
        /// <remarks/>
        public event RemoveCompletedEventHandler RemoveCompleted;
        
        /// <remarks/>
        public event ClearCacheCompletedEventHandler ClearCacheCompleted;
        
        /// <remarks/>
        public event ClearMinifierOutputCacheCompletedEventHandler ClearMinifierOutputCacheCompleted;
        
        /// <remarks/>
        public event RemoveSiteMapBuilderCompletedEventHandler RemoveSiteMapBuilderCompleted;
        
        /// <remarks/>
        public event ClearSiteMapBuildersCompletedEventHandler ClearSiteMapBuildersCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dorriria.com/MelraDex/Public/Services/Remove", RequestNamespace="http://dorriria.com/MelraDex/Public/Services/", ResponseNamespace="http://dorriria.com/MelraDex/Public/Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Remove(string key) {
            this.Invoke("Remove", new object[] {
                        key});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemove(string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Remove", new object[] {
                        key}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRemove(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RemoveAsync(string key) {
            this.RemoveAsync(key, null);
        }
        
        /// <remarks/>
        public void RemoveAsync(string key, object userState) {
            if ((this.RemoveOperationCompleted == null)) {
                this.RemoveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveOperationCompleted);
            }
            this.InvokeAsync("Remove", new object[] {
                        key}, this.RemoveOperationCompleted, userState);
        }
        
        private void OnRemoveOperationCompleted(object arg) {
            if ((this.RemoveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dorriria.com/MelraDex/Public/Services/ClearCache", RequestNamespace="http://dorriria.com/MelraDex/Public/Services/", ResponseNamespace="http://dorriria.com/MelraDex/Public/Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearCache() {
            this.Invoke("ClearCache", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginClearCache(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearCache", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndClearCache(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ClearCacheAsync() {
            this.ClearCacheAsync(null);
        }
        
        /// <remarks/>
        public void ClearCacheAsync(object userState) {
            if ((this.ClearCacheOperationCompleted == null)) {
                this.ClearCacheOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearCacheOperationCompleted);
            }
            this.InvokeAsync("ClearCache", new object[0], this.ClearCacheOperationCompleted, userState);
        }
        
        private void OnClearCacheOperationCompleted(object arg) {
            if ((this.ClearCacheCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearCacheCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dorriria.com/MelraDex/Public/Services/ClearMinifierOutputCache", RequestNamespace="http://dorriria.com/MelraDex/Public/Services/", ResponseNamespace="http://dorriria.com/MelraDex/Public/Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearMinifierOutputCache() {
            this.Invoke("ClearMinifierOutputCache", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginClearMinifierOutputCache(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearMinifierOutputCache", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndClearMinifierOutputCache(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ClearMinifierOutputCacheAsync() {
            this.ClearMinifierOutputCacheAsync(null);
        }
        
        /// <remarks/>
        public void ClearMinifierOutputCacheAsync(object userState) {
            if ((this.ClearMinifierOutputCacheOperationCompleted == null)) {
                this.ClearMinifierOutputCacheOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearMinifierOutputCacheOperationCompleted);
            }
            this.InvokeAsync("ClearMinifierOutputCache", new object[0], this.ClearMinifierOutputCacheOperationCompleted, userState);
        }
        
        private void OnClearMinifierOutputCacheOperationCompleted(object arg) {
            if ((this.ClearMinifierOutputCacheCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearMinifierOutputCacheCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dorriria.com/MelraDex/Public/Services/RemoveSiteMapBuilder", RequestNamespace="http://dorriria.com/MelraDex/Public/Services/", ResponseNamespace="http://dorriria.com/MelraDex/Public/Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveSiteMapBuilder(int siteId) {
            this.Invoke("RemoveSiteMapBuilder", new object[] {
                        siteId});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveSiteMapBuilder(int siteId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveSiteMapBuilder", new object[] {
                        siteId}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndRemoveSiteMapBuilder(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void RemoveSiteMapBuilderAsync(int siteId) {
            this.RemoveSiteMapBuilderAsync(siteId, null);
        }
        
        /// <remarks/>
        public void RemoveSiteMapBuilderAsync(int siteId, object userState) {
            if ((this.RemoveSiteMapBuilderOperationCompleted == null)) {
                this.RemoveSiteMapBuilderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveSiteMapBuilderOperationCompleted);
            }
            this.InvokeAsync("RemoveSiteMapBuilder", new object[] {
                        siteId}, this.RemoveSiteMapBuilderOperationCompleted, userState);
        }
        
        private void OnRemoveSiteMapBuilderOperationCompleted(object arg) {
            if ((this.RemoveSiteMapBuilderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveSiteMapBuilderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dorriria.com/MelraDex/Public/Services/ClearSiteMapBuilders", RequestNamespace="http://dorriria.com/MelraDex/Public/Services/", ResponseNamespace="http://dorriria.com/MelraDex/Public/Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearSiteMapBuilders() {
            this.Invoke("ClearSiteMapBuilders", new object[0]);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginClearSiteMapBuilders(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearSiteMapBuilders", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndClearSiteMapBuilders(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void ClearSiteMapBuildersAsync() {
            this.ClearSiteMapBuildersAsync(null);
        }
        
        /// <remarks/>
        public void ClearSiteMapBuildersAsync(object userState) {
            if ((this.ClearSiteMapBuildersOperationCompleted == null)) {
                this.ClearSiteMapBuildersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearSiteMapBuildersOperationCompleted);
            }
            this.InvokeAsync("ClearSiteMapBuilders", new object[0], this.ClearSiteMapBuildersOperationCompleted, userState);
        }
        
        private void OnClearSiteMapBuildersOperationCompleted(object arg) {
            if ((this.ClearSiteMapBuildersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearSiteMapBuildersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }    
}

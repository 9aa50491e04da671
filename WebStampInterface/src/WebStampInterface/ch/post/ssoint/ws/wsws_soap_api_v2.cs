namespace WebStampInterface.ch.post.ssoint.ws {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="wsws_soap_api_v2Binding", Namespace="https://ws.postmail.ch/ns/1.0/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_zone))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_order_addition))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_addition))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_product))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_pickup_size))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_pickup_place))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_pickup_date))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_media))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_media_type))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_journal))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_country))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_category))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_stamp))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(wsws_message))]
    public class wsws_soap_api_v2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback copy_order_by_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback copy_order_by_id_previewOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_categoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_countriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_journalOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_receiptOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_media_typesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_mediasOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_datesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_placesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_sizesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_productsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_queueOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_zonesOperationCompleted;
        
        private System.Threading.SendOrPostCallback new_orderOperationCompleted;
        
        private System.Threading.SendOrPostCallback new_order_previewOperationCompleted;
        
        private System.Threading.SendOrPostCallback previous_orderOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public wsws_soap_api_v2() {
            this.Url = global::WebStampInterface.Properties.Settings.Default.WebStampInterface_ch_post_ssoint_ws_wsws_soap_api_v2;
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
        
        public event copy_order_by_idCompletedEventHandler copy_order_by_idCompleted;
        
        public event copy_order_by_id_previewCompletedEventHandler copy_order_by_id_previewCompleted;
        
        public event get_categoriesCompletedEventHandler get_categoriesCompleted;
        
        public event get_countriesCompletedEventHandler get_countriesCompleted;
        
        public event get_info_journalCompletedEventHandler get_info_journalCompleted;
        
        public event get_info_receiptCompletedEventHandler get_info_receiptCompleted;
        
        public event get_media_typesCompletedEventHandler get_media_typesCompleted;
        
        public event get_mediasCompletedEventHandler get_mediasCompleted;
        
        public event get_pickup_datesCompletedEventHandler get_pickup_datesCompleted;
        
        public event get_pickup_placesCompletedEventHandler get_pickup_placesCompleted;
        
        public event get_pickup_sizesCompletedEventHandler get_pickup_sizesCompleted;
        
        public event get_productsCompletedEventHandler get_productsCompleted;
        
        public event get_queueCompletedEventHandler get_queueCompleted;
        
        public event get_zonesCompletedEventHandler get_zonesCompleted;
        
        public event new_orderCompletedEventHandler new_orderCompleted;
        
        public event new_order_previewCompletedEventHandler new_order_previewCompleted;
        
        public event previous_orderCompletedEventHandler previous_orderCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=copy_order_by_id", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("copy_order_by_idReturn")]
        public wsws_order copy_order_by_id(wsws_identification identification, int order_id, string reference, System.DateTime pickup_date) {
            object[] results = this.Invoke("copy_order_by_id", new object[] {
                        identification,
                        order_id,
                        reference,
                        pickup_date});
            return ((wsws_order)(results[0]));
        }
        
        public void copy_order_by_idAsync(wsws_identification identification, int order_id, string reference, System.DateTime pickup_date) {
            this.copy_order_by_idAsync(identification, order_id, reference, pickup_date, null);
        }
        
        public void copy_order_by_idAsync(wsws_identification identification, int order_id, string reference, System.DateTime pickup_date, object userState) {
            if ((this.copy_order_by_idOperationCompleted == null)) {
                this.copy_order_by_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncopy_order_by_idOperationCompleted);
            }
            this.InvokeAsync("copy_order_by_id", new object[] {
                        identification,
                        order_id,
                        reference,
                        pickup_date}, this.copy_order_by_idOperationCompleted, userState);
        }
        
        private void Oncopy_order_by_idOperationCompleted(object arg) {
            if ((this.copy_order_by_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.copy_order_by_idCompleted(this, new copy_order_by_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=copy_order_by_id_preview", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("copy_order_by_id_previewReturn")]
        public wsws_order copy_order_by_id_preview(wsws_identification identification, int order_id, System.DateTime pickup_date) {
            object[] results = this.Invoke("copy_order_by_id_preview", new object[] {
                        identification,
                        order_id,
                        pickup_date});
            return ((wsws_order)(results[0]));
        }
        
        public void copy_order_by_id_previewAsync(wsws_identification identification, int order_id, System.DateTime pickup_date) {
            this.copy_order_by_id_previewAsync(identification, order_id, pickup_date, null);
        }
        
        public void copy_order_by_id_previewAsync(wsws_identification identification, int order_id, System.DateTime pickup_date, object userState) {
            if ((this.copy_order_by_id_previewOperationCompleted == null)) {
                this.copy_order_by_id_previewOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncopy_order_by_id_previewOperationCompleted);
            }
            this.InvokeAsync("copy_order_by_id_preview", new object[] {
                        identification,
                        order_id,
                        pickup_date}, this.copy_order_by_id_previewOperationCompleted, userState);
        }
        
        private void Oncopy_order_by_id_previewOperationCompleted(object arg) {
            if ((this.copy_order_by_id_previewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.copy_order_by_id_previewCompleted(this, new copy_order_by_id_previewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_categories", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_categoriesReturn")]
        public wsws_category[] get_categories(wsws_identification identification, System.DateTime timestamp) {
            object[] results = this.Invoke("get_categories", new object[] {
                        identification,
                        timestamp});
            return ((wsws_category[])(results[0]));
        }
        
        public void get_categoriesAsync(wsws_identification identification, System.DateTime timestamp) {
            this.get_categoriesAsync(identification, timestamp, null);
        }
        
        public void get_categoriesAsync(wsws_identification identification, System.DateTime timestamp, object userState) {
            if ((this.get_categoriesOperationCompleted == null)) {
                this.get_categoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_categoriesOperationCompleted);
            }
            this.InvokeAsync("get_categories", new object[] {
                        identification,
                        timestamp}, this.get_categoriesOperationCompleted, userState);
        }
        
        private void Onget_categoriesOperationCompleted(object arg) {
            if ((this.get_categoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_categoriesCompleted(this, new get_categoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_countries", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_countriesReturn")]
        public wsws_country[] get_countries(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            object[] results = this.Invoke("get_countries", new object[] {
                        identification,
                        timestamp,
                        categories});
            return ((wsws_country[])(results[0]));
        }
        
        public void get_countriesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            this.get_countriesAsync(identification, timestamp, categories, null);
        }
        
        public void get_countriesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories, object userState) {
            if ((this.get_countriesOperationCompleted == null)) {
                this.get_countriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_countriesOperationCompleted);
            }
            this.InvokeAsync("get_countries", new object[] {
                        identification,
                        timestamp,
                        categories}, this.get_countriesOperationCompleted, userState);
        }
        
        private void Onget_countriesOperationCompleted(object arg) {
            if ((this.get_countriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_countriesCompleted(this, new get_countriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_info_journal", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_info_journalReturn")]
        public wsws_information get_info_journal(wsws_identification identification, string output, string source, System.DateTime from, System.DateTime to) {
            object[] results = this.Invoke("get_info_journal", new object[] {
                        identification,
                        output,
                        source,
                        from,
                        to});
            return ((wsws_information)(results[0]));
        }
        
        public void get_info_journalAsync(wsws_identification identification, string output, string source, System.DateTime from, System.DateTime to) {
            this.get_info_journalAsync(identification, output, source, from, to, null);
        }
        
        public void get_info_journalAsync(wsws_identification identification, string output, string source, System.DateTime from, System.DateTime to, object userState) {
            if ((this.get_info_journalOperationCompleted == null)) {
                this.get_info_journalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_journalOperationCompleted);
            }
            this.InvokeAsync("get_info_journal", new object[] {
                        identification,
                        output,
                        source,
                        from,
                        to}, this.get_info_journalOperationCompleted, userState);
        }
        
        private void Onget_info_journalOperationCompleted(object arg) {
            if ((this.get_info_journalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_journalCompleted(this, new get_info_journalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_info_receipt", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_info_receiptReturn")]
        public wsws_information get_info_receipt(wsws_identification identification, System.DateTime from, System.DateTime to, int order_id, int stamp_id) {
            object[] results = this.Invoke("get_info_receipt", new object[] {
                        identification,
                        from,
                        to,
                        order_id,
                        stamp_id});
            return ((wsws_information)(results[0]));
        }
        
        public void get_info_receiptAsync(wsws_identification identification, System.DateTime from, System.DateTime to, int order_id, int stamp_id) {
            this.get_info_receiptAsync(identification, from, to, order_id, stamp_id, null);
        }
        
        public void get_info_receiptAsync(wsws_identification identification, System.DateTime from, System.DateTime to, int order_id, int stamp_id, object userState) {
            if ((this.get_info_receiptOperationCompleted == null)) {
                this.get_info_receiptOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_receiptOperationCompleted);
            }
            this.InvokeAsync("get_info_receipt", new object[] {
                        identification,
                        from,
                        to,
                        order_id,
                        stamp_id}, this.get_info_receiptOperationCompleted, userState);
        }
        
        private void Onget_info_receiptOperationCompleted(object arg) {
            if ((this.get_info_receiptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_receiptCompleted(this, new get_info_receiptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_media_types", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_media_typesReturn")]
        public wsws_media_type[] get_media_types(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            object[] results = this.Invoke("get_media_types", new object[] {
                        identification,
                        timestamp,
                        categories});
            return ((wsws_media_type[])(results[0]));
        }
        
        public void get_media_typesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            this.get_media_typesAsync(identification, timestamp, categories, null);
        }
        
        public void get_media_typesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories, object userState) {
            if ((this.get_media_typesOperationCompleted == null)) {
                this.get_media_typesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_media_typesOperationCompleted);
            }
            this.InvokeAsync("get_media_types", new object[] {
                        identification,
                        timestamp,
                        categories}, this.get_media_typesOperationCompleted, userState);
        }
        
        private void Onget_media_typesOperationCompleted(object arg) {
            if ((this.get_media_typesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_media_typesCompleted(this, new get_media_typesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_medias", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_mediasReturn")]
        public wsws_media[] get_medias(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            object[] results = this.Invoke("get_medias", new object[] {
                        identification,
                        timestamp,
                        categories});
            return ((wsws_media[])(results[0]));
        }
        
        public void get_mediasAsync(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            this.get_mediasAsync(identification, timestamp, categories, null);
        }
        
        public void get_mediasAsync(wsws_identification identification, System.DateTime timestamp, int[] categories, object userState) {
            if ((this.get_mediasOperationCompleted == null)) {
                this.get_mediasOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_mediasOperationCompleted);
            }
            this.InvokeAsync("get_medias", new object[] {
                        identification,
                        timestamp,
                        categories}, this.get_mediasOperationCompleted, userState);
        }
        
        private void Onget_mediasOperationCompleted(object arg) {
            if ((this.get_mediasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_mediasCompleted(this, new get_mediasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_pickup_dates", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_pickup_datesReturn")]
        public wsws_pickup_date[] get_pickup_dates(wsws_identification identification) {
            object[] results = this.Invoke("get_pickup_dates", new object[] {
                        identification});
            return ((wsws_pickup_date[])(results[0]));
        }
        
        public void get_pickup_datesAsync(wsws_identification identification) {
            this.get_pickup_datesAsync(identification, null);
        }
        
        public void get_pickup_datesAsync(wsws_identification identification, object userState) {
            if ((this.get_pickup_datesOperationCompleted == null)) {
                this.get_pickup_datesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_datesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_dates", new object[] {
                        identification}, this.get_pickup_datesOperationCompleted, userState);
        }
        
        private void Onget_pickup_datesOperationCompleted(object arg) {
            if ((this.get_pickup_datesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_datesCompleted(this, new get_pickup_datesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_pickup_places", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_pickup_placesReturn")]
        public wsws_pickup_place[] get_pickup_places(wsws_identification identification) {
            object[] results = this.Invoke("get_pickup_places", new object[] {
                        identification});
            return ((wsws_pickup_place[])(results[0]));
        }
        
        public void get_pickup_placesAsync(wsws_identification identification) {
            this.get_pickup_placesAsync(identification, null);
        }
        
        public void get_pickup_placesAsync(wsws_identification identification, object userState) {
            if ((this.get_pickup_placesOperationCompleted == null)) {
                this.get_pickup_placesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_placesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_places", new object[] {
                        identification}, this.get_pickup_placesOperationCompleted, userState);
        }
        
        private void Onget_pickup_placesOperationCompleted(object arg) {
            if ((this.get_pickup_placesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_placesCompleted(this, new get_pickup_placesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_pickup_sizes", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_pickup_sizesReturn")]
        public wsws_pickup_size[] get_pickup_sizes(wsws_identification identification) {
            object[] results = this.Invoke("get_pickup_sizes", new object[] {
                        identification});
            return ((wsws_pickup_size[])(results[0]));
        }
        
        public void get_pickup_sizesAsync(wsws_identification identification) {
            this.get_pickup_sizesAsync(identification, null);
        }
        
        public void get_pickup_sizesAsync(wsws_identification identification, object userState) {
            if ((this.get_pickup_sizesOperationCompleted == null)) {
                this.get_pickup_sizesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_sizesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_sizes", new object[] {
                        identification}, this.get_pickup_sizesOperationCompleted, userState);
        }
        
        private void Onget_pickup_sizesOperationCompleted(object arg) {
            if ((this.get_pickup_sizesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_sizesCompleted(this, new get_pickup_sizesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_products", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_productsReturn")]
        public wsws_product[] get_products(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            object[] results = this.Invoke("get_products", new object[] {
                        identification,
                        timestamp,
                        categories});
            return ((wsws_product[])(results[0]));
        }
        
        public void get_productsAsync(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            this.get_productsAsync(identification, timestamp, categories, null);
        }
        
        public void get_productsAsync(wsws_identification identification, System.DateTime timestamp, int[] categories, object userState) {
            if ((this.get_productsOperationCompleted == null)) {
                this.get_productsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_productsOperationCompleted);
            }
            this.InvokeAsync("get_products", new object[] {
                        identification,
                        timestamp,
                        categories}, this.get_productsOperationCompleted, userState);
        }
        
        private void Onget_productsOperationCompleted(object arg) {
            if ((this.get_productsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_productsCompleted(this, new get_productsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_queue", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_queueReturn")]
        public wsws_order[] get_queue(wsws_identification identification, int[] a_queue_id) {
            object[] results = this.Invoke("get_queue", new object[] {
                        identification,
                        a_queue_id});
            return ((wsws_order[])(results[0]));
        }
        
        public void get_queueAsync(wsws_identification identification, int[] a_queue_id) {
            this.get_queueAsync(identification, a_queue_id, null);
        }
        
        public void get_queueAsync(wsws_identification identification, int[] a_queue_id, object userState) {
            if ((this.get_queueOperationCompleted == null)) {
                this.get_queueOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_queueOperationCompleted);
            }
            this.InvokeAsync("get_queue", new object[] {
                        identification,
                        a_queue_id}, this.get_queueOperationCompleted, userState);
        }
        
        private void Onget_queueOperationCompleted(object arg) {
            if ((this.get_queueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_queueCompleted(this, new get_queueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=get_zones", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("get_zonesReturn")]
        public wsws_zone[] get_zones(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            object[] results = this.Invoke("get_zones", new object[] {
                        identification,
                        timestamp,
                        categories});
            return ((wsws_zone[])(results[0]));
        }
        
        public void get_zonesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories) {
            this.get_zonesAsync(identification, timestamp, categories, null);
        }
        
        public void get_zonesAsync(wsws_identification identification, System.DateTime timestamp, int[] categories, object userState) {
            if ((this.get_zonesOperationCompleted == null)) {
                this.get_zonesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_zonesOperationCompleted);
            }
            this.InvokeAsync("get_zones", new object[] {
                        identification,
                        timestamp,
                        categories}, this.get_zonesOperationCompleted, userState);
        }
        
        private void Onget_zonesOperationCompleted(object arg) {
            if ((this.get_zonesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_zonesCompleted(this, new get_zonesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=new_order", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("new_orderReturn")]
        public wsws_order new_order(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] image, bool post_product, string reference, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address, string status_alert_destination) {
            object[] results = this.Invoke("new_order", new object[] {
                        identification,
                        confirm_replaced,
                        product,
                        single,
                        file_type,
                        print_zone,
                        media,
                        quantity,
                        a_addresses,
                        sender,
                        media_startpos,
                        image,
                        post_product,
                        reference,
                        pickup_place,
                        pickup_date,
                        pickup_address,
                        status_alert_destination});
            return ((wsws_order)(results[0]));
        }
        
        public void new_orderAsync(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, byte[] image, bool post_product, string reference, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address, string status_alert_destination) {
            this.new_orderAsync(identification, confirm_replaced, product, single, file_type, print_zone, media, quantity, a_addresses, sender, media_startpos, image, post_product, reference, pickup_place, pickup_date, pickup_address, status_alert_destination, null);
        }
        
        public void new_orderAsync(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, byte[] image, bool post_product, string reference, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address, string status_alert_destination, object userState) {
            if ((this.new_orderOperationCompleted == null)) {
                this.new_orderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onnew_orderOperationCompleted);
            }
            this.InvokeAsync("new_order", new object[] {
                        identification,
                        confirm_replaced,
                        product,
                        single,
                        file_type,
                        print_zone,
                        media,
                        quantity,
                        a_addresses,
                        sender,
                        media_startpos,
                        image,
                        post_product,
                        reference,
                        pickup_place,
                        pickup_date,
                        pickup_address,
                        status_alert_destination}, this.new_orderOperationCompleted, userState);
        }
        
        private void Onnew_orderOperationCompleted(object arg) {
            if ((this.new_orderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.new_orderCompleted(this, new new_orderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=new_order_preview", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("new_order_previewReturn")]
        public wsws_order new_order_preview(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] image, bool post_product, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address) {
            object[] results = this.Invoke("new_order_preview", new object[] {
                        identification,
                        confirm_replaced,
                        product,
                        single,
                        file_type,
                        print_zone,
                        media,
                        quantity,
                        a_addresses,
                        sender,
                        media_startpos,
                        image,
                        post_product,
                        pickup_place,
                        pickup_date,
                        pickup_address});
            return ((wsws_order)(results[0]));
        }
        
        public void new_order_previewAsync(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, byte[] image, bool post_product, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address) {
            this.new_order_previewAsync(identification, confirm_replaced, product, single, file_type, print_zone, media, quantity, a_addresses, sender, media_startpos, image, post_product, pickup_place, pickup_date, pickup_address, null);
        }
        
        public void new_order_previewAsync(wsws_identification identification, bool confirm_replaced, int product, bool single, string file_type, int print_zone, int media, int quantity, wsws_address[] a_addresses, wsws_address sender, int media_startpos, byte[] image, bool post_product, int pickup_place, System.DateTime pickup_date, wsws_address pickup_address, object userState) {
            if ((this.new_order_previewOperationCompleted == null)) {
                this.new_order_previewOperationCompleted = new System.Threading.SendOrPostCallback(this.Onnew_order_previewOperationCompleted);
            }
            this.InvokeAsync("new_order_preview", new object[] {
                        identification,
                        confirm_replaced,
                        product,
                        single,
                        file_type,
                        print_zone,
                        media,
                        quantity,
                        a_addresses,
                        sender,
                        media_startpos,
                        image,
                        post_product,
                        pickup_place,
                        pickup_date,
                        pickup_address}, this.new_order_previewOperationCompleted, userState);
        }
        
        private void Onnew_order_previewOperationCompleted(object arg) {
            if ((this.new_order_previewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.new_order_previewCompleted(this, new new_order_previewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2&meth" +
            "od=previous_order", RequestNamespace="https://ws.postmail.ch/ns/1.0/", ResponseNamespace="https://ws.postmail.ch/ns/1.0/")]
        [return: System.Xml.Serialization.SoapElementAttribute("previous_orderReturn")]
        public wsws_order previous_order(wsws_identification identification, int order_id, int stamp_id) {
            object[] results = this.Invoke("previous_order", new object[] {
                        identification,
                        order_id,
                        stamp_id});
            return ((wsws_order)(results[0]));
        }
        
        public void previous_orderAsync(wsws_identification identification, int order_id, int stamp_id) {
            this.previous_orderAsync(identification, order_id, stamp_id, null);
        }
        
        public void previous_orderAsync(wsws_identification identification, int order_id, int stamp_id, object userState) {
            if ((this.previous_orderOperationCompleted == null)) {
                this.previous_orderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onprevious_orderOperationCompleted);
            }
            this.InvokeAsync("previous_order", new object[] {
                        identification,
                        order_id,
                        stamp_id}, this.previous_orderOperationCompleted, userState);
        }
        
        private void Onprevious_orderOperationCompleted(object arg) {
            if ((this.previous_orderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.previous_orderCompleted(this, new previous_orderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
}

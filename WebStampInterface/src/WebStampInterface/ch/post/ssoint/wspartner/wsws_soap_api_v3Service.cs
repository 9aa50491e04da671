namespace WebStampInterface.ch.post.ssoint.wspartner {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="wsws_soap_api_v3Binding", Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public partial class wsws_soap_api_v3Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback get_categoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_productsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_media_typesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_mediasOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_zonesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_countriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_placesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_sizesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_pickup_datesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_product_listsOperationCompleted;
        
        private System.Threading.SendOrPostCallback register_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback new_order_previewOperationCompleted;
        
        private System.Threading.SendOrPostCallback new_orderOperationCompleted;
        
        private System.Threading.SendOrPostCallback copy_order_by_id_previewOperationCompleted;
        
        private System.Threading.SendOrPostCallback copy_order_by_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback previous_orderOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_queueOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_journalOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_receiptOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_delivery_receiptOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_info_billingOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_licensesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public wsws_soap_api_v3Service() {
            this.Url = global::WebStampInterface.Properties.Settings.Default.WebStampInterface_ch_post_ssoint_wspartner_wsws_soap_api_v3Service;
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
        
        public event get_categoriesCompletedEventHandler get_categoriesCompleted;
        
        public event get_productsCompletedEventHandler get_productsCompleted;
        
        public event get_media_typesCompletedEventHandler get_media_typesCompleted;
        
        public event get_mediasCompletedEventHandler get_mediasCompleted;
        
        public event get_zonesCompletedEventHandler get_zonesCompleted;
        
        public event get_countriesCompletedEventHandler get_countriesCompleted;
        
        public event get_pickup_placesCompletedEventHandler get_pickup_placesCompleted;
        
        public event get_pickup_sizesCompletedEventHandler get_pickup_sizesCompleted;
        
        public event get_pickup_datesCompletedEventHandler get_pickup_datesCompleted;
        
        public event get_product_listsCompletedEventHandler get_product_listsCompleted;
        
        public event register_userCompletedEventHandler register_userCompleted;
        
        public event new_order_previewCompletedEventHandler new_order_previewCompleted;
        
        public event new_orderCompletedEventHandler new_orderCompleted;
        
        public event copy_order_by_id_previewCompletedEventHandler copy_order_by_id_previewCompleted;
        
        public event copy_order_by_idCompletedEventHandler copy_order_by_idCompleted;
        
        public event previous_orderCompletedEventHandler previous_orderCompleted;
        
        public event get_queueCompletedEventHandler get_queueCompleted;
        
        public event get_info_journalCompletedEventHandler get_info_journalCompleted;
        
        public event get_info_receiptCompletedEventHandler get_info_receiptCompleted;
        
        public event get_info_delivery_receiptCompletedEventHandler get_info_delivery_receiptCompleted;
        
        public event get_info_billingCompletedEventHandler get_info_billingCompleted;
        
        public event get_licensesCompletedEventHandler get_licensesCompleted;
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_categories", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_category[] get_categories([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_categories_request args) {
            object[] results = this.Invoke("get_categories", new object[] {
                        args});
            return ((wsws_category[])(results[0]));
        }
        
        public void get_categoriesAsync(get_categories_request args) {
            this.get_categoriesAsync(args, null);
        }
        
        public void get_categoriesAsync(get_categories_request args, object userState) {
            if ((this.get_categoriesOperationCompleted == null)) {
                this.get_categoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_categoriesOperationCompleted);
            }
            this.InvokeAsync("get_categories", new object[] {
                        args}, this.get_categoriesOperationCompleted, userState);
        }
        
        private void Onget_categoriesOperationCompleted(object arg) {
            if ((this.get_categoriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_categoriesCompleted(this, new get_categoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_products", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_product[] get_products([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_products_request args) {
            object[] results = this.Invoke("get_products", new object[] {
                        args});
            return ((wsws_product[])(results[0]));
        }
        
        public void get_productsAsync(get_products_request args) {
            this.get_productsAsync(args, null);
        }
        
        public void get_productsAsync(get_products_request args, object userState) {
            if ((this.get_productsOperationCompleted == null)) {
                this.get_productsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_productsOperationCompleted);
            }
            this.InvokeAsync("get_products", new object[] {
                        args}, this.get_productsOperationCompleted, userState);
        }
        
        private void Onget_productsOperationCompleted(object arg) {
            if ((this.get_productsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_productsCompleted(this, new get_productsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_media_types", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_media_type[] get_media_types([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_media_types_request args) {
            object[] results = this.Invoke("get_media_types", new object[] {
                        args});
            return ((wsws_media_type[])(results[0]));
        }
        
        public void get_media_typesAsync(get_media_types_request args) {
            this.get_media_typesAsync(args, null);
        }
        
        public void get_media_typesAsync(get_media_types_request args, object userState) {
            if ((this.get_media_typesOperationCompleted == null)) {
                this.get_media_typesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_media_typesOperationCompleted);
            }
            this.InvokeAsync("get_media_types", new object[] {
                        args}, this.get_media_typesOperationCompleted, userState);
        }
        
        private void Onget_media_typesOperationCompleted(object arg) {
            if ((this.get_media_typesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_media_typesCompleted(this, new get_media_typesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_medias", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_media[] get_medias([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_medias_request args) {
            object[] results = this.Invoke("get_medias", new object[] {
                        args});
            return ((wsws_media[])(results[0]));
        }
        
        public void get_mediasAsync(get_medias_request args) {
            this.get_mediasAsync(args, null);
        }
        
        public void get_mediasAsync(get_medias_request args, object userState) {
            if ((this.get_mediasOperationCompleted == null)) {
                this.get_mediasOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_mediasOperationCompleted);
            }
            this.InvokeAsync("get_medias", new object[] {
                        args}, this.get_mediasOperationCompleted, userState);
        }
        
        private void Onget_mediasOperationCompleted(object arg) {
            if ((this.get_mediasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_mediasCompleted(this, new get_mediasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_zones", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_zone[] get_zones([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_zones_request args) {
            object[] results = this.Invoke("get_zones", new object[] {
                        args});
            return ((wsws_zone[])(results[0]));
        }
        
        public void get_zonesAsync(get_zones_request args) {
            this.get_zonesAsync(args, null);
        }
        
        public void get_zonesAsync(get_zones_request args, object userState) {
            if ((this.get_zonesOperationCompleted == null)) {
                this.get_zonesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_zonesOperationCompleted);
            }
            this.InvokeAsync("get_zones", new object[] {
                        args}, this.get_zonesOperationCompleted, userState);
        }
        
        private void Onget_zonesOperationCompleted(object arg) {
            if ((this.get_zonesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_zonesCompleted(this, new get_zonesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_countries", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_country[] get_countries([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_countries_request args) {
            object[] results = this.Invoke("get_countries", new object[] {
                        args});
            return ((wsws_country[])(results[0]));
        }
        
        public void get_countriesAsync(get_countries_request args) {
            this.get_countriesAsync(args, null);
        }
        
        public void get_countriesAsync(get_countries_request args, object userState) {
            if ((this.get_countriesOperationCompleted == null)) {
                this.get_countriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_countriesOperationCompleted);
            }
            this.InvokeAsync("get_countries", new object[] {
                        args}, this.get_countriesOperationCompleted, userState);
        }
        
        private void Onget_countriesOperationCompleted(object arg) {
            if ((this.get_countriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_countriesCompleted(this, new get_countriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_places", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_pickup_place[] get_pickup_places([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_pickup_places_request args) {
            object[] results = this.Invoke("get_pickup_places", new object[] {
                        args});
            return ((wsws_pickup_place[])(results[0]));
        }
        
        public void get_pickup_placesAsync(get_pickup_places_request args) {
            this.get_pickup_placesAsync(args, null);
        }
        
        public void get_pickup_placesAsync(get_pickup_places_request args, object userState) {
            if ((this.get_pickup_placesOperationCompleted == null)) {
                this.get_pickup_placesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_placesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_places", new object[] {
                        args}, this.get_pickup_placesOperationCompleted, userState);
        }
        
        private void Onget_pickup_placesOperationCompleted(object arg) {
            if ((this.get_pickup_placesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_placesCompleted(this, new get_pickup_placesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_sizes", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_pickup_size[] get_pickup_sizes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_pickup_sizes_request args) {
            object[] results = this.Invoke("get_pickup_sizes", new object[] {
                        args});
            return ((wsws_pickup_size[])(results[0]));
        }
        
        public void get_pickup_sizesAsync(get_pickup_sizes_request args) {
            this.get_pickup_sizesAsync(args, null);
        }
        
        public void get_pickup_sizesAsync(get_pickup_sizes_request args, object userState) {
            if ((this.get_pickup_sizesOperationCompleted == null)) {
                this.get_pickup_sizesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_sizesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_sizes", new object[] {
                        args}, this.get_pickup_sizesOperationCompleted, userState);
        }
        
        private void Onget_pickup_sizesOperationCompleted(object arg) {
            if ((this.get_pickup_sizesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_sizesCompleted(this, new get_pickup_sizesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_dates", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_pickup_date[] get_pickup_dates([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_pickup_dates_request args) {
            object[] results = this.Invoke("get_pickup_dates", new object[] {
                        args});
            return ((wsws_pickup_date[])(results[0]));
        }
        
        public void get_pickup_datesAsync(get_pickup_dates_request args) {
            this.get_pickup_datesAsync(args, null);
        }
        
        public void get_pickup_datesAsync(get_pickup_dates_request args, object userState) {
            if ((this.get_pickup_datesOperationCompleted == null)) {
                this.get_pickup_datesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_pickup_datesOperationCompleted);
            }
            this.InvokeAsync("get_pickup_dates", new object[] {
                        args}, this.get_pickup_datesOperationCompleted, userState);
        }
        
        private void Onget_pickup_datesOperationCompleted(object arg) {
            if ((this.get_pickup_datesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_pickup_datesCompleted(this, new get_pickup_datesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_product_lists", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_product_list[] get_product_lists([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_product_lists_request args) {
            object[] results = this.Invoke("get_product_lists", new object[] {
                        args});
            return ((wsws_product_list[])(results[0]));
        }
        
        public void get_product_listsAsync(get_product_lists_request args) {
            this.get_product_listsAsync(args, null);
        }
        
        public void get_product_listsAsync(get_product_lists_request args, object userState) {
            if ((this.get_product_listsOperationCompleted == null)) {
                this.get_product_listsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_product_listsOperationCompleted);
            }
            this.InvokeAsync("get_product_lists", new object[] {
                        args}, this.get_product_listsOperationCompleted, userState);
        }
        
        private void Onget_product_listsOperationCompleted(object arg) {
            if ((this.get_product_listsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_product_listsCompleted(this, new get_product_listsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#register_user", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_register_user register_user([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] register_user_request args) {
            object[] results = this.Invoke("register_user", new object[] {
                        args});
            return ((wsws_register_user)(results[0]));
        }
        
        public void register_userAsync(register_user_request args) {
            this.register_userAsync(args, null);
        }
        
        public void register_userAsync(register_user_request args, object userState) {
            if ((this.register_userOperationCompleted == null)) {
                this.register_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Onregister_userOperationCompleted);
            }
            this.InvokeAsync("register_user", new object[] {
                        args}, this.register_userOperationCompleted, userState);
        }
        
        private void Onregister_userOperationCompleted(object arg) {
            if ((this.register_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.register_userCompleted(this, new register_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#new_order_preview", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order new_order_preview([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] order_request args) {
            object[] results = this.Invoke("new_order_preview", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void new_order_previewAsync(order_request args) {
            this.new_order_previewAsync(args, null);
        }
        
        public void new_order_previewAsync(order_request args, object userState) {
            if ((this.new_order_previewOperationCompleted == null)) {
                this.new_order_previewOperationCompleted = new System.Threading.SendOrPostCallback(this.Onnew_order_previewOperationCompleted);
            }
            this.InvokeAsync("new_order_preview", new object[] {
                        args}, this.new_order_previewOperationCompleted, userState);
        }
        
        private void Onnew_order_previewOperationCompleted(object arg) {
            if ((this.new_order_previewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.new_order_previewCompleted(this, new new_order_previewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#new_order", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order new_order([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] order_request args) {
            object[] results = this.Invoke("new_order", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void new_orderAsync(order_request args) {
            this.new_orderAsync(args, null);
        }
        
        public void new_orderAsync(order_request args, object userState) {
            if ((this.new_orderOperationCompleted == null)) {
                this.new_orderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onnew_orderOperationCompleted);
            }
            this.InvokeAsync("new_order", new object[] {
                        args}, this.new_orderOperationCompleted, userState);
        }
        
        private void Onnew_orderOperationCompleted(object arg) {
            if ((this.new_orderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.new_orderCompleted(this, new new_orderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#copy_order_by_id_preview", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order copy_order_by_id_preview([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] copy_order_request args) {
            object[] results = this.Invoke("copy_order_by_id_preview", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void copy_order_by_id_previewAsync(copy_order_request args) {
            this.copy_order_by_id_previewAsync(args, null);
        }
        
        public void copy_order_by_id_previewAsync(copy_order_request args, object userState) {
            if ((this.copy_order_by_id_previewOperationCompleted == null)) {
                this.copy_order_by_id_previewOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncopy_order_by_id_previewOperationCompleted);
            }
            this.InvokeAsync("copy_order_by_id_preview", new object[] {
                        args}, this.copy_order_by_id_previewOperationCompleted, userState);
        }
        
        private void Oncopy_order_by_id_previewOperationCompleted(object arg) {
            if ((this.copy_order_by_id_previewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.copy_order_by_id_previewCompleted(this, new copy_order_by_id_previewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#copy_order_by_id", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order copy_order_by_id([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] copy_order_request args) {
            object[] results = this.Invoke("copy_order_by_id", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void copy_order_by_idAsync(copy_order_request args) {
            this.copy_order_by_idAsync(args, null);
        }
        
        public void copy_order_by_idAsync(copy_order_request args, object userState) {
            if ((this.copy_order_by_idOperationCompleted == null)) {
                this.copy_order_by_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncopy_order_by_idOperationCompleted);
            }
            this.InvokeAsync("copy_order_by_id", new object[] {
                        args}, this.copy_order_by_idOperationCompleted, userState);
        }
        
        private void Oncopy_order_by_idOperationCompleted(object arg) {
            if ((this.copy_order_by_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.copy_order_by_idCompleted(this, new copy_order_by_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#previous_order", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order previous_order([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] previous_order_request args) {
            object[] results = this.Invoke("previous_order", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void previous_orderAsync(previous_order_request args) {
            this.previous_orderAsync(args, null);
        }
        
        public void previous_orderAsync(previous_order_request args, object userState) {
            if ((this.previous_orderOperationCompleted == null)) {
                this.previous_orderOperationCompleted = new System.Threading.SendOrPostCallback(this.Onprevious_orderOperationCompleted);
            }
            this.InvokeAsync("previous_order", new object[] {
                        args}, this.previous_orderOperationCompleted, userState);
        }
        
        private void Onprevious_orderOperationCompleted(object arg) {
            if ((this.previous_orderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.previous_orderCompleted(this, new previous_orderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_queue", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_order get_queue([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_queue_request args) {
            object[] results = this.Invoke("get_queue", new object[] {
                        args});
            return ((wsws_order)(results[0]));
        }
        
        public void get_queueAsync(get_queue_request args) {
            this.get_queueAsync(args, null);
        }
        
        public void get_queueAsync(get_queue_request args, object userState) {
            if ((this.get_queueOperationCompleted == null)) {
                this.get_queueOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_queueOperationCompleted);
            }
            this.InvokeAsync("get_queue", new object[] {
                        args}, this.get_queueOperationCompleted, userState);
        }
        
        private void Onget_queueOperationCompleted(object arg) {
            if ((this.get_queueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_queueCompleted(this, new get_queueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_journal", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_information get_info_journal([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_info_journal_request args) {
            object[] results = this.Invoke("get_info_journal", new object[] {
                        args});
            return ((wsws_information)(results[0]));
        }
        
        public void get_info_journalAsync(get_info_journal_request args) {
            this.get_info_journalAsync(args, null);
        }
        
        public void get_info_journalAsync(get_info_journal_request args, object userState) {
            if ((this.get_info_journalOperationCompleted == null)) {
                this.get_info_journalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_journalOperationCompleted);
            }
            this.InvokeAsync("get_info_journal", new object[] {
                        args}, this.get_info_journalOperationCompleted, userState);
        }
        
        private void Onget_info_journalOperationCompleted(object arg) {
            if ((this.get_info_journalCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_journalCompleted(this, new get_info_journalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_receipt", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_information get_info_receipt([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_info_receipt_request args) {
            object[] results = this.Invoke("get_info_receipt", new object[] {
                        args});
            return ((wsws_information)(results[0]));
        }
        
        public void get_info_receiptAsync(get_info_receipt_request args) {
            this.get_info_receiptAsync(args, null);
        }
        
        public void get_info_receiptAsync(get_info_receipt_request args, object userState) {
            if ((this.get_info_receiptOperationCompleted == null)) {
                this.get_info_receiptOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_receiptOperationCompleted);
            }
            this.InvokeAsync("get_info_receipt", new object[] {
                        args}, this.get_info_receiptOperationCompleted, userState);
        }
        
        private void Onget_info_receiptOperationCompleted(object arg) {
            if ((this.get_info_receiptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_receiptCompleted(this, new get_info_receiptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_delivery_receipt", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_information get_info_delivery_receipt([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_info_delivery_receipt_request args) {
            object[] results = this.Invoke("get_info_delivery_receipt", new object[] {
                        args});
            return ((wsws_information)(results[0]));
        }
        
        public void get_info_delivery_receiptAsync(get_info_delivery_receipt_request args) {
            this.get_info_delivery_receiptAsync(args, null);
        }
        
        public void get_info_delivery_receiptAsync(get_info_delivery_receipt_request args, object userState) {
            if ((this.get_info_delivery_receiptOperationCompleted == null)) {
                this.get_info_delivery_receiptOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_delivery_receiptOperationCompleted);
            }
            this.InvokeAsync("get_info_delivery_receipt", new object[] {
                        args}, this.get_info_delivery_receiptOperationCompleted, userState);
        }
        
        private void Onget_info_delivery_receiptOperationCompleted(object arg) {
            if ((this.get_info_delivery_receiptCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_delivery_receiptCompleted(this, new get_info_delivery_receiptCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_billing", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public wsws_billing get_info_billing([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_info_billing_request args) {
            object[] results = this.Invoke("get_info_billing", new object[] {
                        args});
            return ((wsws_billing)(results[0]));
        }
        
        public void get_info_billingAsync(get_info_billing_request args) {
            this.get_info_billingAsync(args, null);
        }
        
        public void get_info_billingAsync(get_info_billing_request args, object userState) {
            if ((this.get_info_billingOperationCompleted == null)) {
                this.get_info_billingOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_info_billingOperationCompleted);
            }
            this.InvokeAsync("get_info_billing", new object[] {
                        args}, this.get_info_billingOperationCompleted, userState);
        }
        
        private void Onget_info_billingOperationCompleted(object arg) {
            if ((this.get_info_billingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_info_billingCompleted(this, new get_info_billingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("https://ws.sso.post.ch/business/soap_v3/literal/user/#get_licenses", RequestNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ResponseNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public wsws_license[] get_licenses([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] get_licenses_request args) {
            object[] results = this.Invoke("get_licenses", new object[] {
                        args});
            return ((wsws_license[])(results[0]));
        }
        
        public void get_licensesAsync(get_licenses_request args) {
            this.get_licensesAsync(args, null);
        }
        
        public void get_licensesAsync(get_licenses_request args, object userState) {
            if ((this.get_licensesOperationCompleted == null)) {
                this.get_licensesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_licensesOperationCompleted);
            }
            this.InvokeAsync("get_licenses", new object[] {
                        args}, this.get_licensesOperationCompleted, userState);
        }
        
        private void Onget_licensesOperationCompleted(object arg) {
            if ((this.get_licensesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_licensesCompleted(this, new get_licensesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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

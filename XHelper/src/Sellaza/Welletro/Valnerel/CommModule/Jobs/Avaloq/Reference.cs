namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Avaloq {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public enum credentialType {
        
        /// <remarks/>
        CANCEL_AUTHENTICATION,
        
        /// <remarks/>
        CERTIFICATE,
        
        /// <remarks/>
        CERTIFICATE_PASSWORD,
        
        /// <remarks/>
        CERTIFICATE_USER,
        
        /// <remarks/>
        CERTIFICATE_USER_PASSWORD,
        
        /// <remarks/>
        CHALLENGE_RESPONSE,
        
        /// <remarks/>
        PASSWORD,
        
        /// <remarks/>
        PASSWORD_SELF_SERVICE,
        
        /// <remarks/>
        QUERY_AUTHENTICATION,
        
        /// <remarks/>
        SELECTION,
        
        /// <remarks/>
        TOKEN,
        
        /// <remarks/>
        USER,
        
        /// <remarks/>
        USER_PASSWORD,
        
        /// <remarks/>
        USER_PASSWORD_TOKEN,
        
        /// <remarks/>
        USER_TOKEN,
        
        /// <remarks/>
        USER_VALIDATION_MESSAGE,
        
        /// <remarks/>
        VALIDATION_MESSAGE,
        
        /// <remarks/>
        NEW_TOKEN_REQUEST,

        /// <remarks/>
        RESPONSE_TO_CHALLENGE,

        /// <remarks/>
        MATRIX_CHALLENGE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void getSessionCompletedEventHandler(object sender, getSessionCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void logoutCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public delegate void authenticateCompletedEventHandler(object sender, authenticateCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://authenticator.services.webservice.medusa.ergon.ch/")]
    public enum resultType {
        
        /// <remarks/>
        SUCCESSFUL,
        
        /// <remarks/>
        CREDENTIAL_INACTIVE,
        
        /// <remarks/>
        CREDENTIAL_NOT_ASSIGNED,
        
        /// <remarks/>
        UNSPECIFIED,
        
        /// <remarks/>
        USER_AMBIGUOUS,
        
        /// <remarks/>
        USER_INVALID,
        
        /// <remarks/>
        USER_LOCKED,
        
        /// <remarks/>
        USER_NOT_FOUND,
        
        /// <remarks/>
        USER_REQUIRED,
        
        /// <remarks/>
        PASSWORD_CHANGE_REQUIRED,
        
        /// <remarks/>
        PASSWORD_REQUIRED,
        
        /// <remarks/>
        PASSWORD_WRONG,
        
        /// <remarks/>
        PASSWORD_WRONG_TRY_AGAIN,
        
        /// <remarks/>
        TOKEN_REQUIRED,
        
        /// <remarks/>
        TOKEN_WRONG,
        
        /// <remarks/>
        TOKEN_WRONG_TRY_AGAIN,
        
        /// <remarks/>
        TOKEN_EXPIRED,
        
        /// <remarks/>
        NEXT_TOKEN_REQUIRED,
        
        /// <remarks/>
        NEW_PIN_REQUIRED,
        
        /// <remarks/>
        CERTIFICATE_NOT_YET_VALID,
        
        /// <remarks/>
        CERTIFICATE_EXPIRED,
        
        /// <remarks/>
        CERTIFICATE_REVOKED,
        
        /// <remarks/>
        CERTIFICATE_ISSUER_NOT_TRUSTED,
        
        /// <remarks/>
        INDEX_CHALLENGE,
        
        /// <remarks/>
        MATRIX_CHALLENGE,
        
        /// <remarks/>
        STRING_CHALLENGE,
        
        /// <remarks/>
        CRONTO_CHALLENGE,
        
        /// <remarks/>
        RESPONSE_TO_CHALLENGE_WRONG,
        
        /// <remarks/>
        RESPONSE_TO_CHALLENGE_WRONG_INDEX_CHALLENGE,
        
        /// <remarks/>
        RESPONSE_TO_CHALLENGE_WRONG_MATRIX_CHALLENGE,
        
        /// <remarks/>
        RESPONSE_WRONG_CRONTO_CHALLENGE,
        
        /// <remarks/>
        USER_CHOICE_REQUIRED,
        
        /// <remarks/>
        MTAN_NUMBER_CHOICE_REQUIRED,
        
        /// <remarks/>
        AUTHENTICATION_PENDING,
        
        /// <remarks/>
        CANCELLED_BY_USER,
        
        /// <remarks/>
        DEVICE_BUSY,
        
        /// <remarks/>
        ON_BEHALF_AUTHENTICATION_FAILED,
        
        /// <remarks/>
        TOO_MANY_UNANSWERED_CHALLENGES,
    }
}

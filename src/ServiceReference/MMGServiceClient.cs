using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference {
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class changePasswordRequestDTO {
        
        private string newPasswordField;
        
        private string oldPasswordField;
        
        private string usernameField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string newPassword {
            get {
                return this.newPasswordField;
            }
            set {
                this.newPasswordField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string oldPassword {
            get {
                return this.oldPasswordField;
            }
            set {
                this.oldPasswordField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class resetPasswordResponseDTO {
        
        private errorInfoDTO errorInfoField;
        
        private bool resetOkField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public bool resetOk {
            get {
                return this.resetOkField;
            }
            set {
                this.resetOkField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="resetPassword", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class resetPassword {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public resetPasswordRequestDTO request;
        
        public resetPassword() {
        }
        
        public resetPassword(resetPasswordRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="resetPasswordResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class resetPasswordResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public resetPasswordResponseDTO @return;
        
        public resetPasswordResponse() {
        }
        
        public resetPasswordResponse(resetPasswordResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="changePassword", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class changePassword {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public changePasswordRequestDTO request;
        
        public changePassword() {
        }
        
        public changePassword(changePasswordRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="changePasswordResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class changePasswordResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public changePasswordResponseDTO @return;
        
        public changePasswordResponse() {
        }
        
        public changePasswordResponse(changePasswordResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="verifyPasswordResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class verifyPasswordResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public verifyPasswordResponseDTO @return;
        
        public verifyPasswordResponse() {
        }
        
        public verifyPasswordResponse(verifyPasswordResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="getCacheValidity", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class getCacheValidity {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCacheValidityRequestDTO request;
        
        public getCacheValidity() {
        }
        
        public getCacheValidity(getCacheValidityRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="getCacheValidityResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class getCacheValidityResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCacheValidityResponseDTO @return;
        
        public getCacheValidityResponse() {
        }
        
        public getCacheValidityResponse(getCacheValidityResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class errorInfoDTO {
        
        private int errorCodeField;
        
        private string errorMessageField;
        
        private bool isErrorField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public bool isError {
            get {
                return this.isErrorField;
            }
            set {
                this.isErrorField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class resetPasswordRequestDTO {
        
        private string usernameField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class changePasswordResponseDTO {
        
        private byte[] certificateField;
        
        private bool changePasswordOkField;
        
        private errorInfoDTO errorInfoField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", Order=0)]
        public byte[] certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public bool changePasswordOk {
            get {
                return this.changePasswordOkField;
            }
            set {
                this.changePasswordOkField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class verifyPasswordRequestDTO {
        
        private string passwordField;
        
        private string usernameField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class verifyPasswordResponseDTO {
        
        private errorInfoDTO errorInfoField;
        
        private System.DateTime pwdExpireDateField;
        
        private bool validField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public System.DateTime pwdExpireDate {
            get {
                return this.pwdExpireDateField;
            }
            set {
                this.pwdExpireDateField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public bool valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class checkCertificateRequestDTO {
        
        private string aliasField;
        
        private long serialNumberField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public long serialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class checkCertificateResponseDTO {
        
        private errorInfoDTO errorInfoField;
        
        private bool validField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public bool valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class getCertificateRequestDTO {
        
        private string usernameField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class getCertificateResponseDTO {
        
        private byte[] certificateField;
        
        private errorInfoDTO errorInfoField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", Order=0)]
        public byte[] certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class getCacheValidityRequestDTO {
        
        private string usernameField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://service.mmg.telleza.com/")]
    public class getCacheValidityResponseDTO {
        
        private int cacheValidityField;
        
        private errorInfoDTO errorInfoField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public int cacheValidity {
            get {
                return this.cacheValidityField;
            }
            set {
                this.cacheValidityField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public errorInfoDTO errorInfo {
            get {
                return this.errorInfoField;
            }
            set {
                this.errorInfoField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="verifyPassword", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class verifyPassword {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public verifyPasswordRequestDTO request;
        
        public verifyPassword() {
        }
        
        public verifyPassword(verifyPasswordRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="checkCertificate", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class checkCertificate {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public checkCertificateRequestDTO request;
        
        public checkCertificate() {
        }
        
        public checkCertificate(checkCertificateRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="checkCertificateResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class checkCertificateResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public checkCertificateResponseDTO @return;
        
        public checkCertificateResponse() {
        }
        
        public checkCertificateResponse(checkCertificateResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="getCertificate", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class getCertificate {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCertificateRequestDTO request;
        
        public getCertificate() {
        }
        
        public getCertificate(getCertificateRequestDTO request) {
            this.request = request;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="getCertificateResponse", WrapperNamespace="http://service.mmg.telleza.com/", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class getCertificateResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://service.mmg.telleza.com/", Order=0)]
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCertificateResponseDTO @return;
        
        public getCertificateResponse() {
        }
        
        public getCertificateResponse(getCertificateResponseDTO @return) {
            this.@return = @return;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MMGServiceClient : System.ServiceModel.ClientBase<MMGService>, MMGService {
        
        public MMGServiceClient() {
        }
        
        public MMGServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MMGServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MMGServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MMGServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.resetPasswordResponse MMGService.resetPassword(ServiceReference.resetPassword request) {
            return base.Channel.resetPassword(request);
        }
        
        public ServiceReference.resetPasswordResponseDTO resetPassword(ServiceReference.resetPasswordRequestDTO request) {
            ServiceReference.resetPassword inValue = new ServiceReference.resetPassword();
            inValue.request = request;
            ServiceReference.resetPasswordResponse retVal = ((ServiceReference.MMGService)(this)).resetPassword(inValue);
            return retVal.@return;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.changePasswordResponse MMGService.changePassword(ServiceReference.changePassword request) {
            return base.Channel.changePassword(request);
        }
        
        public ServiceReference.changePasswordResponseDTO changePassword(ServiceReference.changePasswordRequestDTO request) {
            ServiceReference.changePassword inValue = new ServiceReference.changePassword();
            inValue.request = request;
            ServiceReference.changePasswordResponse retVal = ((ServiceReference.MMGService)(this)).changePassword(inValue);
            return retVal.@return;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.verifyPasswordResponse MMGService.verifyPassword(ServiceReference.verifyPassword request) {
            return base.Channel.verifyPassword(request);
        }
        
        public ServiceReference.verifyPasswordResponseDTO verifyPassword(ServiceReference.verifyPasswordRequestDTO request) {
            ServiceReference.verifyPassword inValue = new ServiceReference.verifyPassword();
            inValue.request = request;
            ServiceReference.verifyPasswordResponse retVal = ((ServiceReference.MMGService)(this)).verifyPassword(inValue);
            return retVal.@return;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.checkCertificateResponse MMGService.checkCertificate(ServiceReference.checkCertificate request) {
            return base.Channel.checkCertificate(request);
        }
        
        public ServiceReference.checkCertificateResponseDTO checkCertificate(ServiceReference.checkCertificateRequestDTO request) {
            ServiceReference.checkCertificate inValue = new ServiceReference.checkCertificate();
            inValue.request = request;
            ServiceReference.checkCertificateResponse retVal = ((ServiceReference.MMGService)(this)).checkCertificate(inValue);
            return retVal.@return;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.getCertificateResponse MMGService.getCertificate(ServiceReference.getCertificate request) {
            return base.Channel.getCertificate(request);
        }
        
        public ServiceReference.getCertificateResponseDTO getCertificate(ServiceReference.getCertificateRequestDTO request) {
            ServiceReference.getCertificate inValue = new ServiceReference.getCertificate();
            inValue.request = request;
            ServiceReference.getCertificateResponse retVal = ((ServiceReference.MMGService)(this)).getCertificate(inValue);
            return retVal.@return;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ServiceReference.getCacheValidityResponse MMGService.getCacheValidity(ServiceReference.getCacheValidity request) {
            return base.Channel.getCacheValidity(request);
        }
        
        public ServiceReference.getCacheValidityResponseDTO getCacheValidity(ServiceReference.getCacheValidityRequestDTO request) {
            ServiceReference.getCacheValidity inValue = new ServiceReference.getCacheValidity();
            inValue.request = request;
            ServiceReference.getCacheValidityResponse retVal = ((ServiceReference.MMGService)(this)).getCacheValidity(inValue);
            return retVal.@return;
        }
    }
}

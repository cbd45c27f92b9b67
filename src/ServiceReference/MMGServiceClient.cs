using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ServiceReference {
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

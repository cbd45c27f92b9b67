namespace TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Exception1", Namespace="http://ws.quavetia.example")]
    public partial class Exception1 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private Exception ExceptionField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public Exception Exception {
            get {
                return this.ExceptionField;
            }
            set {
                this.ExceptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Xml.Serialization.XmlRootAttribute(IsNullable=false)]
    [System.Xml.Serialization.XmlSchemaProviderAttribute("ExportSchema")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class Exception : object, System.Xml.Serialization.IXmlSerializable {
        
        private System.Xml.XmlNode[] nodesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlNode[] Nodes {
            get {
                return this.nodesField;
            }
            set {
                this.nodesField = value;
            }
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            this.Nodes = System.Runtime.Serialization.XmlSerializableServices.ReadNodes(reader);
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            System.Runtime.Serialization.XmlSerializableServices.WriteNodes(writer, this.Nodes);
        }
        
        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
        
        public static System.Xml.XmlQualifiedName ExportSchema(System.Xml.Schema.XmlSchemaSet schemas) {
            System.Runtime.Serialization.XmlSerializableServices.AddDefaultSchema(schemas, Exception.typeName);
            return Exception.typeName;
        }
        private static System.Xml.XmlQualifiedName typeName = new System.Xml.XmlQualifiedName("Exception", "http://ws.quavetia.example");
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendMessageS", WrapperNamespace="http://ws.quavetia.example", IsWrapped=true)]
    public partial class sendMessageS {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=0)]
        public string servizio;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=1)]
        public string mittente;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=2)]
        public string hl7Buffer;
        
        public sendMessageS() {
        }
        
        public sendMessageS(string servizio, string mittente, string hl7Buffer) {
            this.servizio = servizio;
            this.mittente = mittente;
            this.hl7Buffer = hl7Buffer;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendMessageSResponse", WrapperNamespace="http://ws.quavetia.example", IsWrapped=true)]
    public partial class sendMessageSResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=0)]
        public string @return;
        
        public sendMessageSResponse() {
        }
        
        public sendMessageSResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendMessageA", WrapperNamespace="http://ws.quavetia.example", IsWrapped=true)]
    public partial class sendMessageA {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=0)]
        public string servizio;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=1)]
        public string mittente;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=2)]
        public string hl7Buffer;
        
        public sendMessageA() {
        }
        
        public sendMessageA(string servizio, string mittente, string hl7Buffer) {
            this.servizio = servizio;
            this.mittente = mittente;
            this.hl7Buffer = hl7Buffer;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="sendMessageAResponse", WrapperNamespace="http://ws.quavetia.example", IsWrapped=true)]
    public partial class sendMessageAResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.quavetia.example", Order=0)]
        public string @return;
        
        public sendMessageAResponse() {
        }
        
        public sendMessageAResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AmperePortTypeClient : System.ServiceModel.ClientBase<AmperePortType>, AmperePortType {
        
        public AmperePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendMessageSResponse AmperePortType.sendMessageS(sendMessageS request) {
            return base.Channel.sendMessageS(request);
        }
        
        public string sendMessageS(string servizio, string mittente, string hl7Buffer) {
            sendMessageS inValue = new sendMessageS();
            inValue.servizio = servizio;
            inValue.mittente = mittente;
            inValue.hl7Buffer = hl7Buffer;
            sendMessageSResponse retVal = ((AmperePortType)(this)).sendMessageS(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendMessageAResponse AmperePortType.sendMessageA(sendMessageA request) {
            return base.Channel.sendMessageA(request);
        }
        
        public string sendMessageA(string servizio, string mittente, string hl7Buffer) {
            sendMessageA inValue = new sendMessageA();
            inValue.servizio = servizio;
            inValue.mittente = mittente;
            inValue.hl7Buffer = hl7Buffer;
            sendMessageAResponse retVal = ((AmperePortType)(this)).sendMessageA(inValue);
            return retVal.@return;
        }
    }
}

using System;
using System.ServiceModel;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference
{
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws", ConfigurationName="ServiceReference.AmperePortType")]
    public interface AmperePortType
    {
        
        // CODEGEN: Generazione di un contratto di messaggio perché l'operazione sendMessageS non ha parametri restituiti con wrapping.
        [System.ServiceModel.OperationContractAttribute(Action="urn:sendMessageS", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Exception1), Action="urn:sendMessageS", Name="Exception", Namespace="http://ws.quavetia.tn.it")]
        sendMessageSResponse sendMessageS(sendMessageS request);
        
        // CODEGEN: Generazione di un contratto di messaggio perché l'operazione sendMessageA non ha parametri restituiti con wrapping.
        [System.ServiceModel.OperationContractAttribute(Action="urn:sendMessageA", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Exception1), Action="urn:sendMessageA", Name="Exception", Namespace="http://ws.quavetia.tn.it")]
        sendMessageAResponse sendMessageA(sendMessageA request);
    }
}

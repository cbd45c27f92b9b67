using System.CodeDom.Compiler;
using System.ServiceModel;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://service.mmg.telleza.com/", ConfigurationName = "ServiceReference.MMGService")]
    public interface MMGService
    {
        [OperationContract(Action = "resetPassword", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        resetPasswordResponse resetPassword(resetPassword request);

        [OperationContract(Action = "changePassword", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        changePasswordResponse changePassword(changePassword request);

        [OperationContract(Action = "verifyPassword", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        verifyPasswordResponse verifyPassword(verifyPassword request);

        [OperationContract(Action = "checkCertificate", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        checkCertificateResponse checkCertificate(checkCertificate request);

        [OperationContract(Action = "getCertificate", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        getCertificateResponse getCertificate(getCertificate request);

        [OperationContract(Action = "getCacheValidity", ReplyAction = "*")]
        [XmlSerializerFormat]
        [return: MessageParameter(Name = "return")]
        getCacheValidityResponse getCacheValidity(getCacheValidity request);
    }
}

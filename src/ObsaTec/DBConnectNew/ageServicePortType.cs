namespace ObsaTec.DBConnectNew {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schema.example.com", ConfigurationName="DBConnectNew.ageServicePortType")]
    public interface ageServicePortType
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:ageService/getAge", ReplyAction="*")]
        System.IAsyncResult BegingetAge(ObsaTec.DBConnectNew.getAgeRequest request, System.AsyncCallback callback, object asyncState);
        
        ObsaTec.DBConnectNew.getAgeResponse EndgetAge(System.IAsyncResult result);
    }
}

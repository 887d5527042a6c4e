namespace WelroTro.ServSync {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Drasalix", ConfigurationName="ServSync.SynchronisationApiPortType")]
    public interface SynchronisationApiPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="Drasalix#hello", ReplyAction="*")]
        WelroTro.ServSync.helloResponse hello(WelroTro.ServSync.helloRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Drasalix#helloName", ReplyAction="*")]
        WelroTro.ServSync.helloNameResponse helloName(WelroTro.ServSync.helloNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Drasalix#getWithStatut", ReplyAction="*")]
        WelroTro.ServSync.getWithStatutResponse getWithStatut(WelroTro.ServSync.getWithStatutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Drasalix#setWithStatut", ReplyAction="*")]
        WelroTro.ServSync.setWithStatutResponse setWithStatut(WelroTro.ServSync.setWithStatutRequest request);
    }
}

namespace WelroTro.ServSync {
    using System.Xml.Serialization;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="hello", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class helloRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string api_key;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string usermail;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string password;
        
        public helloRequest() {
        }
        
        public helloRequest(string api_key, string usermail, string password) {
            this.api_key = api_key;
            this.usermail = usermail;
            this.password = password;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="helloResponse", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class helloResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public helloResponse() {
        }
        
        public helloResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="helloName", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class helloNameRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string api_key;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string usermail;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string name;
        
        public helloNameRequest() {
        }
        
        public helloNameRequest(string api_key, string usermail, string password, string name) {
            this.api_key = api_key;
            this.usermail = usermail;
            this.password = password;
            this.name = name;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="helloNameResponse", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class helloNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public helloNameResponse() {
        }
        
        public helloNameResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWithStatut", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class getWithStatutRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string api_key;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string usermail;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string statut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public bool compressed;
        
        public getWithStatutRequest() {
        }
        
        public getWithStatutRequest(string api_key, string usermail, string password, string statut, bool compressed) {
            this.api_key = api_key;
            this.usermail = usermail;
            this.password = password;
            this.statut = statut;
            this.compressed = compressed;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWithStatutResponse", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class getWithStatutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public getWithStatutResponse() {
        }
        
        public getWithStatutResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setWithStatut", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class setWithStatutRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string api_key;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string usermail;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="")]
        public string password;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string statut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string xml;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public bool compressed;
        
        public setWithStatutRequest() {
        }
        
        public setWithStatutRequest(string api_key, string usermail, string password, string statut, string xml, bool compressed) {
            this.api_key = api_key;
            this.usermail = usermail;
            this.password = password;
            this.statut = statut;
            this.xml = xml;
            this.compressed = compressed;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setWithStatutResponse", WrapperNamespace="Drasalix", IsWrapped=true)]
    public partial class setWithStatutResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public setWithStatutResponse() {
        }
        
        public setWithStatutResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface SynchronisationApiPortTypeChannel : SynchronisationApiPortType, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SynchronisationApiPortTypeClient : System.ServiceModel.ClientBase<SynchronisationApiPortType>, SynchronisationApiPortType {
        
        public SynchronisationApiPortTypeClient() {
        }
        
        public SynchronisationApiPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SynchronisationApiPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SynchronisationApiPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SynchronisationApiPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WelroTro.ServSync.helloResponse WelroTro.ServSync.SynchronisationApiPortType.hello(WelroTro.ServSync.helloRequest request) {
            return base.Channel.hello(request);
        }
        
        public string hello(string api_key, string usermail, string password) {
            WelroTro.ServSync.helloRequest inValue = new WelroTro.ServSync.helloRequest();
            inValue.api_key = api_key;
            inValue.usermail = usermail;
            inValue.password = password;
            WelroTro.ServSync.helloResponse retVal = ((WelroTro.ServSync.SynchronisationApiPortType)(this)).hello(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WelroTro.ServSync.helloNameResponse WelroTro.ServSync.SynchronisationApiPortType.helloName(WelroTro.ServSync.helloNameRequest request) {
            return base.Channel.helloName(request);
        }
        
        public string helloName(string api_key, string usermail, string password, string name) {
            WelroTro.ServSync.helloNameRequest inValue = new WelroTro.ServSync.helloNameRequest();
            inValue.api_key = api_key;
            inValue.usermail = usermail;
            inValue.password = password;
            inValue.name = name;
            WelroTro.ServSync.helloNameResponse retVal = ((WelroTro.ServSync.SynchronisationApiPortType)(this)).helloName(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WelroTro.ServSync.getWithStatutResponse WelroTro.ServSync.SynchronisationApiPortType.getWithStatut(WelroTro.ServSync.getWithStatutRequest request) {
            return base.Channel.getWithStatut(request);
        }
        
        public string getWithStatut(string api_key, string usermail, string password, string statut, bool compressed) {
            WelroTro.ServSync.getWithStatutRequest inValue = new WelroTro.ServSync.getWithStatutRequest();
            inValue.api_key = api_key;
            inValue.usermail = usermail;
            inValue.password = password;
            inValue.statut = statut;
            inValue.compressed = compressed;
            WelroTro.ServSync.getWithStatutResponse retVal = ((WelroTro.ServSync.SynchronisationApiPortType)(this)).getWithStatut(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WelroTro.ServSync.setWithStatutResponse WelroTro.ServSync.SynchronisationApiPortType.setWithStatut(WelroTro.ServSync.setWithStatutRequest request) {
            return base.Channel.setWithStatut(request);
        }
        
        public string setWithStatut(string api_key, string usermail, string password, string statut, string xml, bool compressed) {
            WelroTro.ServSync.setWithStatutRequest inValue = new WelroTro.ServSync.setWithStatutRequest();
            inValue.api_key = api_key;
            inValue.usermail = usermail;
            inValue.password = password;
            inValue.statut = statut;
            inValue.xml = xml;
            inValue.compressed = compressed;
            WelroTro.ServSync.setWithStatutResponse retVal = ((WelroTro.ServSync.SynchronisationApiPortType)(this)).setWithStatut(inValue);
            return retVal.@return;
        }
    }
}

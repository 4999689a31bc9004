namespace PriveNex.RSWebSetup {
    using System;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RSWebSetup.SetupSoap")]
    public interface SetupSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/NoOp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string NoOp();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetVersion(string licenceID, string hash);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CanRunInstaller", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool CanRunInstaller(string installerVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetFileListWithHash", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FileAndHash[] GetFileListWithHash(string versionNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetFileList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetFileList(string versionNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetFileHash", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetFileHashResponse GetFileHash(GetFileHashRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetFileResponse GetFile(GetFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/WebLicence", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void WebLicence(string version, string action, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IsPriveNexInstalled", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string IsPriveNexInstalled(string uniqueString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InstalledPing", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void InstalledPing(string uniqueString);
    }
}

namespace PriveNex.RSWebSaving {
    using System;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RSWebSaving.SetupSoap")]
    public interface SetupSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/NoOp2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string NoOp2();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetVersion2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetVersion2(string licenceID, string hash);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetTemplateFiles_deprecated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetTemplateFiles_deprecated(string id, string user, string pass, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSketch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetSketch(string id, string user, string pass, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSketchInfo_deprecated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetSketchInfo_deprecated(string id, string user, string pass, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSketchNameByID_deprecated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetSketchNameByID_deprecated(string id, string user, string pass, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveSketch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SaveSketch(string id, string sketchData, string name, string thumbNail, string user, string pass, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetThumbNailByID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void GetThumbNailByID(string id);
    }
}

using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Windows.Forms;

namespace PriveNex.RSWebSaving
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SetupSoapClient : System.ServiceModel.ClientBase<SetupSoap>, SetupSoap
    {
        
        public SetupSoapClient() 
        {
        }
        
        public SetupSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public SetupSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SetupSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SetupSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public string NoOp2()
        {
            return base.Channel.NoOp2();
        }
        
        public string GetVersion2(string licenceID, string hash)
        {
            return base.Channel.GetVersion2(licenceID, hash);
        }
        
        public string[] GetTemplateFiles_deprecated(string id, string user, string pass, string token)
        {
            return base.Channel.GetTemplateFiles_deprecated(id, user, pass, token);
        }
        
        public string[] GetSketch(string id, string user, string pass, string token)
        {
            return base.Channel.GetSketch(id, user, pass, token);
        }
        
        public string[] GetSketchInfo_deprecated(string id, string user, string pass, string token)
        {
            return base.Channel.GetSketchInfo_deprecated(id, user, pass, token);
        }
        
        public string GetSketchNameByID_deprecated(string id, string user, string pass, string token)
        {
            return base.Channel.GetSketchNameByID_deprecated(id, user, pass, token);
        }
        
        public void SaveSketch(string id, string sketchData, string name, string thumbNail, string user, string pass, string token)
        {
            base.Channel.SaveSketch(id, sketchData, name, thumbNail, user, pass, token);
        }
        
        public void GetThumbNailByID(string id)
        {
            base.Channel.GetThumbNailByID(id);
        }
    }
}

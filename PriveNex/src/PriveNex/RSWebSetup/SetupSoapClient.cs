using System.ComponentModel;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Windows.Forms;

namespace PriveNex.RSWebSetup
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
        
        public string NoOp()
        {
            return base.Channel.NoOp();
        }
        
        public string GetVersion(string licenceID, string hash)
        {
            return base.Channel.GetVersion(licenceID, hash);
        }
        
        public bool CanRunInstaller(string installerVersion)
        {
            return base.Channel.CanRunInstaller(installerVersion);
        }
        
        public FileAndHash[] GetFileListWithHash(string versionNumber)
        {
            return base.Channel.GetFileListWithHash(versionNumber);
        }
        
        public string[] GetFileList(string versionNumber)
        {
            return base.Channel.GetFileList(versionNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriveNex.RSWebSetup.GetFileHashResponse PriveNex.RSWebSetup.SetupSoap.GetFileHash(PriveNex.RSWebSetup.GetFileHashRequest request)
        {
            return base.Channel.GetFileHash(request);
        }
        
        public byte[] GetFileHash(string versionNumber, string fileName)
        {
            PriveNex.RSWebSetup.GetFileHashRequest inValue = new PriveNex.RSWebSetup.GetFileHashRequest();
            inValue.versionNumber = versionNumber;
            inValue.fileName = fileName;
            PriveNex.RSWebSetup.GetFileHashResponse retVal = ((PriveNex.RSWebSetup.SetupSoap)(this)).GetFileHash(inValue);
            return retVal.GetFileHashResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriveNex.RSWebSetup.GetFileResponse PriveNex.RSWebSetup.SetupSoap.GetFile(PriveNex.RSWebSetup.GetFileRequest request)
        {
            return base.Channel.GetFile(request);
        }
        
        public byte[] GetFile(string versionNumber, string fileName)
        {
            PriveNex.RSWebSetup.GetFileRequest inValue = new PriveNex.RSWebSetup.GetFileRequest();
            inValue.versionNumber = versionNumber;
            inValue.fileName = fileName;
            PriveNex.RSWebSetup.GetFileResponse retVal = ((PriveNex.RSWebSetup.SetupSoap)(this)).GetFile(inValue);
            return retVal.GetFileResult;
        }
        
        public void WebLicence(string version, string action, string key)
        {
            base.Channel.WebLicence(version, action, key);
        }
        
        public string IsPriveNexInstalled(string uniqueString)
        {
            return base.Channel.IsPriveNexInstalled(uniqueString);
        }

        public void InstalledPing(string uniqueString)
        {
            base.Channel.InstalledPing(uniqueString);
        }
    }
}

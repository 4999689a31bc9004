/*
 * Builds, on first use, one shared list of device signatures and one list of category names from
 * the embedded Chanalyzer.Signatures resources. The constructor reads the NumCategories and
 * NumDevices counts first. It then fetches indexed keys for each category and for each device's
 * name, category, images, info URL, scale factors and band, and finally sorts the devices by name.
 * The private constructor means the object is only reachable through Instance.
 */
namespace Chanalyzer {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    internal class SignatureCollection {
        #region Fields

        private static SignatureCollection _instance;

        internal List<DeviceSignature> deviceSigs;
        internal List<String> deviceCategories;

        /// <summary>
        /// A fixed '.' decimal separator lets Band parse the same way under any current culture.
        /// </summary>
        private NumberFormatInfo format;

        #endregion Fields

        #region Constructors

        private SignatureCollection() {
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            ResourceManager resMan = new ResourceManager("Chanalyzer.Signatures", execAssembly);

            format = new NumberFormatInfo();
            format.NumberDecimalSeparator = ".";

            /* add utm tracking info to url */
            String utmInfo = "?utm_campaign=Software&utm_medium=Chanalyzer." + Application.ProductVersion +
                "&utm_source=DeviceSig";

            deviceSigs = new List<DeviceSignature>();
            deviceCategories = new List<String>();

            // Both counts are stored as strings, so a missing or non-numeric key makes int.Parse
            // throw and construction fails.
            int numCategories = int.Parse(resMan.GetString("NumCategories"));
            int numDevices = int.Parse(resMan.GetString("NumDevices"));

            for(int i = 0; i < numCategories; i++) {
                deviceCategories.Add(resMan.GetString("Category" + i + "Name"));
            }

            for(int i = 0; i < numDevices; i++) {
                DeviceSignature sig = new DeviceSignature();
                try {
                    sig.Name = resMan.GetString("Device" + i + "Name");

                    String tempString = resMan.GetString("Device" + i + "Category");
                    if(tempString != null) {
                        // Category is optional; its integer is cast to the enum as is.
                        sig.Category = (DeviceSignature.Categories)int.Parse(tempString);
                    }

                    sig.Icon = (System.Drawing.Image)resMan.GetObject("Device" + i + "Icon");
                    sig.Profile = (System.Drawing.Image)resMan.GetObject("Device" + i + "Profile");
                    sig.InfoUrl = resMan.GetString("Device" + i + "Url");

                    // Each signature's URL gets the query suffix built above appended.
                    sig.InfoUrl += utmInfo;


                    tempString = resMan.GetString("Device" + i + "PixelsPerMhz");
                    if(tempString != null) {
                        sig.PixelsPerMhz = int.Parse(tempString);
                    }

                    tempString = resMan.GetString("Device" + i + "PixelsPerDbm");
                    if(tempString != null) {
                        sig.PixelsPerDbm = int.Parse(tempString);
                    }

                    tempString = resMan.GetString("Device" + i + "Band");
                    if(tempString != null) {
                        // Band can be fractional and is parsed with the '.' separator from format.
                        sig.Band = float.Parse(tempString, format);
                    }
                }
                finally {
                    // Devices whose name resource is absent are skipped, so the list can hold
                    // fewer than NumDevices entries.
                    if(sig.Name != null) {
                        deviceSigs.Add(sig);
                    }
                }
            }

            //sort
            bool change = false;
            // Bubble sort, ascending by String.Compare on Name, that repeats passes until one
            // makes no swap. For names B, A, C the first pass gives A, B, C and the second pass
            // confirms it. An empty or single-item list finishes after one pass.
            do {
                change = false;
                for(int folder = 0; folder < deviceSigs.Count - 1; folder++) {
                    if(String.Compare(deviceSigs[folder].Name, deviceSigs[folder + 1].Name) > 0) {
                        DeviceSignature temporarySig = deviceSigs[folder];
                        deviceSigs[folder] = deviceSigs[folder + 1];
                        deviceSigs[folder + 1] = temporarySig;
                        change = true;
                    }
                }
            } while(change);
        }

        #endregion Constructors

        #region Methods

        public static SignatureCollection Instance() {
            // Locking on the type keeps two threads from both constructing the collection on first
            // call.
            lock(typeof(SignatureCollection)) {
                if(_instance == null) {
                    _instance = new SignatureCollection();
                }
                return _instance;
            }
        }

        #endregion Methods
    }
}

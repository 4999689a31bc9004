/*
 * Contract for the main window: it toggles the USB menu, lists open data views, opens and closes
 * views, and shows the device, upgrade and error dialogs.
 */
using System.Collections.Generic;

using RalnoVan.Core.IO;
using RalnoVan.WiSpy;

namespace Chanalyzer
{
    public interface IApplicationShell
    {
        bool UsbMenuEnable { get; set; }

        IEnumerable<IDataView> Views { get; }

        void OpenView(IFile dataFile, string description, string configName);

        void CloseView(IDataView dataView, bool allowCancel);

        List<Device> ShowDeviceForm();

        void ShowUpgradeNotice();

        void ShowErrorMessage(string message, params object[] args);
    }
}

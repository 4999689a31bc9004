/*
 * Exports this type as a Prism IModule through MEF, so the module loader can find it by that
 * interface. MEF fills the five imported fields (trace logger handler, settings accessor, app
 * info, playback interaction logger and license activator) when it composes the part.
 */
using System.ComponentModel.Composition;
using RalnoVan;
using RalnoVan.Chrome.ViewModels;
using RalnoVan.Chrome.ViewModels.MainWindow;
using RalnoVan.Chrome.ViewModels.ProvisioningMessage;
using RalnoVan.Chrome.Views;
using RalnoVan.ExceptionHandling;
using RalnoVan.Infrastructure.ChangeNotification.Views;
using RalnoVan.Infrastructure.Events;
using RalnoVan.Infrastructure.Services;
using RalnoVan.Infrastructure.Windows.Services;
using RalnoVan.LicenseModule.Interfaces;
using RalnoVan.LicenseModule.Services;
using RalnoVan.Model.Interfaces;
using RalnoVan.Model.Models;
using RalnoVan.ReportBuilder.Helpers;
using RalnoVan.ReportBuilder.Interfaces;
using RalnoVan.Services;
using RalnoVan.SweepClient.ViewModels;
using RalnoVan.SweepClient.Views;
using RalnoVan.SweepDeviceBase.Views;
using RalnoVan.Wifi.Factory;
using RalnoVan.Wifi.Filters.SecurityFilter;
using RalnoVan.WifiDataStore.Models.Graph;
using RalnoVan.WiSpy.Models;
using Microsoft.Practices.Prism.Modularity;

namespace Chanalyzer
{
	[Export(typeof(IModule))]
	public partial class ChanalyzerModuleDefinition : IModule
	{
		/// <summary>
		/// Imported fields are set by composition and not by a constructor, so they stay null until
		/// MEF has composed this object.
		/// </summary>
		[Import]
		private TraceTextFileLoggerHandler _traceLoggerHandler;

		[Import]
		private RalnoVan.Infrastructure.Interfaces.IAppSettingsAccessor _appSettingsAccessor;

		[Import]
		private ChanalyzerAppInfo _appInfo;

		[Import]
		private PlaybackInteractionLogger _playbackInteractionLogger;

		[Import]
		private RalnoVanLicenseActivator _licenseActivator;
	}
}

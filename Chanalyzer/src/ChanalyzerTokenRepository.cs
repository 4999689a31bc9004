/*
 * Exported to MEF as the provisioning ITokenRepository, so importers of that interface receive
 * this type, which holds a registry IO object.
 */
using System.ComponentModel.Composition;
using System.Security.Cryptography.X509Certificates;
using RalnoVan.Infrastructure.Interfaces;
using RalnoVan.Model;
using RalnoVan.Provisioning.Services;

namespace Chanalyzer
{
	[Export(typeof(RalnoVan.Provisioning.Services.ITokenRepository))]
	public partial class ChanalyzerTokenRepository : RalnoVan.Provisioning.Services.ITokenRepository
	{
		/// <summary>
		/// Because the field is readonly, it can be assigned only in a constructor or an
		/// initializer.
		/// </summary>
		private readonly IRegistryIO _registryIO;
	}
}

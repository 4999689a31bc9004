/*
 * A static class that declares no members, so it adds no extension methods.
 */
using RalnoVan.SweepDeviceBase;
using RalnoVan.WifiDataStore.Stores.Models;

namespace Chanalyzer.Helpers
{
	public static class DataModelExtensions
	{
	}
}

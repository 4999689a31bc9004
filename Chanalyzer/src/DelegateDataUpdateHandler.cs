/*
 * Declares a callback that takes one byte named viewUpdateBitMap and returns nothing.
 */
namespace Chanalyzer
{
	public delegate void DataUpdateDelegate(byte viewUpdateBitMap);
}

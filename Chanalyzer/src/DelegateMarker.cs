/*
 * Declares a callback that takes no arguments and returns nothing.
 */
namespace Chanalyzer
{
	public delegate void MarkerDelegate();
}

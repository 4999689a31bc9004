/*
 * Lists four data source kinds, numbered 0 to 3, ending with NONE.
 */
namespace Chanalyzer
{
    public enum DataSource
    {
        USB = 0,
        SOCKET = 1,
        FILE = 2,
        NONE = 3
    }
}

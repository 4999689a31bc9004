/*
 * Smallest contract for an open data view, exposing its file name.
 */
namespace Chanalyzer
{
    public interface IDataView
    {
        string FileName { get; }
    }
}

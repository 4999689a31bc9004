/*
 * Declares a single-method interface taking one integer, with nothing else here.
 */
namespace PriveNex.Source.Interfaces
{
    public interface ISymbolButton2
    {
        void AAA(int i);
    }
}

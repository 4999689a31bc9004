namespace PriveNex
{
    /// <summary>
    /// PriveNex Core
    /// </summary>
    public class NamespaceDoc
    {
    }
}

namespace PriveNex
{
    /// <summary>
    /// A form or panel that shows one named group of property information.
    /// </summary>
    public interface IPropertyInfoForm
    {
        string FormName { get; set; }
    }
}

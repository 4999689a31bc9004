namespace PriveNex.Forms
{
    public partial class PropertyInfoForm : System.Windows.Forms.Form
    {
        public PropertyInfoForm()
        {
        }
    }
}

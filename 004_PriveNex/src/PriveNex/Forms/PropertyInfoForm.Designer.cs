namespace PriveNex.Forms
{
    public partial class PropertyInfoForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PropertyInfoForm()
        {
        }
    }
}

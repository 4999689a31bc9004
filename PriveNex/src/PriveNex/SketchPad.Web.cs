namespace PriveNex
{
    /// <summary>
    /// Open and save of a web sketch: it is loaded from and saved to the web storage service at
    /// WebStorageURL through WebConnection. What fails (no service, the licence refused) is told
    /// in a message.
    /// </summary>
    public partial class SketchPad
    {
        partial void OpenFromWeb(ref bool opened)
        {
            WebSketchInfo info;
            try
            {
                info = PublicWebConnection.GetFromWeb(webStorageURL, document.WebSketchID, null);
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Message, "Cannot Open", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            Sketch sketch = info.Sketch;
            sketch.WebSketchID = info.WebSketchID;
            sketch.WebName = info.WebName;
            Document = sketch;
            if (info.Labels != null) LabelList = info.Labels;
            if (info.Areas != null) AreaList = info.Areas;
            if (info.Symbols != null) ApplicationSettings.DesktopSymbols = info.Symbols;
            opened = true;
        }

        partial void SaveToWeb()
        {
            string thumbnail;
            using (System.Drawing.Bitmap picture = document.ToBitmap(200, 200))
            using (System.IO.MemoryStream jpeg = new System.IO.MemoryStream())
            {
                picture.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                thumbnail = System.Convert.ToBase64String(jpeg.ToArray());
            }
            try
            {
                new WebConnection().SaveToWeb(webStorageURL, document.WebSketchID, document.ToBase64String(), thumbnail);
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Message, "Cannot Save", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            dirty = false;
        }
    }
}

namespace PriveNex
{
    /// <summary>
    /// Open and save of a web sketch: it is loaded from and saved to the web storage service at
    /// WebStorageURL through WebConnection. Built together with web saving (see README).
    /// </summary>
    public partial class SketchPad
    {
        partial void OpenFromWeb(ref bool opened)
        {
            WebSketchInfo info = PublicWebConnection.GetFromWeb(webStorageURL, document.WebSketchID, null);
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
            new WebConnection().SaveToWeb(webStorageURL, document.WebSketchID, document.ToBase64String(), thumbnail);
            dirty = false;
        }
    }
}

/*
 * Carries everything GetFromWeb gathers for one sketch: the raw service fields, the decoded Sketch
 * and the loaded libraries. Apart from WebSketchID, outside code can read the public values but
 * cannot set them.
 */
namespace PriveNex
{
    public class WebSketchInfo
    {
        internal string CompanyKey { get; set; }

        internal string SketchData { get; set; }

        public string WebName { get; internal set; }

        public string WebSketchID { get; set; }

        internal string AreasUrl { get; set; }

        internal string SymbolsUrl { get; set; }

        internal string LabelsUrl { get; set; }

        internal string Url { get; set; }

        public Sketch Sketch { get; internal set; }

        public LabelList Labels { get; internal set; }

        public AreaList Areas { get; internal set; }

        public ApplicationSettings.SmartLoadingSymbolLibrary Symbols { get; internal set; }
    }
}

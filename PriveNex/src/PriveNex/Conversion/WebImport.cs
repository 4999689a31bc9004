/*
 * Parses web-app sketch JSON into the Web* classes, then rebuilds it as a Sketch. It picks the
 * unit of measure, builds each area and then the loose lines through AreaBuilder, and adds free
 * labels and SVG symbols. Web coordinates are decimals divided by one million and scaled by the
 * Metric unit's PixelsPerUnit, whatever unit the sketch itself uses. Label positions are a focus
 * point plus a displacement scaled by the ending line's dimension-label height.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Script.Serialization;
using System.Runtime.Serialization.Json;
using PriveNex;
using PriveNex.UOMs;
namespace PriveNex.Conversion
{
    /// <summary>
    /// Turns a sketch saved by the web app as JSON into a PriveNex Sketch.
    /// </summary>
    public static class WebImport
    {
        public class WebLine
        {
            public WebPoint start { get; set; }
            public WebPoint end { get; set; }
            public decimal arcHeight { get; set; }
            public WebLabel lengthLabel { get; set; }
            public bool showLengthLabel { get; set; }
        }

        public class WebArea
        {
            public WebLine[] lines { get; set; }
            public decimal multiplier { get; set; }
            public bool showTextLabel { get; set; }
            public bool showPerimeterLabel { get; set; }
            public bool showAreaLabel { get; set; }
            public WebLabel textLabel { get; set; }
            public WebLabel areaLabel { get; set; }

        }

        public class WebPoint
        {
            public decimal x { get; set; }
            public decimal y { get; set; }
            /// <summary>
            /// Math stays in decimal and only the result is cast to float, e.g. x = 2500000 at 10
            /// pixels per unit gives 25.
            /// </summary>
            public PointF AsPriveNexPoint
            {
                get
                {
                    // This projects web points into PriveNex coordinate space.
                    decimal xScaled = x / 1000000 * (decimal)Metric.PixelsPerUnit;
                    decimal yScaled = y / 1000000 * (decimal)Metric.PixelsPerUnit;

                    return new PointF((float)xScaled, (float)yScaled);
                }
            }
        }

        public class WebSketch
        {
            public decimal x { get; set; }
            public decimal y { get; set; }
            public WebLine[] lineCollection { get; set; }
            public WebArea[] areaCollection { get; set; }
            public WebLabel[] labelCollection { get; set; }
            public WebSvg[] symbolCollection { get; set; }

            public WebOptions options { get; set; }
        }

        public class WebOptions
        {
            public int? baseUnit { get; set; }
            public string unitLabel { get; set; }
        }

        /// <summary>
        /// Selects which label OffsetLabel writes: the ending line's length label, the area name
        /// label or the area size label.
        /// </summary>
        private enum OffsetType
        {
            Line,
            AreaName,
            AreaSize
        }

        public class WebLabel
        {
            public int type { get; set; }
            public string text { get; set; }
            public WebPoint focus { get; set; }
            public WebPoint displacement { get; set; }
        }

        public class WebSvg
        {
            public Guid id { get; set; }
            public string name { get; set; }
            public string path { get; set; }
            public Single width { get; set; }
            public Single height { get; set; }
            public WebPoint focus { get; set; }
            public Single scale { get; set; }
            public Single angle { get; set; }
        }

        static public WebSketch Import(string Json)
        {
            WebSketch Sketch = ConvertFromJSON<WebSketch>(Json);

            return Sketch;
        }

        /// <summary>
        /// Used by AsPriveNexPoint for web-to-pixel scaling, independent of the sketch UOM chosen
        /// in Convert.
        /// </summary>
        static public UOM Metric = new Metric();

        static public Sketch Convert(string Json)
        {
            WebSketch WebSketch = Import(Json);
            var sketch = new Sketch();
            sketch.SketchID = 690000069;

            // With no baseUnit, the unit follows whether the current region is metric. Otherwise a
            // baseUnit of exactly 1000000 means Metric, and any other value means Standard.
            if (WebSketch.options == null || WebSketch.options.baseUnit == null) {
                sketch.UOM = System.Globalization.RegionInfo.CurrentRegion.IsMetric
                    ? new Metric()
                    : (UOM) new Standard()
                    ;
            } else {
                sketch.UOM = WebSketch.options.baseUnit == 1000000
                    ? new Metric()
                    : (UOM) new Standard()
                    ;
            }

            // Each area gets its own AreaBuilder. The loose lines then go through one more AddArea
            // call with no area, which leaves them as an open chain.
            foreach (var Area in WebSketch.areaCollection)
            {
                AddArea(sketch, Area, null);
            }

            AddArea(sketch, null, WebSketch.lineCollection);

            AddLabels(sketch, WebSketch.labelCollection);

            AddSvgSymbols(sketch, WebSketch.symbolCollection);

            return sketch;
        }

        /// <summary>
        /// Width and height are scaled by scale as a percentage and are not converted like the
        /// location, e.g. 200 x 100 at scale 50 gives 100 x 50. The angle goes to Rotation
        /// unchanged.
        /// </summary>
        static private void AddSvgSymbols(Sketch sketch, WebSvg[] webSvgs)
        {
            if (webSvgs == null)
                return;

            foreach (var item in webSvgs) {
                var svg = new SvgObject(item.path);
                var rsSymbol = new ContainerControl(sketch, svg);                
                
                rsSymbol.Location = item.focus.AsPriveNexPoint;
                rsSymbol.Size = new SizeF(item.width * item.scale / 100, item.height * item.scale / 100);
                rsSymbol.Rotation = item.angle;
            }
        }

        /// <summary>
        /// Each free label takes its text and focus position only; its displacement and type are
        /// not read here.
        /// </summary>
        private static void AddLabels(Sketch sketch, WebLabel[] webLabels)
        {
            foreach (var webLabel in webLabels) {
                var rsLabel = new Label(sketch);

                rsLabel.Text = webLabel.text;
                rsLabel.Location = webLabel.focus.AsPriveNexPoint;
            }

        }

        /// <summary>
        /// Builds a closed area from area.lines, or an open chain from the given lines when area is
        /// null. Only the first line's start seeds the builder, and each later line continues from
        /// the previous end, so its own start is not read. For an area the last segment is passed
        /// as final, so it must end within 0.0001 of the first start or AreaBuilder throws.
        /// </summary>
        private static void AddArea(Sketch sketch, WebArea area, WebLine[] lines)
        {
            bool IsArea = (area != null);

            if (area != null)
                lines = area.lines;
            if (lines.Length == 0)
                return;

            var myAreaBuilder = new AreaBuilder(sketch);
            if ((area != null) && (lines.Length < 2))
                throw new Exception("Area must have at least 2 lines");
            for (var i = 0; i < lines.Length; i++) {
                var line = lines[i];
                var startPoint = line.start.AsPriveNexPoint;
                var endPoint = line.end.AsPriveNexPoint;

                if (i == 0)
                    myAreaBuilder.SetAreaStartingPoint(startPoint);

                var isLastSegment = IsArea && (i == lines.Length - 1);

                myAreaBuilder.AddNextPoint(endPoint, true, isLastSegment);

                // Placed right after each line is added, because OffsetLabel targets the area's
                // EndingLine at the time of the call.
                OffsetLabel(myAreaBuilder, line.lengthLabel, OffsetType.Line);
                // Wrapping the arc height in a WebPoint scales it like an x coordinate, e.g.
                // 500000 at 10 pixels per unit gives 5.
                if (line.arcHeight != 0) {
                    var point = new WebPoint { x = line.arcHeight };
                    myAreaBuilder.GetArea().EndingLine.ArcHeight = point.AsPriveNexPoint.X;
                }
            }

            // The name and size offsets use the ending line's label height as scale, and they run
            // after all lines exist.
            if (IsArea) {
                OffsetLabel(myAreaBuilder, area.textLabel, OffsetType.AreaName);
                OffsetLabel(myAreaBuilder, area.areaLabel, OffsetType.AreaSize);

                var rsArea = myAreaBuilder.GetArea();
                rsArea.Name = area.textLabel.text;
                rsArea.Multiplier = (float)area.multiplier;
            }
        }

        /// <summary>
        /// Places the label at focus plus displacement, with displacement in multiples of the
        /// ending line's dimension-label height. For example, a focus of (10,20) pixels,
        /// displacement (1,-2) and height 12 give (22,-4).
        /// </summary>
        private static void OffsetLabel(AreaBuilder areaBuilder, WebLabel webLabel, OffsetType offsetType)
        {
            var focus = new WebPoint { x = webLabel.focus.x, y = webLabel.focus.y };
            var focuspf = focus.AsPriveNexPoint;
            var line = areaBuilder.GetArea().EndingLine;
            var scale = line.dimensionLabel.Height;

            var adjusted = new PointF(
                focuspf.X + (float) webLabel.displacement.x*scale,
                focuspf.Y + (float) webLabel.displacement.y*scale
            );


            if (offsetType == OffsetType.Line)
                areaBuilder.GetArea().EndingLine.dimensionLabel.OffsetLocation = adjusted;
            else if (offsetType == OffsetType.AreaName)
                areaBuilder.GetArea().NameLabel.OffsetLocation = adjusted;
            else if (offsetType == OffsetType.AreaSize)
                areaBuilder.GetArea().DimensionLabel.OffsetLocation = adjusted;
        }

        /// <summary>
        /// JavaScriptSerializer maps JSON keys onto T's public settable properties.
        /// </summary>
        public static T ConvertFromJSON<T>(string json)
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            return js.Deserialize<T>(json);
        }
    }
}

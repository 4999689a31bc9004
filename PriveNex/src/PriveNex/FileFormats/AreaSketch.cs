/*
 * Builds a Sketch from AreaSketch XML given as a stream, a string or a parsed XmlDocument, and
 * every route ends in Import(XmlDocument). The loader walks the tree top-down. Each area element
 * under the root becomes an Area, each vectors element under it becomes a chain of lines, and each
 * line or arc element adds one Line that starts at the previous line's end, or at the last move
 * offset when there is none. Lengths come from dim values and directions from compass letters,
 * turned into screen angles where 0 is east and Y grows downward.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Globalization;
using PriveNex.FileFormats;
using PriveNex.Automatic_Updates;

namespace PriveNex.FileFormats
{
    /// <summary>
    /// Implements the AreaSketch file format.
    /// </summary>
    class AreaSketch
    {
        #region Public Fields / Constants
        public const string FormatDescription = "AreaSketch XML Document";
        public const string DefaultExtension = "xml";
        #endregion

        #region Public Methods
        /// <summary>
        /// Imports a stream in the AreaSketch XML format into the sketch.
        /// </summary>
        /// <param name="input">The stream from which to import the data.</param>
        /// <param name="leaveOpen">True if the stream should be left open after importing.</param>
        public static Sketch Import(Stream input, bool leaveOpen)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, loading does not resolve external DTDs or entities
            // that the input refers to.
            doc.XmlResolver = null;
            // Load reads the whole stream before it is closed; malformed XML makes Load throw, and
            // the stream then stays open even when leaveOpen is false.
            doc.Load(input);
            if (!leaveOpen)
            {
                input.Close();
            }
            return Import(doc);
        }

        public static Sketch Import(String areaSketchXML)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(areaSketchXML);
            return Import(doc);
        }

        /// <summary>
        /// Imports a document in the AreaSketch XML format into a new sketch.
        /// </summary>
        /// <param name="areaSketchXMLDocument">The document from which to import the data.</param>
        public static Sketch Import(XmlDocument areaSketchXMLDocument)
        {
            Sketch returnValue = new Sketch();
            // Only the root's direct children are inspected, and the root element's own name is
            // not checked.
            LoadSketchDocFromAS(areaSketchXMLDocument.DocumentElement, returnValue);
            return returnValue;
        }
        #endregion

        #region AreaSketch Saved File Loader

        private static void LoadSketchDocFromAS(XmlNode node, Sketch sketch)
        {
            if (node.HasChildNodes)
            {
                node = node.FirstChild;
                while (node != null)
                {
                    // Children other than area are skipped; each area element gets its own new
                    // Area built with this sketch, and nothing is kept here once it is filled.
                    if (node.Name == "area")
                    {
                        LoadAreaFromAS(node, new Area(sketch));
                    }
                    node = node.NextSibling;
                }
            }
        }

        private static void LoadAreaFromAS(XmlNode node, Area area)
        {
            if (node.HasChildNodes)
            {
                node = node.FirstChild;
                while (node != null)
                {
                    // If several name elements appear, the last one wins.
                    if (node.Name == "name")
                    {
                        area.Name = node.InnerText;
                    }
                    // Each vectors element is loaded on its own, so its first line starts from its
                    // own move offset rather than continuing an earlier vectors chain.
                    if (node.Name == "vectors")
                    {
                        LoadLinesFromAS(node, area);
                    }
                    node = node.NextSibling;
                }
            }
        }

        private static void LoadLinesFromAS(XmlNode node, Area area)
        {
            if (node.HasChildNodes)
            {
                // lastLine carries the chain: each line or arc starts at its end, so the lines of
                // one vectors element form a connected path.
                Line lastLine = null;

                node = node.FirstChild;
                PointF initialPoint = new PointF(0, 0);

                while (node != null)
                {
                    // A move matters only while lastLine is null, because later lines start from
                    // lastLine's end; a move after the first line has no effect unless a null
                    // result has reset the chain.
                    if (node.Name == "move")
                    {
                        initialPoint = LoadInitialPointFromAS(node);
                    }
                    if (node.Name == "arc")
                    {
                        // A null result, from an arc without a cord or a line without a usable
                        // segment, sets lastLine to null, so the next element restarts at
                        // initialPoint.
                        lastLine = LoadArcFromAS(node, area, lastLine, initialPoint);
                    }
                    if (node.Name == "line")
                    {
                        lastLine = LoadLineFromAS(node, area, lastLine, initialPoint);
                    }
                    node = node.NextSibling;
                }
            }
        }

        /// <summary>
        /// Reads the offset of a move from its first segment that has children; a move without one
        /// yields the origin.
        /// </summary>
        private static PointF LoadInitialPointFromAS(XmlNode node)
        {
            if (node.HasChildNodes)
            {
                node = node.FirstChild;
                while (node != null)
                {
                    if (node.Name == "segment")
                    {
                        if (node.HasChildNodes)
                        {
                            float dim = 0;
                            float X = 0;
                            float Y = 0;

                            XmlNode subnode = node.FirstChild;

                            while (subnode != null)
                            {
                                // dim must come before dir, since dir applies the dim read so far;
                                // a dir placed before dim uses 0.
                                if (subnode.Name == "dim")
                                {
                                    dim = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                }

                                if (subnode.Name == "dir")
                                {
                                    // Each dir sets one axis, so <dim>10</dim><dir>W</dir> gives
                                    // (-10, 0), and N gives negative Y; any other letter,
                                    // including a diagonal, leaves both axes unchanged.
                                    switch (subnode.InnerText)
                                    {
                                        case "N":
                                            Y = -1 * dim;
                                            break;
                                        case "S":
                                            Y = dim;
                                            break;
                                        case "E":
                                            X = dim;
                                            break;
                                        case "W":
                                            X = -1 * dim;
                                            break;
                                    }
                                }
                                subnode = subnode.NextSibling;
                            }

                            // Returns at the first segment with children, so later segments of the
                            // same move are ignored.
                            return new PointF(X, Y);
                        }
                    }

                    node = node.NextSibling;
                }
            }
            return new PointF(0, 0);
        }

        /// <summary>
        /// Loads an arc as the straight Line of its cord child, chained like any line, then stores
        /// the bulge in ArcHeight.
        /// </summary>
        private static Line LoadArcFromAS(XmlNode node, Area area, Line lastLine, PointF initialPoint)
        {
            if (node.HasChildNodes)
            {
                Boolean lineAdded = false;
                Line returnValue = new Line(new PointF(0, 0));
                String curve = "R";
                // Without curve or degree elements, the arc is treated as curve R with 180
                // degrees.
                float degree = 180;

                node = node.FirstChild;
                while (node != null)
                {
                    if (node.Name == "curve")
                    {
                        curve = node.InnerText;
                    }

                    if (node.Name == "degree")
                    {
                        degree = Convert.ToSingle(node.InnerText, CultureInfo.InvariantCulture);
                    }

                    // The cord may come before or after curve and degree, because the height is
                    // worked out only after the loop; with several cords, each is built from the
                    // same lastLine and the last one is kept.
                    if (node.Name == "cord")
                    {
                        returnValue = LoadLineFromAS(node, area, lastLine, initialPoint);
                        lineAdded = true;
                    }
                    node = node.NextSibling;
                }

                if (lineAdded)
                {
                    // ArcHeight is the sagitta: with chord c and angle d, apothem a =
                    // (c/2)/tan(d/2), radius r = sqrt((c/2)² + a²), and height = r - a. For c = 10
                    // and d = 90, a = 5 and height ≈ 2.07; at d = 180, a ≈ 0 and height = 5; at d
                    // = 270, a = -5 and height ≈ 12.07, the larger arc.
                    double cordLength = System.Math.Sqrt(System.Math.Pow(returnValue.Start.X - returnValue.End.X, 2) + System.Math.Pow(returnValue.Start.Y - returnValue.End.Y, 2));
                    double apothemLength = (cordLength / 2.0) / System.Math.Tan((System.Math.PI / 180.0) * (degree / 2.0));
                    returnValue.ArcHeight = System.Math.Sqrt(System.Math.Pow(cordLength / 2.0, 2) + System.Math.Pow(apothemLength, 2)) - apothemLength;
                    // Both branches negate the height for curve R, so the sign depends only on
                    // curve: R gives a negative height and any other value a positive one.
                    if (degree > 180)
                    {
                        if (curve == "R")
                        {
                            returnValue.ArcHeight = -1 * returnValue.ArcHeight;
                        }
                    }
                    else
                    {
                        if (curve == "R")
                        {
                            returnValue.ArcHeight = -1 * returnValue.ArcHeight;
                        }
                    }
                }

                // A null return tells LoadLinesFromAS to break the chain, both for an empty arc
                // element and for one without a cord.
                if (lineAdded)
                {
                    return returnValue;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Builds one Line from a line or cord element. The first segment with children sets the
        /// start and a first end, and each later segment moves the end further, so several segments
        /// collapse into one straight line; from (0,0), segments E 10 then N 5 give a line from
        /// (0,0) to (10,-5).
        /// </summary>
        private static Line LoadLineFromAS(XmlNode node, Area area, Line lastLine, PointF initialPoint)
        {
            Line newLine = new Line(new PointF(0, 0));
            Boolean lineAdded = false;
            
            if (node.HasChildNodes)
            {
                node = node.FirstChild;
                while (node != null)
                {
                    if (node.Name == "segment")
                    {
                        if (node.HasChildNodes)
                        {
                            float dim = 0;
                            // dim and degree reset for each segment, and the end is computed only
                            // after all of its children are read, so unlike in a move, dim and dir
                            // may come in either order.
                            float degree = 0;

                            XmlNode subnode = node.FirstChild;

                            while (subnode != null)
                            {
                                if (subnode.Name == "dim")
                                {
                                    dim = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                }

                                if (subnode.Name == "dir")
                                {
                                    XmlNode dirNode = subnode;
                                    // Angles follow the screen: 0 is east, 90 south, 180 west and
                                    // 270 north, with cos giving X and sin giving Y.
                                    switch (subnode.InnerText)
                                    {
                                        case "N":
                                            degree = 270;
                                            break;
                                        case "S":
                                            degree = 90;
                                            break;
                                        case "E":
                                            degree = 0;
                                            break;
                                        case "W":
                                            degree = 180;
                                            break;
                                        // A diagonal scans the siblings after dir for a degree
                                        // element, keeping the last one, and turns it into an
                                        // offset: NW = 270 - d, NE = 270 + d, SW = 90 + d, SE = 90
                                        // - d. NE with d = 30 gives 300, so dim 10 moves (5,
                                        // -8.66); a degree that is missing or placed before dir
                                        // stays 0, a due north or south step.
                                        case "NW":
                                            while (subnode != null)
                                            {
                                                if (subnode.Name == "degree")
                                                {
                                                    degree = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                                }
                                                subnode = subnode.NextSibling;
                                            }
                                            // Resetting to the dir node lets the outer loop resume
                                            // right after dir, so a dim that follows it is still
                                            // read.
                                            subnode = dirNode;
                                            degree = 270 - degree;
                                            break;
                                        case "NE":
                                            while (subnode != null)
                                            {
                                                if (subnode.Name == "degree")
                                                {
                                                    degree = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                                }
                                                subnode = subnode.NextSibling;
                                            }
                                            subnode = dirNode;
                                            degree = 270 + degree;
                                            break;
                                        case "SW":
                                            while (subnode != null)
                                            {
                                                if (subnode.Name == "degree")
                                                {
                                                    degree = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                                }
                                                subnode = subnode.NextSibling;
                                            }
                                            subnode = dirNode;
                                            degree = 90 + degree;
                                            break;
                                        case "SE":
                                            while (subnode != null)
                                            {
                                                if (subnode.Name == "degree")
                                                {
                                                    degree = Convert.ToSingle(subnode.InnerText, CultureInfo.InvariantCulture);
                                                }
                                                subnode = subnode.NextSibling;
                                            }
                                            subnode = dirNode;
                                            degree = 90 - degree;
                                            break;
                                    }
                                }
                                subnode = subnode.NextSibling;
                            }
                            // Only the first usable segment creates the Line in the area; later
                            // segments edit its end instead.
                            if (!lineAdded)
                            {
                                lineAdded = true;

                                // The start is the previous line's end when chaining, otherwise
                                // the move offset.
                                if (lastLine == null)
                                {
                                    newLine = new Line(area, initialPoint.X, initialPoint.Y, Convert.ToSingle(initialPoint.X + dim * System.Math.Cos(degree * (System.Math.PI / 180))), Convert.ToSingle(initialPoint.Y + dim * System.Math.Sin(degree * (System.Math.PI / 180))));
                                }
                                else
                                {
                                    newLine = new Line(area, lastLine.End.X, lastLine.End.Y, Convert.ToSingle(lastLine.End.X + dim * System.Math.Cos(degree * (System.Math.PI / 180))), Convert.ToSingle(lastLine.End.Y + dim * System.Math.Sin(degree * (System.Math.PI / 180))));
                                    // Each shared point records the other as its ConnectedPoint,
                                    // pairing the previous line's end with this line's start in
                                    // both directions.
                                    lastLine.End.ConnectedPoint = newLine.Start;
                                    newLine.Start.ConnectedPoint = lastLine.End;
                                }
                            }
                            else
                            {
                                newLine.End.Location = new PointF(Convert.ToSingle(newLine.End.X + dim * System.Math.Cos(degree * (System.Math.PI / 180))), Convert.ToSingle(newLine.End.Y + dim * System.Math.Sin(degree * (System.Math.PI / 180))));
                            }

                            
                        }
                    }
                    node = node.NextSibling;
                }
            }

            // With no segment that has children, no Line is made and null is returned.
            if (lineAdded)
            {
                return newLine;
            }
            return null;
        }

        #endregion
    }
}

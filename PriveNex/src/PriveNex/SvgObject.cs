/*
 * Holds an SVG graphic as XML text, and that text is the only state that is serialized or cloned.
 * Drawing and sizing parse the text on first use into a single SvgDocument from the Svg library
 * and reuse it afterwards. Draw shifts the graphics origin by half the size so that the image is
 * centred on the caller's current origin, then shifts it back.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Runtime.Serialization;
using Svg;

namespace PriveNex
{
    [Serializable]
    public class SvgObject : IGraphic, ISerializable, ICloneable
    {
        private string _svgText;
        Bitmap Image
        {
            get
            {
                if (String.IsNullOrEmpty(_svgText)) return null;
                return null;
            }
        }

        SvgDocument memoryDocument = null;
        SizeF _cachedSize = SizeF.Empty;

        public SvgObject(string svgXml)
        {
            _svgText = svgXml;
        }

        /// <summary>
        /// Serialization constructor; only the text is restored, so the parsed document and cached
        /// size are rebuilt on first use.
        /// </summary>
        public SvgObject(SerializationInfo info, StreamingContext context)
        {
            _svgText = (string)info.GetValue("SvgText", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SvgText", _svgText);
        }

        #region IGraphic Members

        public void Draw(Graphics g, float scale, bool printing)
        {
            InitMemoryDocument();
            float x = Size.Width / 2F;
            float y = Size.Height / 2F;
            // Example: a 200x100 SVG is drawn with its top-left corner at (-100, -50), centring it
            // on the current origin; the second translation undoes the first.
            g.TranslateTransform(-x, -y);
            memoryDocument.Draw(g);
            g.TranslateTransform(x, y);
        }

        private void InitMemoryDocument()
        {
            if (memoryDocument == null) // only create the document once
            {
                XmlDocument tmpXmlDocument = new XmlDocument();
                // A null resolver stops the XML parser from fetching external DTDs or entities
                // while the text is parsed.
                tmpXmlDocument.XmlResolver = null;
                tmpXmlDocument.InnerXml = _svgText;
                memoryDocument = SvgDocument.Open(tmpXmlDocument);
            }
        }

        public SizeF Size
        {
            get
            {
                // SizeF.Empty also means "not yet measured", so an SVG whose dimensions are 0x0 is
                // measured again on every call.
                if (_cachedSize == SizeF.Empty)
                {
                    InitMemoryDocument();
                    _cachedSize = memoryDocument.GetDimensions();
                    return _cachedSize;
                }
                else
                {
                    return _cachedSize;
                }
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            SvgObject o = new SvgObject(_svgText);
            // The clone copies the cached size but not the parsed document, which it builds on its
            // own first use.
            o._cachedSize = _cachedSize;
            return o;
        }

        #endregion
    }
}

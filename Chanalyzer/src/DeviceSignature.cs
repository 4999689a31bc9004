/*
 * Holds one device signature: a category, a name, an info link, a profile image and an icon, plus
 * drawing scale settings for band, pixels per MHz and pixels per dBm, which default to 2.4, 6.1
 * and 1.7. Every member is a plain read/write property over a private field with no checks, so
 * callers may store any value, null images included.
 */
using System;
using System.Drawing;

namespace Chanalyzer
{
    public class DeviceSignature
    {
        private float _band = 2.4f;
        private float _pixelsPerMhz = 6.1f;
        private float _pixelsPerDbm = 1.7f;

        // these things are now settable.
        public float Band {
            get { return _band; }
            set { _band = value; }
        }

        public float PixelsPerMhz {
            get { return _pixelsPerMhz; }
            set { _pixelsPerMhz = value; }
        }

        public float PixelsPerDbm {
            get { return _pixelsPerDbm; }
            set { _pixelsPerDbm = value; }
        }

        // authoritative names/categories for signatures
        public enum Categories {None = -1, Wifi=0, Audio=1, Video=2, HID=3, Other=4};
        /// <summary>
        /// When left unset, this field holds the enum's zero value, Wifi, not None (-1).
        /// </summary>
        private Categories _category;
        public Categories Category { 
            get { return _category; }
            set { _category = value; }
        }
        private String _name;
        public String Name {
            get { return _name; }
            set { _name = value; }
        }
        private string _infoUrl;
        public string InfoUrl {
            get { return _infoUrl; }
            set { _infoUrl = value; }
        }
        private Image _profile;
        public Image Profile {
            get { return _profile; }
            set { _profile = value; }
        }
        private Image _icon;
        public Image Icon {
            get { return _icon; }
            set { _icon = value; }
        }
    }
}

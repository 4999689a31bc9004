using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace PriveNex
{
    /// <summary>
    /// The stock labels and area templates, and their imports from a web address (as a web host
    /// asks for them): each download is a list serialized as the sketch files are.
    /// </summary>
    public static partial class ApplicationSettings
    {
        private static LabelList labelTemplates;
        private static AreaList areaTemplates;

        /// <summary>
        /// The stock labels the label list offers; none at first.
        /// </summary>
        public static LabelList LabelTemplates
        {
            get { return labelTemplates ?? (labelTemplates = Get("LabelTemplates", new LabelList())); }
            set { labelTemplates = value; Set("LabelTemplates", value, null); }
        }

        /// <summary>
        /// The areas new areas can be made like; none at first.
        /// </summary>
        public static AreaList AreaTemplates
        {
            get { return areaTemplates ?? (areaTemplates = Get("AreaTemplates", new AreaList())); }
            set { areaTemplates = value; Set("AreaTemplates", value, null); }
        }

        public static LabelList ImportLabelsFromURL(string url, BackgroundWorker worker)
        {
            return (LabelList)Download(url, worker, "labels", false);
        }

        public static AreaList ImportAreaTemplatesFromURL(string url, BackgroundWorker worker)
        {
            return (AreaList)Download(url, worker, "area templates", false);
        }

        /// <summary>
        /// Adds the labels at url to labels (null: the stock labels), emptying it first when
        /// replace is set; nothing happens when url holds what it held at the last import.
        /// </summary>
        public static void ImportLabelsIfNeeded(LabelList labels, string url, BackgroundWorker worker, bool replace)
        {
            LabelList imported = (LabelList)Download(url, worker, "labels", true);
            if (imported == null) return;
            LabelList target = labels ?? LabelTemplates;
            if (replace) target.Clear();
            foreach (Label label in imported) target.Add(label);
            if (labels == null) LabelTemplates = target;
        }

        /// <summary>
        /// Adds the areas at url to the area templates, emptying them first when replace is set;
        /// nothing happens when url holds what it held at the last import.
        /// </summary>
        public static void ImportAreaTemplatesIfNeeded(string url, BackgroundWorker worker, bool replace)
        {
            AreaList imported = (AreaList)Download(url, worker, "area templates", true);
            if (imported == null) return;
            AreaList target = AreaTemplates;
            if (replace) target.Clear();
            foreach (Area area in imported) target.Add(area);
            AreaTemplates = target;
        }

        public static void ImportAreaPropertiesIfNeeded(string url, BackgroundWorker worker)
        {
            ImportPropertiesIfNeeded(WallOrArea.Area, url, worker);
        }

        public static void ImportWallPropertiesIfNeeded(string url, BackgroundWorker worker)
        {
            ImportPropertiesIfNeeded(WallOrArea.Wall, url, worker);
        }

        /// <summary>
        /// The properties at url (a VerticalList) become choices for the properties of that name.
        /// </summary>
        private static void ImportPropertiesIfNeeded(WallOrArea which, string url, BackgroundWorker worker)
        {
            VerticalList imported = (VerticalList)Download(url, worker, which.ToString().ToLower() + " properties", true);
            if (imported == null) return;
            foreach (VerticalListItem item in imported) AddVerticalListOption(which, item.Key, item.Value);
        }

        public enum WallOrArea { Wall, Area }

        /// <summary>
        /// Offers value for the property key of walls or of areas (kept in the settings, by
        /// property, as "WallPropertyOptions" and "AreaPropertyOptions").
        /// </summary>
        public static void AddVerticalListOption(WallOrArea which, string key, string value)
        {
            Dictionary<string, List<string>> options = Get(which + "PropertyOptions", new Dictionary<string, List<string>>());
            List<string> values;
            if (!options.TryGetValue(key, out values)) options[key] = values = new List<string>();
            if (!values.Contains(value)) values.Add(value);
            Set(which + "PropertyOptions", options, null);
        }

        /// <summary>
        /// The object serialized at url; when onlyIfChanged, null if url holds what it held at the
        /// last such import.
        /// </summary>
        private static object Download(string url, BackgroundWorker worker, string what, bool onlyIfChanged)
        {
            if (worker != null) worker.ReportProgress(0, "Downloading " + what + "...");
            byte[] data;
            using (WebClient client = new WebClient())
            {
                data = client.DownloadData(url);
            }
            if (onlyIfChanged)
            {
                string key;
                string hash;
                using (MD5 md5 = MD5.Create())
                {
                    key = "Import" + BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", "");
                    hash = Convert.ToBase64String(md5.ComputeHash(data));
                }
                if (hash == GetDefault(key, null) as string) return null;
                object imported = Serialization.Deserialize(new MemoryStream(data));
                Set(key, hash, null);
                return imported;
            }
            return Serialization.Deserialize(new MemoryStream(data));
        }
    }
}

/*
 * Static entry points for outside callers. GetFromWeb forwards to a new WebConnection on each
 * call, and CleanURLForFileSystem turns a URL into a name that can be used in file paths.
 */
using System;
using System.Net.Cache;
using PriveNex.RSWebSaving;
using System.Web.Services.Protocols;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ComponentModel;

namespace PriveNex
{
    public class PublicWebConnection
    {
        public static WebSketchInfo GetFromWeb(string getUrl, string sketchID, BackgroundWorker progress)
        {
            WebConnection conn = new WebConnection();
            
            WebSketchInfo info = conn.GetFromWeb(getUrl, sketchID, progress);
            
            return info;
        }

        public static String CleanURLForFileSystem(String url)
        {
            return url.Replace('/', '_').Replace(':', '_');
        }
    }
}

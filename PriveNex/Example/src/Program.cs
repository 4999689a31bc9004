using System;
using System.IO;
using System.Windows.Forms;
using EmbeddedPriveNex;

namespace PriveNex.Example
{
    /// <summary>
    /// An example host of the sketch control: it does the part of a web page that creates
    /// EmbeddedPriveNex.EmbeddedSketchWithSecurityChecks and drives it through IEmbeddedSketch,
    /// and prints what the control answers.
    ///   PriveNex.Example.exe [-symbols url] [-labels url] [-areatemplates url]
    ///                        [-areaproperties url] [-wallproperties url] [sketch.rs]
    /// </summary>
    public static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new Host(args, Console.Out));
        }
    }

    /// <summary>
    /// The page: a window holding the control, and its script, run once the window shows.
    /// </summary>
    public class Host : Form
    {
        private readonly EmbeddedSketchWithSecurityChecks control = new EmbeddedSketchWithSecurityChecks();

        public Host(string[] args, TextWriter output)
        {
            Text = "PriveNex example host";
            ClientSize = new System.Drawing.Size(1000, 700);
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Shown += delegate { Run(control, args, output); };
        }

        /// <summary>
        /// Sets the download URLs, loads the control (its worker imports them), hands in the
        /// callback, sets the sketch and prints its areas, then calls a function.
        /// </summary>
        private static void Run(IEmbeddedSketch sketch, string[] args, TextWriter output)
        {
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-symbols": sketch.DownloadSymbols(args[++i]); break;
                    case "-labels": sketch.DownloadLabels(args[++i]); break;
                    case "-areatemplates": sketch.DownloadAreaTemplates(args[++i]); break;
                    case "-areaproperties": sketch.DownloadAreaProperties(args[++i]); break;
                    case "-wallproperties": sketch.DownloadWallProperties(args[++i]); break;
                    default: file = args[i]; break;
                }
            }
            sketch.LoadControl();
            sketch.SetCallBackCommand(new Callback(output));
            if (file == null)
                return;

            sketch.SketchData = Convert.ToBase64String(File.ReadAllBytes(file));
            output.WriteLine("GetAreaCount() = " + sketch.GetAreaCount());
            for (int area = 0; area < sketch.GetAreaCount(); area++)
            {
                output.WriteLine("Area " + area + ": " + sketch.GetAreaName(area) + ", size " + sketch.GetAreaSizeAsString(area)
                    + ", perimeter " + sketch.GetAreaPerimeterAsString(area) + ", living area " + sketch.GetPropertyForArea(area, "IsLivingArea", false));
                for (int property = 0; property < sketch.GetAreaPropertyCount(area); property++)
                {
                    string name = sketch.GetAreaPropertyName(area, property);
                    output.WriteLine("  " + name + " = " + sketch.GetPropertyForArea(area, name, true));
                }
            }
            output.WriteLine("CallFunction(\"test\") = " + (sketch.CallFunction("test", "", "", "") ?? "null"));
        }
    }

    /// <summary>
    /// The page's callback object: the control calls its rsCallback(method, args).
    /// </summary>
    public class Callback
    {
        private readonly TextWriter output;

        public Callback(TextWriter output)
        {
            this.output = output;
        }

        public void rsCallback(string method, string args)
        {
            output.WriteLine("rsCallback(" + method + ", " + args + ")");
        }
    }
}

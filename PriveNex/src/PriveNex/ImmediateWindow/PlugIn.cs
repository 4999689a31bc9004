/*
 * Compiles a C# snippet typed by the user into an in-memory assembly and runs it against a
 * SketchPad. Run picks a random class name. Build wraps the snippet with MakeCode and compiles it.
 * Run then finds the generated class by name and calls its static Run method. Compiler errors and
 * messages go to Console output, and a failed build makes Run return without running anything.
 */
using Microsoft.CSharp;
using PriveNex;
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Windows.Forms;

namespace PriveNex.ImmediateWindow {
	[System.Runtime.InteropServices.ComVisible(false)]
	internal sealed class PlugIn {
		/// <summary>
		/// Compiles stuff and prepares it for 
		/// reflection.
		/// </summary>
		public static void Run(SketchPad sketchPad, string code) {
			System.Console.WriteLine("Running...");

			// The name is PlugIn plus a number below 100000, such as PlugIn4217, and the seed is
			// only the current millisecond.
			Random random = new Random(DateTime.Now.Millisecond);
			String pluginID = "PlugIn" + random.Next(100000).ToString(
				System.Globalization.NumberFormatInfo.InvariantInfo);

			Assembly dynCodeAssembly;
			try {
				dynCodeAssembly = PlugIn.Build(code, pluginID, "PriveNex");
			}
			catch(Exception) {
				// Build has already printed the compiler errors, so the failure ends the run
				// quietly.
				return;
			}

			// MakeCode declared the class in the PriveNex namespace, so the full name is PriveNex
			// plus a dot plus the class name.
			Type plugInType = dynCodeAssembly.GetType("PriveNex." +
				pluginID);
			if(plugInType != null) {
				object plugInInstance = Activator.CreateInstance(plugInType);
				MethodInfo pluginMethod = plugInType.GetMethod("Run");

				// Run is static, so no instance is passed, and the sketch pad becomes its
				// CurrentSketch argument.
				pluginMethod.Invoke(null, new object[] { sketchPad });
			}
		}

		private static string MakeCode(string code, string pluginNamespace,
			string pluginClass) {
			// The snippet becomes the body of a static Run(SketchPad CurrentSketch) method, so it
			// must be statements, and its braces must balance for the wrapper to compile.
			return "using PriveNex;" + Environment.NewLine +
				"using System.Windows.Forms;" + Environment.NewLine +
				"using System;" + Environment.NewLine +
				"namespace " + pluginNamespace +
				Environment.NewLine + "{" + Environment.NewLine +
				"public class " + pluginClass + " : MarshalByRefObject   "
				+ Environment.NewLine + "{" + Environment.NewLine +
				"public static void Run(SketchPad CurrentSketch){" +
				Environment.NewLine + code + Environment.NewLine +
				"}}" + Environment.NewLine + "}" + Environment.NewLine;
		}

		/// <summary>
		/// A simplified build step.
		/// </summary>
		private static Assembly Build(string code, string pluginClassName,
			string pluginNamespace) {
			code = MakeCode(code, pluginNamespace,
				pluginClassName);
			using(CSharpCodeProvider provider = new CSharpCodeProvider()) {
				// These libaries will be imported
				// to the outside code
				String[] assemblies = new String[] 
					{                 
				"PriveNex.SketchPad.dll",
				"System.dll",
				"System.Windows.Forms.dll",
				"System.Web.dll"
					};

				// Describes how to build the code
				CompilerParameters options = new CompilerParameters();
				options.GenerateInMemory = true;
				options.GenerateExecutable = false;
				options.IncludeDebugInformation = false;
				options.ReferencedAssemblies.AddRange(assemblies);

				// Compile
				string inStr = code;
				CompilerResults results =
					provider.CompileAssemblyFromSource(options, inStr);

				// Report errors
				if(results.Errors.HasErrors) {
					foreach(CompilerError error in results.Errors)
						System.Console.WriteLine("ERROR: " + error.ToString());

					// The exception carries no message, and the caller only checks that one was
					// thrown.
					throw new Exception();
				}

				// Report all output
				foreach(string reply in results.Output)
					System.Console.WriteLine("MESSAGE: " + reply);

				return results.CompiledAssembly;
			}

		}

	} // PlugIn

} // ImmediateWindow

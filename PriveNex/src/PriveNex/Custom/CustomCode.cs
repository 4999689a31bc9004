/*
 * Finds and caches the one custom-code object the application uses, and exposes overridable hooks
 * whose base versions do nothing or return defaults. GetCustomCode scans the executable's folder
 * only until an instance is cached. After that it returns the cached instance, so a DLL added
 * later is not picked up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using PriveNex;

//For custom PriveNex functions
//To create a custom dll
//derive a class from CustomCode
//build the project into a "PriveNex.Custom.<name>.dll"
//if the built dll file exists in the same directory
//as the executable it will be used.

namespace PriveNex.Custom
{
    public class CustomCode
    {
        /// <summary>
        /// Holds the result of GetCustomCode. It stays null until a scan succeeds, so a call that
        /// throws leaves it unset and the next call scans again.
        /// </summary>
        private static CustomCode customDll = null;

        public static CustomCode GetCustomCode()
        {
            if (customDll == null)
            {
                string executablePath = Path.GetDirectoryName(Application.ExecutablePath);
                string[] files = Directory.GetFiles(executablePath, "PriveNex.Custom.*.dll");
                int foundCount = files.Length;
                List<Type> dllTypes = new List<Type>();

                // With no matching file, the base class itself is used, so every hook keeps its
                // default.
                if (foundCount == 0)
                {
                    customDll = new CustomCode();
                }
                else if (foundCount == 1)
                {
                    Assembly dll = Assembly.LoadFrom(files[0]);
                    Type[] types = dll.GetTypes();
                    // IsSubclassOf counts direct and indirect subclasses but not CustomCode
                    // itself.
                    foreach (Type type in types)
                    {
                        if (type.IsSubclassOf(typeof(CustomCode)))
                        {
                            dllTypes.Add(type);
                        }
                    }

                    // The single DLL must hold exactly one such subclass; finding none or finding
                    // two both throw.
                    if (dllTypes.Count != 1)
                        throw new Exception("Invalid custom DLL found.");

                    // Creates the instance through the public parameterless constructor, so the
                    // subclass needs one.
                    customDll = (CustomCode)dllTypes[0].GetConstructor(new Type[0]).Invoke(null);
                }
                else
                {
                    // Two or more matching DLLs throw instead of one being picked.
                    throw new Exception("Invalid custom DLL found.");
                }
            }
            return customDll;
        }

        public virtual void AddSaveAsOptions(SaveFileDialog saveFile)
        {
        }
        internal virtual void AddOpenFileOptions(OpenFileDialog openFile)
        {
        }
        public virtual bool IsCustomFormat(string fileName)
        {
            return false;
        }
        public virtual void DoCustomSave(string fileName, Sketch sketch)
        {
        }
        public virtual void SaveAs(string fileName, Sketch sketch)
        {
        }
        public virtual Sketch ConvertDataToSketch(string fileData, bool promptToFix)
        {
            return null;
        }
        /// <summary>
        /// The base fill-colour and hatch getters return the area's own fields unchanged.
        /// </summary>
        public virtual System.Drawing.Color GetCustomFillColor1(Area area)
        {
            return area.fillColor;
        }
        public virtual System.Drawing.Color GetCustomFillColor2(Area area)
        {
            return area.fillColorB;
        }
        public virtual System.Drawing.Drawing2D.HatchStyle GetCustomHatch(Area area)
        {
            return area.oHatchStyle;
        }
        public virtual bool GetCustomHatch2(Area area)
        {
            return area.lHatch;
        }
        public virtual UserControl GetCustomPanel(SketchPad sketchPad)
        {
            return null;
        }
        public virtual void SetActiveSketchPad(SketchPad pad)
        {
        }
        public virtual void RunCustomSetup()
        {
        }
        /// <summary>
        /// Labels and symbols are allowed unless a subclass returns false.
        /// </summary>
        public virtual bool AllowLabels()
        {
            return true;
        }
        public virtual bool AllowSymbols()
        {
            return true;
        }
        /// <summary>
        /// The base returns null, as ConvertDataToSketch and GetCustomPanel also do, so it supplies
        /// no prompt, sketch or panel.
        /// </summary>
        public virtual string CustomSavePrompt(string fileName)
        {
            return null;
        }
    }
}

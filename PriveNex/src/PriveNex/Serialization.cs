/*
 * Saves and loads objects with BinaryFormatter, using a binder that maps type names in the stream
 * to types. Names containing Jalsalin or Sketch are rewritten into the PriveNex namespace and
 * looked up in the executing assembly, and two legacy unit types are read as Int32. A failed
 * lookup falls back to the assembly recorded in the stream. A resolved type is accepted only if
 * it, its array element type and its generic arguments pass IsAllowedType; anything else raises
 * SerializationException. Loading a Sketch also assigns area IDs and checks registration.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace PriveNex
{
    internal sealed class VersionTolerantDeserializer : SerializationBinder
    {
        /// <summary>
        /// Resolution order is the Int32 substitution or the namespace rename, then the executing
        /// assembly, then the assembly named in the stream. For example, Jalsalin.Area is looked up
        /// as PriveNex.Area in the executing assembly.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type typeToDeserialize = null;
            string assemblyName2 = Assembly.GetExecutingAssembly().GetName().Name;

            // check if legacy Jalsalin assembly names, change to PriveNex 
            if (typeName.Substring(0, 2) == "a.")
            {
            }

            // These two names resolve to Int32 instead of a nested type.
            if ((typeName == "Jalsalin.Line+LinearUOM") || (typeName == "Jalsalin.Area+SquareFootageUOM"))
            {
                // int should swap back
                typeToDeserialize = typeof(Int32);
            }
            else
            {
                if ((typeName.IndexOf("Jalsalin") != -1) || (typeName.IndexOf("Sketch") != -1))
                {
                    typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName.Replace("Jalsalin.", "PriveNex."), assemblyName2));
                }
                else
                {
                    typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName2));
                }
            }
            if (typeToDeserialize == null)
            {
                typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            }
            // A name that resolves nowhere and a type outside the allow-list both raise the same
            // exception.
            if (typeToDeserialize == null || !IsAllowedType(typeToDeserialize))
            {
                throw new SerializationException("Unexpected type in sketch file: " + typeName);
            }
            return typeToDeserialize;
        }

        /// <summary>
        /// Recurses into array element types and generic arguments, then tests the open generic
        /// definition. For example, List&lt;int&gt; passes through int and
        /// System.Collections.Generic.
        /// </summary>
        private static bool IsAllowedType(System.Type t)
        {
            if (t.IsArray)
            {
                return IsAllowedType(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                foreach (System.Type arg in t.GetGenericArguments())
                {
                    if (!IsAllowedType(arg))
                    {
                        return false;
                    }
                }
                // Nullable<T> is matched by its open definition once T has passed.
                t = t.GetGenericTypeDefinition();
            }
            if (t.Assembly == Assembly.GetExecutingAssembly() || t.IsPrimitive || t.IsEnum
                || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(Nullable<>))
            {
                return true;
            }
            // Types with no namespace get an empty string and so fail the namespace test.
            string ns = t.Namespace ?? string.Empty;
            return ns == "System.Collections" || ns == "System.Collections.Generic" || ns == "System.Drawing";
        }
    }

    /// <summary>
    /// Serializer class that is used to serialize and deserialize Sketches... uses the new binary serializer.
    /// </summary>
    internal static class Serialization
    {
        /// <summary>
        /// Returns a typical formatter... the file is saved using this formatting
        /// but can only be read by the serialization class.
        /// </summary>
        public static BinaryFormatter GetFormatter()
        {
            BinaryFormatter formatter = new BinaryFormatter();

            //Needed to prevent Serialization from crashing...
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            formatter.FilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

            // Every type name read during loading is resolved through VersionTolerantDeserializer.
            formatter.Binder = new VersionTolerantDeserializer();
            return formatter;
        }

        /// <summary>
        /// Serializes an object using the given destination
        /// </summary>
        public static void Serialize(object obj, Stream stream)
        {
            BinaryFormatter formatter = GetFormatter();
            formatter.Serialize(stream, obj);
        }

        /// <summary>
        /// Serializes the given object to the given file.
        /// </summary>
        public static void Serialize(object obj, string filename)
        {
            // FileMode.Create replaces any existing file.
            FileStream stream = new FileStream(filename, FileMode.Create);
            Serialize(obj, stream);
            stream.Close();
        }

        /// <summary>
        /// Deserializes and returns an object from the given stream.
        /// </summary>
        public static object Deserialize(Stream stream)
        {
            BinaryFormatter formatter = GetFormatter();
            object o;

            try
            {
                // The stream is closed in finally whether or not loading or the registration check
                // throws, so callers cannot reuse it.
                o = formatter.Deserialize(stream);

                if (o is Sketch)
                {
                    Sketch sketch = o as Sketch;
                    // Area IDs are assigned on every Sketch load.
                    sketch.AssignUniqueIDsToAreas();
                    RSLogging.Log("Sketch deserialized");

                    // Without registration or an active free trial, the Sketch is built and then
                    // PriveNexNotRegisteredException is thrown instead of returning it.
                    if (!ApplicationSettings.IsDesktopRegistered)
                    {
                        if (!ApplicationSettings.IsInFreeTrial)
                        {
                            throw new PriveNexNotRegisteredException("PriveNex is not registered.");
                        }
                    }
                }
            }
            finally
            {
                stream.Close();
            }

            return o;
        }

        /// <summary>
        /// Deserializes the object from the given file name.
        /// </summary>
        public static object Deserialize(string filename)
        {
            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            object o = Deserialize(stream);
            // The inner Deserialize has already closed the stream, so this call has no further
            // effect.
            stream.Close();
            return o;
        }
    }
}

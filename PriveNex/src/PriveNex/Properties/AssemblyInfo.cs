using System.Reflection;
using System.Runtime.CompilerServices;

// The version of PriveNex: the About box shows it, the update check asks for a newer one.
[assembly: AssemblyVersion("1.0.0.0")]

// The tests reach the sketch model's internal members (Selection moves, Sketch.Snap, Serialization).
[assembly: InternalsVisibleTo("PriveNex.Tests")]
// The updater reads update packages with the sketch files' VersionTolerantDeserializer.
[assembly: InternalsVisibleTo("Updater")]
// The program starts the trial of a first run (SerialNumberValidator) and reads the update service's address.
[assembly: InternalsVisibleTo("PriveNex.App")]

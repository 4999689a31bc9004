using System.Runtime.CompilerServices;

// The tests reach the sketch model's internal members (Selection moves, Sketch.Snap, Serialization).
[assembly: InternalsVisibleTo("PriveNex.Tests")]
// The updater reads update packages with the sketch files' VersionTolerantDeserializer.
[assembly: InternalsVisibleTo("Updater")]

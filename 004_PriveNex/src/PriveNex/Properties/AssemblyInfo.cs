using System.Runtime.CompilerServices;

// The tests reach the sketch model's internal members (Selection moves, Sketch.Snap, Serialization).
[assembly: InternalsVisibleTo("PriveNex.Tests")]

using System.Reflection;
using System.Runtime.CompilerServices;

// The version the settings name (ApplicationName "Chanalyzer.3.4"); About and the update check read it.
[assembly: AssemblyVersion("3.4.0.0")]
// The tests reach the program's internal classes (RecordingExporter, RecordingUpdater, NoteViewer).
[assembly: InternalsVisibleTo("Chanalyzer.Tests")]

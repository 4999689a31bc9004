using System.Runtime.CompilerServices;

// The tests reach the program's internal classes (RecordingExporter, RecordingUpdater, NoteViewer).
[assembly: InternalsVisibleTo("Chanalyzer.Tests")]

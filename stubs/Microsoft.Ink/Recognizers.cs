// Stand-in for Microsoft.Ink's handwriting recognition (see Ink.cs). No handwriting recognizer
// exists on this platform, so strokes are read as no text.
namespace Microsoft.Ink
{
    public enum RecognitionStatus
    {
        NoError,
        Interrupted,
        ProcessFailed,
        InkAddedFailed
    }

    /// <summary>
    /// Names of the kinds of text a recognizer can be told to expect.
    /// </summary>
    public static class Factoid
    {
        public const string Number = "NUMBER";
    }

    public class Recognizers
    {
        public Recognizer GetDefaultRecognizer()
        {
            return new Recognizer();
        }
    }

    public class Recognizer
    {
        public RecognizerContext CreateRecognizerContext()
        {
            return new RecognizerContext();
        }
    }

    public class RecognizerContext
    {
        private bool inputEnded = false;

        public string Factoid { get; set; }

        public Strokes Strokes { get; set; }

        public void EndInkInput()
        {
            inputEnded = true;
        }

        /// <summary>
        /// Reads the strokes given; with no recognizer they read as no text. Before EndInkInput
        /// the input is still open and recognition reports Interrupted.
        /// </summary>
        public RecognitionResult Recognize(out RecognitionStatus status)
        {
            status = inputEnded ? RecognitionStatus.NoError : RecognitionStatus.Interrupted;
            return new RecognitionResult("");
        }
    }

    public class RecognitionResult
    {
        private readonly string topString;

        internal RecognitionResult(string topString)
        {
            this.topString = topString;
        }

        public string TopString
        {
            get { return topString; }
        }
    }
}

/*
 * Holds one file's parse results: a filename fixed at construction, a settable page count and
 * split value, and a UserToken created with the object and never replaced.
 */
namespace taldario.PDFCreator.Conversion.Jobs.Jobs
{
    public class ParsedFile
    {
        public ParsedFile(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }
        public int NumberOfPages { get; set; }
        public string SplitDocument { get; set; }
        public UserToken UserToken { get; } = new UserToken();
    }
}

/*
 * Holds whether a pick succeeded and the picked name, which is empty by default.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class PickerResult
    {
        public bool Success { get; set; }
        public string Name { get; set; } = "";
    }
}

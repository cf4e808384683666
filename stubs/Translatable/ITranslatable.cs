// Stand-in for the Translatable library (not served): every translation class holds its built-in
// English texts.
namespace Translatable
{
    /// <summary>
    /// Marks a class whose string properties are translatable texts.
    /// </summary>
    public interface ITranslatable
    {
    }
}

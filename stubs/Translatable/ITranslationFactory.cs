// Stand-in for the Translatable library (not served): every translation class holds its built-in
// English texts.
namespace Translatable
{
    public interface ITranslationFactory
    {
        T CreateTranslation<T>() where T : ITranslatable, new();
    }
}

// Stand-in for the Translatable library (not served): every translation class holds its built-in
// English texts.
namespace Translatable
{
    /// <summary>
    /// Gives each translation class its built-in texts.
    /// </summary>
    public class TranslationFactory : ITranslationFactory
    {
        public T CreateTranslation<T>() where T : ITranslatable, new() => new T();
    }
}

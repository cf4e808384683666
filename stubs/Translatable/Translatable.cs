// Stand-in for the Translatable library (not served): every translation class holds its built-in English texts.
using System;

namespace Translatable
{
    /// <summary>Marks a class whose string properties are translatable texts.</summary>
    public interface ITranslatable
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ContextAttribute : Attribute
    {
        public ContextAttribute(string context)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TranslatorCommentAttribute : Attribute
    {
        public TranslatorCommentAttribute(string comment)
        {
        }
    }

    public interface ITranslationFactory
    {
        T CreateTranslation<T>() where T : ITranslatable, new();
    }

    /// <summary>Gives each translation class its built-in texts.</summary>
    public class TranslationFactory : ITranslationFactory
    {
        public T CreateTranslation<T>() where T : ITranslatable, new() => new T();
    }
}

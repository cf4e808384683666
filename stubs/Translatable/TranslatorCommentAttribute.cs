// Stand-in for the Translatable library (not served): every translation class holds its built-in
// English texts.
using System;

namespace Translatable
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslatorCommentAttribute : Attribute
    {
        public TranslatorCommentAttribute(string comment)
        {
        }
    }
}

using System;
using System.IO;
using System.Reflection;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class AssemblyHelper : IAssemblyHelper
    {
        public string GetAssemblyDirectory() => Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? AppContext.BaseDirectory);
    }
}

using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>The changes of one released version.</summary>
    public class ReleaseInfo
    {
        public Version Version { get; set; }
        public List<string> Changes { get; set; } = new List<string>();
    }
}

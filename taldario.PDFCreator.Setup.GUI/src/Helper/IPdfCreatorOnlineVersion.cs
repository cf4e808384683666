/*
 * Read-only description of an online release: version, download URL, file hash and a list of
 * ReleaseInfo entries.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPdfCreatorOnlineVersion
    {
        Version Version { get; }

        string DownloadUrl { get; }

        string FileHash { get; }

        List<ReleaseInfo> ReleaseInfos { get; }
    }
}

/*
 * Describes a setup update download: the source URL, expected MD5 hash, online version, release
 * notes, temporary setup path, success flag and a flag for the extended hint.
 */
using taldario.Obsidian.Interaction;
using taldario.PDFCreator.Setup.GUI.Helper;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class UpdateDownloadInteraction : IInteraction
{
    public bool Success { get; set; }
    public string Url { get; set; }
    public string Md5Hash { get; set; }
    public string OnlineVersion { get; set; }
    public IList<ReleaseInfo> ReleaseInfos { get; set; } = new List<ReleaseInfo>();
    public string TempSetupPath { get; set; }
    public bool ShowExtendedUpdateHint { get; set; }
}

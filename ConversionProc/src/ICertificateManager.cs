/*
 * Declares a disposable service that returns an X509Certificate2 for a certificate file and its
 * password.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing
{
    public interface ICertificateManager : IDisposable
    {
        X509Certificate2 GetOrRegisterCertificate(string filename, string password);
    }
}

using System.Security.Cryptography.X509Certificates;

namespace Alsanor.Services.Core.Network.SSL
{
    /// <summary>
    ///     Implement this interface to provide an own Certificate validator to be used in <see cref="SBSRequest"/>
    /// </summary>
    public interface ISbsCertificateValidator
    {
        /// <summary>
        ///     Should validate the provided certificate and return if it is valid or not
        /// </summary>
        /// <param name="certificate">The <see cref="X509Certificate"/> used for validation</param>
        /// <returns><c>true</c> if it should be treated as valid</returns>
        bool IsCertificateValid(X509Certificate certificate);
    }
}

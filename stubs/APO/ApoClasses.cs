// Stand-ins for the audio driver's APO components, compiled into RenraTra. ApoChecker creates
// them to learn whether the driver registered them; the CLSIDs below are placeholders for the
// driver's own.
using System.Runtime.InteropServices;

namespace RenraTra.APO
{
    /// <summary>Speaker audio enhancement APO.</summary>
    [ComImport, Guid("6A277EA1-FFAE-4971-BD22-58D2E6476D4A")]
    class SaeApo
    {
    }

    /// <summary>Audio source filtering APO.</summary>
    [ComImport, Guid("B5D28B1F-CADC-4B35-A0A2-7F3F9A403705")]
    class AsfApo
    {
    }

    /// <summary>Earphone audio enhancement APO.</summary>
    [ComImport, Guid("29F161F0-7AB0-483C-928A-78DF0B9592A2")]
    class EaeApo
    {
    }
}

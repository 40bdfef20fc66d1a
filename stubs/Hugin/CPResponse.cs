// Stand-in for the Hugin FP300 fiscal-printer SDK (FP300Service replies and bridge), not served.
// The register's reply format is the SDK's own; the stand-in decodes none, so every response
// reports failure (ErrorCode -1) and carries no parameters.
using System;
using System.Collections.Generic;

namespace FP300Service
{
    /// <summary>Implemented by SatisAnaEkran and ParametrelerPage; nothing calls through it, so it declares no members.</summary>
    public interface IBridge
    {
    }

    public class CPResponse
    {
        public static IBridge Bridge { get; set; }

        public CPResponse(string response)
        {
        }

        public int ErrorCode { get; } = -1;
        public List<string> ParamList { get; } = new List<string>();

        public string GetNextParam() => throw SdkYok.Hata();
    }

    static class SdkYok
    {
        internal static Exception Hata() =>
            new NotSupportedException("Hugin FP300 SDK yok: bu derlemede yazar kasa protokolü bulunmuyor.");
    }
}

using System;

namespace PDFSnS.EnumeratedLists
{
    /// <summary>
    /// Operations a context-menu item offers; an item's operations are a combination of these bits.
    /// </summary>
    [Flags]
    public enum MenuOperations
    {
        CreatePDF = 1,
        SignPDF = 2,
        SealPDF = 4,
        OpenPDF = 8,
        EmailPDF = 16
    }

    public enum SignatureAlgorithms
    {
        RSA
    }
}

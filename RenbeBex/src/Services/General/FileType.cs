/*
 * Bit flags for file kinds; Document is 14, covering the Pdf and Word bits, and All ORs 1, 14, 16
 * and 32 into 63.
 */
using System;

namespace RenbeBex.Services.General
{
    [Flags]
    public enum FileType
    {
        Image = 1,
        Pdf = 2,
        Word = 4,
        Document = 14,
        Compressed = 16,
        MP4 = 32,
        All = Image | Document | Compressed | MP4,
    }
}

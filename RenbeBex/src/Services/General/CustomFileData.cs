/*
 * Holds a picked file's bytes, name, path and byte count; Dispose only drops the reference to the
 * byte array.
 */
using System;

namespace RenbeBex.Services.General
{
    public class CustomFileData : IDisposable
    {
        public byte[] DataArray { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long Length { get; set; }

        public void Dispose()
        {
            DataArray = null;
        }
    }
}

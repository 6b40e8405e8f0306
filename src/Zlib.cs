/*
 * Compresses byte arrays with SharpZipLib's deflate streams and restores them. Both methods work
 * wholly in memory and return a new array, so either can run on its own.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

public static class Zlib
{
    public static Byte[] Compress(Byte[] data)
    {
        var mmr = new MemoryStream();
        // Level 9 gives the strongest, slowest compression.
        Deflater def = new Deflater (9);
        using (DeflaterOutputStream defStream = new DeflaterOutputStream (mmr, def))
        {
            // Keeps mmr open when the using block disposes defStream.
            defStream.IsStreamOwner = false;
            defStream.Write (data, 0, data.Length);
            defStream.Flush ();
            // Finish writes the remaining compressed data and the stream trailer.
            defStream.Finish ();
        }
        // Read only after Finish, so the output is complete.
        return mmr.ToArray ();
    }
    
    public static Byte[] DeCompress(Byte[] data)
    {
        var mmr = new MemoryStream();
        var buf = new byte[4096];
        using (var zStream = new InflaterInputStream(new MemoryStream(data)))
        {
            while (true)
            {
                // Copies in 4096-byte chunks until Read returns zero, since output size is
                // unknown.
                var size = zStream.Read(buf, 0, buf.Length);
                if (size <= 0)
                    break;
                mmr.Write(buf, 0, size);
            }
        }
        return mmr.ToArray();
    }
}

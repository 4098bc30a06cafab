using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

/// <summary>
/// Wraps a zip archive held entirely in memory. Each call reopens the archive from the byte array,
/// so calls do not share state.
/// </summary>
internal class ZipPackage
{
    private readonly byte[] zipArchiveMemory;

    /// <summary>
    /// Opens an update file in memory.
    /// </summary>
    /// <param name="metafileMemory">The meta file.</param>
    public ZipPackage(byte[] metafileMemory)
    {
        // The array is kept by reference, so changes the caller makes later affect all reads.
        zipArchiveMemory = metafileMemory;
    }

    /// <summary>
    /// Reads a file from the update archive stored in memory.
    /// </summary>
    /// <param name="filenameWithFullPath">The full path of a file hold inside the update archive stored in memory.</param>
    /// <returns>Returns the content of a file stored in the zip as a byte array.</returns>
    /// <exception cref="Exception">
    /// No entry named: 'filenameWithFullPath'.
    /// </exception>
    public byte[] ReadEntry(string filenameWithFullPath)
    {
        byte[] dataMemory = null;

        using (var ms = new MemoryStream(zipArchiveMemory))
        {
            // A fresh archive is opened per call. It is not disposed, but the in-memory stream it
            // reads from is.
            var archive = new ZipArchive(ms, ZipArchiveMode.Read);
            foreach (var entry in archive.Entries)
            {
                // Compares against Name, which is only the final path segment, not FullName. Paths
                // inside the archive are therefore ignored. The match is case-sensitive.
                if (entry.Name.Equals(filenameWithFullPath))
                {
                    using (var msinner = new MemoryStream())
                    {
                        using (Stream unzippedStream = entry.Open())
                            unzippedStream.CopyTo(msinner);
                        msinner.Position = 0;
                        // If several entries share the name, the last one read wins.
                        dataMemory = msinner.ToArray();
                    }
                }
            }
        }

        // An empty entry yields an empty array, not null, so only a missing entry throws.
        if (dataMemory == null)
            throw new Exception("No entry named: " + filenameWithFullPath);

        return dataMemory;
    }


    /// <summary>
    /// Reads a file from the update archive stored in memory via its ending pattern.
    /// </summary>
    /// <param name="pattern">Ending pattern as string.</param>
    /// <returns>Returns the content of a file stored in the zip as a byte array.</returns>
    /// <exception cref="Exception">
    /// Should not be more than one entry with given pattern inside the update archive.
    /// Or
    /// No entry with inputpattern: " + pattern + " found.
    /// </exception>
    public byte[] ReadEntryBySuffix(string pattern)
    {
        byte[] dataMemory = null;

        using (var ms = new MemoryStream(zipArchiveMemory))
        {
            var archive = new ZipArchive(ms, ZipArchiveMode.Read);
            foreach (var entry in archive.Entries)
            {
                // Suffix match on the file name, case-sensitive and culture-sensitive. For
                // example, ".bin" matches "app.bin" and "boot.bin". Two matches throw.
                if (entry.Name.EndsWith(pattern))
                {
                    if (dataMemory != null)
                        throw new Exception("Should not be more than one entry with given pattern inside the update archive. Pattern: " + pattern);
                    using (var msinner = new MemoryStream())
                    {
                        using (Stream unzippedStream = entry.Open())
                            unzippedStream.CopyTo(msinner);
                        msinner.Position = 0;
                        dataMemory = msinner.ToArray();
                    }
                }
            }
        }

        if (dataMemory == null)
            throw new Exception("No entry with inputpattern: " + pattern + " found.");

        return dataMemory;
    }

    /// <summary>
    /// Tests the existence of a specific file within the update archive.
    /// </summary>
    /// <param name="filenameWithFullPath">The full path of a file hold inside the update archive stored in memory.</param>
    /// <returns>Returns true if an entry with given file name exists within the zip archive, otherwise false.</returns>
    public bool ContainsEntry(string filenameWithFullPath)
    {
        using (var ms = new MemoryStream(zipArchiveMemory))
        {
            var archive = new ZipArchive(ms, ZipArchiveMode.Read);
            // Uses the same Name comparison as ReadEntry, so a true result means ReadEntry will
            // find the entry.
            return archive.Entries.Any(entry => entry.Name.Equals(filenameWithFullPath));
        }
    }
}

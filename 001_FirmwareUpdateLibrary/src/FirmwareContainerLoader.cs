/*
 * Parses container metadata and zip-packaged update containers from YAML. ReadMetadata unmasks
 * each byte by XOR with 'b', decodes the bytes as UTF-8 and deserializes a ContainerMeta,
 * rewrapping any failure. LoadContainer finds the YAML description entry in the zip and
 * deserializes a FirmwareUpdateContainer. It then runs three steps in order: it validates every
 * file, target and partition reference, copies dictionary keys into Name properties, and loads
 * each file's bytes from the archive. Because validation comes first, a container with a dangling
 * reference fails before any file data is read.
 */
using System.Text;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat.Container;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using File = System.IO.File;

internal class FirmwareContainerLoader
{
    /// <summary>
    /// File-name suffix that identifies the YAML description entry inside the zip archive.
    /// </summary>
    private const string SignatureFileExtension = ".yaml";

    internal static ContainerMeta ReadMetadata(byte[] data)
    {
        // Camel case naming maps YAML keys such as signatures onto properties such as Signatures.
        var deserializer = new DeserializerBuilder()
                         .WithNamingConvention(CamelCaseNamingConvention.Instance)
                         .Build();
        try
        {
            // XOR with the same character is its own inverse, so applying it once recovers the
            // original text.
            var metaData = data.Select(b => (byte)(b ^ 'b')).ToArray();

            var result = deserializer.Deserialize<ContainerMeta>(Encoding.UTF8.GetString(metaData));
            return result;
        }
        catch (Exception e)
        {
            // Only the inner message is carried over; the inner exception object is not attached.
            throw new Exception("Failed to parse Firmware Metadata: " + e.Message);
        }
    }

    public static FirmwareUpdateContainer LoadContainer(byte[] zippedBytes)
    {
        var archive = new ZipPackage(zippedBytes);
        var signatureBytes = archive.ReadEntryBySuffix(SignatureFileExtension);
        // A null result is taken to mean the archive has no entry ending in the suffix.
        if (signatureBytes == null)
        {
            throw new Exception("Container does not include the signature");
        }

        var deserializer = new DeserializerBuilder()
                           .WithNamingConvention(CamelCaseNamingConvention.Instance)
                           .Build();
        FirmwareUpdateContainer container;
        try
        {
            container = deserializer.Deserialize<FirmwareUpdateContainer>(Encoding.UTF8.GetString(signatureBytes));
        }
        catch (Exception e)
        {
            throw new Exception(message: "Failed to parse firmware update container signature: " + e.Message);
        }

        CheckPackageJobFileReferences(container, archive);
        SetAdditionalValuesToContainerObjects(container);
        LoadExternalFilesIntoContainer(container, archive);
        return container;
    }

    /// <summary>
    /// The target and partition names exist only as dictionary keys, not inside each value, so they
    /// are copied in; e.g. a targets key main sets that target's Name to main.
    /// </summary>
    private static void SetAdditionalValuesToContainerObjects(FirmwareUpdateContainer container)
    {
        // File and partition name cannot be deserialized - they must be set manually
        foreach (var (targetName, target) in container.Targets)
        {
            target.Name = targetName;
            foreach (var (partitionName, partition) in target.Partitions)
            {
                partition.Name = partitionName;
            }
        }
    }

    private static void LoadExternalFilesIntoContainer(FirmwareUpdateContainer container, ZipPackage archive)
    {
        foreach (var (_, file) in container.Files)
        {
            file.Data = archive.ReadEntry(file.Path);
        }
    }

    /// <summary>
    /// First checks that every file path exists in the zip. Then checks that every job names a
    /// declared file, a declared target and a partition inside that target. The first failure
    /// throws.
    /// </summary>
    private static void CheckPackageJobFileReferences(FirmwareUpdateContainer container, ZipPackage archive)
    {
        foreach (var (_, file) in container.Files)
        {
            if (!archive.ContainsEntry(file.Path))
            {
                throw new Exception("Container does not include the file: " + file.Path + StringTable.bj(30216));
            }
        }

        foreach (var package in container.Packages)
        {
            foreach (var job in package.Jobs)
            {
                if (!container.Files.ContainsKey(job.File))
                {
                    throw new Exception($"Container contains job referencing missing file: {job.File} in package '{package.Name}");
                }

                if (!container.Targets.ContainsKey(job.Target))
                {
                    throw new Exception($"Container contains job referencing missing target: {job.Target} in package '{package.Name}");
                }

                // The target lookup cannot miss here because the previous check already confirmed
                // the key exists.
                if (!container.Targets[job.Target].Partitions.ContainsKey(job.Partition))
                {
                    throw new Exception($"Container contains job referencing missing partition: {job.Partition}{StringTable.bj(32215)}{job.Target} in package '{package.Name}");
                }
            }
        }
    }
}

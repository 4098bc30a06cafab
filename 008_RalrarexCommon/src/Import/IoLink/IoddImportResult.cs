namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Outcome of importing one IODD file: the imported IODD, or null with the reason in Result.
    /// </summary>
    public class IoddImportResult
    {
        public enum ImportResultEnum
        {
            AlreadyImportedIodd
        }

        public IoddImportResult(Iodd importedIodd, ImportResultEnum? result)
        {
            ImportedIodd = importedIodd;
            Result = result;
        }

        public Iodd ImportedIodd { get; }

        public ImportResultEnum? Result { get; }
    }
}

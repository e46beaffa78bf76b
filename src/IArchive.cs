namespace selroRa.Core
{
    /// <summary>
    /// An app package that can be unpacked into a temporary copy of its bundle.
    /// </summary>
    public interface IArchive
    {
        ApplicationBundle UnarchiveToTemporaryDirectory();
    }
}

/*
 * Byte order in which EndianessAwareWriter writes its numbers.
 */
namespace selroRa.Core
{
    public enum Endianess
    {
        LittleEndian,
        BigEndian
    }
}

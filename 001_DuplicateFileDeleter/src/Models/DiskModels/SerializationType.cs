/*
 * Serialization formats in an sbyte, with unknown as zero.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum SerializationType : sbyte
    {
        SERIAL_UNKNOWN,
        SERIAL_PROTO,
        SERIAL_JSON
    }
}

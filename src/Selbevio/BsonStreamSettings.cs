/*
 * Loads settings once from a BSON document in a stream, as a read-only source marked as a
 * migration. The constructor sets read-only and reloads at once. ReadDocument walks the elements
 * recursively, turning sub-documents into nested dictionaries, and ReadCString reads each
 * element's zero-terminated name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Selbevio
{
    // Settings kept as one BSON document in a stream; read here so that they can be migrated.
    public abstract class BsonStreamSettings : Selbevio.Local.Settings
    {
        protected BsonStreamSettings ()
        {
            // ReloadFromDisk runs from this base constructor, so a subclass's OpenStream is called
            // before the subclass's own constructor body has run and can use only state ready by
            // then.
            IsReadOnly = true;
            ReloadFromDisk ();
        }

        protected abstract Stream OpenStream (FileMode mode, FileAccess access);

        protected override void OnReloadFromDisk (out IDictionary<string, object> settings, out bool isMigration)
        {
            isMigration = true;
            using (var stream = OpenStream (FileMode.Open, FileAccess.Read))
                settings = ReadDocument (new BinaryReader (stream, Encoding.UTF8));
        }

        static IDictionary<string, object> ReadDocument (BinaryReader reader)
        {
            var document = new Dictionary<string, object> ();
            // The document's length prefix is read and ignored; the loop ends at the zero type
            // byte instead.
            reader.ReadInt32 ();
            byte type;
            while ((type = reader.ReadByte ()) != 0) {
                var name = ReadCString (reader);
                switch (type) {
                case 0x01: document [name] = reader.ReadDouble (); break;
                // The length read here counts the string's trailing zero byte, which TrimEnd then
                // strips.
                case 0x02: document [name] = Encoding.UTF8.GetString (reader.ReadBytes (reader.ReadInt32 ())).TrimEnd ('\0'); break;
                case 0x03: document [name] = ReadDocument (reader); break;
                case 0x05: {
                    int length = reader.ReadInt32 ();
                    // The binary subtype byte is read and dropped, so binary values come back as
                    // plain byte arrays.
                    reader.ReadByte ();
                    document [name] = reader.ReadBytes (length);
                    break;
                }
                case 0x08: document [name] = reader.ReadByte () != 0; break;
                case 0x09: document [name] = DateTimeOffset.FromUnixTimeMilliseconds (reader.ReadInt64 ()).UtcDateTime; break;
                case 0x0A: document [name] = null; break;
                case 0x10: document [name] = reader.ReadInt32 (); break;
                case 0x12: document [name] = reader.ReadInt64 (); break;
                // Any other element type aborts the whole read, so no setting from the stream is
                // returned.
                default: throw new InvalidDataException ("Unsupported BSON element type " + type);
                }
            }
            return document;
        }

        static string ReadCString (BinaryReader reader)
        {
            var bytes = new List<byte> ();
            byte b;
            while ((b = reader.ReadByte ()) != 0)
                bytes.Add (b);
            return Encoding.UTF8.GetString (bytes.ToArray ());
        }
    }
}

// Stand-in for UnityEngine.Networking: little-endian NetworkWriter/NetworkReader and the sync-list base classes.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>
    /// NetworkWriter and NetworkReader wrap BinaryWriter and BinaryReader over a MemoryStream, so
    /// values come back little-endian in the order they were written, and the sync lists keep their
    /// items only locally.
    /// </summary>
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter()
        {
            writer = new BinaryWriter(stream);
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return stream.ToArray();
        }

        public void Write(bool value)
        {
            writer.Write((byte)(value ? 1 : 0));
        }

        public void Write(ushort value)
        {
            writer.Write(value);
        }

        public void Write(int value)
        {
            writer.Write(value);
        }

        public void Write(float value)
        {
            writer.Write(value);
        }

        public void Write(Vector3 value)
        {
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
        }

        public void Write(Quaternion value)
        {
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
            writer.Write(value.w);
        }

        // One byte up to 240, two up to 2287, three up to 67823, four up to 2^24-1, else five.
        public void WritePackedUInt32(uint value)
        {
            if (value <= 240)
            {
                writer.Write((byte)value);
            }
            else if (value <= 2287)
            {
                writer.Write((byte)((value - 240) / 256 + 241));
                writer.Write((byte)((value - 240) % 256));
            }
            else if (value <= 67823)
            {
                writer.Write((byte)249);
                writer.Write((byte)((value - 2288) / 256));
                writer.Write((byte)((value - 2288) % 256));
            }
            else if (value <= 16777215)
            {
                writer.Write((byte)250);
                writer.Write((byte)(value & 0xFF));
                writer.Write((byte)((value >> 8) & 0xFF));
                writer.Write((byte)((value >> 16) & 0xFF));
            }
            else
            {
                writer.Write((byte)251);
                writer.Write(value);
            }
        }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(byte[] buffer)
        {
            reader = new BinaryReader(new MemoryStream(buffer));
        }

        public bool ReadBoolean()
        {
            return reader.ReadByte() != 0;
        }

        public ushort ReadUInt16()
        {
            return reader.ReadUInt16();
        }

        public int ReadInt32()
        {
            return reader.ReadInt32();
        }

        public float ReadSingle()
        {
            return reader.ReadSingle();
        }

        public Vector3 ReadVector3()
        {
            return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        public Quaternion ReadQuaternion()
        {
            return new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        public uint ReadPackedUInt32()
        {
            byte a0 = reader.ReadByte();
            if (a0 <= 240)
            {
                return a0;
            }
            if (a0 <= 248)
            {
                return 240 + 256u * (a0 - 241u) + reader.ReadByte();
            }
            if (a0 == 249)
            {
                return 2288 + 256u * reader.ReadByte() + reader.ReadByte();
            }
            if (a0 == 250)
            {
                return reader.ReadByte() | ((uint)reader.ReadByte() << 8) | ((uint)reader.ReadByte() << 16);
            }
            // Any first byte from 251 to 255 reads four more bytes here, whereas UNET's reader
            // takes four bytes only after 251 and throws for 252 to 255.
            return reader.ReadUInt32();
        }
    }

    /// <summary>
    /// Clear here fires no change callback and marks nothing dirty, unlike UNET's SyncList.
    /// </summary>
    public abstract class SyncList<T>
    {
        readonly List<T> items = new List<T>();

        // The serialisers store the count as a ushort.
        public ushort Count
        {
            // UNET's SyncList gives Count as an int; this stub casts it to ushort.
            get { return (ushort)items.Count; }
        }

        public T GetItem(int index)
        {
            return items[index];
        }

        public void Clear()
        {
            items.Clear();
        }

        public void AddInternal(T item)
        {
            items.Add(item);
        }

        public abstract void SerializeItem(NetworkWriter writer, T item);

        public abstract T DeserializeItem(NetworkReader reader);
    }

    public abstract class SyncListStruct<T> : SyncList<T> where T : struct
    {
    }
}

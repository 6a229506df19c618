using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// Writes a [Serializable] object to a file and reads it back. Every field is kept, private ones
/// included, so the vehicle data comes back as it was saved.
/// </summary>
public class ObjToByte
{
    public static void SaveToLocal<T>(T obj, string path)
    {
        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.WriteObject(stream, obj);
        }
    }

    /// <summary>
    /// A missing file gives default(T), which is null for a class.
    /// </summary>
    public static T ReadFromLocal<T>(string path)
    {
        if (!File.Exists(path))
        {
            return default(T);
        }
        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            return (T)serializer.ReadObject(stream);
        }
    }
}

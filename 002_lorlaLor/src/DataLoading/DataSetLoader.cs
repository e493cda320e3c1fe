/*
 * Reads and writes a DataSet stored as a zip archive whose first entry holds the data set's XML
 * and is named by the lowercase hex MD5 of those bytes. GetDataSet copies the whole file into
 * memory and hands it to ReadDataSet. ReadDataSet unpacks the first entry, parses it as XML, and
 * builds a DataSet only when the entry name matches the recomputed hash, ignoring case.
 * SaveDataSet writes that layout, and ComputeHash is shared by both directions so the names agree.
 */
namespace DataLoading
{
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Data;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    internal class DataSetLoader
    {
        private string _fileName;
        private string _entryName;
        /// <summary>
        /// Last DataSet built by ReadDataSet. When the name check fails it is left as it was (null
        /// on a new loader) and is still returned.
        /// </summary>
        private DataSet _dataSet;

        public DataSetLoader(string fileName)
        {
            this._fileName = fileName;
        }

        /// <summary>
        /// Looks for the zip local-header signature bytes P, K, 3 at the start of the loader's
        /// file. An empty file leaves the buffer zeroed, so the result is false.
        /// </summary>
        private bool IsZipFile(string path)
        {
            byte[] array = new byte[3];
            using (FileStream stream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (stream.Length != 0L)
                {
                    stream.Read(array, 0, array.Length);
                }
            }
            if (array[0].Equals(80) && array[1].Equals(0x4b))
            {
                return array[2].Equals(3);
            }
            return false;
        }

        public DataSet GetDataSet()
        {
            // The file stream stays open until ReadDataSet has finished with the in-memory copy.
            using (FileStream stream = new FileStream(this._fileName, FileMode.Open, FileAccess.Read))
            {
                return this.ReadDataSet(this.ReadToMemory(stream));
            }
        }

        private DataSet ReadDataSet(MemoryStream source)
        {
            using (ZipInputStream stream = new ZipInputStream(source))
            {
                ZipEntry entry = stream.GetNextEntry();
                // An archive with no entry holds no data set.
                if (entry == null)
                {
                    return null;
                }
                this._entryName = entry.Name;
                // The buffer is sized from the size recorded in the entry header, which
                // SaveDataSet sets explicitly.
                byte[] buffer = new byte[entry.Size];
                int offset = 0;
                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // buffer is full or the stream ends. Offset then holds the number of bytes
                // actually read.
                while (offset < buffer.Length)
                {
                    int size = stream.Read(buffer, offset, buffer.Length - offset);
                    if (size > 0)
                    {
                        offset += size;
                    }
                    else
                    {
                        break;
                    }
                }
                stream.Close();
                XmlDocument document = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities referenced
                // by the XML.
                document.XmlResolver = null;
                using (MemoryStream stream2 = new MemoryStream(buffer, 0, offset))
                {
                    document.Load(stream2);
                }
                // The name must equal the hash of the entry bytes. For example, an entry named in
                // uppercase hex still matches, because both sides are lowered.
                if (this._entryName.ToLower().Equals(ComputeHash(buffer).ToLower()))
                {
                    this._dataSet = new DataSet();
                    // The DataSet is read from the document's serialized XML, so the inline schema
                    // written by SaveDataSet restores column types.
                    this._dataSet.ReadXml(new StringReader(document.InnerXml));
                }
                return this._dataSet;
            }
        }

        /// <summary>
        /// Writes a data set the way GetDataSet reads it: a zip whose single entry holds the data
        /// set's XML with its schema and is named by the MD5 of that XML.
        /// </summary>
        public static void SaveDataSet(DataSet dataSet, string fileName)
        {
            MemoryStream xml = new MemoryStream();
            dataSet.WriteXml(xml, XmlWriteMode.WriteSchema);
            byte[] buffer = xml.ToArray();
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(fileName)))
            {
                // Hashing the exact bytes written makes ReadDataSet's name check pass on an
                // unchanged file.
                ZipEntry entry = new ZipEntry(ComputeHash(buffer));
                entry.Size = buffer.Length;
                stream.PutNextEntry(entry);
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        private MemoryStream ReadToMemory(FileStream source)
        {
            // One Read call fills the buffer. The length is cast to int, so the file must be under
            // 2 GB.
            byte[] buffer = new byte[(int) source.Length];
            source.Read(buffer, 0, buffer.Length);
            return new MemoryStream(buffer);
        }

        /// <summary>
        /// Returns the MD5 of data as 32 lowercase hex characters, two per byte; for example, byte
        /// 0x0A becomes 0a.
        /// </summary>
        private static string ComputeHash(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(data);
                StringBuilder builder = new StringBuilder();
                foreach (byte num in hash)
                {
                    builder.Append(num.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}

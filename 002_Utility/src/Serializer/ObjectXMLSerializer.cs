/*
 * Reads and writes objects of type T as XML with XmlSerializer, either at a file-system path or,
 * for LoadFromDocumentFormat, in an isolated-storage folder. Each call builds its own serializer
 * and opens and disposes its own reader or writer, so calls share no state.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Serialization;

namespace Utility.Serializer
{
    /// <summary>
    /// This class loads the settings from the XML file
    /// </summary>
    public class ObjectXMLSerializer<T>
       where T : class
    {
        /// <summary>
        /// Loads an object saved in the XML document format; the flag names that format.
        /// </summary>
        public static T Load(string path, bool documentFormat)
        {
            // No extra types and no isolated-storage folder are passed, so the path is read from
            // the file system.
            return LoadFromDocumentFormat(null, path, null);
        }

        /// <summary>
        /// Saves the object in the XML document format, creating the file's folder when missing.
        /// </summary>
        public static void Save(T serializableObject, string path)
        {
            string folder = Path.GetDirectoryName(path);
            // A bare file name such as "a.xml" has an empty folder, so the file is written to the
            // current directory with nothing to create.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // StreamWriter overwrites any existing file at the path.
            using (TextWriter textWriter = new StreamWriter(path))
            {
                CreateXmlSerializer(null).Serialize(textWriter, serializableObject);
            }
        }

        internal static T LoadFromDocumentFormat(Type[] extraTypes, string path, IsolatedStorageFile isolatedStorageFolder)
        {
            T toReturn = default(T);
            using (TextReader textReader = CreateTextReader(isolatedStorageFolder, path))
            {
                // The as cast gives null instead of throwing when the deserialized root isn't a T.
                toReturn = CreateXmlSerializer(extraTypes).Deserialize(textReader) as T;
            }

            return toReturn;
        }

        private static TextReader CreateTextReader(IsolatedStorageFile isolatedStorageFolder, string path)
        {
            TextReader textReader = null;
            if (isolatedStorageFolder == null)
            {
                textReader = new StreamReader(path);
            }
            else
            {
                // FileMode.Open throws if the file is missing from the store.
                textReader = new StreamReader(new IsolatedStorageFileStream(path, FileMode.Open, isolatedStorageFolder));
            }

            return textReader;
        }

        private static XmlSerializer CreateXmlSerializer(Type[] extraTypes)
        {
            Type classType = typeof(T);
            XmlSerializer toReturn = null;
            if (extraTypes != null)
            {
                toReturn = new XmlSerializer(classType, extraTypes);
            }
            else
            {
                toReturn = new XmlSerializer(classType);
            }

            return toReturn;
        }
    }
}

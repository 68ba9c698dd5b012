using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Util
{
    /// <summary>
    /// XML serialization of objects.
    /// </summary>
    public static class Serializacao
    {
        /// <summary>
        /// Serializes the object with XmlSerializer (its own type, default namespaces) and loads the
        /// result into an XmlDocument, keeping the UTF-8 XML declaration.
        /// </summary>
        public static XmlDocument Serialize(object objeto)
        {
            XmlSerializer serializer = new XmlSerializer(objeto.GetType());
            using (MemoryStream memoria = new MemoryStream())
            {
                using (StreamWriter escritor = new StreamWriter(memoria, new UTF8Encoding(false), 1024, true))
                {
                    serializer.Serialize(escritor, objeto);
                }
                memoria.Position = 0;

                XmlDocument documento = new XmlDocument();
                documento.Load(memoria);
                return documento;
            }
        }
    }
}

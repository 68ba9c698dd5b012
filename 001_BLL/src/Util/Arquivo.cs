using System.IO;
using System.Text;

namespace Util
{
    /// <summary>
    /// File and folder helpers. Writing creates the missing folders of the path; text is written
    /// and converted as UTF-8.
    /// </summary>
    public static class Arquivo
    {
        /// <summary>
        /// Writes the bytes to the file, replacing it.
        /// </summary>
        public static void gravarArquivo(string caminho, byte[] conteudo)
        {
            criaPastaDoArquivo(caminho);
            File.WriteAllBytes(caminho, conteudo);
        }

        /// <summary>
        /// Writes the text to the file, replacing it.
        /// </summary>
        public static void gravarArquivo(string caminho, string conteudo)
        {
            criaPastaDoArquivo(caminho);
            File.WriteAllText(caminho, conteudo);
        }

        /// <summary>
        /// Writes the whole content of the stream to the file, whatever its current position.
        /// </summary>
        public static void gravarArquivo(string caminho, MemoryStream conteudo)
        {
            gravarArquivo(caminho, conteudo.ToArray());
        }

        /// <summary>
        /// Reads the whole file.
        /// </summary>
        public static byte[] FileToByteArray(string caminho)
        {
            return File.ReadAllBytes(caminho);
        }

        /// <summary>
        /// Deletes the file when it exists.
        /// </summary>
        public static void excluirArquivo(string caminho)
        {
            if (File.Exists(caminho))
            {
                File.Delete(caminho);
            }
        }

        /// <summary>
        /// Deletes the folder with everything in it when it exists.
        /// </summary>
        public static void excluirDiretorio(string caminho)
        {
            if (Directory.Exists(caminho))
            {
                Directory.Delete(caminho, true);
            }
        }

        /// <summary>
        /// Creates the folder and its missing parents; an existing folder is kept.
        /// </summary>
        public static void createFolder(string caminho)
        {
            Directory.CreateDirectory(caminho);
        }

        /// <summary>
        /// The UTF-8 bytes of the text.
        /// </summary>
        public static byte[] generateByteFromString(string conteudo)
        {
            return Encoding.UTF8.GetBytes(conteudo);
        }

        /// <summary>
        /// Deletes the file when it exists and returns whether it is gone; a failure returns false
        /// instead of throwing.
        /// </summary>
        public static bool TryDeleteFile(string caminho)
        {
            try
            {
                if (File.Exists(caminho))
                {
                    File.Delete(caminho);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static void criaPastaDoArquivo(string caminho)
        {
            string pasta = Path.GetDirectoryName(caminho);
            if (!string.IsNullOrEmpty(pasta))
            {
                Directory.CreateDirectory(pasta);
            }
        }
    }
}

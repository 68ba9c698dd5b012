/*
 * Builds a zip archive in memory from named byte arrays and returns its bytes, with one entry per
 * item in list order.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Util
{
    /// <summary>
    /// Zip built in memory.
    /// </summary>
    public static class ArquivoCompactado
    {
        /// <summary>
        /// Returns a zip holding one entry per file, in list order, named as given.
        /// </summary>
        public static byte[] CompressZip(List<ArquivoParaCompactar> arquivos)
        {
            using (MemoryStream memoria = new MemoryStream())
            {
                // leaveOpen is true so that memoria outlives the archive, because disposing the
                // archive is what writes the zip's central directory.
                using (ZipArchive zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                {
                    foreach (ArquivoParaCompactar arquivo in arquivos)
                    {
                        ZipArchiveEntry entrada = zip.CreateEntry(arquivo.nomeArquivo);
                        using (Stream destino = entrada.Open())
                        {
                            // A null content still gets its entry, which is left empty.
                            if (arquivo.conteudoArquivo != null)
                            {
                                destino.Write(arquivo.conteudoArquivo, 0, arquivo.conteudoArquivo.Length);
                            }
                        }
                    }
                }
                // Read only after the archive is disposed, since bytes taken earlier would be an
                // incomplete zip.
                return memoria.ToArray();
            }
        }
    }
}

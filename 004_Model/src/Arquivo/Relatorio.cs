/*
 * A report record with its file, paper and layout settings, linked to export documents and to
 * uploaded report files. The constructor creates both collections empty, so a new report can be
 * enumerated or added to without null checks. id is its single key for IModel, and keyToString
 * renders it as "id 7 " for id 7.
 */
using Model.Base;
using System;
using System.Collections.Generic;
using System.Text;

namespace Model.Arquivo
{
    public class Relatorio : IModel
    {
        public Relatorio()
        {
            this.exportacaoDocumento_idRelatorio = new List<ExportacaoDocumento>();
            this.relatorioUpload_idRelatorio = new List<RelatorioUpload>();
        }

        public long id { get; set; }
        public int autor { get; set; }
        public int tipoDocumento { get; set; }
        public string nomeRelatorio { get; set; }
        public string descricao { get; set; }
        public string solicitante { get; set; }
        public int ediExportacao { get; set; }
        public string nomeArquivo { get; set; }
        public string extensaoArquivo { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtAlt { get; set; }
        /// <summary>
        /// Size, orientation, file type and paper type are nullable, so a report may leave any of
        /// them unset.
        /// </summary>
        public int? altura { get; set; }
        public int? largura { get; set; }
        public int? orientacao { get; set; }
        public int? tipoArquivo { get; set; }
        public int? tipoPapelImpressora_id { get; set; }

        public virtual ICollection<ExportacaoDocumento> exportacaoDocumento_idRelatorio { get; set; }
        public virtual ICollection<RelatorioUpload> relatorioUpload_idRelatorio { get; set; }

        public string keyToString()
        {
            StringBuilder retorno = new StringBuilder();

            retorno.AppendFormat("id {0} ", this.id);

            return retorno.ToString();
        }

        public object[] key()
        {
            object[] retorno = new object[1];

            retorno.SetValue(this.id, 0);

            return retorno;
        }
    }
}

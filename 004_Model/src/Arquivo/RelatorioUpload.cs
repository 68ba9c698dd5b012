/*
 * One uploaded file for a report, holding its bytes, a sequence number and its parameters.
 * idRelatorio_id stores the parent's key, while idRelatorio holds the parent object, and nothing
 * here keeps the two in step. The parameter collection starts empty.
 */
using Model.Base;
using System;
using System.Collections.Generic;
using System.Text;

namespace Model.Arquivo
{
    public class RelatorioUpload : IModel
    {
        public RelatorioUpload()
        {
            this.relatorioUploadParametro_idRelatorioUpload = new List<RelatorioUploadParametro>();
        }

        public long id { get; set; }
        public long idRelatorio_id { get; set; }
        public int sequencia { get; set; }

        public string descricao { get; set; }
        public byte[] conteudoArquivo { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// An int rather than a bool, so any number can be stored.
        /// </summary>
        public int ativo { get; set; }
        public int codigoUsuario { get; set; }

        public virtual Relatorio idRelatorio { get; set; }
        public virtual ICollection<RelatorioUploadParametro> relatorioUploadParametro_idRelatorioUpload { get; set; }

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

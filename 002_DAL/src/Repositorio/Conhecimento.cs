using DAL.Repositorio.Base;
using System;
using System.Linq;

namespace DAL.Repositorio
{
    public class Conhecimento : Repositorio<Model.Conhecimento>, IDisposable
    {
        public Conhecimento() : base() { }

        public Conhecimento(ITransacao trx) : base(trx) { }

        /// <summary>
        /// The waybill of a CT-e access key: the branch whose CNPJ is in positions 7-20 of the key,
        /// the series in 23-25 and the number in 26-34. Null when the key is not 44 digits or
        /// nothing matches.
        /// </summary>
        public Model.Conhecimento buscarPorChave(string chaveCte)
        {
            if (chaveCte == null || chaveCte.Length != 44 || !chaveCte.All(char.IsDigit))
                return null;
            string cnpj = chaveCte.Substring(6, 14);
            int serie = int.Parse(chaveCte.Substring(22, 3));
            int numero = int.Parse(chaveCte.Substring(25, 9));
            Model.Filial filial = new Filial(trx).getWhere(x => x.cnpj == cnpj).FirstOrDefault();
            if (filial == null)
                return null;
            return getWhere(x => x.Grupo == filial.grupo && x.Empresa == filial.empresa_id && x.Filial == filial.codigo && x.Serie == serie && x.NumeroSequencia == numero).FirstOrDefault();
        }
    }
}

/*
 * Finds the motorista_id of the most recent qualifying manifest that lists a given plate on or
 * before an emission date, or an empty string when none qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorio.Base;
using Model;

namespace DAL.Repositorio
{
    public class Manifesto : Repositorio<Model.Manifesto>, IDisposable
    {
        public Manifesto()
            : base()
        {
        }

        public Manifesto(ITransacao trx)
            : base(trx)
        {
        }

        public String buscarMotorista(int grupo, int empresa, String placa, DateTime dataEmissao)
        {
            Model.Manifesto semaforoManifestovalues = null;


            // The plate matches as veiculo_id or as any carreta id. Rows with dtCancelamento set,
            // numero of 1000000 or more, or semaforo other than 1 are skipped. Ordering by
            // dtEmissao descending picks the latest; for example, with matches from day 1 and day
            // 5 and dataEmissao on day 4, the day-1 manifest is used.
            semaforoManifestovalues = getWhere(x => x.grupo == grupo && x.empresa == empresa && (new List<string>() { x.veiculo_id, x.carreta1_id, x.carreta2_id, x.carreta3_id }).Contains(
                placa) && x.dtEmissao <= dataEmissao && x.numero < 1000000 && x.dtCancelamento == null && x.semaforo == 1).OrderByDescending(x => x.dtEmissao).FirstOrDefault();

            if (semaforoManifestovalues == null)
            {


                return "";
            }
            else
            {
                return semaforoManifestovalues.motorista_id;
            }
        }
        
    }

}

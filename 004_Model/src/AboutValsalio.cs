/*
 * Holds this installation's version and release numbers, plus the hub address and login it reports
 * with. keyToString and key expose only id, the single key column.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Data of this installation: the system version and the NorveTor hub and TelnetoIntegra client
    /// it reports to.
    /// </summary>
    public class AboutValsalio : Model.Base.IModel
    {
        public int id { get; set; }
        public String versaoSistema { get; set; }
        public String releaseSistema { get; set; }
        public String subReleaseSistema { get; set; }
        public String urlNorveTor { get; set; }
        public String usuarioNorveTor { get; set; }
        public String senhaNorveTor { get; set; }
        public DateTime? dataUltimaVerificacaoNorveTor { get; set; }
        public long? idClienteTelnetoIntegra { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Id {0}, ", id);

            return s.ToString();
        }

        public object[] key()
        {
            // Returns a one-element array with id boxed at index 0, in step with keyToString's
            // text; id 5 gives {5} and "Id 5, ".
            Object[] key = new Object[1];
            key.SetValue(id, 0);
            return key;
        }
    }
}

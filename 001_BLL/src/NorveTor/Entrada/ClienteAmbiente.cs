/*
 * Environment entry of a client: a nullable environment type plus version, release and sub-release
 * strings, all copied as they are by Cliente.toCliente.
 */
using Newtonsoft.Json;

namespace BLL.NorveTor.Entrada
{
    public class ClienteAmbiente
    {
        public ClienteAmbiente()
        { }

        public int? tipoAmbiente { get; set; }
        public string versao { get; set; }
        public string release { get; set; }
        public string subRelease { get; set; }
    }
}

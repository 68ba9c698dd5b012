using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Util
{
    public static class Configuracao
    {
        /// <summary>
        /// Under Mono, reading the web services configuration starts System.Web's HttpRuntime, which
        /// puts the web configuration system in place of the application's: the application's
        /// connection strings and settings would no longer be seen. HttpRuntime is started here
        /// and the application's configuration system put back (a no-op elsewhere). The SOAP
        /// clients call it before their first request.
        /// </summary>
        public static void preservaConfiguracaoAplicacao()
        {
            MethodInfo trocaConfiguracao = typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo configuracaoAtual = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            if (trocaConfiguracao != null && configuracaoAtual != null)
            {
                object configuracaoAplicacao = configuracaoAtual.GetValue(null);
                RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
                if (configuracaoAplicacao != null && configuracaoAtual.GetValue(null) != configuracaoAplicacao)
                {
                    trocaConfiguracao.Invoke(null, new object[] { configuracaoAplicacao });
                }
            }
        }
    }
}

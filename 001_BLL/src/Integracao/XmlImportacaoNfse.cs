/*
 * Saves an XmlImportacaoNfse row, taking an id from the repository when none is set, and runs the
 * repository's import for a given id.
 */
namespace BLL.Integracao
{
    public class XmlImportacaoNfse
    {
        public long Insert(Model.Integracao.XmlImportacaoNfse xmlImportacaoNfse)
        {
            var repositorio = new DAL.Repositorio.Integracao.XmlImportacaoNfse();
            // An id of 0 counts as unset; a caller-given id is kept, and the id used is returned
            // so it can be passed to ImportarXml.
            if (xmlImportacaoNfse.id == 0)
                xmlImportacaoNfse.id = NextId();
            repositorio.inserir(xmlImportacaoNfse);

            return xmlImportacaoNfse.id;
        }

        private long NextId()
        {
            return new DAL.Repositorio.Integracao.XmlImportacaoNfse().nextId();
        }

        public void ImportarXml(long id)
        {
            new DAL.Repositorio.Integracao.XmlImportacaoNfse().ImportarXml(id);
        }
    }
}

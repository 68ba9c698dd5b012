/*
 * Checks the DAL layer directly against the database: Transacao and its ITransacao uses, the
 * FluxoProvisao repository's insert, read, update and delete, the per-key sequence counters in
 * public.sequencia, parameterised raw SQL, a navigation property, and that every entity mapped in
 * Context can be loaded. Reads through Banco go over a separate connection, so they show only what
 * has been committed. Each test keeps to its own grupo, 71 to 76, and clears it first, so tests
 * don't see each other's rows.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using DAL;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Same collection as the import tests, so xUnit never runs these in parallel with them.
    /// </summary>
    [Collection("banco")]
    public class DalTests
    {
        private static Model.FluxoProvisao provisao(int grupo, int sequencia)
        {
            // fluxoGrupo_id is set to the grupo, and the date 2026-03-01 is the one deletar is
            // later called with.
            return new Model.FluxoProvisao() { grupo = grupo, empresa = 1, sequencia = sequencia, descricao = "provisão", dt = new DateTime(2026, 3, 1), fluxoGrupo_id = grupo, valorDebito = 10.5m };
        }

        private static long conta(int grupo)
        {
            return (long)Banco.valor("select count(*) from public.fluxoprovisao where grupo = " + grupo);
        }

        [Fact]
        public void repositorioGravaLeAlteraEApagaPelaTransacaoConfirmada()
        {
            Banco.executa("delete from public.fluxoprovisao where grupo = 71");
            int sequencia;
            using (ITransacao trx = new Transacao().begin())
            {
                var repositorio = new DAL.Repositorio.FluxoProvisao(trx);
                sequencia = repositorio.sequence(71, 1);
                Assert.NotNull(repositorio.inserir(provisao(71, sequencia)));
                // Before commit, the insert is not visible to the separate connection Banco uses.
                Assert.Equal(0L, conta(71));
                trx.commit();
            }
            string onde = " from public.fluxoprovisao where grupo = 71 and empresa = 1 and sequencia = " + sequencia;
            Assert.Equal("provisão", Banco.valor("select descricao" + onde));

            using (var repositorio = new DAL.Repositorio.FluxoProvisao())
            {
                var lida = repositorio.get(71, 1, sequencia);
                Assert.Equal(10.5m, lida.valorDebito);
                // Changes another column behind the repository's back, after the entity was read.
                Banco.executa("update public.fluxoprovisao set descricao = 'alterada por outro' where grupo = 71");
                lida.valorCredito = 3m;
                Assert.True(repositorio.alterar(lida));
            }
            // The outside change survives alterar, so alterar writes only the modified
            // valorcredito and not every column of the entity it read.
            Assert.Equal("alterada por outro", Banco.valor("select descricao" + onde));
            Assert.Equal(3m, Banco.valor("select valorcredito" + onde));

            // The range runs from 2026-03-01 to 2026-03-01 for grupo 71, covering the one
            // provision inserted.
            Assert.True(new DAL.Repositorio.FluxoProvisao().deletar(new DateTime(2026, 3, 1), new DateTime(2026, 3, 1), 71));
            Assert.Equal(0L, conta(71));
        }

        [Fact]
        public void rollbackNaoDeixaNadaGravado()
        {
            using (ITransacao trx = new Transacao())
            {
                trx.begin();
                var repositorio = new DAL.Repositorio.FluxoProvisao(trx);
                int sequencia = repositorio.sequence(72, 1);
                repositorio.inserir(provisao(72, sequencia));
                // Inside the transaction the row is visible to the same repository.
                Assert.NotNull(repositorio.get(72, 1, sequencia));

                trx.rollback();

                // After rollback, the same repository no longer finds it.
                Assert.Null(repositorio.get(72, 1, sequencia));
            }
            Assert.Equal(0L, conta(72));
            // The counter row that sequence created for grupo 72 is rolled back too, so numbering
            // runs inside the caller's transaction.
            Assert.Equal(0L, Banco.valor("select count(*) from public.sequencia where nome = 'fluxoprovisao' and grupo = 72"));
        }

        [Fact]
        public void transacaoAtendeOsUsosDosChamadores()
        {
            Banco.executa("delete from public.fluxoprovisao where grupo = 73");
            // As in BLL/Manutencao: the repository disposes the shared transaction after the
            // commit, the using of begin disposes it again; commit may run twice.
            var trans = new Transacao();
            using (trans.begin())
            {
                using (var repositorio = new DAL.Repositorio.FluxoProvisao(trans))
                {
                    repositorio.inserir(provisao(73, 1));
                    trans.commit();
                    // The second commit must not throw, and the row is kept once.
                    trans.commit();
                }
            }
            Assert.Equal(1L, conta(73));

            // Without begin every call is saved at once and rollback has nothing to undo.
            using (ITransacao trx = new Transacao(false))
            {
                new DAL.Repositorio.FluxoProvisao(trx).inserir(provisao(73, 2));
                trx.rollback();
            }
            Assert.Equal(2L, conta(73));

            // Transacao(true) begins at once; disposed without commit, it keeps nothing.
            using (ITransacao trx = new Transacao(true))
            {
                new DAL.Repositorio.FluxoProvisao(trx).inserir(provisao(73, 3));
            }
            Assert.Equal(2L, conta(73));
        }

        [Fact]
        public void sequenceNumeraPorTabelaEPorGrupoEmpresaEFilial()
        {
            Banco.executa("delete from public.sequencia where nome in ('fluxoprovisao', 'loteexportacaoedi', 'xmldocumentoeletronico') and grupo = 74; delete from public.sequencia where nome in ('public.integracaopneu_retornows', 'public.integracaopneu_tipoveiculo')");
            var fluxo = new DAL.Repositorio.FluxoProvisao();
            Assert.Equal(1, fluxo.sequence(74, 1));
            Assert.Equal(2, fluxo.sequence(74, 1));
            Assert.Equal(1, fluxo.sequence(74, 2));
            Assert.Equal(1, new DAL.Repositorio.LoteExportacaoEdi().Sequence(74, 1));
            var retorno = new DAL.Repositorio.IntegracaoPneu_RetornoWS();
            Assert.Equal(1, retorno.sequence());
            Assert.Equal(2, retorno.sequence());
            Assert.Equal(1, new DAL.Repositorio.IntegracaoPneu_TipoVeiculo().sequence());

            // XmlDocumentoEletronico.inserir numbers its key per group, company and branch.
            var xml = new DAL.Repositorio.XmlDocumentoEletronico();
            // Every document uses grupo 74 and empresa 1, so only the filial decides which counter
            // it draws from.
            Func<int, Model.XmlDocumentoEletronico> documento = filial => new Model.XmlDocumentoEletronico() { Grupo = 74, Empresa = 1, Filial = filial, dtinc = DateTime.Now, ChaveAcesso = "chave" + filial, tipoInclusao = 1 };
            Assert.Equal(1, xml.inserir(documento(1)).sequencia);
            Assert.Equal(2, xml.inserir(documento(1)).sequencia);
            Assert.Equal(1, xml.inserir(documento(2)).sequencia);
            Assert.Equal(3L, Banco.valor("select count(*) from public.xmldocumentoeletronico where grupo = 74"));
        }

        [Fact]
        public void executaSQLLevaOsValoresComoParametros()
        {
            Banco.executa("delete from public.fluxoprovisao where grupo = 75");
            using (var repositorio = new DAL.Repositorio.FluxoProvisao())
            {
                // {0} and {1} are sent as parameters, so the apostrophe in the value needs no
                // escaping and round-trips unchanged.
                repositorio.executaSemRetornoSQL("insert into public.fluxoprovisao (grupo, empresa, sequencia, descricao) values ({0}, 1, 1, {1})", new object[] { 75, "caixa d'água" });
                Assert.Equal("caixa d'água", repositorio.executaSQL<string>("select descricao from public.fluxoprovisao where grupo = {0} and descricao = {1}", new object[] { 75, "caixa d'água" }).Single());
            }
        }

        [Fact]
        public void parametroDoLoteCarregaOLote()
        {
            Banco.executa("delete from public.loteexportacaoedi_parametro where grupo = 76; delete from public.loteexportacaoedi where grupo = 76");
            Banco.executa("insert into public.loteexportacaoedi (grupo, empresa, sequencia, filial, unidade, usuarioinclusao, nomearquivo, tamanhoarquivo, ediexportacao, origem, tipogeracao, situacao) values (76, 1, 5, 1, 1, 1, 'lote5.txt', 0, 0, 0, 0, 0)");
            Banco.executa("insert into public.loteexportacaoedi_parametro (grupo, empresa, sequencia, sequenciaparametro, nome, valor) values (76, 1, 5, 1, 'DESTINO', 'ftp')");
            using (var repositorio = new DAL.Repositorio.LoteExportacaoEdiParametro())
            {
                // The navigation property named sequencia on the parameter loads its lote row,
                // whose file name was seeded as lote5.txt.
                Assert.Equal("lote5.txt", repositorio.get(76, 1, 5L, 1).sequencia.nomeArquivo);
            }
        }

        [Fact]
        public void todaEntidadeDoContextoLeDaSuaTabela()
        {
            using (var contexto = new Context())
            {
                // The OSpace item collection holds the CLR types mapped by Context, so the loop
                // covers every entity without listing them.
                var itens = (ObjectItemCollection)((IObjectContextAdapter)contexto).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.OSpace);
                int entidades = 0;
                foreach (EntityType entidade in itens.GetItems<EntityType>())
                {
                    // Loading each set queries its table, so any entity whose mapping doesn't
                    // match its table or columns throws here.
                    contexto.Set(itens.GetClrType(entidade)).Load();
                    entidades++;
                }
                // Requires more than 90 entity types, so the loop can't pass after visiting only a
                // handful.
                Assert.True(entidades > 90);
            }
        }
    }
}

/*
 * Exercises the fuel-card (CTF) and toll import for grupo 406. CTF.importa turns in-memory
 * PreNotaFiscalSimples receipts into prenotafiscalsimples rows with one item each, plus error rows
 * in prenotafiscalsimpleserro. A later CTF.processa turns the importable ones into
 * notafiscalentrada rows with items. The constructor seeds, by column position, the parameters
 * both steps read: unit and company parameters, supplier F406 and its per-document-type defaults,
 * vehicle ABC4061 with its driver, and the DIESEL product mapping and grouping. Tests vary one
 * seeded value at a time and compare concatenated columns against expected strings, so the seeded
 * numbers can be traced into the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model.EdiImportacao;
using Model.Enums;
using Model.Enums.EdiImportacao;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Fuel-card and toll receipts: validated into simple pre-invoices, then processed into entry
    /// invoices (grupo 406, supplier F406, vehicle ABC4061).
    /// </summary>
    [Collection("banco")]
    public class CtfTests
    {
        /// <summary>
        /// Runs before each test. Error rows are removed through idnota and items through
        /// idnotafiscalentrada before their parent notes, so the cleanup covers everything a
        /// previous test wrote for grupo 406.
        /// </summary>
        public CtfTests()
        {
            // Values are inserted without column lists, so they follow each table's column order.
            // The supplier defaults row supplies P-PEDAGIO and 11 to 15, which reappear as the
            // toll item's product, groups and base and as the fallback cost centre 15. The vehicle
            // supplies owner P406 and cost centre 77; veiculomotorista supplies driver M406. The
            // grouping of P-DIESEL supplies 5, 6, 7 and 9 to fuel items and 8 as the fallback cost
            // centre.
            Banco.executa("insert into manutencao.gerenciamentoservico (codigoservico, nome) values (440, 'ServicoJ4') on conflict do nothing; " +
                "delete from public.prenotafiscalsimpleserro where idnota in (select id from public.prenotafiscalsimples where grupo = 406); " +
                "delete from public.prenotafiscalsimplesitem where grupo = 406; delete from public.prenotafiscalsimples where grupo = 406; " +
                "delete from public.notafiscalentradaitem where idnotafiscalentrada in (select id from public.notafiscalentrada where grupo = 406); delete from public.notafiscalentrada where grupo = 406; " +
                "delete from public.unidadeparametro where grupo = 406; insert into public.unidadeparametro values (406, 1, 2, 3, 40, 5, 0); " +
                "delete from public.empresaparametro where grupo = 406; insert into public.empresaparametro values (406, 1, 40, 1, 2); " +
                "delete from public.empresaconfiguracao where grupo = 406; insert into public.empresaconfiguracao (grupo, empresa, checarduplicidadenotafiscalentrada) values (406, 1, 2); " +
                "insert into public.cadastro values ('F406') on conflict do nothing; " +
                "delete from public.cadastrovinculoparametrotipodocumento where grupo = 406; insert into public.cadastrovinculoparametrotipodocumento values (406, 1, 'F406', 2, 40, 3, 'P-PEDAGIO', 11, 12, 13, 14, 15); " +
                "delete from public.veiculo where placa = 'ABC4061'; insert into public.veiculo (placa, filial, tipoveiculo, tipofrota, ativoinativo, proprietario, centrocusto, empresalocado, filiallocado, unidadelocado) values ('ABC4061', 2, 1, 1, 1, 'P406', 77, 1, 2, 3); " +
                "delete from public.veiculomotorista where grupo = 406; insert into public.veiculomotorista values (406, 1, 'ABC4061', 'M406', 1); " +
                "delete from public.produtocliforfornecedor where grupo = 406; insert into public.produtocliforfornecedor values (406, 1, 'F406', 'DIESEL', 'P-DIESEL'); " +
                "delete from public.produtoagrupamento where grupo = 406; insert into public.produtoagrupamento values (406, 1, 'P-DIESEL', 5, 6, 7, 8, 9, 1); " +
                "delete from public.produto where grupo = 406; insert into public.produto (grupo, empresa, codigo, tipocombustivel) values (406, 1, 'P-PEDAGIO', 3)");
            Logger.Logger.service = new Logger.Util.Service() { codigo = 440, nome = "ServicoJ4" };
        }

        private static Model.PreNotaFiscalSimples recibo(string fornecedor, int numero, DateTime? emissao)
        {
            // Each receipt is for vehicle ABC4061 and DIESEL, 100 units at 5.5 for a total of 550,
            // so only supplier, number and issue date vary between tests.
            return new Model.PreNotaFiscalSimples() { fornecedor = fornecedor, NumeroSequencia = numero, DtEmissao = emissao, veiculo = "ABC4061", tipoCombustivel = "DIESEL", quantidadeTotalCombustivel = 100m, valorUnitario = 5.5m, valorTotal = 550m, complementoDescricaoProduto = "posto 1" };
        }

        private static RetornoProcessamentoArquivo importa(TipoImportacao tipo, params Model.PreNotaFiscalSimples[] recibos)
        {
            // The FileInfo is only a name passed along with the receipts; no file is written. F406
            // is the supplier of the import, and 9 later appears as the entry invoice's usuario.
            return new BLL.PelvivioImportacao.CTF().importa(406, 1, 2, 3, "F406", 9, tipo, new FileInfo("ctf-406.txt"), recibos.ToList());
        }

        private static string nota(int numero, string colunas)
        {
            // The result is cast to string, so callers turn numeric columns into text with || ''
            // or by concatenating with spaces.
            return (string)Banco.valor("select " + colunas + " from public.prenotafiscalsimples where grupo = 406 and numerosequencia = " + numero);
        }

        [Fact]
        public void importaOReciboEProcessaEmNotaFiscalDeEntrada()
        {
            // A single valid receipt for the seeded supplier, plate and product.
            RetornoProcessamentoArquivo retorno = importa(TipoImportacao.CTF, recibo("F406", 1001, new DateTime(2026, 3, 10, 8, 0, 0)));

            Assert.Equal(SituacaoArquivo.SUCCESS, retorno.situacaoArquivo);
            Assert.Equal(SituacaoDocumento.Normal, ((Model.PreNotaFiscalSimples)Assert.Single(retorno.documento)).Situacao);
            // Driver M406 and owner P406 come from the vehicle rows, and valorapagar 550 and
            // quantity 100 come from the receipt. After import, executandoimportacao reads 2.
            Assert.Equal("1 2 1 40 0 5 3 M406 1 P406 550 100 1", nota(1001, "status || ' ' || executandoimportacao || ' ' || tipo || ' ' || tipodocumento || ' ' || diferenciadornumerosequencia || ' ' || condicaopagamento || ' ' || formapagamento || ' ' || motorista || ' ' || tipofrota || ' ' || cnpjcpfcodigoveiculo || ' ' || valorapagar || ' ' || quantidadetotalcombustivel || ' ' || moedautilizada"));
            // DIESEL becomes P-DIESEL through produtocliforfornecedor, its groups 5, 6, 7 and 9
            // come from produtoagrupamento, and cost centre 77 comes from the vehicle.
            Assert.Equal("P-DIESEL 5 6 7 9 77 100 5.5 550 posto 1", Banco.valor("select produto || ' ' || grupoproduto || ' ' || subgrupoproduto || ' ' || reduzido || ' ' || basepara || ' ' || centrocusto || ' ' || quantidade || ' ' || valorunitario || ' ' || valortotal || ' ' || complementodescricaoproduto from public.prenotafiscalsimplesitem where grupo = 406"));

            // processa takes no arguments and works from the rows left by importa, so it has to
            // run after the import.
            new BLL.PelvivioImportacao.CTF().processa();

            // The receipt number 1001 becomes the entry invoice number, and the emission time is
            // kept.
            Assert.Equal("F406 1001 2026-03-10 08:00:00 550 9", Banco.valor("select fornecedor || ' ' || numero || ' ' || dtemissao || ' ' || valortotal || ' ' || usuario from public.notafiscalentrada where grupo = 406"));
            Assert.Equal("P-DIESEL 77 100 550", Banco.valor("select i.produto || ' ' || i.centrocusto || ' ' || i.quantidade || ' ' || i.valortotal from public.notafiscalentradaitem i join public.notafiscalentrada n on n.id = i.idnotafiscalentrada where n.grupo = 406"));
            // Once processed, executandoimportacao moves from 2 to 3.
            Assert.Equal("3", nota(1001, "executandoimportacao || ''"));
        }

        [Fact]
        public void reciboJaImportadoFornecedorDesconhecidoENotaDeEntradaExistente()
        {
            // Imports 1002 once so the second batch meets it as already imported.
            importa(TipoImportacao.CTF, recibo("F406", 1002, new DateTime(2026, 3, 11)));
            // An existing entry invoice for F406 number 1003 makes receipt 1003 a duplicate of a
            // normal entry invoice.
            Banco.executa("insert into public.notafiscalentrada (id, grupo, empresa, fornecedor, numero, dtemissao) values (-4063, 406, 1, 'F406', 1003, '2026-03-12')");

            RetornoProcessamentoArquivo retorno = importa(TipoImportacao.CTF, recibo("F406", 1002, new DateTime(2026, 3, 11)), recibo("F999", 1004, new DateTime(2026, 3, 12)), recibo("F406", 1003, new DateTime(2026, 3, 12)));

            // One bad receipt in the batch sets the file to NaoEncontrado, yet the others are
            // still written.
            Assert.Equal(SituacaoArquivo.NaoEncontrado, retorno.situacaoArquivo);
            var duplicado = (Model.PreNotaFiscalSimples)retorno.documento.Single(d => d.NumeroSequencia == 1002);
            // A re-imported receipt is reported as Atualizado and updated in place, not inserted
            // again.
            Assert.Equal(SituacaoDocumento.Atualizado, duplicado.Situacao);
            Assert.Equal(1L, Banco.valor("select count(*) from public.prenotafiscalsimples where grupo = 406 and numerosequencia = 1002"));
            // cancelado and erroimportacao are joined without a space, so "0" means the error
            // column is null or empty after the update.
            Assert.Equal("1 0", nota(1002, "situacao || ' ' || cancelado || coalesce(erroimportacao, '')"));
            Assert.Equal("2", nota(1004, "status || ''"));
            // An unknown supplier gathers all three messages in insertion order instead of
            // stopping at the first, and its receipt gets status 2.
            Assert.Equal("Fornecedor: F999 não cadastrado |Parametros por tipo de documento não definidos para o CNPJ: F999|Produto padrão da importação não informado", Banco.valor("select string_agg(e.mensagem, '|' order by e.id) from public.prenotafiscalsimpleserro e join public.prenotafiscalsimples p on p.id = e.idnota where p.grupo = 406 and p.numerosequencia = 1004"));
            Assert.Contains("já cadastrada em nota fiscal de entrada normal", nota(1003, "erroimportacao"));
        }

        [Fact]
        public void reciboSemEmissaoDescartaTodaAImportacao()
        {
            // Unlike an unknown supplier, a missing emission date makes the whole call fail:
            // status NaoIncluido, an error text, and not even valid receipt 1005 is kept.
            RetornoProcessamentoArquivo retorno = importa(TipoImportacao.CTF, recibo("F406", 1005, new DateTime(2026, 3, 13)), recibo("F407", 1006, null));

            Assert.Equal(SituacaoArquivo.NaoIncluido, retorno.situacaoArquivo);
            Assert.False(string.IsNullOrEmpty(retorno.erroImportacao));
            Assert.Equal(0L, Banco.valor("select count(*) from public.prenotafiscalsimples where grupo = 406"));
            Assert.Equal(0L, Banco.valor("select count(*) from public.prenotafiscalsimplesitem where grupo = 406"));
        }

        [Fact]
        public void reciboSemFornecedorNaoAfetaOsSeguintesDaMesmaPlaca()
        {
            // Mode 3 of utilizarcentrocustoedictf takes the cost centre from
            // tipoveiculocentrocusto for the vehicle's type 1, here 66 instead of the vehicle's
            // 77. The row is removed right after the import so other tests keep the default mode.
            Banco.executa("update public.empresaparametro set utilizarcentrocustoedictf = 3 where grupo = 406; delete from public.tipoveiculocentrocusto where tipoveiculo = 1; insert into public.tipoveiculocentrocusto values (1, 1, 2, 66)");

            // The receipt without a supplier comes first, ahead of two receipts for the same
            // plate.
            RetornoProcessamentoArquivo retorno = importa(TipoImportacao.CTF, recibo(null, 1011, new DateTime(2026, 3, 17)), recibo("F406", 1012, new DateTime(2026, 3, 17)), recibo("F406", 1013, new DateTime(2026, 3, 18)));
            Banco.executa("delete from public.tipoveiculocentrocusto where tipoveiculo = 1");

            Assert.Equal(SituacaoArquivo.NaoEncontrado, retorno.situacaoArquivo);
            // The supplier-less receipt fails with status 2 but still gets the driver, owner and
            // cost centre 66. Receipts 1012 and 1013 after it get the same plate data with status
            // 1, so the failure leaves nothing unset for them.
            Assert.Contains("Fornecedor não localizado no arquivo;", nota(1011, "erroimportacao"));
            Assert.Equal("1011:2 M406 1 P406 66|1012:1 M406 1 P406 66|1013:1 M406 1 P406 66", Banco.valor("select string_agg(p.numerosequencia || ':' || p.status || ' ' || p.motorista || ' ' || p.tipofrota || ' ' || p.cnpjcpfcodigoveiculo || ' ' || i.centrocusto, '|' order by p.numerosequencia) from public.prenotafiscalsimples p join public.prenotafiscalsimplesitem i on i.idnota = p.id where p.grupo = 406"));
        }

        [Fact]
        public void semCentroDeCustoDoParametroUsaODoAgrupamento()
        {
            // With no cost centre on the vehicle, the item falls back to 8 from the product
            // grouping.
            Banco.executa("update public.veiculo set centrocusto = null where placa = 'ABC4061'");

            importa(TipoImportacao.CTF, recibo("F406", 1014, new DateTime(2026, 3, 19)));

            Assert.Equal(8, Banco.valor("select centrocusto from public.prenotafiscalsimplesitem where grupo = 406"));
        }

        [Fact]
        public void pedagioUsaOFornecedorDaImportacaoEOProdutoPadrao()
        {
            // A toll receipt with no supplier, fuel or quantity, and a unit value of 0.
            Model.PreNotaFiscalSimples pedagio = new Model.PreNotaFiscalSimples() { NumeroSequencia = 1007, DtEmissao = new DateTime(2026, 3, 14), veiculo = "ABC4061", valorUnitario = 0m, valorTotal = 12.5m };

            RetornoProcessamentoArquivo retorno = importa(TipoImportacao.Pedagio, pedagio);

            Assert.Equal(SituacaoArquivo.SUCCESS, retorno.situacaoArquivo);
            // The supplier F406 comes from the importa call, and the quantity defaults to 1.
            Assert.Equal("F406 2 1", nota(1007, "fornecedor || ' ' || tipo || ' ' || quantidadetotalcombustivel"));
            // The product and its groups come from the supplier defaults row, the fuel type 3 from
            // the produto row, and the cost centre 77 from the vehicle. The unit value becomes the
            // total of 12.5.
            Assert.Equal("P-PEDAGIO 11 12 13 14 3 77 1 12.5", Banco.valor("select produto || ' ' || grupoproduto || ' ' || subgrupoproduto || ' ' || reduzido || ' ' || basepara || ' ' || tipocombustivel || ' ' || centrocusto || ' ' || quantidade || ' ' || valorunitario from public.prenotafiscalsimplesitem where grupo = 406"));
        }

        [Fact]
        public void centroDeCustoDaUltimaRotaDoVeiculoOuDoFornecedor()
        {
            // Mode 4 takes the cost centre from the route of the vehicle's manifest. ABC4061
            // appears as carreta1 on the March 1 manifest (route 31, cost centre 88) and as
            // veiculo on the March 20 manifest (route 32, cost centre 99).
            Banco.executa("update public.empresaparametro set utilizarcentrocustoedictf = 4 where grupo = 406; " +
                "delete from public.manifesto where grupo = 406; delete from public.trajeto where grupo = 406; insert into public.trajeto (grupo, empresa, codigo, ativoinativo, centrocusto) values (406, 1, 31, 1, 88), (406, 1, 32, 1, 99); " +
                "insert into public.manifesto (grupo, empresa, numero, dtemissao, veiculo, carreta1, semaforo, trajeto) values (406, 1, 1, '2026-03-01', 'XYZ0001', 'ABC4061', 1, 31), (406, 1, 2, '2026-03-20', 'ABC4061', null, 1, 32)");

            importa(TipoImportacao.CTF, recibo("F406", 1009, new DateTime(2026, 3, 16)), recibo("F406", 1010, new DateTime(2026, 2, 1)));

            // Receipt 1009 of March 16 gets 88 from the March 1 manifest; the March 20 one is
            // later than the receipt. Receipt 1010 of February 1 has no earlier manifest and gets
            // 15 from the supplier defaults row.
            Assert.Equal("1009:88|1010:15", Banco.valor("select string_agg(p.numerosequencia || ':' || i.centrocusto, '|' order by p.numerosequencia) from public.prenotafiscalsimplesitem i join public.prenotafiscalsimples p on p.id = i.idnota where p.grupo = 406"));
        }

        [Fact]
        public void processamentoRegistraPorQueNaoGerouANota()
        {
            importa(TipoImportacao.CTF, recibo("F406", 1008, new DateTime(2026, 3, 15)));
            // The entry invoice is created after the import, so importa accepts the receipt and
            // only processa finds the clash.
            Banco.executa("insert into public.notafiscalentrada (id, grupo, empresa, fornecedor, numero, dtemissao) values (-4068, 406, 1, 'F406', 1008, '2026-03-15')");

            new BLL.PelvivioImportacao.CTF().processa();

            // A receipt that processa can't turn into an invoice gets status 2 and stays at
            // executandoimportacao 2, with the reason stored as an error row. No second invoice is
            // written.
            Assert.Equal("2 2", nota(1008, "status || ' ' || executandoimportacao"));
            Assert.Equal("Nota fiscal de entrada do fornecedor F406 e número 1008 já existe", Banco.valor("select e.mensagem from public.prenotafiscalsimpleserro e join public.prenotafiscalsimples p on p.id = e.idnota where p.grupo = 406"));
            Assert.Equal(1L, Banco.valor("select count(*) from public.notafiscalentrada where grupo = 406"));
        }
    }
}

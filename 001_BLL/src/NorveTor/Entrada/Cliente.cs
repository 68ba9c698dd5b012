/*
 * Input shape of a client carrying its environments and services. toCliente converts it into
 * Model.Cliente, copying user and password and adding one model child per environment and per
 * service. Both collections start empty in the constructor; if either is later set to null, it is
 * skipped.
 */
using Model;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BLL.NorveTor.Entrada
{
    public class Cliente
    {
        public Cliente()
        {
            clienteAmbiente = new List<ClienteAmbiente>();
            clienteServico = new List<ClienteServico>();
        }

        public string nome { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }

        public ICollection<ClienteAmbiente> clienteAmbiente
        {
            get;
            set;
        }
        public ICollection<ClienteServico> clienteServico
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a new model with only usuario and senha copied at the top level. Each entry in
        /// the collections becomes a new model child added to the matching model collection.
        /// </summary>
        public Model.Cliente toCliente()
        {
            Model.Cliente _model = new Model.Cliente();
            _model.usuario = this.usuario;
            _model.senha = this.senha;
            if (this.clienteAmbiente != null)
            {
                foreach (var _clienteAmbiente in this.clienteAmbiente)
                {
                    Model.ClienteAmbiente _cliAmb = new Model.ClienteAmbiente();
                    _cliAmb.tipoAmbiente = _clienteAmbiente.tipoAmbiente;
                    _cliAmb.versao = _clienteAmbiente.versao;
                    _cliAmb.release = _clienteAmbiente.release;
                    _cliAmb.subRelease = _clienteAmbiente.subRelease;
                    _model.clienteAmbiente_idCliente.Add(_cliAmb);
                }
            }
            if (this.clienteServico != null)
            {
                CultureInfo provider = CultureInfo.InvariantCulture;
                foreach (var _clienteServico in this.clienteServico)
                {
                    Model.ClienteServico _cliServ = new Model.ClienteServico();
                    // id, tipo, status and codigoservico are read through .Value, so a service
                    // missing any of them throws InvalidOperationException and stops the whole
                    // conversion.
                    _cliServ.id = _clienteServico.id.Value;
                    _cliServ.nomeServico = _clienteServico.nomeservico;
                    // A null date is left unset. Any other value, an empty string included, must
                    // match exactly: a four-digit year, month and day joined by dashes, a space,
                    // then hour, minute and second with no separators. Anything else throws
                    // FormatException.
                    if (_clienteServico.dtultimaexecucao != null)
                    {
                        _cliServ.dtultiMaExecucao = Convert.ToDateTime(DateTime.ParseExact(_clienteServico.dtultimaexecucao, "yyyy-MM-dd HHmmss", provider));
                    }
                    _cliServ.tipo = _clienteServico.tipo.Value;
                    _cliServ.status = _clienteServico.status.Value;
                    _cliServ.codigoServico = _clienteServico.codigoservico.Value;
                    _cliServ.servicoComErro = _clienteServico.servicoComErro;
                    _cliServ.versao = _clienteServico.versao;
                    _model.clienteServico_idCliente.Add(_cliServ);
                }
            }
            return _model;
        }
    }
}

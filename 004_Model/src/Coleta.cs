/*
 * Identifies a pickup order by seven int fields. keyToString and key list them in the same order.
 * Values are non-nullable, unlike the nullable fields of Model.Base.Documento.
 */
using System;
using System.Text;

namespace Model
{
    /// <summary>
    /// Pickup order (public.coleta), keyed by Grupo, Empresa, Filial, Unidade, DiferenciadorNumero,
    /// Serie and Numero.
    /// </summary>
    public class Coleta : Model.Base.IModel
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int Filial { get; set; }
        public int Unidade { get; set; }
        public int DiferenciadorNumero { get; set; }
        public int Serie { get; set; }
        public int Numero { get; set; }

        public String keyToString()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("Grupo {0}, ", Grupo);
            s.AppendFormat("Empresa {0}, ", Empresa);
            s.AppendFormat("Filial {0}, ", Filial);
            s.AppendFormat("Unidade {0}, ", Unidade);
            s.AppendFormat("DiferenciadorNumero {0}, ", DiferenciadorNumero);
            s.AppendFormat("Serie {0}, ", Serie);
            s.AppendFormat("Numero {0}, ", Numero);
            return s.ToString();
        }

        public object[] key()
        {
            // Builds the key in the order Grupo, Empresa, Filial, Unidade, DiferenciadorNumero,
            // Serie, Numero. For example, 1,2,3,4,0,5,100 gives {1,2,3,4,0,5,100}, and keyToString
            // gives "Grupo 1, Empresa 2, Filial 3, Unidade 4, DiferenciadorNumero 0, Serie 5,
            // Numero 100, ".
            Object[] key = new Object[7];
            key.SetValue(Grupo, 0);
            key.SetValue(Empresa, 1);
            key.SetValue(Filial, 2);
            key.SetValue(Unidade, 3);
            key.SetValue(DiferenciadorNumero, 4);
            key.SetValue(Serie, 5);
            key.SetValue(Numero, 6);
            return key;
        }
    }
}

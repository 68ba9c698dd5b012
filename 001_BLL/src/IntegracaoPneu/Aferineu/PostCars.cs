/*
 * Maps a Veiculo and its tire-integration vehicle type into the vehicle payload: plate, fleet
 * number, system mileage as text, and a nested car type.
 */
namespace BLL.IntegracaoPneu.Aferineu
{
    public class PostCars
    {
        public Model.ModelIntegracaoPneu.Aferineu.envPostCars GerarPostCars(Model.Veiculo pVeiculo, Model.TipoVeiculo_IntegracaoPneu pTpVeicIntegPneu)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostCars envVeicConsultar = new Model.ModelIntegracaoPneu.Aferineu.envPostCars();

            envVeicConsultar.plate = pVeiculo.placa;

            // The mileage goes out as the string form of marcacaorodadasistema.
            envVeicConsultar.kilometer = pVeiculo.marcacaorodadasistema.ToString();
            envVeicConsultar.prefix = pVeiculo.numerofrota;
            envVeicConsultar.car_type = GerarPostCarsCar_Type(pTpVeicIntegPneu);

            return envVeicConsultar;
        }

        /// <summary>
        /// Wraps the vehicle type's codigoexterno as the eid of the nested car type object.
        /// </summary>
        public Model.ModelIntegracaoPneu.Aferineu.envPostCarsCar_Type GerarPostCarsCar_Type(Model.TipoVeiculo_IntegracaoPneu pTpVeicIntegPneu)
        {
            Model.ModelIntegracaoPneu.Aferineu.envPostCarsCar_Type envVeicTipoVeicConsultar = new Model.ModelIntegracaoPneu.Aferineu.envPostCarsCar_Type();

            envVeicTipoVeicConsultar.eid = pTpVeicIntegPneu.codigoexterno;

            return envVeicTipoVeicConsultar;
        }
    }
}

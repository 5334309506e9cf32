using System.Data.Common;

namespace BrilalinComun {
    /// <summary>
    /// Lee las opciones de la tabla OPCIONES de la base de datos de la empresa.
    /// </summary>
    public class TmspPersistorOpcion {
        private readonly TmspSesionBD FSesionBD;

        public TmspPersistorOpcion(TmspSesionBD ASesionBD) {
            FSesionBD = ASesionBD;
        }

        /// <summary>
        /// Llena ValorString con el valor de la opción, vacío si no lo tiene.
        /// </summary>
        public void Recuperar(TmspOpcion AOpcion) {
            FSesionBD.SetQuery("SELECT VALOR FROM OPCIONES WHERE RUTA = @RUTA AND NOMBRE = @NOMBRE");
            FSesionBD.SetQueryParam("RUTA", AOpcion.Ruta);
            FSesionBD.SetQueryParam("NOMBRE", AOpcion.Nombre);
            using (DbDataReader lData = FSesionBD.EjecutarQuery()) {
                AOpcion.ValorString = lData.Read() ? lData["VALOR"].ToString() : string.Empty;
            }
        }
    }
}

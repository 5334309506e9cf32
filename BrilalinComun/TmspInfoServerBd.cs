using System;
using System.Data.Common;

namespace BrilalinComun {
    /// <summary>
    /// Datos del servidor de la base de datos de la empresa.
    /// </summary>
    public static class TmspInfoServerBd {
        /// <summary>
        /// Fecha y hora del servidor, leídas de la sesión "Empresa", no del reloj de esta máquina.
        /// </summary>
        public static DateTime GetFechaHoraServer() {
            TmspSesionBD lSesion = TmspStrgyVarGlobales.GetInstancia().GetSesion("Empresa");
            lSesion.SetQuery("SELECT CURRENT_TIMESTAMP");
            using (DbDataReader lData = lSesion.EjecutarQuery()) {
                lData.Read();
                return lData.GetDateTime(0);
            }
        }
    }
}

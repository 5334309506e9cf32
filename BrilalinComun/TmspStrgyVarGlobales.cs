using System.Collections.Generic;

namespace BrilalinComun {
    /// <summary>
    /// Variables globales del proceso: una sola instancia con las sesiones de base de datos
    /// registradas por nombre ("Empresa", "Config"), el sistema y el usuario.
    /// </summary>
    public class TmspStrgyVarGlobales {
        private static readonly TmspStrgyVarGlobales FInstancia = new TmspStrgyVarGlobales();
        private readonly Dictionary<string, TmspSesionBD> FSesiones = new Dictionary<string, TmspSesionBD>();

        public string Sistema { get; set; }

        public TmspUsuario Usuario { get; set; }

        private TmspStrgyVarGlobales() { }

        public static TmspStrgyVarGlobales GetInstancia() {
            return FInstancia;
        }

        public TmspSesionBD GetSesion(string ANombre) {
            return FSesiones[ANombre];
        }

        /// <summary>
        /// Registra la sesión bajo el nombre dado; la que hubiera con ese nombre queda reemplazada.
        /// </summary>
        public void SetSesion(string ANombre, TmspSesionBD ASesion) {
            FSesiones[ANombre] = ASesion;
        }
    }
}

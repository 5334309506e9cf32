/*
 * Describes one financial statement specification by Id, name, content kind and statement type.
 * TmspPersEspecEdoFin fills it from the database.
 */
namespace WelveMex {
    /// <summary>
    /// Especificación de un estado financiero.
    /// </summary>
    public class TmspEspecEdoFin {
        public enum TmspContEdoFin {
            cntDosPeriodos = 0,
            cntUnPeriodo = 1,
            cntPresupuestos = 2,
            cntEjAnterior = 3,
            cntTodosPer = 4
        }

        public enum TmspTipoEdoFin {
            tpBalance = 0,
            tpResultado = 1
        }

        public int Id { get; set; }

        public string Nombre { get; set; }

        public TmspContEdoFin Contenido { get; set; }

        public TmspTipoEdoFin Tipo { get; set; }

        public TmspEspecEdoFin() { }

        /// <summary>
        /// Resets to Id 0, an empty name and a one-period balance. Recuperar leaves the object in
        /// this state when no row matches the requested Id.
        /// </summary>
        public void Inicializar() {
            Id = 0;
            Nombre = string.Empty;
            Contenido = TmspContEdoFin.cntUnPeriodo;
            Tipo = TmspTipoEdoFin.tpBalance;
        }
    }
}

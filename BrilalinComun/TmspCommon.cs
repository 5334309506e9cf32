namespace BrilalinComun {
    /// <summary>
    /// Tipos comunes a los sistemas.
    /// </summary>
    public class TmspCommon {
        public enum TmspTransactionType {
            Read
        }

        /// <summary>
        /// Códigos de salida del generador de estados financieros (LibEdoFin.exe).
        /// </summary>
        public enum TmspErrorGeneracionEdoFin {
            codSinError = 0,
            codSinAcceso = 1,
            codErrorLinComandos = 2,
            codErrorGenerico = 3,
            codEdoFinSinCuentas = 4,
            codFechasNoMismoEjercicio1 = 5,
            codFechasNoMismoEjercicio2 = 6,
            codEdoFinDosPeriodosElegirDosPeriodos = 7,
            codFechaPer2NoValida = 8,
            codEdoFinSinSeleccionEnLista = 9,
            codEdoFinCerradosConPerIncompletos = 10,
            codEdoFinIncCompatibilidadEspec = 11
        }
    }
}

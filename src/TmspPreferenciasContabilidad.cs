/*
 * Holds the capture-period dates filled by TmspPersPreferenciasContabilidad. Inicializar is empty,
 * so both dates start as DateTime.MinValue.
 */
using System;

namespace WelveMex {
    /// <summary>
    /// Summary description for TmspPreferenciasContabilidad.
    /// </summary>
    public class TmspPreferenciasContabilidad {
        public DateTime FechaInicialPerCaptura { get; set; }

        public DateTime FechaFinalPerCaptura { get; set; }

        public TmspPreferenciasContabilidad() {
            Inicializar();
        }

        public void Inicializar() { }
    }
}

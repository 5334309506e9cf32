/*
 * Bundles the two periods, the two cut-off dates and the statement specification passed to the
 * report generator. Both predicates read EspecEdoFin, so it must be non-null before either is
 * called.
 */
using System;
using System.Data.Common;
using BrilalinComun;

namespace WelveMex {
    public class TmspDatosGeneracionEdoFin {
        public DateTime FechaInicial1 { get; set; }

        public DateTime FechaFinal1 { get; set; }

        public DateTime FechaInicial2 { get; set; }

        public DateTime FechaFinal2 { get; set; }

        public DateTime FechaCorte1 { get; set; }

        public DateTime FechaCorte2 { get; set; }

        public TmspEspecEdoFin EspecEdoFin { get; set; }

        public TmspDatosGeneracionEdoFin(TmspEspecEdoFin AEspecEdoFin) {

            EspecEdoFin = AEspecEdoFin;
        
        }

        public bool SonDosPeriodos() {
            if (EspecEdoFin.Contenido == TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos) {
                return true;
            }
            else {
                return false;
            }
        }
        
        public bool UsarFechasCorte() {
            // Only balance statements use cut-off dates. TmspProcEdoFin.GenerarReporte then sends
            // January 1 of each cut-off's year through the cut-off date instead of the period
            // dates.
            if (EspecEdoFin.Tipo == TmspEspecEdoFin.TmspTipoEdoFin.tpBalance) {
                return true;
            }
            else {
                return false;
            }
        }
    }
}

/*
 * Loads the start and end dates of the capture period into PreferenciasCont. It reads two options,
 * "FechaInicial" and "FechaFinal", stored under one option path, through TmspPersistorOpcion on
 * the "Empresa" session. Each value is parsed as day/month/year. If parsing fails for any reason,
 * the server's current date and time is used instead. Reading by Id, saving and deleting always
 * throw.
 */
using System;
using System.Data.Common;
using BrilalinComun;

namespace WelveMex {
    /// <summary>
    /// Summary description for TmspPersPreferenciasContabilidad.
    /// </summary>
    public class TmspPersPreferenciasContabilidad : TmspPersistor {
        public TmspPreferenciasContabilidad PreferenciasCont { get; set; }

        public TmspPersPreferenciasContabilidad(TmspPreferenciasContabilidad APrefs) {
            FSesionBD = TmspStrgyVarGlobales.GetInstancia().GetSesion("Empresa");
            PreferenciasCont = APrefs;
        }
        
        public override void Recuperar() {
            if (PreferenciasCont == null) {
                throw new ApplicationException("El objeto de preferencias de contabilidad no ha sido asignado. No es posible recuperarlo.");
            }

            //FechaInicial
            string lOpPath = @"\PreferenciasEmpresa\Contabilidad\PeriodoCaptura del Registry";
            string lOpNombre = "FechaInicial";
            TmspOpcion lOpcion = new TmspOpcion(lOpPath, lOpNombre);
            TmspPersistorOpcion lPersOpcion = new TmspPersistorOpcion(FSesionBD);
            lPersOpcion.Recuperar(lOpcion);
            try {
                // The format accepts a one- or two-digit day and month and a four-digit year. With
                // a null provider, the current culture supplies the date separator. A parsed value
                // has a midnight time.
                PreferenciasCont.FechaInicialPerCaptura = DateTime.ParseExact(lOpcion.ValorString, "d/M/yyyy", null);
            }
            catch {
                // The bare catch also covers a null ValorString, which makes ParseExact throw, so
                // a missing option yields the server's current date and time, time of day
                // included.
                PreferenciasCont.FechaInicialPerCaptura = TmspInfoServerBd.GetFechaHoraServer();
            }
            //FechaFinal
            lOpNombre = "FechaFinal";
            // Each option gets its own TmspOpcion and persistor, so the end date never reads the
            // start date's value.
            lOpcion = new TmspOpcion(lOpPath, lOpNombre);
            lPersOpcion = new TmspPersistorOpcion(FSesionBD);
            lPersOpcion.Recuperar(lOpcion);
            try {
                PreferenciasCont.FechaFinalPerCaptura = DateTime.ParseExact(lOpcion.ValorString, "d/M/yyyy", null);
            }
            catch {
                PreferenciasCont.FechaFinalPerCaptura = TmspInfoServerBd.GetFechaHoraServer();
            }       
        }

        /// <summary>
        /// This persistor keeps only a single preferences record, so an Id has no meaning here.
        /// </summary>
        public override void Recuperar(int AElementoId) {
            throw new ApplicationException("La recuperación con ID no está implementada para este persistor.");
        }

        public override void Guardar() {
            throw new ApplicationException("El guardado no está implementado para este  persistor.");
        }

        public override void Eliminar() {
            throw new ApplicationException("La eliminación no está implementada para este persistor.");
        }
    }
}

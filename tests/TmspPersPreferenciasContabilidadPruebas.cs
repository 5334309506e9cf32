/*
 * Checks that the capture period is read from OPCIONES as day/month/year text. When a date can't
 * be read, both dates are expected to fall back to the database server's current time.
 */
using System;
using Xunit;

namespace WelveMex.Tests {
    public class TmspPersPreferenciasContabilidadPruebas : TmspBaseDatosPrueba {
        /// <summary>
        /// The path must match the one the persistor queries, or no option is found.
        /// </summary>
        private const string cRuta = @"\PreferenciasEmpresa\Contabilidad\PeriodoCaptura del Registry";

        [Fact]
        public void RecuperarLeePeriodoDeCaptura() {
            // "1/2/2026" is expected to give 1 February, so the day comes first.
            Insertar("OPCIONES", cRuta, "FechaInicial", "1/2/2026");
            Insertar("OPCIONES", cRuta, "FechaFinal", "31/12/2026");
            TmspPreferenciasContabilidad lPrefs = new TmspPreferenciasContabilidad();

            new TmspPersPreferenciasContabilidad(lPrefs).Recuperar();

            Assert.Equal(new DateTime(2026, 2, 1), lPrefs.FechaInicialPerCaptura);
            Assert.Equal(new DateTime(2026, 12, 31), lPrefs.FechaFinalPerCaptura);
        }

        [Fact]
        public void RecuperarSinFechaValidaTomaLaDelServidor() {
            // 31 February is not a date, and there is no FechaInicial row. Both ends are expected
            // to take the server time.
            Insertar("OPCIONES", cRuta, "FechaFinal", "31/02/2026");
            TmspPreferenciasContabilidad lPrefs = new TmspPreferenciasContabilidad();

            new TmspPersPreferenciasContabilidad(lPrefs).Recuperar();

            // SQLite da CURRENT_TIMESTAMP en UTC.
            Assert.InRange(lPrefs.FechaInicialPerCaptura, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.InRange(lPrefs.FechaFinalPerCaptura, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }
    }
}

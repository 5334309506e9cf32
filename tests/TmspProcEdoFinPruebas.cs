/*
 * Runs TmspProcEdoFin end to end. Each test gets its own temporary output folder, which is deleted
 * when that test is disposed. The generator comes from the stubs folder unless a test points
 * ExePath at a folder with its own LibEdoFin.exe or with none. The tests check output dates,
 * cleanup of the user's older files, error codes for bad dates, the timeout and a failed start.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using BrilalinComun;
using Xunit;

namespace WelveMex.Tests {
    public class TmspProcEdoFinPruebas : IDisposable {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder.
        /// </summary>
        private readonly string FCarpeta = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Builds a two-period specification with the given type, a 10-second timeout and user ANA.
        /// AExePath swaps in a folder whose LibEdoFin.exe the test controls.
        /// </summary>
        private TmspProcEdoFin NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin ATipo, string AExePath = null) {
            TmspEspecEdoFin lEspec = new TmspEspecEdoFin { Nombre = "Balance general", Contenido = TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos, Tipo = ATipo };
            TmspProcEdoFin lProc = new TmspProcEdoFin(null);
            lProc.DatosGenEdoFin = new TmspDatosGeneracionEdoFin(lEspec);
            lProc.TimeoutValue = 10000;
            lProc.ExePath = AExePath ?? Path.Combine(TmspBaseDatosPrueba.FRaiz, "stubs");
            lProc.OutputDirName = FCarpeta;
            lProc.DBUser = "ANA";
            return lProc;
        }

        /// <summary>
        /// For a balance, each period runs from 1 January of the cut-off year to the cut-off date,
        /// so 31/05/2026 gives 01/01/2026 a 31/05/2026. ANA's older file must be removed, while
        /// ANABEL's must stay.
        /// </summary>
        [Fact]
        public void BalanceConFechasDeCorteReemplazaSoloLosArchivosDelUsuario() {
            File.WriteAllText(Path.Combine(FCarpeta, "BufferRepEdoFin_ANA.tmp"), "anterior");
            File.WriteAllText(Path.Combine(FCarpeta, "BufferRepEdoFin_ANABEL.htm"), "de ANABEL");
            TmspProcEdoFin lProc = NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin.tpBalance);
            lProc.DatosGenEdoFin.FechaCorte1 = new DateTime(2026, 5, 31);
            lProc.DatosGenEdoFin.FechaCorte2 = new DateTime(2025, 5, 31);

            lProc.GenerarReporte();

            string lReporte = File.ReadAllText(lProc.RutaNombreArchivo);
            Assert.Contains("Balance general", lReporte);
            Assert.Contains("01/01/2026 a 31/05/2026", lReporte);
            Assert.Contains("01/01/2025 a 31/05/2025", lReporte);
            Assert.False(File.Exists(Path.Combine(FCarpeta, "BufferRepEdoFin_ANA.tmp")));
            Assert.True(File.Exists(Path.Combine(FCarpeta, "BufferRepEdoFin_ANABEL.htm")));
        }

        /// <summary>
        /// For results, the period comes from FechaInicial1 and FechaFinal1, not from the cut-off
        /// date.
        /// </summary>
        [Fact]
        public void ResultadosUsaFechasExplicitas() {
            TmspProcEdoFin lProc = NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin.tpResultado);
            lProc.DatosGenEdoFin.FechaInicial1 = new DateTime(2026, 3, 1);
            lProc.DatosGenEdoFin.FechaFinal1 = new DateTime(2026, 4, 30);
            lProc.DatosGenEdoFin.FechaCorte1 = new DateTime(2026, 5, 31);

            lProc.GenerarReporte();

            Assert.Contains("01/03/2026 a 30/04/2026", File.ReadAllText(lProc.RutaNombreArchivo));
        }

        /// <summary>
        /// December 2025 to January 2026 spans two fiscal years. The expected result is code 5
        /// (codFechasNoMismoEjercicio1).
        /// </summary>
        [Fact]
        public void PeriodoEnDosEjerciciosDaError() {
            TmspProcEdoFin lProc = NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin.tpResultado);
            lProc.DatosGenEdoFin.FechaInicial1 = new DateTime(2025, 12, 1);
            lProc.DatosGenEdoFin.FechaFinal1 = new DateTime(2026, 1, 31);

            TmspException lError = Assert.Throws<TmspException>(lProc.GenerarReporte);

            Assert.Equal((int)TmspCommon.TmspErrorGeneracionEdoFin.codFechasNoMismoEjercicio1, lError.Codigo);
            Assert.Equal("Las fechas del período deben pertenecer al mismo ejercicio.", lError.Message);
        }

        /// <summary>
        /// The script keeps the process alive for 60 seconds. SetUnixFileMode works only on
        /// Unix-like systems, so this test needs one. After 500 ms, GenerarReporte is expected to
        /// throw "Timeout" with code -1.
        /// </summary>
        [Fact]
        public void GeneradorQueNoTerminaSeDetiene() {
            string lExe = Path.Combine(FCarpeta, "LibEdoFin.exe");
            File.WriteAllText(lExe, "#!/bin/sh\nexec sleep 60\n");
            File.SetUnixFileMode(lExe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            TmspProcEdoFin lProc = NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin.tpBalance, FCarpeta);
            lProc.TimeoutValue = 500;

            TmspException lError = Assert.Throws<TmspException>(lProc.GenerarReporte);

            Assert.Equal("Timeout", lError.Message);
            Assert.Equal(-1, lError.Codigo);
        }

        /// <summary>
        /// The folder has no LibEdoFin.exe, so starting the process fails with Win32Exception. The
        /// 1 ms timer then fires while the test sleeps.
        /// </summary>
        [Fact]
        public void GeneradorAusenteNoTerminaLaAplicacionAlCumplirseElTiempo() {
            TmspProcEdoFin lProc = NuevoProceso(TmspEspecEdoFin.TmspTipoEdoFin.tpBalance, FCarpeta);
            lProc.TimeoutValue = 1;

            Assert.Throws<Win32Exception>(lProc.GenerarReporte);
            // El timer se cumple sin proceso iniciado; antes eso terminaba el proceso de pruebas.
            Thread.Sleep(200);
            // Keeps lProc reachable until the sleep ends, so its timer can't be collected early.
            GC.KeepAlive(lProc);
        }

        /// <summary>
        /// Recursive delete also removes the reports written during the test.
        /// </summary>
        public void Dispose() {
            Directory.Delete(FCarpeta, true);
        }
    }
}

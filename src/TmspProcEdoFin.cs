/*
 * Runs an external executable that writes a financial statement as an HTML file, and turns its
 * exit code into exceptions. GenerarReporte deletes the user's old buffer files, builds a quoted
 * argument list, arms a one-shot timer and starts the process. It then waits for the process to
 * exit. If the timer fires first, its callback, running on a thread-pool thread, sets
 * FOcurreTimeout and kills FProcess, and GenerarReporte then throws "Timeout". Both fields are
 * shared between the calling thread and the timer thread. Every connection property and
 * DatosGenEdoFin must be set before GenerarReporte is called.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using BrilalinComun;
namespace WelveMex {
    public class TmspProcEdoFin {
        const string cNombreEjecutable = "LibEdoFin.exe";
        const string cPrefijoArchivos = "BufferRepEdoFin_";

        /// <summary>
        /// Created disarmed in the constructor. AState reaches TimerCallback but is not read there.
        /// </summary>
        private readonly Timer FProcTimer;
        private bool FOcurreTimeout;
        /// <summary>
        /// Kept in a field so the timer callback can reach the running process.
        /// </summary>
        Process FProcess;

        /// <summary>
        /// This value is in milliseconds and goes straight to Timer.Change. A value of 0 fires the
        /// timeout at once, and -1 disables it.
        /// </summary>
        public int TimeoutValue { get; set; }

        public string ExePath { get; set; }
        public string WorkingDir { get; set; }
        public string DBPath { get; set; }
        public string DBServer { get; set; }
        public int EmpresaId { get; set; }
        public string DBUser { get; set; }
        public string DBPass { get; set; }
        public string DBConName { get; set; }

        public TmspDatosGeneracionEdoFin DatosGenEdoFin { get; set; }

        public string OutputDirName { get; set; }
        /// <summary>
        /// For example, OutputDirName "C:\out" and DBUser "U1" give
        /// "C:\out\BufferRepEdoFin_U1.htm".
        /// </summary>
        public string RutaNombreArchivo { get { return Path.Combine(OutputDirName, cPrefijoArchivos + DBUser + ".htm"); } }

        public TmspProcEdoFin(object AState) {
            //Crear el timer de precaución pero desactivarlo
            FProcTimer = new Timer(TimerCallback, AState, Timeout.Infinite, Timeout.Infinite);
        }

        private void BorrarArchivosTemporales(string ACarpetaTrabajo) {
            // Matches every file with this user's prefix, whatever its extension. Files of other
            // users in the same folder are kept.
            String lPatron = cPrefijoArchivos + DBUser + ".*";
            foreach (String lNombreArchivo in Directory.GetFiles(ACarpetaTrabajo, lPatron)) {
                File.Delete(lNombreArchivo);
            }
        }

        public void GenerarReporte() {
            ProcessStartInfo lStartInfo = new ProcessStartInfo();
            //Generar archivos temporales y el html
            BorrarArchivosTemporales(OutputDirName);
            
            // The order of the arguments must stay fixed: server:path, company, upper-cased user,
            // password, connection name, specification name, period 1 start and end, output file,
            // then period 2 start and end. Each argument is quoted and followed by a space.
            string lArgs = "\"" + DBServer + ":" + DBPath + "\" ";
            lArgs += "\"" + EmpresaId.ToString() + "\" ";
            lArgs += "\"" + DBUser.ToUpper() + "\" ";
            lArgs += "\"" + DBPass + "\" ";
            lArgs += "\"" + DBConName + "\" ";
            lArgs += "\"" + DatosGenEdoFin.EspecEdoFin.Nombre + "\" ";
            // With cut-off dates, a cut-off of 30 June sends 01/01 and 30/06 of that year.
            // ToString uses the current culture's date separator.
            lArgs += (DatosGenEdoFin.UsarFechasCorte()) ?
                "\"" + new DateTime(DatosGenEdoFin.FechaCorte1.Year, 1, 1).ToString("dd/MM/yyyy") + "\" " :
                "\"" + DatosGenEdoFin.FechaInicial1.ToString("dd/MM/yyyy") + "\" ";
            lArgs += (DatosGenEdoFin.UsarFechasCorte()) ?
                "\"" + DatosGenEdoFin.FechaCorte1.ToString("dd/MM/yyyy") + "\" " :
                "\"" + DatosGenEdoFin.FechaFinal1.ToString("dd/MM/yyyy") + "\" ";
            lArgs += "\"" + RutaNombreArchivo + "\" ";

            // The second period is always sent, even for one-period statements.
            lArgs += (DatosGenEdoFin.UsarFechasCorte()) ?
                "\"" + new DateTime(DatosGenEdoFin.FechaCorte2.Year, 1, 1).ToString("dd/MM/yyyy") + "\" " :
                "\"" + DatosGenEdoFin.FechaInicial2.ToString("dd/MM/yyyy") + "\" ";
            lArgs += (DatosGenEdoFin.UsarFechasCorte()) ?
                "\"" + DatosGenEdoFin.FechaCorte2.ToString("dd/MM/yyyy") + "\" " :
                "\"" + DatosGenEdoFin.FechaFinal2.ToString("dd/MM/yyyy") + "\" ";
            
            lStartInfo.Arguments = lArgs;
            lStartInfo.UseShellExecute = true;
            lStartInfo.FileName = Path.Combine(ExePath, cNombreEjecutable);
            lStartInfo.WorkingDirectory = WorkingDir;
            
            // The timer is armed before the process starts, so startup time counts toward
            // TimeoutValue.
            StartTimer();
            FProcess = Process.Start(lStartInfo);
            // Si el tiempo se cumplió mientras el proceso iniciaba, el timer no tenía proceso que detener.
            if (FOcurreTimeout) {
                FProcess.Kill();
            }
            // Waits with no limit of its own; only the timeout's Kill ends a hung run.
            FProcess.WaitForExit();
            // After a timeout, the exit code is ignored and the process is disposed before the
            // throw.
            if (FOcurreTimeout) {
                FProcess.Dispose();
                throw new TmspException("Timeout", -1, "");
            }
            else {
                //en caso de que no se haya cumplido el tiempo de espera, apagar el timer
                StopTimer();
            }

            // The exit code is read before Dispose, because the process data is no longer
            // available afterward.
            int lExitCode = FProcess.ExitCode;
            FProcess.Dispose();


            // codSinError returns normally. Each listed code throws its own message, and any other
            // code throws "Error desconocido" with codErrorGenerico. The position of default does
            // not affect which case matches.
            switch (lExitCode) {
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codSinAcceso:
                    throw new TmspException("No es posible imprimir estados financieros debido a que otro usuario los está imprimiendo.", 
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codErrorLinComandos:
                    throw new TmspException("Error al leer los parámetros de la línea de comandos.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codErrorGenerico:
                    throw new TmspException("Error desconocido.", (int)TmspCommon.TmspErrorGeneracionEdoFin.codErrorGenerico, GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codEdoFinSinCuentas:
                    throw new TmspException("No existen cuentas con saldo con las características seleccionadas.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codFechasNoMismoEjercicio1:
                    throw new TmspException("Las fechas del período deben pertenecer al mismo ejercicio.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codFechasNoMismoEjercicio2:
                    throw new TmspException("Las fechas del segundo período deben pertenecer al mismo ejercicio.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codEdoFinDosPeriodosElegirDosPeriodos:
                    throw new TmspException("No es posible imprimir los mismos períodos en estados financieros de dos períodos.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codFechaPer2NoValida:
                    throw new TmspException("La fecha inicial del 2do período no es válida.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codEdoFinSinSeleccionEnLista:
                    throw new TmspException("No existen estados financieros seleccionados en la lista.",
                        lExitCode,
                        GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codEdoFinCerradosConPerIncompletos:
                    throw new TmspException("No es posible imprimir períodos de meses incompletos en estados financieros con todos los períodos.",
                        lExitCode,
                        GetType().ToString());
                // Si falta agregar algun campo en la tabla PARAMETROS_SALDOS, o ESPECS_EDOFIN de la BD de la empresa,
                // la aplicación regresará este error.
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codEdoFinIncCompatibilidadEspec:
                    throw new TmspException("Ocurrió un error de compatibilidad entre los estados financieros de contabilidad y la base de datos de la empresa. Contacte a su distribuidor Zennerex.",
                        lExitCode,
                        GetType().ToString()
                        );
                default:
                    throw new TmspException("Error desconocido.", (int)TmspCommon.TmspErrorGeneracionEdoFin.codErrorGenerico, GetType().ToString());
                case (int)TmspCommon.TmspErrorGeneracionEdoFin.codSinError:
                    return;
            }
        }

        /// <summary>
        /// StopTimer clears the flag, so the flag must be set after that call or the timeout would
        /// be lost.
        /// </summary>
        private void TimerCallback(object state) {
            StopTimer();            
            FOcurreTimeout = true;
            try {
                // The null-conditional operator covers a timer that fires before Process.Start has
                // assigned FProcess.
                FProcess?.Kill();
            }
            catch (InvalidOperationException) {
                // El proceso ya terminó y se liberó; si es el de la corrida anterior, GenerarReporte detiene el nuevo.
            }
        }

        /// <summary>
        /// Resets the flag and arms a single shot, because the period is Infinite.
        /// </summary>
        public void StartTimer() {
            FOcurreTimeout = false;
            FProcTimer.Change(TimeoutValue, Timeout.Infinite);
        }

        /// <summary>
        /// This also clears FOcurreTimeout, which is why GenerarReporte calls it only when no
        /// timeout has occurred.
        /// </summary>
        public void StopTimer() {
            FOcurreTimeout = false;
            FProcTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}

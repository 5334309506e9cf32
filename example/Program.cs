/*
 * Sets up the accounting system's classes against one SQLite file and runs each task once, in this
 * order. It registers a single session as "Empresa" and "Config" and sets the system and user.
 * Then it reads the capture period, loads, refreshes and saves the statements menu, and reads one
 * specification by id. Last, it generates a report over the capture period. The globals must be
 * filled before any persistor runs. Fewer than four arguments stop the run with an index
 * exception.
 */
using System;
using System.IO;
using BrilalinComun;
using Microsoft.Data.Sqlite;

namespace WelveMex.Ejemplo {
    /// <summary>
    /// Ejemplo: une las clases como lo hace el sistema de contabilidad y ejecuta cada tarea una vez.
    /// Argumentos: base de datos SQLite, usuario, id de la especificación y carpeta de salida.
    /// </summary>
    public static class Program {
        public static void Main(string[] AArgs) {
            TmspSesionBD lSesion = new TmspSesionBD(new SqliteConnection("Data Source=" + AArgs[0]));
            TmspStrgyVarGlobales lVars = TmspStrgyVarGlobales.GetInstancia();
            lVars.SetSesion("Empresa", lSesion);
            // Both names point to the same session, so anything read or saved under either name
            // goes to the one SQLite file.
            lVars.SetSesion("Config", lSesion);
            lVars.Sistema = TmspTiposComunesContabilidad.cNombreSistema;
            // The user must be set before the menu is read or saved; the tests show saved menus
            // are kept per user name.
            lVars.Usuario = new TmspUsuario { Nombre = AArgs[1] };

            TmspPreferenciasContabilidad lPrefs = new TmspPreferenciasContabilidad();
            new TmspPersPreferenciasContabilidad(lPrefs).Recuperar();
            Console.WriteLine("Periodo de captura: {0:dd/MM/yyyy} a {1:dd/MM/yyyy}", lPrefs.FechaInicialPerCaptura, lPrefs.FechaFinalPerCaptura);

            TmspPersMenuEdoFin lPersMenu = new TmspPersMenuEdoFin();
            TmspMenuEdoFin lMenu = lPersMenu.Recuperar();
            Console.WriteLine(lMenu.ExistePref ? "Menú guardado:" : "Menú nuevo:");
            // Refreshing before saving makes the stored menu match the specifications now in
            // ESPECS_EDOFIN. The tests show a repeated refresh adds no duplicates.
            lMenu.ActualizarLista();
            lPersMenu.Guardar(lMenu);
            foreach (TmspItemMenuEdoFin lItem in lMenu.ListaElementosMenu) {
                Console.WriteLine("  {0} {1}", lItem.Visible ? "[x]" : "[ ]", lItem.EspecEdoFin.Nombre);
            }

            TmspPersEspecEdoFin lPersEspec = new TmspPersEspecEdoFin(new TmspEspecEdoFin());
            lPersEspec.Recuperar(int.Parse(AArgs[2]));
            TmspEspecEdoFin lEspec = lPersEspec.EspecEdoFin;
            Console.WriteLine("Especificación {0}: {1}, {2}, {3}", lEspec.Id, lEspec.Nombre, lEspec.Contenido, lEspec.Tipo);

            TmspDatosGeneracionEdoFin lDatos = new TmspDatosGeneracionEdoFin(lEspec);
            lDatos.FechaInicial1 = lPrefs.FechaInicialPerCaptura;
            lDatos.FechaFinal1 = lPrefs.FechaFinalPerCaptura;
            lDatos.FechaCorte1 = lPrefs.FechaFinalPerCaptura;
            // The second period is the same span one year earlier. For example,
            // 01/01/2026–31/12/2026 gives 01/01/2025–31/12/2025.
            if (lDatos.SonDosPeriodos()) {
                lDatos.FechaInicial2 = lDatos.FechaInicial1.AddYears(-1);
                lDatos.FechaFinal2 = lDatos.FechaFinal1.AddYears(-1);
                lDatos.FechaCorte2 = lDatos.FechaCorte1.AddYears(-1);
            }
            TmspProcEdoFin lProc = new TmspProcEdoFin(null);
            lProc.DatosGenEdoFin = lDatos;
            lProc.TimeoutValue = 30000;
            // GetFullPath resolves "stubs" against the current working directory, so the example
            // must run from the folder that holds it.
            lProc.ExePath = Path.GetFullPath("stubs");
            // CreateDirectory returns the folder whether it already existed or was just made.
            lProc.OutputDirName = Directory.CreateDirectory(AArgs[3]).FullName;
            lProc.DBServer = "localhost";
            lProc.DBPath = Path.GetFullPath(AArgs[0]);
            lProc.EmpresaId = 1;
            lProc.DBUser = AArgs[1];
            lProc.DBConName = "Empresa";
            // Only TmspException is caught. Any other failure, such as a Win32Exception when the
            // generator can't be started, ends the run.
            try {
                lProc.GenerarReporte();
                Console.WriteLine("Reporte: " + lProc.RutaNombreArchivo);
            }
            catch (TmspException lError) {
                Console.WriteLine("Error al generar el reporte: " + lError.Message);
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using BrilalinComun;
using Microsoft.Data.Sqlite;
using WelveMex;
using Xunit;

// TmspStrgyVarGlobales es una sola instancia para el proceso: las pruebas corren una a la vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelveMex.Tests {
    /// <summary>
    /// Cada prueba tiene su base de datos SQLite en memoria, hecha con src/Esquema.sql y registrada
    /// como "Empresa" y "Config", con el sistema de contabilidad y el usuario ANA.
    /// </summary>
    public abstract class TmspBaseDatosPrueba : IDisposable {
        public static readonly string FRaiz = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", ".."));
        protected readonly SqliteConnection FConexion;

        protected TmspBaseDatosPrueba() {
            FConexion = new SqliteConnection("Data Source=:memory:");
            FConexion.Open();
            Ejecutar(File.ReadAllText(Path.Combine(FRaiz, "src", "Esquema.sql")));
            TmspSesionBD lSesion = new TmspSesionBD(FConexion);
            TmspStrgyVarGlobales lVars = TmspStrgyVarGlobales.GetInstancia();
            lVars.SetSesion("Empresa", lSesion);
            lVars.SetSesion("Config", lSesion);
            lVars.Sistema = TmspTiposComunesContabilidad.cNombreSistema;
            lVars.Usuario = new TmspUsuario { Nombre = "ANA" };
        }

        protected void Ejecutar(string ASql, params object[] AValores) {
            using (SqliteCommand lComando = FConexion.CreateCommand()) {
                lComando.CommandText = ASql;
                for (int i = 0; i < AValores.Length; i++) {
                    lComando.Parameters.AddWithValue("@p" + i, AValores[i] ?? DBNull.Value);
                }
                lComando.ExecuteNonQuery();
            }
        }

        protected void Insertar(string ATabla, params object[] AValores) {
            Ejecutar("INSERT INTO " + ATabla + " VALUES (" + string.Join(", ", AValores.Select((AValor, i) => "@p" + i)) + ")", AValores);
        }

        public void Dispose() {
            FConexion.Dispose();
        }
    }
}

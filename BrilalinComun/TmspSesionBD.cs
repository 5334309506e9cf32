using System.Data;
using System.Data.Common;

namespace BrilalinComun {
    /// <summary>
    /// Sesión sobre una conexión de base de datos: una transacción a la vez, que sólo su dueño
    /// confirma o deshace, y una consulta con sus parámetros.
    /// </summary>
    public class TmspSesionBD {
        private readonly DbConnection FConexion;
        private DbTransaction FTransaccion;
        private object FDuenoTransaccion;
        private IsolationLevel FNivelAislamiento = IsolationLevel.Unspecified;
        private DbCommand FComando;

        public TmspSesionBD(DbConnection AConexion) {
            FConexion = AConexion;
            if (FConexion.State != ConnectionState.Open) {
                FConexion.Open();
            }
        }

        /// <summary>
        /// Fija el aislamiento de la próxima transacción: las lecturas ven una sola foto de los datos
        /// (serializable), o, con ALecturaConfirmada, lo confirmado al momento de cada lectura.
        /// </summary>
        public void SetTransactionType(TmspCommon.TmspTransactionType ATipo, bool ALecturaConfirmada) {
            FNivelAislamiento = ALecturaConfirmada ? IsolationLevel.ReadCommitted : IsolationLevel.Serializable;
        }

        /// <summary>
        /// Inicia una transacción de la que ADueno es dueño; si ya hay una abierta, se une a ella.
        /// </summary>
        public void StartTransaction(object ADueno) {
            if (FTransaccion == null) {
                FTransaccion = FConexion.BeginTransaction(FNivelAislamiento);
                FDuenoTransaccion = ADueno;
            }
        }

        public void CommitTransaction(object ADueno) {
            if (FTransaccion != null && FDuenoTransaccion == ADueno) {
                FTransaccion.Commit();
                TerminarTransaccion();
            }
        }

        public void RollbackTransaction(object ADueno) {
            if (FTransaccion != null && FDuenoTransaccion == ADueno) {
                FTransaccion.Rollback();
                TerminarTransaccion();
            }
        }

        private void TerminarTransaccion() {
            FTransaccion.Dispose();
            FTransaccion = null;
            FDuenoTransaccion = null;
        }

        /// <summary>
        /// Prepara la consulta dentro de la transacción abierta, si hay una.
        /// </summary>
        public void SetQuery(string AQuery) {
            if (FComando != null) {
                FComando.Dispose();
            }
            FComando = FConexion.CreateCommand();
            FComando.CommandText = AQuery;
            FComando.Transaction = FTransaccion;
        }

        /// <summary>
        /// Agrega un parámetro a la consulta: ANombre "ID" llena @ID.
        /// </summary>
        public void SetQueryParam(string ANombre, object AValor) {
            DbParameter lParam = FComando.CreateParameter();
            lParam.ParameterName = "@" + ANombre;
            lParam.Value = AValor;
            FComando.Parameters.Add(lParam);
        }

        public DbDataReader EjecutarQuery() {
            return FComando.ExecuteReader();
        }
    }
}

/*
 * Reads financial statement specifications from the "Empresa" session. It either reads one
 * specification by Id into EspecEdoFin or reads all of them into ListaEspecEdoFin. The constructor
 * used decides which of the two is set; the other stays null, and the matching read method
 * dereferences it. Each read sets a read transaction, starts it, runs the query, maps the rows,
 * closes the reader and commits; on an ApplicationException it rolls back and rethrows. Two
 * helpers turn the single-letter TIPO and CONTENIDO codes into enum values. Saving and deleting
 * always throw.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using BrilalinComun;

namespace WelveMex {
    /// <summary>
    /// Summary description for TmspPersEspecEdoFin.
    /// </summary>
    public class TmspPersEspecEdoFin : TmspPersistor {
        public TmspEspecEdoFin EspecEdoFin { get; set; }
        public List<TmspEspecEdoFin> ListaEspecEdoFin { get; set; }

        public TmspPersEspecEdoFin(TmspEspecEdoFin AEspecEdoFin) {
            FSesionBD = TmspStrgyVarGlobales.GetInstancia().GetSesion("Empresa");
            EspecEdoFin = AEspecEdoFin;
        }

        public TmspPersEspecEdoFin(List<TmspEspecEdoFin> AListaEspecEdoFin) {
            FSesionBD = TmspStrgyVarGlobales.GetInstancia().GetSesion("Empresa");
            ListaEspecEdoFin = AListaEspecEdoFin; 
        }

        public override void Recuperar() {
            // Without a target object there is nowhere to write the row.
            if (EspecEdoFin == null) {
                throw new ApplicationException("El objeto de espec. estados financieros no ha sido asignado. No es posible recuperarlo.");
            }
            try {
                FSesionBD.SetTransactionType(TmspCommon.TmspTransactionType.Read, false);
                //Iniciamos la transaccion, así la consulta es consistente para todo el proceso
                FSesionBD.StartTransaction(this);

                StringBuilder lSelect = new StringBuilder();
                lSelect.Append("SELECT A.ESPEC_EDOFIN_ID, A.NOMBRE, B.TIPO, A.CONTENIDO ");
                lSelect.Append("FROM ESPECS_EDOFIN A ");
                // The LEFT JOIN keeps specifications that have no format row. Their TIPO then
                // reads as DBNull, whose ToString is empty, and LeerCampoTipo maps that to
                // tpBalance.
                lSelect.Append("LEFT JOIN ");                 
                lSelect.Append("FORMATOS_EDOFIN B ");
                lSelect.Append("ON A.FORMATO_EDOFIN_ID = B.FORMATO_EDOFIN_ID ");
                lSelect.Append("WHERE A.ESPEC_EDOFIN_ID = @ID");
                

                FSesionBD.SetQuery(lSelect.ToString());
                FSesionBD.SetQueryParam("ID", EspecEdoFin.Id);
                DbDataReader lData = FSesionBD.EjecutarQuery();

                // A missing Id does not throw. Instead, Inicializar overwrites the object,
                // including the requested Id, which becomes 0.
                if (!lData.Read()) {
                    EspecEdoFin.Inicializar();
                }
                else {
                    // The Id goes through its string form, so a non-numeric value makes
                    // Int32.Parse throw a FormatException.
                    EspecEdoFin.Id = Int32.Parse(lData["ESPEC_EDOFIN_ID"].ToString());
                    EspecEdoFin.Nombre = lData["NOMBRE"].ToString();
                    LeerCampoContenido(lData, EspecEdoFin);
                    LeerCampoTipo(lData, EspecEdoFin);
                    
                }
                lData.Close();
                FSesionBD.CommitTransaction(this);
            }
            catch (ApplicationException) {
                FSesionBD.RollbackTransaction(this);
                throw;
            }
        }

        /// <summary>
        /// "R" maps to tpResultado. "B" and any other value, including the empty string from a
        /// missing format, map to tpBalance.
        /// </summary>
        private void LeerCampoTipo(DbDataReader AData, TmspEspecEdoFin AEspec) {
            switch (AData["TIPO"].ToString()) {
                case "R":
                    AEspec.Tipo = TmspEspecEdoFin.TmspTipoEdoFin.tpResultado;
                    break;
                case "B":
                    AEspec.Tipo = TmspEspecEdoFin.TmspTipoEdoFin.tpBalance;
                    break;
                default:
                    AEspec.Tipo = TmspEspecEdoFin.TmspTipoEdoFin.tpBalance;
                    break;
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive. Any value other than D, E, P, A or T falls back
        /// to cntDosPeriodos, which is not the cntUnPeriodo that Inicializar uses.
        /// </summary>
        private void LeerCampoContenido(DbDataReader AData, TmspEspecEdoFin AEspec) {
            switch (AData["CONTENIDO"].ToString()) {
                case "D":
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos;
                    break;
                case "E":
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntUnPeriodo;
                    break;
                case "P":
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntPresupuestos;
                    break;
                case "A":
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntEjAnterior;
                    break;
                case "T":
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntTodosPer;
                    break;
                default:
                    AEspec.Contenido = TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos;
                    break;
            }
        }


        /// <summary>
        /// Fills the caller's list in place, so TmspMenuEdoFin.ActualizarLista sees the results
        /// through its own reference. The query has no ORDER BY, so items follow the order the
        /// database returns.
        /// </summary>
        public void RecuperarLista() {            
            ListaEspecEdoFin.Clear();
            try {
                FSesionBD.SetTransactionType(TmspCommon.TmspTransactionType.Read, false);
                FSesionBD.StartTransaction(this);

                StringBuilder lSelect = new StringBuilder();
                lSelect.Append("SELECT A.ESPEC_EDOFIN_ID, A.NOMBRE, B.TIPO, A.CONTENIDO ");
                lSelect.Append("FROM ESPECS_EDOFIN A ");
                lSelect.Append("LEFT JOIN ");
                lSelect.Append("FORMATOS_EDOFIN B ");
                lSelect.Append("ON A.FORMATO_EDOFIN_ID = B.FORMATO_EDOFIN_ID ");

                FSesionBD.SetQuery(lSelect.ToString());
                DbDataReader lData = FSesionBD.EjecutarQuery();

                if (!lData.Read()) {
                    ListaEspecEdoFin.Clear();
                }
                else {
                    // A do-while is used because the Read in the condition above has already moved
                    // to the first row.
                    do {
                        TmspEspecEdoFin lEspec = new TmspEspecEdoFin();
                        lEspec.Id = Int32.Parse(lData["ESPEC_EDOFIN_ID"].ToString());
                        lEspec.Nombre = lData["NOMBRE"].ToString();
                        LeerCampoContenido(lData, lEspec);
                        LeerCampoTipo(lData, lEspec);
                        ListaEspecEdoFin.Add(lEspec);
                    } while (lData.Read());
                }
                lData.Close();
                FSesionBD.CommitTransaction(this);
            }
            catch (ApplicationException) {
                FSesionBD.RollbackTransaction(this);
                throw;
            }
        }

        /// <summary>
        /// Replaces EspecEdoFin with a new object, so an object given to the constructor is not the
        /// one filled.
        /// </summary>
        public override void Recuperar(int AElementoId) {
            EspecEdoFin = new TmspEspecEdoFin();
            EspecEdoFin.Id = AElementoId;
            Recuperar();
        }

        /// <summary>
        /// Like Eliminar below, this only throws.
        /// </summary>
        public override void Guardar() {
            throw new ApplicationException("El guardado no está implementado para este  persistor.");
        }

        public override void Eliminar() {
            throw new ApplicationException("La eliminación no está implementada para este persistor.");
        }
    }
}

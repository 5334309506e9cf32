using BrilalinComun;
namespace WelveMex {
	/// <summary>
	/// Summary description for TmspTiposComunesContabilidad.
	/// </summary>
	public class TmspTiposComunesContabilidad {

        /// <summary>
        /// System name used to build per-system registry keys.
        /// </summary>
        public const string cNombreSistema = "Contabilidad";
        
		public TmspTiposComunesContabilidad() { }
	}
}

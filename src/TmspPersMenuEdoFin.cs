/*
 * Saves and loads the user's financial statement menu as one serialized value named "MenuEdoFin",
 * through the "Config" session. The key is built from the system name and the user name, so each
 * user keeps a separate menu. Recuperar sets ExistePref, which tells
 * TmspMenuEdoFin.ActualizarLista whether to merge with the saved items or rebuild the whole list.
 */
using BrilalinComun;

namespace WelveMex
{
	/// <summary>
	/// Summary description for TmspPersMenuEdoFin.
	/// </summary>
	public class TmspPersMenuEdoFin
	{    
        private readonly TmspPersValorSerializado FPersValorSerializado;
        
        public TmspPersMenuEdoFin() {
            FPersValorSerializado = new TmspPersValorSerializado(TmspStrgyVarGlobales.GetInstancia().GetSesion("Config"));
            FPersValorSerializado.LlaveRegistry = @"\" + TmspStrgyVarGlobales.GetInstancia().Sistema + @"\" +
                TmspStrgyVarGlobales.GetInstancia().Usuario.Nombre;
            FPersValorSerializado.NombreValorRegistry = "MenuEdoFin";
        }

        public void Guardar(TmspMenuEdoFin AMenu) {
            FPersValorSerializado.Guardar(AMenu);
        }

        public void Eliminar() {
            throw new TmspException("No existe la eliminación para el menú de estados financieros", 0, GetType().ToString());
        }

        public TmspMenuEdoFin Recuperar() {
            TmspMenuEdoFin lMenu = FPersValorSerializado.Recuperar<TmspMenuEdoFin>();
            // A null result means nothing is saved yet, so a new menu with an empty list is
            // returned.
            if (lMenu == null) {
                lMenu = new TmspMenuEdoFin();
                lMenu.ExistePref = false;
            }
            else {
                lMenu.ExistePref = true;
            }
            return lMenu;
        }
        
    }
}

using System;
using System.Collections.Generic;

namespace WelveMex {
    /// <summary>
    /// Summary description for TmspMenuEdoFin.
    /// </summary>
    [Serializable]
    public class TmspMenuEdoFin {
        public List<TmspItemMenuEdoFin> ListaElementosMenu { get; set; }
        /// <summary>
        /// Existe el registry de pref.
        /// </summary>
        public bool ExistePref { get; set; }

        /// <summary>
        /// Starts with an empty list and ExistePref false, so a fresh menu is treated as having no
        /// saved preferences.
        /// </summary>
        public TmspMenuEdoFin() {
            Inicializar();
        }

        private void Inicializar() {
            ListaElementosMenu = new List<TmspItemMenuEdoFin>();
            ExistePref = false;
        }

        /// <summary>
        /// Actualiza la lista de elementos, tomando en cuenta los cambios de preferencias al agregar/quitar
        /// elementos del menu de la especificacion de estados financieros
        /// </summary>
        public void ActualizarLista() {
            List<TmspEspecEdoFin> lEspecEdoFin = new List<TmspEspecEdoFin>();
            TmspPersEspecEdoFin lPers = new TmspPersEspecEdoFin(lEspecEdoFin);
            lPers.RecuperarLista();

            // Without saved preferences every specification is shown; the list is rebuilt from
            // scratch, so refreshing twice does not duplicate items.
            if (!ExistePref) {
                ListaElementosMenu.Clear();
                foreach (TmspEspecEdoFin lEspec in lEspecEdoFin) {
                    TmspItemMenuEdoFin lItem = new TmspItemMenuEdoFin();
                    lItem.EspecEdoFin = lEspec;
                    lItem.Visible = true;
                    ListaElementosMenu.Add(lItem);
                }
            }
            else {
                //borrar los elementos que ya no existen
                List<TmspItemMenuEdoFin> lListaActualizada = new List<TmspItemMenuEdoFin>();
                foreach (TmspItemMenuEdoFin lItem in ListaElementosMenu) {
                    if (lEspecEdoFin.Find(delegate(TmspEspecEdoFin i) { return i.Nombre.Equals(lItem.EspecEdoFin.Nombre); }) != null) {
                        lListaActualizada.Add(lItem);
                    }
                }
                ListaElementosMenu = lListaActualizada;
                //agregar elementos
                foreach (TmspEspecEdoFin lItem in lEspecEdoFin) {
                    if (ListaElementosMenu.Find(delegate(TmspItemMenuEdoFin i) { return i.EspecEdoFin.Nombre.Equals(lItem.Nombre); }) == null) {
                        TmspItemMenuEdoFin lElem = new TmspItemMenuEdoFin();
                        lElem.Visible = true;
                        lElem.EspecEdoFin = lItem;
                        ListaElementosMenu.Add(lElem);
                    }
                }

            }
        }

    }
}

/*
 * Checks how the statements menu is built from ESPECS_EDOFIN and saved per user. Repeated
 * refreshes must not duplicate items. A saved menu must keep its visibility flags, drop deleted
 * specifications and add new ones. A menu saved for one user must not show up for another.
 */
using System.Collections.Generic;
using BrilalinComun;
using Xunit;

namespace WelveMex.Tests {
    public class TmspMenuEdoFinPruebas : TmspBaseDatosPrueba {
        public TmspMenuEdoFinPruebas() {
            Insertar("ESPECS_EDOFIN", 1, "Balance general", null, "D");
            Insertar("ESPECS_EDOFIN", 2, "Estado de resultados", null, "E");
        }

        /// <summary>
        /// Turns the menu into names, with " (oculto)" added to hidden items, so one assertion
        /// checks order and visibility together.
        /// </summary>
        private static List<string> Elementos(TmspMenuEdoFin AMenu) {
            return AMenu.ListaElementosMenu.ConvertAll(AItem => AItem.EspecEdoFin.Nombre + (AItem.Visible ? "" : " (oculto)"));
        }

        [Fact]
        public void ActualizarListaSinYConMenuGuardado() {
            TmspPersMenuEdoFin lPers = new TmspPersMenuEdoFin();
            TmspMenuEdoFin lMenu = lPers.Recuperar();
            lMenu.ActualizarLista();
            lMenu.ActualizarLista();
            Assert.Equal(new[] { "Balance general", "Estado de resultados" }, Elementos(lMenu));

            // The second item is hidden and saved. Then spec 1 is deleted and spec 3 added. The
            // expected result keeps the hidden item hidden, drops the deleted one and shows the
            // new one as visible.
            lMenu.ListaElementosMenu[1].Visible = false;
            lPers.Guardar(lMenu);
            Ejecutar("DELETE FROM ESPECS_EDOFIN WHERE ESPEC_EDOFIN_ID = @p0", 1);
            Insertar("ESPECS_EDOFIN", 3, "Flujo de efectivo", null, "E");
            lMenu = lPers.Recuperar();
            lMenu.ActualizarLista();
            lMenu.ActualizarLista();

            Assert.Equal(new[] { "Estado de resultados (oculto)", "Flujo de efectivo" }, Elementos(lMenu));
        }

        [Fact]
        public void GuardarYRecuperarPorUsuario() {
            TmspMenuEdoFin lMenu = new TmspMenuEdoFin();
            lMenu.ActualizarLista();
            lMenu.ListaElementosMenu[0].Visible = false;
            new TmspPersMenuEdoFin().Guardar(lMenu);

            TmspMenuEdoFin lRecuperado = new TmspPersMenuEdoFin().Recuperar();
            Assert.True(lRecuperado.ExistePref);
            Assert.Equal(new[] { "Balance general (oculto)", "Estado de resultados" }, Elementos(lRecuperado));
            // Row 2 was stored with content "E", which the specification tests map to
            // cntUnPeriodo.
            Assert.Equal(TmspEspecEdoFin.TmspContEdoFin.cntUnPeriodo, lRecuperado.ListaElementosMenu[1].EspecEdoFin.Contenido);

            // "ANABEL" starts with "ANA" yet finds no saved menu, so the key must match the whole
            // user name.
            TmspStrgyVarGlobales.GetInstancia().Usuario = new TmspUsuario { Nombre = "ANABEL" };
            TmspMenuEdoFin lOtro = new TmspPersMenuEdoFin().Recuperar();
            Assert.False(lOtro.ExistePref);
            Assert.Empty(lOtro.ListaElementosMenu);
        }
    }
}

/*
 * Checks how TmspPersEspecEdoFin reads ESPECS_EDOFIN rows. Each row's content letter and its
 * format row in FORMATOS_EDOFIN set the specification's content and type. A missing row resets the
 * specification, and a list read fills the caller's list without duplicates.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace WelveMex.Tests {
    public class TmspPersEspecEdoFinPruebas : TmspBaseDatosPrueba {
        /// <summary>
        /// Format 1 is "R", 2 is "B" and 3 is "X". Id 9 has no row, so the theory also covers a
        /// missing format.
        /// </summary>
        public TmspPersEspecEdoFinPruebas() {
            Insertar("FORMATOS_EDOFIN", 1, "R");
            Insertar("FORMATOS_EDOFIN", 2, "B");
            Insertar("FORMATOS_EDOFIN", 3, "X");
        }

        /// <summary>
        /// Each case pairs a content letter and a format id with the expected result. The unknown
        /// letter "Z" is expected to read like "D". Format 1 ("R") gives tpResultado. Formats 2
        /// ("B"), 3 ("X") and the missing 9 give tpBalance.
        /// </summary>
        [Theory]
        [InlineData("D", 1, TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos, TmspEspecEdoFin.TmspTipoEdoFin.tpResultado)]
        [InlineData("E", 2, TmspEspecEdoFin.TmspContEdoFin.cntUnPeriodo, TmspEspecEdoFin.TmspTipoEdoFin.tpBalance)]
        [InlineData("P", 9, TmspEspecEdoFin.TmspContEdoFin.cntPresupuestos, TmspEspecEdoFin.TmspTipoEdoFin.tpBalance)]
        [InlineData("A", 3, TmspEspecEdoFin.TmspContEdoFin.cntEjAnterior, TmspEspecEdoFin.TmspTipoEdoFin.tpBalance)]
        [InlineData("T", 1, TmspEspecEdoFin.TmspContEdoFin.cntTodosPer, TmspEspecEdoFin.TmspTipoEdoFin.tpResultado)]
        [InlineData("Z", 1, TmspEspecEdoFin.TmspContEdoFin.cntDosPeriodos, TmspEspecEdoFin.TmspTipoEdoFin.tpResultado)]
        public void RecuperarPorIdLeeContenidoYTipo(string AContenido, int AFormatoId, TmspEspecEdoFin.TmspContEdoFin AContEsperado, TmspEspecEdoFin.TmspTipoEdoFin ATipoEsperado) {
            Insertar("ESPECS_EDOFIN", 7, "Balance general", AFormatoId, AContenido);
            TmspPersEspecEdoFin lPers = new TmspPersEspecEdoFin(new TmspEspecEdoFin());

            lPers.Recuperar(7);

            Assert.Equal(7, lPers.EspecEdoFin.Id);
            Assert.Equal("Balance general", lPers.EspecEdoFin.Nombre);
            Assert.Equal(AContEsperado, lPers.EspecEdoFin.Contenido);
            Assert.Equal(ATipoEsperado, lPers.EspecEdoFin.Tipo);
        }

        /// <summary>
        /// A missing id leaves the specification at 0, an empty name and cntUnPeriodo rather than
        /// failing. Assert.Throws needs the exact type, so the null case must throw
        /// ApplicationException itself, not TmspException.
        /// </summary>
        [Fact]
        public void RecuperarSinFilaInicializaYSinEspecFalla() {
            TmspPersEspecEdoFin lPers = new TmspPersEspecEdoFin(new TmspEspecEdoFin());

            lPers.Recuperar(99);

            Assert.Equal(0, lPers.EspecEdoFin.Id);
            Assert.Equal(string.Empty, lPers.EspecEdoFin.Nombre);
            Assert.Equal(TmspEspecEdoFin.TmspContEdoFin.cntUnPeriodo, lPers.EspecEdoFin.Contenido);
            Assert.Throws<ApplicationException>(() => new TmspPersEspecEdoFin((TmspEspecEdoFin)null).Recuperar());
        }

        /// <summary>
        /// The persistor fills the list it was given. Calling RecuperarLista twice must still leave
        /// just two items, so the list is rebuilt, not appended to.
        /// </summary>
        [Fact]
        public void RecuperarListaLlenaLaListaDelLlamadorSinDuplicar() {
            Insertar("ESPECS_EDOFIN", 1, "Balance general", 2, "D");
            Insertar("ESPECS_EDOFIN", 2, "Estado de resultados", 1, "E");
            List<TmspEspecEdoFin> lLista = new List<TmspEspecEdoFin>();
            TmspPersEspecEdoFin lPers = new TmspPersEspecEdoFin(lLista);

            lPers.RecuperarLista();
            lPers.RecuperarLista();

            Assert.Equal(new[] { "Balance general", "Estado de resultados" }, lLista.ConvertAll(AEspec => AEspec.Nombre));
            // Row 2 uses format 1, stored as "R".
            Assert.Equal(TmspEspecEdoFin.TmspTipoEdoFin.tpResultado, lLista[1].Tipo);
        }
    }
}

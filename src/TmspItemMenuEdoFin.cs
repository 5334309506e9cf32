namespace WelveMex {
    /// <summary>
    /// Clase que contiene un elemento(item) del menú de estados financieros.
    /// </summary>
    public class TmspItemMenuEdoFin {
        /// <summary>
        /// Visible is per user and survives in the saved menu; new items start visible.
        /// </summary>
        public TmspEspecEdoFin EspecEdoFin { get; set; }
        public bool Visible { get; set; }
    }
}

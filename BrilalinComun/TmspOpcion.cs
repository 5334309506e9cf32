namespace BrilalinComun {
    /// <summary>
    /// Una opción de la empresa, nombrada por su ruta y su nombre.
    /// </summary>
    public class TmspOpcion {
        public string Ruta { get; set; }

        public string Nombre { get; set; }

        public string ValorString { get; set; }

        public TmspOpcion(string ARuta, string ANombre) {
            Ruta = ARuta;
            Nombre = ANombre;
            ValorString = string.Empty;
        }
    }
}

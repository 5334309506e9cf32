namespace BrilalinComun {
    /// <summary>
    /// Usuario que trabaja en el sistema.
    /// </summary>
    public class TmspUsuario {
        public string Nombre { get; set; }
    }
}

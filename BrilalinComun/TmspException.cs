using System;

namespace BrilalinComun {
    /// <summary>
    /// Error de la aplicación con un código que el llamador puede leer; el origen queda en Source.
    /// </summary>
    public class TmspException : ApplicationException {
        public int Codigo { get; private set; }

        public TmspException(string AMensaje, int ACodigo, string AOrigen) : base(AMensaje) {
            Codigo = ACodigo;
            Source = AOrigen;
        }
    }
}

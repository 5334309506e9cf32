namespace BrilalinComun {
    /// <summary>
    /// Base de los persistores: cada uno guarda y recupera sus objetos a través de una sesión de
    /// base de datos.
    /// </summary>
    public abstract class TmspPersistor {
        protected TmspSesionBD FSesionBD;

        public abstract void Recuperar();

        public abstract void Recuperar(int AElementoId);

        public abstract void Guardar();

        public abstract void Eliminar();
    }
}

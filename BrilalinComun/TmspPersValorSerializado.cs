using System.Data.Common;
using System.IO;
using System.Xml.Serialization;

namespace BrilalinComun {
    /// <summary>
    /// Guarda un valor serializado en XML bajo una llave y un nombre de valor, en la tabla REGISTRY
    /// de la base de datos de configuración.
    /// </summary>
    public class TmspPersValorSerializado {
        private readonly TmspSesionBD FSesionBD;

        public string LlaveRegistry { get; set; }

        public string NombreValorRegistry { get; set; }

        public TmspPersValorSerializado(TmspSesionBD ASesionBD) {
            FSesionBD = ASesionBD;
        }

        /// <summary>
        /// Reemplaza el valor guardado antes bajo la misma llave y nombre.
        /// </summary>
        public void Guardar(object AValor) {
            StringWriter lXml = new StringWriter();
            new XmlSerializer(AValor.GetType()).Serialize(lXml, AValor);
            try {
                FSesionBD.StartTransaction(this);
                SetQueryLlave("DELETE FROM REGISTRY WHERE LLAVE = @LLAVE AND NOMBRE = @NOMBRE");
                FSesionBD.EjecutarQuery().Close();
                SetQueryLlave("INSERT INTO REGISTRY (LLAVE, NOMBRE, VALOR) VALUES (@LLAVE, @NOMBRE, @VALOR)");
                FSesionBD.SetQueryParam("VALOR", lXml.ToString());
                FSesionBD.EjecutarQuery().Close();
                FSesionBD.CommitTransaction(this);
            }
            catch {
                FSesionBD.RollbackTransaction(this);
                throw;
            }
        }

        /// <summary>
        /// Regresa null si no hay valor guardado bajo la llave y nombre.
        /// </summary>
        public T Recuperar<T>() where T : class {
            SetQueryLlave("SELECT VALOR FROM REGISTRY WHERE LLAVE = @LLAVE AND NOMBRE = @NOMBRE");
            using (DbDataReader lData = FSesionBD.EjecutarQuery()) {
                if (!lData.Read()) {
                    return null;
                }
                return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(lData["VALOR"].ToString()));
            }
        }

        private void SetQueryLlave(string AQuery) {
            FSesionBD.SetQuery(AQuery);
            FSesionBD.SetQueryParam("LLAVE", LlaveRegistry);
            FSesionBD.SetQueryParam("NOMBRE", NombreValorRegistry);
        }
    }
}

namespace ZalriTix.TorbeRa.Interoperability.ParseCustomFrame.BlockData
{
    using System;
    using ZalriTix.TorbeRa.Interoperability.Model;

    /// <summary>
    /// Propiedades que deben tener los bloques de datos genericos.
    /// </summary>
    public abstract class BlockDataBase
    {
        /// <summary>
        /// Indica si es un valor válido
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Representa el valor maximo del buffer de datos en bytes.
        /// </summary>
        public static readonly int MAX_DATA_SIZE = 26;

        /// <summary>
        /// Representa el valor de los datos en bytes.
        /// </summary>
        public byte[] Data { get; set; } = new byte[MAX_DATA_SIZE];

        /// <summary>
        /// Metodo generico para computar los datos a tipo double.
        /// </summary>
        /// <returns></returns>
        public abstract double getData();

        /// <summary>
        /// Metodo generico para computar los datos a tipo contador.
        /// </summary>
        /// <returns></returns>
        public abstract JalnotorCounterObject getCounterData();

        /// <summary>
        /// Metodo generico para computar los datos a tipo objeto de integridad.
        /// </summary>
        /// <returns></returns>
        public abstract JalnotorIntegrityObject getIntegrityData();

        /// <summary>
        /// Metodo generico para computar los datos a tipo objeto de campo de datos completo.
        /// </summary>
        /// <returns></returns>
        public abstract Tuple<uint, bool, bool> getDotFullData();

        /// <summary>
        /// Metodo para obtener el cadena de caracteres ASCCI desde el buffer de datos.
        /// </summary>
        /// <returns></returns>
        public abstract string getName();

        /// <summary>
        /// Método para obtener la cadena de caracteres HexAStr desde el buffer de datos.
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public abstract string getIdentification(int length);
    }
}

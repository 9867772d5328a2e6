using System;
using System.IO;

namespace IOPU
{
    public static class Globales
    {
        public static string NombreUsuario = Environment.UserName;
        /// <summary>
        /// Holds the backup files "&lt;prefix&gt;_Respaldo_&lt;user&gt;.txt", beside the program.
        /// </summary>
        public static string carpetaRespaldo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Respaldo");

        public static void AsegurarCarpetaRespaldo()
        {
            Directory.CreateDirectory(carpetaRespaldo);
        }
    }
}
